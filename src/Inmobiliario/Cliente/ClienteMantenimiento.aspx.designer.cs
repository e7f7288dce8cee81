namespace Inmobiliario.Cliente
{
    public partial class ClienteMantenimiento
    {
        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
        protected global::System.Web.UI.WebControls.Label lbltxtDescripcion;
        protected global::System.Web.UI.WebControls.ImageButton cmbGrabar;
        protected global::System.Web.UI.WebControls.DropDownList ddlTipoDoc;
        protected global::System.Web.UI.WebControls.Label lblTipoDoc;
        protected global::System.Web.UI.WebControls.TextBox txtRuc;
        protected global::System.Web.UI.WebControls.Label lbltxtRuc;
        protected global::System.Web.UI.WebControls.DropDownList ddlIdLugar;
        protected global::System.Web.UI.WebControls.Label lblddlIdLugar;
        protected global::System.Web.UI.WebControls.ImageButton btnModificar;
        protected global::System.Web.UI.WebControls.TextBox txtTelefono;
        protected global::System.Web.UI.WebControls.Label lblTelefono;
        protected global::System.Web.UI.WebControls.TextBox txtCelular;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::System.Web.UI.WebControls.Label lblDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtNumero;
        protected global::System.Web.UI.WebControls.DropDownList ddlGiroComercial;
        protected global::System.Web.UI.WebControls.Label lblGiro;
        protected global::System.Web.UI.WebControls.DropDownList ddlTipoEmpresa;
        protected global::System.Web.UI.WebControls.Label lblTipoEmpresa;
        protected global::System.Web.UI.WebControls.TextBox txtContacto;
        protected global::System.Web.UI.WebControls.TextBox txtCargo;
        protected global::System.Web.UI.WebControls.TextBox txtMail;
        protected global::System.Web.UI.WebControls.TextBox txtUsuario;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::System.Web.UI.WebControls.TextBox txtObservacion;
        protected global::System.Web.UI.WebControls.Label lblIdCliente;
        protected global::System.Web.UI.WebControls.Label lblMensaje;
        protected global::System.Web.UI.WebControls.GridView dg;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
