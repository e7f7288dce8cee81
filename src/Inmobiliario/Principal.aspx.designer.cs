namespace Inmobiliario
{
    public partial class Principal
    {
        protected global::System.Web.UI.WebControls.Panel pnlIngreso;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.TextBox txtClave;
        protected global::System.Web.UI.WebControls.Button btnIngresar;
        protected global::System.Web.UI.WebControls.Label lblMensaje;
        protected global::System.Web.UI.WebControls.Panel pnlEnlaces;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::System.Web.UI.WebControls.HyperLink lnkEdificio;
        protected global::System.Web.UI.WebControls.HyperLink lnkTerreno;
        protected global::System.Web.UI.WebControls.HyperLink lnkAlquilerVenta;
        protected global::System.Web.UI.WebControls.HyperLink lnkOficinaConsulta;
        protected global::System.Web.UI.WebControls.HyperLink lnkHistorial;
        protected global::System.Web.UI.WebControls.HyperLink lnkCliente;
    }
}
