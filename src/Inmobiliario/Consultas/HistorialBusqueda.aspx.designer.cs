namespace Inmobiliario.Consultas
{
    public partial class HistorialBusqueda
    {
        protected global::System.Web.UI.WebControls.Image Image1;

        protected global::System.Web.UI.WebControls.Button btncancelar;

        protected global::System.Web.UI.WebControls.RadioButton rbOficina;

        protected global::System.Web.UI.WebControls.RadioButton rbTerreno;

        protected global::System.Web.UI.WebControls.RadioButton rbLocalComercial;

        protected global::System.Web.UI.WebControls.DropDownList ddlTipoTerreno;

        protected global::System.Web.UI.WebControls.DropDownList ddlTipoLocal;

        protected global::System.Web.UI.WebControls.TextBox txtMetraje;

        protected global::System.Web.UI.WebControls.TextBox txtCosto;

        protected global::System.Web.UI.WebControls.RadioButton rbEstadoReal;

        protected global::System.Web.UI.WebControls.DropDownList ddlEstado;

        protected global::System.Web.UI.WebControls.RadioButton rbEstadoPotencial;

        protected global::System.Web.UI.WebControls.DropDownList ddlEstadoPotencial;

        protected global::System.Web.UI.WebControls.TextBox txtFecha;

        protected global::System.Web.UI.WebControls.ImageButton btnCalendario;

        protected global::System.Web.UI.WebControls.Calendar Calendar1;

        protected global::System.Web.UI.WebControls.GridView DGParametros;

        protected global::System.Web.UI.WebControls.DropDownList ddlLugar;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton4;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton5;

        protected global::System.Web.UI.WebControls.ListBox lstLugar;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

        protected global::System.Web.UI.WebControls.Label lblMensaje;

        protected global::System.Web.UI.WebControls.GridView DGCp;
    }
}
