/*
 * Runs an admin-only page for keeping client records. Every request first checks that the session
 * user is an administrator. The first load fills four dropdowns and the client grid. Picking a
 * grid row copies its cells into the form and stores the client id in lblIdCliente, which carries
 * the selection across postbacks. The modify button validates the form and updates the client with
 * that id, the save button validates the same fields and inserts a new client, and the delete
 * button removes the selected row. LimPiar resets the form and clears the stored id, so a row must
 * be picked again before the next update.
 */
using CapaDatos;
using CapaNegocio;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Inmobiliario.Cliente
{
    public partial class ClienteMantenimiento : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included. The admin check comes before the IsPostBack
        /// branch, so a non-admin is redirected even when posting back. Convert.ToString returns an
        /// empty string when Session["user"] is absent, so a missing session user is passed to
        /// EsAdministradorCN as "".
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string usuario = "";
            usuario = Convert.ToString(Session["user"]);

            int vEsOfertante = 0;

            vEsOfertante = OperacionCN.EsOfertanteCN(usuario);
            int vEsAdministrador = 0;

            vEsAdministrador = OperacionCN.EsAdministradorCN(usuario);
            // Only a result of exactly 0 counts as not being an administrator; any other value
            // lets the page go on. The return stops the rest of Page_Load from running after the
            // redirect.
            if (vEsAdministrador == 0)
            {
                Response.Redirect("../Principal.aspx");
                return;
            }
            // The lists and grid are bound only on the first load. On postbacks the controls keep
            // their items and selections through view state, and rebinding here would reset the
            // user's choices before the click handlers read them.
            if (!IsPostBack)
            {
                DataTable dt = new DataTable();
                dt = EdificioCN.LugarListarCN();
                // Each dropdown shows the "descripcion" column and uses its own id column as the
                // value. The click handlers later pass that value through Convert.ToInt32.
                ddlIdLugar.DataSource = dt;
                ddlIdLugar.DataTextField = "descripcion";
                ddlIdLugar.DataValueField = "idubigeo";
                ddlIdLugar.DataBind();

                ddlIdLugar.DataBind();

                // The placeholder is inserted at index 0 after binding and has the value "0". The
                // handlers treat a selected value of 0 as nothing chosen, so a real list entry
                // whose id is 0 could never pass validation.
                ddlIdLugar.Items.Insert(0, new ListItem("-Seleccione un lugar-", "0"));

                dt = ClienteCN.TipoDocListarCN();
                ddlTipoDoc.DataSource = dt;
                ddlTipoDoc.DataTextField = "descripcion";
                ddlTipoDoc.DataValueField = "IdTipoDocumento";
                ddlTipoDoc.DataBind();

                ddlTipoDoc.DataBind();

                ddlTipoDoc.Items.Insert(0, new ListItem("-Seleccione tipo de documento-", "0"));

                dt = ClienteCN.GiroNegociocListarCN();
                ddlGiroComercial.DataSource = dt;
                ddlGiroComercial.DataTextField = "descripcion";
                ddlGiroComercial.DataValueField = "IdGiroNegocio";
                ddlGiroComercial.DataBind();

                ddlGiroComercial.DataBind();

                ddlGiroComercial.Items.Insert(0, new ListItem("-Seleccione giro comercial-", "0"));

                dt = ClienteCN.TipoEmpresacListarCN();
                ddlTipoEmpresa.DataSource = dt;
                ddlTipoEmpresa.DataTextField = "descripcion";
                ddlTipoEmpresa.DataValueField = "IdTipoEmpresa";
                ddlTipoEmpresa.DataBind();

                ddlTipoEmpresa.DataBind();

                ddlTipoEmpresa.Items.Insert(0, new ListItem("-Seleccione tipo de empresa-", "0"));

                // The cell indexes read in dg_SelectedIndexChanged and ImageButton1_Click (1 to
                // 18) depend on the column order of this grid.
                dg.DataSource = ClienteCN.ClienteListarCN();
                dg.DataBind();

                dg.Columns[10].ItemStyle.Width = 0;
            }
        }

        /// <summary>
        /// Updates the client whose id is stored in lblIdCliente. It reads every input, validates
        /// the required ones and stops at the first failure. It then fills a ClienteCD and hands it
        /// to ClienteActualizarCN.
        /// </summary>
        protected void btnModificar_Click(object sender, ImageClickEventArgs e)
        {
            string vDescripcion = "";                   

            string txtdescripcionEmpresa = "";
            string txtruc = "";
            string txttelefono = "";
            string txtdireccion = "";
            string vnumero = "";
            string txtobservacion = "";
            
            string vcelular = "";
            string vcontacto = "";
            string vcargo = "";
            string vmail = "";
            string vusuario = "";
            

            int vidZona = 0;
            int vidtipodoc = 0;
            int vidgiro = 0;
            int vidtipoempresa = 0;
           
        
            vDescripcion = txtDescripcion.Text;            

            txtdescripcionEmpresa = txtDescripcion.Text;
            txtruc = txtRuc.Text;
            // The placeholder yields "0", and every other value comes from a bound id column, so
            // these conversions expect numeric values.
            vidtipodoc = Convert.ToInt32(ddlTipoDoc.SelectedValue);
            vidZona = Convert.ToInt32(ddlIdLugar.SelectedValue);
            vidgiro = Convert.ToInt32(ddlGiroComercial.SelectedValue);
            vidtipoempresa = Convert.ToInt32(ddlTipoEmpresa.SelectedValue);

            vcelular = txtCelular.Text;
            vcontacto = txtContacto.Text;
            vcargo = txtCargo.Text;
            vmail = txtMail.Text;
            vusuario = txtUsuario.Text;

            if (vmail.Length == 0)
            { vmail = ""; }

            if (vcelular.Length == 0)
            { vcelular = ""; }

            if (vcontacto.Length == 0)
            { vcontacto = ""; }

            if (vcargo.Length == 0)
            { vcargo = ""; }


            txttelefono = txtTelefono.Text;
            txtdireccion = txtDireccion.Text;
            vnumero = txtNumero.Text;
            txtobservacion = txtObservacion.Text;



            // Checks run in this order: description, document type, RUC, place, phone, address,
            // business line, company type, user. Each failure shows its message, focuses the
            // control and returns without saving, and each passing check clears its own label.
            // Because checking stops at the first failure, a blank description and a blank phone
            // show only the description message. The phone message appears on the next click, once
            // the description is filled. Mail, cellphone, contact, position, number and
            // observation are optional.
            if (vDescripcion.Length == 0)
            {
                lbltxtDescripcion.Text = "Ingrese una descripcion";
                txtDescripcion.Focus();
                return;
            }
            else
            {
                lbltxtDescripcion.Text = "";
            }

            

            if (vidtipodoc == 0)
            {
                lblTipoDoc.Text = "Ingrese el tipo de docuemnto"; ddlTipoDoc.Focus();
                return;
            }
            else
            {
                lblTipoDoc.Text = "";
            }

            if (txtruc.Length == 0)
            {
                lbltxtRuc.Text = "Ingrese el RUC";
                txtRuc.Focus();
                return;
            }
            else
            {
                lbltxtRuc.Text = "";
            }

            if (vidZona == 0)
            {
                lblddlIdLugar.Text = "Ingrese el lugar"; ddlIdLugar.Focus();
                return;
            }
            else
            {
                lblddlIdLugar.Text = "";
            }

            if (txttelefono.Length == 0)
            {
                lblTelefono.Text = "Ingrese el telefono";
                txtTelefono.Focus();
                return;
            }
            else
            {
                lblTelefono.Text = "";
            }

            if (txtdireccion.Length == 0)
            {
                lblDireccion.Text = "Ingrese la direccion";
                txtDireccion.Focus();
                return;
            }
            else
            {
                lblDireccion.Text = "";
            }

            if (vnumero.Length == 0)
            {
                vnumero = "";
            }
            else
            {
                lblDireccion.Text = "";
            }


            if (vidgiro == 0)
            {
                lblGiro.Text = "Ingrese el Giro Comercial"; ddlGiroComercial.Focus();
                return;
            }
            else
            {
                lblGiro.Text = "";
            }
            if (vidtipoempresa == 0)
            {
                lblTipoEmpresa.Text = "Ingrese el tipo de empresa";
                ddlTipoEmpresa.Focus();
                return;
            }
            else
            {
                lblTipoEmpresa.Text = "";
            }
            if (vusuario.Length == 0)
            {
                lblUsuario.Text = "Ingrese el usuario";
                txtUsuario.Focus();
                return;
            }
            else
            {
                lblUsuario.Text = "";
            }

            if (txtobservacion.Length != 0)
            {
                lbltxtRuc.Text = "";
            }     

            ClienteCD oObjClienteD = new ClienteCD();

            oObjClienteD.nombre = txtdescripcionEmpresa;
            oObjClienteD.Ruc = txtruc;             
            oObjClienteD.IdZona = vidZona;
            oObjClienteD.telefono = txttelefono;
            oObjClienteD.direccion = txtdireccion;
            oObjClienteD.numero = vnumero;
            oObjClienteD.observacion = txtobservacion;
            oObjClienteD.IdDocumento = vidtipodoc;
            oObjClienteD.IdGiroComercial = vidgiro;
            oObjClienteD.IdTipoEmpresa = vidtipoempresa;
            oObjClienteD.celular = vcelular;
            oObjClienteD.contacto = vcontacto;
            oObjClienteD.contactoCargo = vcargo;
            oObjClienteD.mail = vmail;
            oObjClienteD.usuario = vusuario;
           
            string vMensaje = "";

            // Field validation runs before this check. With no client selected, the user first
            // sees field messages and gets "Debe seleccionar un cliente" only once every field
            // passes. lblIdCliente is set by dg_SelectedIndexChanged and cleared by LimPiar and by
            // the delete handler.
            if (lblIdCliente.Text != "")
            {
                oObjClienteD.IdCliente = Convert.ToInt32(lblIdCliente.Text);
                // The business layer's message is shown as returned. The grid is then rebound so
                // it reflects the updated row.
                vMensaje = ClienteCN.ClienteActualizarCN(oObjClienteD);
                lblMensaje.Text = vMensaje;
                dg.DataSource = ClienteCN.ClienteListarCN();
                dg.DataBind();                
            }
            else
            {
                lblMensaje.Text = "Debe seleccionar un cliente";
                return;
            }
            
            // This is reached only after an update. When no client is selected the method returns
            // earlier, so the form keeps its contents. LimPiar clears lblIdCliente, so a further
            // update needs a new row selection.
            LimPiar();          
        }

        /// <summary>
        /// Reads and validates the same fields in the same order as btnModificar_Click, but inserts
        /// a new client through ClienteInsertarCN. It never reads lblIdCliente or sets IdCliente,
        /// so saving while a row is selected creates a new record from the form values. A change to
        /// the validation rules has to be made in both handlers to keep them in step.
        /// </summary>
        protected void cmbGrabar_Click(object sender, ImageClickEventArgs e)
        {
            string vDescripcion = "";            

            string txtdescripcionEmpresa="";
            string txtruc="";
            string txttelefono="";
            string txtdireccion="";
            string vnumero="";
            string txtobservacion = "";
        
            string vcelular = "";
            string vcontacto = "";
            string vcargo = "";
            string vmail = "";
            string vusuario = "";

            int vidZona=0;
            int vidtipodoc=0;
            int vidgiro=0;
            int vidtipoempresa=0;

         

            vDescripcion = txtDescripcion.Text;            

            txtdescripcionEmpresa = txtDescripcion.Text;
            txtruc = txtRuc.Text;
            vidtipodoc = Convert.ToInt32(ddlTipoDoc.SelectedValue);
            vidZona = Convert.ToInt32(ddlIdLugar.SelectedValue);
            vidgiro = Convert.ToInt32(ddlGiroComercial.SelectedValue);
            vidtipoempresa = Convert.ToInt32(ddlTipoEmpresa.SelectedValue);
            
            vcelular =  txtCelular.Text;
            vcontacto = txtContacto.Text;
            vcargo = txtCargo.Text;
            vmail = txtMail.Text;
            vusuario = txtUsuario.Text;

            if (vmail.Length == 0)
            { vmail = ""; }

            if (vcelular.Length == 0)
            { vcelular = ""; }

            if (vcontacto.Length == 0)
            { vcontacto = ""; }

            if (vcargo.Length == 0)
            { vcargo = ""; }
            
            
            txttelefono= txtTelefono.Text;
            txtdireccion = txtDireccion.Text;
            vnumero = txtNumero.Text;
            txtobservacion = txtObservacion.Text;

            

            if (vDescripcion.Length == 0)
            {
                lbltxtDescripcion.Text = "Ingrese una descripcion";
                txtDescripcion.Focus();
                return;
            }
            else
            {
                lbltxtDescripcion.Text = "";
            }

            if (vidtipodoc == 0)
            {
                lblTipoDoc.Text = "Ingrese el tipo de docuemnto"; ddlTipoDoc.Focus();
                return;
            }
            else
            {
                lblTipoDoc.Text ="";
            }

            if (txtruc.Length == 0)
            {
                lbltxtRuc.Text = "Ingrese el RUC";
                txtRuc.Focus();
                return;
            }
            else
            {
                lbltxtRuc.Text = "";
            }

            if (vidZona == 0)
            {
                lblddlIdLugar.Text = "Ingrese el lugar"; ddlIdLugar.Focus();
                return;
            }
            else
            {
                lblddlIdLugar.Text = "";
            }

            if (txttelefono.Length == 0)
            {
                lblTelefono.Text = "Ingrese el telefono";
                txtTelefono.Focus();
                return;
            }
            else
            {
                lblTelefono.Text = "";
            }

            if (txtdireccion.Length == 0)
            {
                lblDireccion.Text = "Ingrese la direccion";
                txtDireccion.Focus();
                return;
            }
            else
            {
                lblDireccion.Text = "";
            }

            if (vnumero.Length == 0)
            {
                vnumero = "";
            }
            else
            {
                lblDireccion.Text = "";
            }


            if (vidgiro == 0)
            {
                lblGiro.Text = "Ingrese el Giro Comercial"; ddlGiroComercial.Focus();                                                                                                                        
                return;
            }
            else
            {
                lblGiro.Text = "";
            }            
            if (vidtipoempresa == 0)
            {
                lblTipoEmpresa.Text = "Ingrese el tipo de empresa";
                ddlTipoEmpresa.Focus();
                return;
            }
            else
            {
                lblTipoEmpresa.Text = "";
            }
            if (vusuario.Length == 0)
            {
                lblUsuario.Text = "Ingrese el usuario";
                txtUsuario.Focus();
                return;
            }
            else
            {
                lblUsuario.Text = "";
            }

            if (txtobservacion.Length != 0)
            {
                lbltxtRuc.Text = "";
            }     

           ClienteCD oObjClienteD = new ClienteCD();

            oObjClienteD.nombre = txtdescripcionEmpresa;
            oObjClienteD.Ruc = txtruc;            
            oObjClienteD.IdZona = vidZona;
            oObjClienteD.telefono = txttelefono ;
            oObjClienteD.direccion = txtdireccion;
            oObjClienteD.numero = vnumero;
            oObjClienteD.observacion = txtobservacion;           
            oObjClienteD.IdDocumento = vidtipodoc;
            oObjClienteD.IdGiroComercial = vidgiro;
            oObjClienteD.IdTipoEmpresa = vidtipoempresa;     
            oObjClienteD.celular = vcelular;
            oObjClienteD.contacto = vcontacto;
            oObjClienteD.contactoCargo = vcargo;
            oObjClienteD.mail = vmail;
            oObjClienteD.usuario = vusuario;
           
            string vMensaje = "";
            // The returned message is not inspected. The form is cleared and the grid reloaded
            // whatever text comes back.
            vMensaje = ClienteCN.ClienteInsertarCN(oObjClienteD);

            lblMensaje.Text = vMensaje;            
            LimPiar();
            dg.DataSource = ClienteCN.ClienteListarCN();
            dg.DataBind();
        }

        /// <summary>
        /// Empties every text box and puts each dropdown back on its placeholder. Setting
        /// SelectedValue to "0" works only because Page_Load inserted the placeholder with that
        /// value. For ddlIdLugar, SelectedIndex 0 selects the same placeholder item. Clearing
        /// lblIdCliente drops the selection that btnModificar_Click depends on.
        /// </summary>
        private void LimPiar()
        {          
            txtDescripcion.Text = "";
            txtRuc.Text = "";
            ddlTipoDoc.SelectedValue = "0";
            txtNumero.Text = "";
            lblIdCliente.Text = "";
            ddlIdLugar.SelectedIndex =0;
            txtTelefono.Text = "";
            txtDireccion.Text = "";            
            txtObservacion.Text = "";
            ddlGiroComercial.SelectedValue = "0";
            ddlTipoEmpresa.SelectedValue = "0";
            txtCelular.Text = "";
            txtContacto.Text = "";
            txtCargo.Text = "";
            txtMail.Text = "";
            txtUsuario.Text = "";
        }

        protected void DGEdificio_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the client in the selected grid row. The id is read from cell 1, the same column
        /// dg_SelectedIndexChanged copies into lblIdCliente. The null check covers a click made
        /// before any row was selected.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            int vidCliente=0;
            string strid = "";
            string vMensajeCliente = "";

            if (dg.SelectedRow == null)
            {
                lblMensaje.Text = "Debe seleccionar un cliente";
                return;
            }
            strid = dg.SelectedRow.Cells[1].Text;
            vidCliente = Convert.ToInt32(strid);

            // The id goes straight to ClienteEliminarCN without confirmation, and the returned
            // text is shown as the result.
            vMensajeCliente = ClienteCN.ClienteEliminarCN(vidCliente);

            lblMensaje.Text = vMensajeCliente;

            // Only the selection, the id label, the description, the RUC and the place are reset
            // here. Unlike LimPiar, the other inputs keep their current text.
            lblIdCliente.Text = "";
            dg.SelectedIndex = -1;

            txtDescripcion.Text = "";
            txtRuc.Text = "";
            ddlIdLugar.SelectedIndex = 0;

            // SelectedIndex is set to -1 before rebinding, so no row stays selected. The reload
            // drops the removed client from the list.
            dg.DataSource = ClienteCN.ClienteListarCN();
            dg.DataBind();
        }


        /// <summary>
        /// Copies the selected grid row into the form. Cell 1 is the id, 2 the name, 4 the RUC, 6
        /// the phone, 7 the address, 8 the observation, 9 the place id, 10 the document type id, 11
        /// the mail, 12 the business line id and 13 the company type id. Cells 14 to 18 hold
        /// cellphone, contact, position, number and user, and cells 3 and 5 are not read.
        /// Reordering the grid columns breaks this mapping.
        /// </summary>
        protected void dg_SelectedIndexChanged(object sender, EventArgs e)
        {
            string vidCliente = "";
            
            string vnombre = "";
            string vruc = "";
            
            string vtelefono = "";
            string vdireccion = "";
            string vnumero = "";
            string vobservacion = "";

            string vIdTipoDocumento = "";
            string vidZona = "";

            string vIdGiroComercial = "";
            string vIdTipoEmpresa = "";

            string vcelular = "";
            string vcontacto = "";
            string vcontactoCargo = "";
            string vmail = "";
            string vusuario = "";

            vidCliente = dg.SelectedRow.Cells[1].Text;
            vnombre = dg.SelectedRow.Cells[2].Text;
            vruc = dg.SelectedRow.Cells[4].Text;

            vidZona = dg.SelectedRow.Cells[9].Text;
            vtelefono = dg.SelectedRow.Cells[6].Text;            
            vdireccion = dg.SelectedRow.Cells[7].Text;
            vobservacion = dg.SelectedRow.Cells[8].Text;
            vIdTipoDocumento = dg.SelectedRow.Cells[10].Text;

            vmail = dg.SelectedRow.Cells[11].Text;
            vIdGiroComercial = dg.SelectedRow.Cells[12].Text;
            vIdTipoEmpresa = dg.SelectedRow.Cells[13].Text;

            vcelular = dg.SelectedRow.Cells[14].Text;
            vcontacto = dg.SelectedRow.Cells[15].Text;
            vcontactoCargo = dg.SelectedRow.Cells[16].Text;
            vnumero = dg.SelectedRow.Cells[17].Text;
            vusuario = dg.SelectedRow.Cells[18].Text;

            // A GridView renders an empty bound cell as "&nbsp;", so such cells become empty
            // strings here. Otherwise HtmlDecode below would put a non-breaking space into the
            // text box, which would then count as a filled field. Name, RUC and the dropdown ids
            // are not normalized this way.
            if (vtelefono == "&nbsp;" || vtelefono.Length == 0)
            { vtelefono = ""; }

            if (vdireccion == "&nbsp;" || vdireccion.Length == 0)
            { vdireccion = ""; }


            if (vnumero == "&nbsp;" || vnumero.Length == 0)
            { vnumero = ""; }


            if (vobservacion == "&nbsp;" || vobservacion.Length == 0)
            { vobservacion = ""; }

            Convert.ToInt32(vidCliente);

            

            if (vmail == "&nbsp;" || vmail.Length == 0)
            {
                vmail = "";
            }
            if (vcelular == "&nbsp;" || vcelular.Length == 0)
            {
                vcelular = "";
            }
            if (vcontacto == "&nbsp;" || vcontacto.Length == 0)
            {
                vcontacto = "";
            }
            if (vcontactoCargo == "&nbsp;" || vcontactoCargo.Length == 0)
            {
                vcontactoCargo = "";
            }
            if (vusuario == "&nbsp;" || vusuario.Length == 0)
            {
                vusuario = "";
            }
                    
            // This label is what links the form to a record: a later Modificar click converts it
            // to the IdCliente that gets updated.
            lblIdCliente.Text = vidCliente;

            // Bound cell text is HTML-encoded, so HtmlDecode turns entities back into characters
            // before editing. Without it, a name containing "&" would appear as "&amp;" and be
            // saved that way on update.
            txtDescripcion.Text = Server.HtmlDecode(vnombre);
            txtRuc.Text = Server.HtmlDecode(vruc);

            
            // The raw cell text must match one of the values bound in Page_Load, or setting
            // SelectedValue throws. The same holds for the document type, business line and
            // company type lists below.
            ddlIdLugar.SelectedValue = vidZona;
            txtTelefono.Text = Server.HtmlDecode(vtelefono);
            txtDireccion.Text = Server.HtmlDecode(vdireccion);

            txtNumero.Text = Server.HtmlDecode(vnumero);

            txtObservacion.Text = Server.HtmlDecode(vobservacion);
            ddlTipoDoc.SelectedValue = vIdTipoDocumento;

            ddlGiroComercial.SelectedValue = vIdGiroComercial;
            ddlTipoEmpresa.SelectedValue = vIdTipoEmpresa;
            

            txtMail.Text = Server.HtmlDecode(vmail);
            txtCelular.Text = Server.HtmlDecode(vcelular);
            txtContacto.Text = Server.HtmlDecode(vcontacto);
            txtCargo.Text = Server.HtmlDecode(vcontactoCargo);
            txtUsuario.Text = Server.HtmlDecode(vusuario);
        }
    }
}
