/*
 * Logs users in and then shows the links their role allows. A valid login is stored in Session and
 * in a forms cookie. The redirect then reloads the page as a first request, so Page_Load runs
 * MostrarEnlaces, which reads that Session value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using CapaNegocio;

namespace Inmobiliario
{
    public partial class Principal : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                MostrarEnlaces();
            }
        }

        protected void btnIngresar_Click(object sender, EventArgs e)
        {
            string login = "";
            string clave = "";
            login = txtLogin.Text;
            clave = txtClave.Text;
            // Empty fields stop here, before any database call.
            if (login.Length == 0 || clave.Length == 0)
            {
                lblMensaje.Text = "Ingrese el usuario y la clave";
                return;
            }
            if (OperacionCN.UsuarioValidarCN(login, clave) == 0)
            {
                lblMensaje.Text = "Usuario o clave incorrectos";
                return;
            }
            Session["user"] = login;
            FormsAuthentication.SetAuthCookie(login, false);
            Response.Redirect("~/Principal.aspx");
        }

        private void MostrarEnlaces()
        {
            string login = "";
            login = Convert.ToString(Session["user"]);
            // Convert.ToString turns a missing session value into an empty string, so anonymous
            // visitors keep the login panel.
            if (login.Length == 0)
            {
                return;
            }
            // A non-zero answer grants the role; an administrator also counts as offerer and
            // requester, so sees every link.
            bool administrador = OperacionCN.EsAdministradorCN(login) != 0;
            bool ofertante = administrador || OperacionCN.EsOfertanteCN(login) != 0;
            bool demandante = administrador || OperacionCN.EsDemandanteCN(login) != 0;

            pnlIngreso.Visible = false;
            pnlEnlaces.Visible = true;
            lblUsuario.Text = login;
            lnkEdificio.Visible = ofertante;
            lnkTerreno.Visible = ofertante;
            lnkAlquilerVenta.Visible = ofertante;
            lnkOficinaConsulta.Visible = demandante;
            lnkHistorial.Visible = demandante;
            lnkCliente.Visible = administrador;
        }
    }
}
