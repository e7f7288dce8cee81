/*
 * Runs a property search page: on first load it fills the location, state, parameter and type
 * lists from business-layer calls, and on each search it turns the chosen filters into SQL
 * condition text passed to the business layer. The office, land and commercial-premises radio
 * buttons choose which parameter list fills DGParametros and which type dropdown shows. The
 * real-state and potential-state radio buttons choose what Consultar runs: either a query with the
 * Busqueda filter, or a named projected procedure given a date, the Busqueda2 filter and a join
 * clause. Chosen locations are kept only as names in lstLugar and are turned into ids at search
 * time.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CapaNegocio;

namespace Inmobiliario.Consultas
{
    public partial class HistorialBusqueda : System.Web.UI.Page
    {
        /// <summary>
        /// Both role checks run on every request, postbacks included; the one-argument
        /// Response.Redirect ends the response, so nothing below runs for a user who is neither.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string codigo = "";
            // Convert.ToString on a missing session value gives an empty string, so codigo is
            // never null.
            codigo = Convert.ToString(Session["user"]);
            int rpta = 0;
            int rpta2 = 0;
            rpta = OperacionCN.EsDemandanteCN(codigo);
            rpta2 = OperacionCN.EsAdministradorCN(codigo);

            if (rpta == 0 && rpta2 == 0)
            {
                Response.Redirect("../Principal.aspx");
            }
            if (!IsPostBack)
            {
                // LoadGrid binds DGParametros with the general parameter list; the office-specific
                // binding below replaces it, because rbOficina is set checked right after.
                LoadGrid();
                rbOficina.Checked = true;
                rbEstadoReal.Checked = true;

                if (rbOficina.Checked)
                {
                    DGParametros.DataSource = EdificioCN.ParametrosOficinaListarCN();
                    DGParametros.DataBind();
                }
                Calendar1.Visible = false;
                DataTable dt = new DataTable();

                dt = LocalComercialCN.TipoLocalListarCN();
                ddlTipoLocal.DataSource = dt;
                ddlTipoLocal.DataTextField = "descripcion";
                ddlTipoLocal.DataValueField = "IdTipoLocal";
                ddlTipoLocal.DataBind();
                ddlTipoLocal.DataBind();
                // The placeholder is inserted after the bind so that binding does not drop it; its
                // value "0" is what the radio handlers reset to and what Consultar reads as no
                // type filter.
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

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Clears any earlier validation message before Consultar, which may set a new one.
            lblMensaje.Text = "";
            Consultar();
        }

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

            // The same states table feeds both ddlEstado and ddlEstadoPotencial, so both offer
            // identical choices with their own placeholders.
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

            // Both type dropdowns start hidden; only rbTerreno_CheckedChanged and
            // rbLocalComercial_CheckedChanged show one of them.
            ddlTipoTerreno.Visible = false;
            ddlTipoLocal.Visible = false;
        }

        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            // Removing from the last index down keeps the remaining indices valid while items are
            // deleted.
            for (int n = lstLugar.Items.Count - 1; n >= 0; n--)
            {
                lstLugar.Items.RemoveAt(n);
            }
            lstLugar.Visible = false;
        }

        protected void btncancelar_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each type handler rebinds DGParametros with that type's parameters, which drops any
        /// boxes already checked, and resets both type dropdowns to the "0" placeholder so a type
        /// picked for another kind of property is not sent by Consultar.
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
        /// Adds the selected location's display text to lstLugar, unless the placeholder is
        /// selected or that text is already listed.
        /// </summary>
        protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
        {
            string ubigeo = "";
            ubigeo = ddlLugar.SelectedValue;
            if (ubigeo != "0")
            {
                string item = "";
                item = Convert.ToString(ddlLugar.SelectedItem);

                for (int i = 0; i < lstLugar.Items.Count; i++)
                {
                    string lugarlist = lstLugar.Items[i].ToString();
                    if (item == lugarlist)
                    {
                        // On a duplicate it returns early, leaving the dropdown selection as it is
                        // and lstLugar's visibility unchanged.
                        return;
                    }
                }
                // Only the name is stored; Consultar maps each name back to an id with
                // LugarNombreIdCN.
                lstLugar.Items.Add(item);
                ddlLugar.SelectedValue = "0";
            }
            // Reached also when the placeholder is selected, so the list is shown without adding
            // anything.
            lstLugar.Visible = true;
        }

        protected void rbEstadoReal_CheckedChanged(object sender, EventArgs e)
        {

        }

        protected void rbEstadoPotencial_CheckedChanged(object sender, EventArgs e)
        {

        }

        protected void btnCalendario_Click(object sender, ImageClickEventArgs e)
        {

        }

        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {

        }

        protected void btnVerFoto_Click(object sender, ImageClickEventArgs e)
        {
            // The clicked button's TabIndex serves as the row index into DGCp.DataKeys, so each
            // row's button must carry its row number and the keys must include RutaFoto.
            int index = ((ImageButton)sender).TabIndex;
            string ruta = "";
            string directorio = "";
            ruta = Convert.ToString(DGCp.DataKeys[index]["RutaFoto"]);

            Image1.ImageUrl = "";
            // The folder follows the type radio checked at click time; with none checked,
            // directorio stays empty and the URL is just the stored path.
            if (rbOficina.Checked)
            {
                directorio = "~/FotosOficina/";
            }
            else if (rbTerreno.Checked)
            {
                directorio = "~/FotosTerreno/";
            }
            else if (rbLocalComercial.Checked)
            {
                directorio = "~/FotosLocal/";
            }

            // An empty path or the literal "&nbsp;" leaves ImageUrl blank, so no earlier photo
            // stays shown.
            if (ruta.Length <= 0 || ruta == "&nbsp;")
            {
            }
            else
            {
                Image1.ImageUrl = directorio + ruta;
            }

            // Queues a call to the client function openVentana_msj to run when the response loads.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptManager1", "javascript:openVentana_msj();", true);
        }

        protected void btnverobs_Click(object sender, ImageClickEventArgs e)
        {
            int index = ((ImageButton)sender).TabIndex;
            int id = Convert.ToInt32(DGCp.DataKeys[index]["ID"]);
        }

        protected void DGCp_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Builds two filter strings from the form: Busqueda opens with a where clause on
        /// rb.IdEstado and feeds the real-state query, while Busqueda2 has no where of its own and
        /// feeds the projected procedure. Every location, area, cost and type fragment is appended
        /// to both strings, but the checked parameter ids go into Busqueda or, for potential state,
        /// into a join clause in Parametro.
        /// </summary>
        private void Consultar()
        {
            int Idestado = 0;
            string Busqueda = "";
            string Busqueda2 = "";

            Idestado = Convert.ToInt32(ddlEstado.SelectedValue);  //estado real
            int IdestadoPotencial = Convert.ToInt32(ddlEstadoPotencial.SelectedValue);  //estado potencial
            if (Idestado == 0)
            {
                // With no real state chosen, "rb.IdEstado<>0" still gives a where clause, so every
                // later fragment can start with " and".
                Busqueda = " where rb.IdEstado<>0 ";
            }
            else
            {
                Busqueda = " where  rb.IdEstado=" + Idestado;
            }
            if (IdestadoPotencial != 0)
            {
                // Busqueda2 is left empty when no potential state is chosen; every fragment added
                // to it starts with " and".
                Busqueda2 = " and epo.IdEstado=" + IdestadoPotencial;
            }

            decimal Metraje, MetrajeMenor, MetrajeMayor, Costo, CostoMenor, CostoMayor;
            Metraje = 0;
            MetrajeMenor = 0;
            MetrajeMayor = 0;
            Costo = 0;
            CostoMenor = 0;
            CostoMayor = 0;

            int contador = 0;
            contador = lstLugar.Items.Count - 1;
            // A count of zero makes contador -1, meaning no location filter is added.
            if (contador == -1)                  // si no se ha elegido ningún lugar
            {
                Busqueda = Busqueda + "";
            }
            else    //si se ha elegido uno o varios lugares
            {
                string valor;
                string ubigeo;
                string ubigeoFinal;

                valor = "";
                ubigeo = "";
                ubigeoFinal = "";
                // Walks the list from the end. For example, names mapping to 15 then 8 give
                // "8,15," and the trailing comma is cut below to "8,15".
                for (int i = lstLugar.Items.Count - 1; i >= 0; i--)
                {
                    valor = lstLugar.Items[i].ToString();
                    ubigeo = Convert.ToString(EdificioCN.LugarNombreIdCN(valor));
                    ubigeoFinal = ubigeoFinal + ubigeo + ",";
                }
                ubigeoFinal = ubigeoFinal.Substring(0, ubigeoFinal.Length - 1);

                Busqueda = Busqueda + " and idLugar in (" + ubigeoFinal + " )";
                Busqueda2 = Busqueda2 + " and idLugar in (" + ubigeoFinal + " )";
            }

            // An empty box means no area filter; a non-numeric entry stops the whole search with a
            // message and leaves DGCp as it was.
            if (txtMetraje.Text.Length == 0)
            {

            }
            else if (!decimal.TryParse(txtMetraje.Text, out Metraje))
            {
                lblMensaje.Text = "Ingrese un metraje valido";
                return;
            }
            else
            {
                Metraje = Convert.ToDecimal(txtMetraje.Text);
                // The range is the value plus or minus 15%: 100 gives 85 to 115.
                MetrajeMenor = Metraje - ((Metraje * 15) / 100);
                MetrajeMayor = Metraje + ((Metraje * 15) / 100);
                Busqueda = Busqueda + " and (metraje>=" + MetrajeMenor + " and metraje<=" + MetrajeMayor + ") ";
                Busqueda2 = Busqueda2 + " and (metraje>=" + MetrajeMenor + " and metraje<=" + MetrajeMayor + ") ";
            }

            // Cost works like area: empty means no filter and invalid text stops the search.
            if (txtCosto.Text.Length == 0)
            {

            }
            else if (!decimal.TryParse(txtCosto.Text, out Costo))
            {
                lblMensaje.Text = "Ingrese un costo valido";
                return;
            }
            else
            {
                Costo = Convert.ToDecimal(txtCosto.Text);
                // For example, 2000 gives a range of 1700 to 2300.
                CostoMenor = Costo - ((Costo * 15) / 100);
                CostoMayor = Costo + ((Costo * 15) / 100);
                Busqueda = Busqueda + " and (costo>=" + CostoMenor + " and costo<=" + CostoMayor + ") ";
                Busqueda2 = Busqueda2 + " and (costo>=" + CostoMenor + " and costo<=" + CostoMayor + ") ";
            }

            string Parametro = "";
            // Column 1 of each row whose CheckBox1 is ticked must hold the parameter id. Ticking
            // rows with 3 and 7 gives "3,7,", trimmed below to "3,7".
            foreach (GridViewRow row in DGParametros.Rows)
            {
                CheckBox ctrCheckedValue = (CheckBox)row.FindControl("CheckBox1");
                if (ctrCheckedValue != null)
                {
                    if (ctrCheckedValue.Checked)
                    {
                        Parametro = Parametro + (row.Cells[1]).Text + ",";
                    }
                }
            }

            if (Parametro.Length > 0)
            {
                if (Parametro != "0")
                {
                    Parametro = Parametro.Substring(0, Parametro.Length - 1);
                }
            }

            // In this branch, Parametro becomes an IdParametro in (...) condition added to
            // Busqueda only. Each type adds a fixed idtipoconsulta: 2 for office, 4 for land, 3
            // for local. Land filters on idtipoconsultadetalle, while local filters on
            // IdTipoLocal.
            if (rbEstadoReal.Checked)
            {
                if (rbOficina.Checked)
                {
                    if (Parametro.Length > 0)
                    {
                        Busqueda = Busqueda + " and IdParametro in (" + Parametro + ")";
                    }
                    Busqueda = Busqueda + " and idtipoconsulta=2 ";
                    Busqueda2 = Busqueda2 + " and idtipoconsulta=2 ";
                }
                if (rbTerreno.Checked)
                {
                    string selTerreno;
                    selTerreno = "";
                    selTerreno = ddlTipoTerreno.SelectedValue;
                    if (selTerreno != "0")
                    {
                        Busqueda = Busqueda + " and idtipoconsultadetalle=" + Convert.ToInt32(selTerreno);
                        Busqueda2 = Busqueda2 + " and idtipoconsultadetalle=" + Convert.ToInt32(selTerreno);
                    }
                    if (Parametro.Length > 0)
                    {
                        Busqueda = Busqueda + " and IdParametro in (" + Parametro + ") ";
                    }
                    Busqueda = Busqueda + " and idtipoconsulta=4 ";
                    Busqueda2 = Busqueda2 + " and idtipoconsulta=4 ";
                }
                if (rbLocalComercial.Checked)
                {
                    string selTipoLocal;
                    selTipoLocal = "";
                    selTipoLocal = ddlTipoLocal.SelectedValue;
                    if (selTipoLocal != "0")
                    {
                        Busqueda = Busqueda + " and IdTipoLocal=" + Convert.ToInt32(selTipoLocal);
                        Busqueda2 = Busqueda2 + " and IdTipoLocal=" + Convert.ToInt32(selTipoLocal);
                    }
                    if (Parametro.Length > 0)
                    {
                        Busqueda = Busqueda + "  and IdParametro in (" + Parametro + ") ";
                    }
                    Busqueda = Busqueda + " and idtipoconsulta=3 ";
                    Busqueda2 = Busqueda2 + " and idtipoconsulta=3 ";
                }
                // Only Busqueda is sent here; Busqueda2 is built but not used in this branch.
                DGCp.DataSource = OficinaCN.BusquedaConsultaCN(Busqueda);
                DGCp.DataBind();
            }

            // Chooses the stored procedure name by type; with no type checked, procedimiento stays
            // empty. txtFecha's text is passed as typed, even when empty.
            if (rbEstadoPotencial.Checked)
            {
                string fecha = "";
                fecha = txtFecha.Text;
                string procedimiento = "";

                if (rbOficina.Checked)
                {
                    procedimiento = "OficinaProyectadaListar";

                    if (Parametro.Length > 0)
                    {
                        // Rewrites the id list into a join on a type-specific parameter table
                        // aliased opar. For example, "3,7" becomes "... opar.IdParametros in
                        // (3,7)" joined on the epo id column.
                        Parametro = " inner join OficinaParametros opar on epo.IdPisoOficina=opar.IdOficina and opar.IdParametros in (" + Parametro + ")";
                    }
                }
                if (rbTerreno.Checked)
                {
                    procedimiento = "TerrenoProyectadaListar";

                    string selTerreno;
                    selTerreno = "";
                    selTerreno = ddlTipoTerreno.SelectedValue;
                    if (selTerreno != "0")
                    {
                        // Unlike the real-state branch, land type is filtered here on
                        // IdTipoTerreno rather than idtipoconsultadetalle.
                        Busqueda = Busqueda + " and IdTipoTerreno=" + Convert.ToInt32(selTerreno);
                        Busqueda2 = Busqueda2 + " and IdTipoTerreno=" + Convert.ToInt32(selTerreno);
                    }
                    if (Parametro.Length > 0)
                    {
                        Parametro = " inner join TerrenoParametros opar on epo.IdTerreno=opar.IdTerreno and opar.IdParametros in (" + Parametro + ")";
                    }
                }
                if (rbLocalComercial.Checked)
                {
                    procedimiento = "LocalComercialProyectadaListar";

                    string selTipoLocal = "";
                    selTipoLocal = ddlTipoLocal.SelectedValue;
                    if (selTipoLocal != "0")
                    {
                        Busqueda = Busqueda + " and IdTipoLocal=" + Convert.ToInt32(selTipoLocal);
                        Busqueda2 = Busqueda2 + " and IdTipoLocal=" + Convert.ToInt32(selTipoLocal);
                    }
                    if (Parametro.Length > 0)
                    {
                        Parametro = " inner join LocalParametros opar on epo.IdLocal=opar.IdLocal and opar.IdParametros in (" + Parametro + ")";
                    }
                }
                // Busqueda2 is sent instead of Busqueda, so the rb.IdEstado condition is not part
                // of this call; the potential state, locations, area, cost and type travel in
                // Busqueda2 and the parameters in the join.
                DGCp.DataSource = OficinaCN.ConsultaProyectadaCN(procedimiento, fecha, Busqueda2, Parametro);

                DGCp.DataBind();
            }
        }
    }
}
