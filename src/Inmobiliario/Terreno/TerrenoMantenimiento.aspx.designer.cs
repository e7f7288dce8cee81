namespace Inmobiliario.Terreno
{
    public partial class TerrenoMantenimiento
    {
        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
        protected global::System.Web.UI.WebControls.Label lblDescripcion;
        protected global::System.Web.UI.WebControls.ImageButton cmbGrabar;
        protected global::System.Web.UI.WebControls.TextBox txtPropietario;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtNumero;
        protected global::System.Web.UI.WebControls.DropDownList ddlIdLugar;
        protected global::System.Web.UI.WebControls.Label lblddlIdLugar;
        protected global::System.Web.UI.WebControls.DropDownList ddlTipoTerreno;
        protected global::System.Web.UI.WebControls.Label lblTipoTerreno;
        protected global::System.Web.UI.WebControls.TextBox txtMetraje;
        protected global::System.Web.UI.WebControls.Label lblMetraje;
        protected global::System.Web.UI.WebControls.ImageButton btnModificar;
        protected global::System.Web.UI.WebControls.TextBox txtCosto;
        protected global::System.Web.UI.WebControls.Label lblCosto;
        protected global::System.Web.UI.WebControls.TextBox txtCantidadPisos;
        protected global::System.Web.UI.WebControls.Label lblCantidadPisos;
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
        protected global::System.Web.UI.WebControls.Label lblIdOficina;
        protected global::System.Web.UI.WebControls.Label lblMensaje;
        protected global::System.Web.UI.WebControls.DropDownList ddplParametros;
        protected global::System.Web.UI.WebControls.TextBox txtCantidad;
        protected global::System.Web.UI.WebControls.TextBox txtCostoParametro;
        protected global::System.Web.UI.WebControls.Button btnAgregarParametro;
        protected global::System.Web.UI.WebControls.GridView DG;
        protected global::System.Web.UI.WebControls.GridView DGOficinaParametros;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
