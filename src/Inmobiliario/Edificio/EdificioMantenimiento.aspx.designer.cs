namespace Inmobiliario.Edificio
{
    public partial class EdificioMantenimiento
    {
        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
        protected global::System.Web.UI.WebControls.Label lbltxtDescripcion;
        protected global::System.Web.UI.WebControls.ImageButton cmbGrabar;
        protected global::System.Web.UI.WebControls.TextBox txtPropietario;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtNumero;
        protected global::System.Web.UI.WebControls.DropDownList ddlIdLugar;
        protected global::System.Web.UI.WebControls.Label lblddlIdLugar;
        protected global::System.Web.UI.WebControls.TextBox txtPisos;
        protected global::System.Web.UI.WebControls.Label lbltxtPisos;
        protected global::System.Web.UI.WebControls.ImageButton btnModificar;
        protected global::System.Web.UI.WebControls.TextBox txtCosto;
        protected global::System.Web.UI.WebControls.Label lbltxtCosto;
        protected global::System.Web.UI.WebControls.FileUpload fu1;
        protected global::System.Web.UI.WebControls.Button btnVerImagen1;
        protected global::System.Web.UI.WebControls.Label lblImagen1;
        protected global::System.Web.UI.WebControls.Label lblRuta1;
        protected global::System.Web.UI.WebControls.Image Image1;
        protected global::System.Web.UI.WebControls.FileUpload fu2;
        protected global::System.Web.UI.WebControls.Button btnImagen2;
        protected global::System.Web.UI.WebControls.Label lblImagen2;
        protected global::System.Web.UI.WebControls.Label lblRuta2;
        protected global::System.Web.UI.WebControls.Image Image2;
        protected global::System.Web.UI.WebControls.GridView DGParametros;
        protected global::System.Web.UI.WebControls.Label lblMensaje;
        protected global::System.Web.UI.WebControls.Label lblIdEdificio;
        protected global::System.Web.UI.WebControls.GridView DGEdificio;
        protected global::System.Web.UI.WebControls.GridView DGEdificioParametros;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.Label lblTexto;
        protected global::System.Web.UI.WebControls.GridView dg1;
        protected global::System.Web.UI.WebControls.Button btncancelar;
    }
}
