/*
 * Lets a signed-in offerer or administrator search offices, land plots or commercial premises and
 * record an operation for one of the results. Page_Load fills every list on the first request
 * only. The property-type radios swap the parameter grid and the visible type list, and Consultar
 * turns the chosen state, location, area, cost, type and checked parameters into SQL fragments
 * that OficinaCN runs. Grid row buttons carry their row index in TabIndex, which the select and
 * photo handlers read back, and ImageButton2 validates and inserts the operation before calling
 * Consultar, which also clears the operation fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CapaNegocio;
using CapaDatos;

namespace Inmobiliario.Proceso
{
    public partial class AlquilerVenta : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string usuario  = "";
            // A missing session entry converts to an empty string, and that string goes to both
            // role lookups.
            usuario = Convert.ToString(Session["user"]);
            int IdOfertante = 0;
            int IdAdministrador = 0;
            IdOfertante = OperacionCN.EsOfertanteCN(usuario);
            IdAdministrador = OperacionCN.EsAdministradorCN(usuario);

            // The user must be an offerer or an administrator, or both lookups return 0 and the
            // user is sent to the main page. Response.Redirect ends the response, so nothing below
            // runs for them; this check runs on postbacks too.
            if (IdOfertante == 0 && IdAdministrador == 0)
            {
                Response.Redirect("../Principal.aspx");
            }
            // Lists and grids are bound only on the first request; on postbacks they keep their
            // items from view state.
            if (!IsPostBack)
            {

                // LoadGrid binds DGParametros with the general parameter list, and the office
                // branch below rebinds it, so the page opens showing office parameters to match
                // the office radio checked here.
                LoadGrid();

                rbOficina.Checked = true;
                rbEstadoReal.Checked = true;
                if (rbOficina.Checked)
                {
                    DGParametros.DataSource = EdificioCN.ParametrosOficinaListarCN();
                    DGParametros.DataBind();
                }

                // The date picker for the projected-state search date starts hidden; btnCalendario
                // toggles it.
                Calendar1.Visible = false;

                DataTable dt = new DataTable();
                dt = LocalComercialCN.TipoLocalListarCN();

                ddlTipoLocal.DataSource = dt;
                ddlTipoLocal.DataTextField = "descripcion";
                ddlTipoLocal.DataValueField = "IdTipoLocal";
                ddlTipoLocal.DataBind();
                ddlTipoLocal.DataBind();
                // The placeholder goes first with value "0"; the handlers treat "0" as nothing
                // chosen, so Consultar adds no type filter for it.
                ddlTipoLocal.Items.Insert(0, new ListItem("-Seleccione un tipo de local-", "0"));


                dt = TerrenoCN.TerrenoTiposListarCN();

                ddlTipoTerreno.DataSource = dt;
                ddlTipoTerreno.DataTextField = "descripcion";
                ddlTipoTerreno.DataValueField = "IdTipoTerreno";
                ddlTipoTerreno.DataBind();
                ddlTipoTerreno.DataBind();
                ddlTipoTerreno.Items.Insert(0, new ListItem("-Seleccione el tipo de terreno-", "0"));
            }
           
        }

        /// <summary>
        /// Binds the lists shared by all property types; it is called only from the first-request
        /// path of Page_Load.
        /// </summary>
        private void LoadGrid()
        {

            DGParametros.DataSource = EdificioCN.ParametrosListarCN();
            DGParametros.DataBind();

            DataTable dt = new DataTable();
            dt = EdificioCN.LugarListarCN();

            ddlLugar.DataSource = dt;
            ddlLugar.DataTextField = "descripcion";
            ddlLugar.DataValueField = "idubigeo";
            ddlLugar.DataBind();
            ddlLugar.DataBind();
            ddlLugar.Items.Insert(0, new ListItem("-Seleccione un lugar-", "0"));

            // The same states table feeds both the real and the projected state lists, so their
            // ids match.
            dt = OficinaCN.EstadosListarCN();
            ddlEstado.DataSource = dt;
            ddlEstado.DataTextField = "descripcion";
            ddlEstado.DataValueField = "idEstado";
            ddlEstado.DataBind();
            ddlEstado.DataBind();
            ddlEstado.Items.Insert(0, new ListItem("-Seleccione un estado-", "0"));

            ddlEstadoPotencial.DataSource = dt;
            ddlEstadoPotencial.DataTextField = "descripcion";
            ddlEstadoPotencial.DataValueField = "idEstado";
            ddlEstadoPotencial.DataBind();
            ddlEstadoPotencial.DataBind();
            ddlEstadoPotencial.Items.Insert(0, new ListItem("-Seleccione un estado potencial-", "0"));


            dt = ClienteCN.ClienteListarCN();
            ddlCliente.DataSource = dt;
            ddlCliente.DataTextField = "descripcion";
            ddlCliente.DataValueField = "IdCliente";
            ddlCliente.DataBind();
            ddlCliente.DataBind();
            ddlCliente.Items.Insert(0, new ListItem("-Seleccione un cliente-", "0"));

            dt = OperacionCN.TipoOperacionListarCN();
            ddlTipoOperacion.DataSource = dt;
            ddlTipoOperacion.DataTextField = "descripcion";
            ddlTipoOperacion.DataValueField = "IdTipoOperacion";
            ddlTipoOperacion.DataBind();
            ddlTipoOperacion.DataBind();
            ddlTipoOperacion.Items.Insert(0, new ListItem("-Seleccione tipo de operacion-", "0"));


            // Both type lists stay hidden until the land or commercial radio shows the matching
            // one.
            ddlTipoTerreno.Visible = false;
            ddlTipoLocal.Visible = false;
            
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Clears any earlier message before searching; Consultar may set a new one when area
            // or cost is not a number.
            lblMensaje.Text = "";
            Consultar();
        }

        /// <summary>
        /// Choosing the real-state radio resets the projected list to its placeholder, so only one
        /// state selection stays set.
        /// </summary>
        protected void rbEstadoReal_CheckedChanged(object sender, EventArgs e)
        {
            ddlEstadoPotencial.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pairing the other way: choosing the projected-state radio resets the real-state
        /// list.
        /// </summary>
        protected void rbEstadoPotencial_CheckedChanged(object sender, EventArgs e)
        {
            ddlEstado.SelectedIndex = 0;
        }


        protected void btnParametros_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Each property-type radio rebinds DGParametros with that type's parameters, which drops
        /// any checked boxes. It resets both type lists to their "0" placeholders and shows only
        /// the matching type list. This handler and the next two act only when their radio became
        /// checked.
        /// </summary>
        protected void rbOficina_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOficina.Checked)
            {
                DGParametros.DataSource = EdificioCN.ParametrosOficinaListarCN();
                DGParametros.DataBind();

                ddlTipoTerreno.SelectedIndex = 0;
                ddlTipoLocal.SelectedIndex = 0;

                ddlTipoTerreno.Visible = false;
                ddlTipoLocal.Visible = false;

            }
        }

        protected void rbTerreno_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTerreno.Checked)
            {
                DGParametros.DataSource = TerrenoCN.ParametrosTerrenoListarCN();
                DGParametros.DataBind();

                ddlTipoTerreno.SelectedIndex = 0;
                ddlTipoLocal.SelectedIndex = 0;

                ddlTipoTerreno.Visible = true;
                ddlTipoLocal.Visible = false;

            }
        }

        protected void rbLocalComercial_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLocalComercial.Checked)
            { 
                DGParametros.DataSource = LocalComercialCN.ParametrosLocalListarCN();
                DGParametros.DataBind();

                ddlTipoTerreno.SelectedIndex = 0;
                ddlTipoLocal.SelectedIndex = 0;

                ddlTipoTerreno.Visible = false;
                ddlTipoLocal.Visible = true;

            }
        }

        /// <summary>
        /// Toggles the calendar on each click; Calendar2 and Calendar3 below follow the same
        /// pattern for the operation dates.
        /// </summary>
        protected void btnCalendario_Click(object sender, ImageClickEventArgs e)
        {
            if (Calendar1.Visible)
            {
                Calendar1.Visible = false;
            }
            else
            {
                Calendar1.Visible = true;
            }
        }

        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            // Writes the date in the current culture's short format; Consultar passes this text
            // unchanged to the projected query.
            txtFecha.Text = Calendar1.SelectedDate.ToShortDateString();
            Calendar1.Visible = false;
        }

        /// <summary>
        /// Stores each data row's DataItemIndex in the TabIndex of its two image buttons, cast to
        /// short, so their click handlers can tell which row was clicked. Only data rows are
        /// handled.
        /// </summary>
        protected void DGCp_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lnkEdit = (ImageButton)e.Row.FindControl("btnverobs");
                lnkEdit.TabIndex = (short)(e.Row.DataItemIndex);

                ImageButton lnkEdit2 = (ImageButton)e.Row.FindControl("btnVerFoto");
                lnkEdit2.TabIndex = (short)(e.Row.DataItemIndex);
            }
        }

        protected void btnverobs_Click(object sender, ImageClickEventArgs e)
        {
            // Reads back the row index stored at bind time and uses it to index DataKeys; the
            // row's "ID" value becomes the property id that ImageButton2 later parses.
            int rowIndex = ((ImageButton)sender).TabIndex;
            int idpropiedad = Convert.ToInt32(DGCp.DataKeys[rowIndex].Values["ID"]);
            txtIdPropiedad.Text = Convert.ToString(idpropiedad);
        }


        protected void btnVerFoto_Click(object sender, ImageClickEventArgs e)
        {
            // Same TabIndex lookup, but takes the photo file name from the row's "RutaFoto" key.
            int rowIndex = ((ImageButton)sender).TabIndex;
            string nomFoto = "";
            string rutaFoto = "";

            nomFoto = Convert.ToString(DGCp.DataKeys[rowIndex].Values["RutaFoto"]);

            // Clearing the URL first keeps a row without a photo from showing the previous row's
            // image.
            Image1.ImageUrl = "";

            // The folder comes from the property-type radio as it is now; for example, land with
            // file "a.jpg" gives "~/FotosTerreno/a.jpg".
            if (rbOficina.Checked)
            {
                rutaFoto = "~/FotosOficina/";
            }
            else if (rbTerreno.Checked)
            {
                rutaFoto = "~/FotosTerreno/";
            }
            else if (rbLocalComercial.Checked)
            {
                rutaFoto = "~/FotosLocal/";
            }


            // An empty name or the literal "&nbsp;" leaves the image URL empty.
            if (nomFoto.Length > 0 && nomFoto != "&nbsp;")
            {
                Image1.ImageUrl = rutaFoto + nomFoto;
            }

            // Calls the client-side openVentana_msj function after the postback to show the photo
            // window; btncancelar registers its closing script under the same key.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "ScriptManager1", "javascript:openVentana_msj();", true);

        }

        protected void btnCalendario2_Click(object sender, ImageClickEventArgs e)
        {
            if (Calendar2.Visible)
            {
                Calendar2.Visible = false;
            }
            else
            {
                Calendar2.Visible = true;
            }
        }

        protected void btnCalendario3_Click(object sender, ImageClickEventArgs e)
        {
            if (Calendar3.Visible)
            {
                Calendar3.Visible = false;
            }
            else
            {
                Calendar3.Visible = true;
            }
        }

        protected void Calendar2_SelectionChanged(object sender, EventArgs e)
        {
            txtFechaIni.Text = Calendar2.SelectedDate.ToShortDateString();
            Calendar2.Visible = false;
        }

        protected void Calendar3_SelectionChanged(object sender, EventArgs e)
        {
            txtFechaFin.Text = Calendar3.SelectedDate.ToShortDateString(); ;
            Calendar3.Visible = false;
        }

        /// <summary>
        /// Registers an operation for the property id in txtIdPropiedad. Checks run in order:
        /// property id, operation type, client, start date, end date. The first failure sets its
        /// message, focuses its field and returns, so later labels keep their old text.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            int IdOficina = 0;

            // The id must parse as an int; the empty box left by the clearing steps fails here
            // with "Escoja una propiedad".
            if (!int.TryParse(txtIdPropiedad.Text, out IdOficina))
            {
                lblMensaje.Text = "Escoja una propiedad";
                txtIdPropiedad.Focus();
                return;
            }

            int IdOperacion = 0;
            int IdCliente = 0;

            // "0" is the placeholder value inserted by LoadGrid, so it means no operation type was
            // chosen; the client check below works the same way.
            IdOperacion = Convert.ToInt32(ddlTipoOperacion.SelectedValue);
            if (IdOperacion == 0)
            {
                lblTipoOperacion.Text = "Escoja una operacion";
                ddlTipoOperacion.Focus();
                return;
            }
            else 
            {
                lblTipoOperacion.Text = "";
            }

            IdCliente = Convert.ToInt32(ddlCliente.SelectedValue);
            if (IdCliente == 0)
            {
                lblCliente.Text = "Escoja un cliente";
                ddlCliente.Focus();
                return;
            }
            else
            {
                lblCliente.Text = "";
            }


            string fecha = "";
            string fechaFin = "";


            // Only emptiness is checked here; the text is parsed further down by
            // Convert.ToDateTime in the current culture, the same culture the calendars used to
            // write it.
            if (txtFechaIni.Text.Length == 0)
            {
                lblFechaIni.Text = "Ingrese la fecha de inicio";
                txtFechaIni.Focus();
                return;
            }
            else
            {
                fecha = txtFechaIni.Text;
                lblFechaIni.Text = "";
            }
            if (txtFechaFin.Text.Length == 0)
            {
                lblFechaFin.Text = "Ingrese la fecha de fin";
                txtFechaFin.Focus();
                return;
            }
            else
            {
                fechaFin = txtFechaFin.Text;
                lblFechaFin.Text = "";
            }


            // The one selected id goes into exactly one of the three property fields, chosen by
            // the type radio, and the other two are set to 0. For example, with land checked and
            // txtIdPropiedad "12", IdTerreno is 12 and IdOficina and IdLocalComercial are 0.
            OperqacionCD obJOperacion = new OperqacionCD();
            obJOperacion.IdCliente = IdCliente;
            obJOperacion.IdTipo = IdOperacion;
            obJOperacion.Fecha = Convert.ToDateTime(fecha);
            obJOperacion.FechaFin = Convert.ToDateTime(fechaFin);

            if (rbOficina.Checked)
            {
                obJOperacion.IdOficina = IdOficina;
                obJOperacion.IdTerreno = 0;
                obJOperacion.IdLocalComercial = 0;
            }

            if (rbTerreno.Checked)
            {
                obJOperacion.IdOficina = 0;
                obJOperacion.IdTerreno = IdOficina;
                obJOperacion.IdLocalComercial = 0;
            }

            if (rbLocalComercial.Checked)
            {
                obJOperacion.IdOficina = 0;
                obJOperacion.IdTerreno = 0;
                obJOperacion.IdLocalComercial = IdOficina;
            }

            string rpta = "";
            // Whatever text OperacionInsertarCN returns is shown to the user as the result.
            rpta = OperacionCN.OperacionInsertarCN(obJOperacion);

            lblMensaje.Text = rpta;

            ///limpiar proceso
            txtIdPropiedad.Text = "";
            ddlTipoOperacion.SelectedValue = "0";
            ddlCliente.SelectedValue = "0";
            txtFechaIni.Text = "";
            txtFechaFin.Text = "" ;
            // Resetting the calendars to today keeps their selected date in step with the emptied
            // date boxes.
            Calendar2.SelectedDate = DateTime.Today;
            Calendar3.SelectedDate = DateTime.Today;

            // Running the search again refreshes the grid after the insert; Consultar also clears
            // the operation fields and their labels.
            Consultar();
        
        }

        /// <summary>
        /// Builds the search filters and binds DGCp. condicion is the WHERE text for the real-state
        /// query and condicion2 the filter text for the projected query. Both receive the same
        /// location, area, cost and type clauses, but only condicion starts with "where".
        /// parametros ends up as a join clause or empty, and invalid area or cost returns before
        /// the grid is rebound or the operation fields are cleared.
        /// </summary>
        private void Consultar()
        {
            int EstadoReal = 0;
            int EstadoPotencial = 0;
            string condicion = "";
            string condicion2 = "";
            EstadoReal = Convert.ToInt32(ddlEstado.SelectedValue);
            EstadoPotencial = Convert.ToInt32(ddlEstadoPotencial.SelectedValue);

            // Even with no real state chosen the text needs a where for later "and" clauses to
            // attach to, so it matches any state other than 0; choosing state 3 gives " where
            // epo.IdEstado=3" instead.
            if (EstadoReal == 0)
            {
                condicion = " where epo.IdEstado<>0 ";
            }
            else
            {
                condicion = " where  epo.IdEstado=" + EstadoReal;
            }
            // condicion2 gets a state clause only when a projected state is chosen; otherwise it
            // stays empty or starts with the location clause.
            if (EstadoPotencial != 0)
            {
                condicion2 = " and epo.IdEstado=" + EstadoPotencial;
            }


            decimal metraje = 0;
            decimal metrajeMinimo = 0;
            decimal metrajeMaximo = 0;

            decimal costo = 0;
            decimal costoMinimo = 0;
            decimal costoMaximo = 0;

            string tabla = "";

            // Runs when lstLugar has at least one item. The list holds location names only, so
            // each name is mapped back to an id. For example, items "A" then "B" with ids 5 and 7
            // are read last to first, giving "7,5,", trimmed to "7,5", and the clause " and
            // u.IdUbigeo in (7,5 )".
            if (lstLugar.Items.Count-1 != -1)
            {
                string lugar = "";
                string lugarid = "";
                string ubigeos = "";

                for (int i = lstLugar.Items.Count - 1; i >= 0; i--)
                {
                    lugar = lstLugar.Items[i].ToString();

                    lugarid = Convert.ToString(EdificioCN.LugarNombreIdCN(lugar));
                    ubigeos = ubigeos + lugarid + ",";
                }
                ubigeos = ubigeos.Substring(0, ubigeos.Length - 1);
                condicion = condicion + " and u.IdUbigeo in (" + ubigeos + " )";
                condicion2 = condicion2 + " and u.IdUbigeo in (" + ubigeos + " )";
            }


            // An empty box means no area filter; non-numeric text sets the message and stops the
            // search.
            if (txtMetraje.Text.Length != 0 && !decimal.TryParse(txtMetraje.Text, out metraje))
            {
                lblMensaje.Text = "Ingrese un metraje valido";
                return;
            }
            if (txtMetraje.Text.Length != 0)
            {
                metraje = Convert.ToDecimal(txtMetraje.Text);
                // The range is 15% either side of the value typed; for example, 100 gives 85 to
                // 115, added as " and (metraje>=85 and metraje<=115) ".
                metrajeMinimo = metraje - metraje * 15 / 100;
                metrajeMaximo = metraje + metraje * 15 / 100;

                condicion = condicion + " and (metraje>=" + metrajeMinimo + " and metraje<=" + metrajeMaximo + ") ";
                condicion2 = condicion2 + " and (metraje>=" + metrajeMinimo + " and metraje<=" + metrajeMaximo + ") ";

            }



            if (txtCosto.Text.Length != 0 && !decimal.TryParse(txtCosto.Text, out costo))
            {
                lblMensaje.Text = "Ingrese un costo valido";
                return;
            }
            if (txtCosto.Text.Length != 0)
            {
                costo = Convert.ToDecimal(txtCosto.Text);
                // Cost uses the same 15% window on epo.costo; for example, 2000 gives 1700 to
                // 2300.
                costoMinimo = costo - costo * 15 / 100;
                costoMaximo = costo + costo * 15 / 100;
              
                condicion = condicion + " and (epo.costo>=" + costoMinimo + " and epo.costo<=" + costoMaximo + ") ";
                condicion2 = condicion2 + " and (epo.costo>=" + costoMinimo + " and epo.costo<=" + costoMaximo + ") ";
            
            }


            string parametros = "";

            // Collects the id in the second cell of every row whose CheckBox1 is checked,
            // comma-separated; for example, rows 2 and 5 checked give "2,5," before the trailing
            // comma is removed.
            foreach (GridViewRow row in DGParametros.Rows)
            {
                CheckBox chkBxSelect = (CheckBox)row.FindControl("CheckBox1");
                if (chkBxSelect != null && chkBxSelect.Checked)
                {
                    Int32 idOficina = Convert.ToInt32(row.Cells[1].Text);
                    parametros = parametros + row.Cells[1].Text + ",";
                }
            }

            // Removing the trailing comma lets the list sit inside "in (...)".
            if (parametros.Length != 0 && parametros != "0")
            {
                parametros = parametros.Substring(0, parametros.Length - 1);
            }


            // Real-state search: the view name follows the property type, and a non-empty
            // parameter list becomes an inner join to that type's parameter table aliased op, so
            // only properties linked to a checked parameter are returned.
            if (rbEstadoReal.Checked)
            {
                if (rbOficina.Checked)
                {
                    tabla = "OficinaEstadoListar";

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join OficinaParametros op on epo.IdPisoOficina=op.IdOficina and op.IdParametros in (" + parametros + ")";
                    }

                }
                if (rbTerreno.Checked)
                {
                    tabla = "TerrenoEstadoListar";


                    string tipoTerreno = "";
                    tipoTerreno = ddlTipoTerreno.SelectedValue;
                    int idTipoTerreno;
                    // The type filter applies only when a real type id is chosen; the placeholder
                    // "0" adds nothing.
                    if (tipoTerreno != "0" && int.TryParse(tipoTerreno, out idTipoTerreno))
                    {

                        condicion = condicion + " and IdTipoTerreno=" + idTipoTerreno;
                        condicion2 = condicion2 + " and IdTipoTerreno=" + idTipoTerreno;

                    }

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join TerrenoParametros op on epo.IdTerreno=op.IdTerreno and op.IdParametros in (" + parametros + ")";
                    }

                }
                if (rbLocalComercial.Checked)
                {
                    tabla = "LocalComercialEstadoListar";

                    string tipoLocal = "";
                    tipoLocal = ddlTipoLocal.SelectedValue;
                    int idTipoLocal;

                    if (tipoLocal != "0" && int.TryParse(tipoLocal, out idTipoLocal))
                    {

                        condicion = condicion + " and IdTipoLocal=" + idTipoLocal;
                        condicion2 = condicion2 + " and IdTipoLocal=" + idTipoLocal;

                    }

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join LocalParametros op on epo.IdLocal=op.IdLocal and op.IdParametros in (" + parametros + ")";
                    }

                }

                // ConsultaCN gets the view name, the where text and the join text; condicion2 is
                // not passed on this path.
                DGCp.DataSource = OficinaCN.ConsultaCN(tabla, condicion, parametros);
                DGCp.DataBind();
            }

            // Projected search: the same choices with the "Proyectada" views and join alias opar,
            // plus the date text from txtFecha and condicion2. If neither state radio is checked,
            // neither branch runs and DGCp keeps its previous rows.
            if (rbEstadoPotencial.Checked)
            {

                string fecha = "";
                fecha = txtFecha.Text;

                if (rbOficina.Checked)
                {
                    tabla = "OficinaProyectadaListar";

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join OficinaParametros opar on epo.IdPisoOficina=opar.IdOficina and opar.IdParametros in (" + parametros + ")";
                    }

                }
                if (rbTerreno.Checked)
                {
                    tabla = "TerrenoProyectadaListar";

                    string tipoTerreno = "";
                    tipoTerreno = ddlTipoTerreno.SelectedValue;
                    int idTipoTerreno;
                    if (tipoTerreno != "0" && int.TryParse(tipoTerreno, out idTipoTerreno))
                    {

                        condicion = condicion + " and IdTipoTerreno=" + idTipoTerreno;
                        condicion2 = condicion2 + " and IdTipoTerreno=" + idTipoTerreno;

                    }

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join TerrenoParametros opar on epo.IdTerreno=opar.IdTerreno and opar.IdParametros in (" + parametros + ")";
                    }

                }
                if (rbLocalComercial.Checked)
                {
                    tabla = "LocalComercialProyectadaListar";

                    string tipoLocal = "";
                    tipoLocal = ddlTipoLocal.SelectedValue;
                    int idTipoLocal;

                    if (tipoLocal != "0" && int.TryParse(tipoLocal, out idTipoLocal))
                    {

                        condicion = condicion + " and IdTipoLocal=" + idTipoLocal;
                        condicion2 = condicion2 + " and IdTipoLocal=" + idTipoLocal;

                    }

                    if (parametros.Length != 0)
                    {
                        parametros = " inner join LocalParametros opar on epo.IdLocal=opar.IdLocal and opar.IdParametros in (" + parametros + ")";
                    }
                }

                DGCp.DataSource = OficinaCN.ConsultaProyectadaCN(tabla, fecha, condicion2, parametros);
                DGCp.DataBind();
            }

            ///limpiar proceso
            txtIdPropiedad.Text = "";
            // Every completed search clears the pending operation: property id, type, client,
            // dates and their labels, so a row must be selected again after searching.
            ddlTipoOperacion.SelectedValue = "0";
            ddlCliente.SelectedValue = "0";
            txtFechaIni.Text = "";
            txtFechaFin.Text = "";
            Calendar2.SelectedDate = DateTime.Today;
            Calendar3.SelectedDate = DateTime.Today;
            lblTipoOperacion.Text = "";
            lblCliente.Text = "";
            lblFechaIni.Text = "";
            lblFechaFin.Text = "";
        }


        /// <summary>
        /// Clears the operation fields and their labels without searching again.
        /// </summary>
        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            ///limpiar proceso
            txtIdPropiedad.Text = "";
            ddlTipoOperacion.SelectedValue = "0";
            ddlCliente.SelectedValue = "0";
            txtFechaIni.Text = "";
            txtFechaFin.Text = "";
            Calendar2.SelectedDate = DateTime.Today;
            Calendar3.SelectedDate = DateTime.Today;
            lblTipoOperacion.Text = "";
            lblCliente.Text = "";
            lblFechaIni.Text = "";
            lblFechaFin.Text = "";
        }

       

        /// <summary>
        /// Calls the client-side cloceVentana_msj function to close the photo window opened by
        /// btnVerFoto_Click.
        /// </summary>
        protected void btncancelar_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "ScriptManager1", "javascript:cloceVentana_msj();", true);
        }

        /// <summary>
        /// Adds the chosen location's display text to lstLugar; the placeholder "0" adds nothing
        /// but still makes the list visible.
        /// </summary>
        protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
        {

            string lugar = "";

            lugar = ddlLugar.SelectedValue;

            if (lugar != "0")
            {
                string lugarOption = "";
                lugarOption = Convert.ToString(ddlLugar.SelectedItem);

                // Duplicate names are found by exact text match and return before the list is
                // shown. Otherwise the item is added and the drop-down goes back to its
                // placeholder.
                for (int i = 0; i < lstLugar.Items.Count; i++)
                {
                    string lugarlist = lstLugar.Items[i].ToString();

                    if (lugarOption == lugarlist)
                    {
                        return;
                    }
                }


                lstLugar.Items.Add(lugarOption);
                ddlLugar.SelectedValue = "0";
            }

            lstLugar.Visible = true;

        }

        /// <summary>
        /// Removing from the last index down keeps the remaining indexes valid; the emptied list is
        /// hidden, and Consultar then adds no location filter.
        /// </summary>
        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = lstLugar.Items.Count - 1; i >= 0; i--)
            {
                lstLugar.Items.RemoveAt(i);
            }
            lstLugar.Visible = false;
        }
    }
}
