/*
 * Searches offices, land plots and commercial premises by state, place, area, cost and checked
 * parameters, and shows the matches in DGCp. Page_Load sends away any session user that the
 * business layer reports as neither demandante nor administrador. On first load it fills the
 * dropdowns and the parameter grid. The property-type radio buttons rebind that grid and show the
 * matching sub-type dropdown. Consultar turns the control values into SQL filter fragments and
 * passes them with a query name to the business layer; searches in real-state mode are also
 * recorded together with their places and parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CapaNegocio;
using CapaDatos;

namespace Inmobiliario.Edificio
{
    public partial class OficinaConsulta : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String usuario = "";
            // Convert.ToString turns a missing session entry into an empty string, so both role
            // checks still run and return their codes for it.
            usuario = Convert.ToString(Session["user"]);
            int eDemandante = 0;
            int eAdministrador = 0;
            eDemandante = OperacionCN.EsDemandanteCN(usuario);
            eAdministrador = OperacionCN.EsAdministradorCN(usuario);
            // Both checks return 0 for a user without the role, so only users holding neither role
            // are redirected.
            if (eDemandante == 0 && eAdministrador == 0)
            {
                // Response.Redirect with one argument ends the response, so a rejected user never
                // reaches the control setup below.
                Response.Redirect("../Principal.aspx");
            }
            if (!IsPostBack)
            {
                // LoadGrid binds the general parameter list, and the lines below replace it with
                // the office list, because Office is the type selected by default.
                LoadGrid();
                rbOficina.Checked = true;
                rbEstadoReal.Checked = true;
                // Always true here, since rbOficina was checked on the previous line.
                if (rbOficina.Checked)
                {
                    DGParametros.DataSource = EdificioCN.ParametrosOficinaListarCN();
                    DGParametros.DataBind();
                }
                // The calendar stays hidden until btnCalendario toggles it.
                Calendar1.Visible = false;
                DataTable datos = new DataTable();
                datos = LocalComercialCN.TipoLocalListarCN();
                ddlTipoLocal.DataSource = datos;
                ddlTipoLocal.DataTextField = "descripcion";
                ddlTipoLocal.DataValueField = "IdTipoLocal";
                ddlTipoLocal.DataBind();
                ddlTipoLocal.DataBind();
                // Each placeholder has value "0", which Consultar reads as "no sub-type filter".
                ddlTipoLocal.Items.Insert(0, new ListItem("-Seleccione un tipo de local-", "0"));
                datos = TerrenoCN.TerrenoTiposListarCN();
                ddlTipoTerreno.DataSource = datos;
                ddlTipoTerreno.DataTextField = "descripcion";
                ddlTipoTerreno.DataValueField = "IdTipoTerreno";
                ddlTipoTerreno.DataBind();
                ddlTipoTerreno.DataBind();
                ddlTipoTerreno.Items.Insert(0, new ListItem("-Seleccione el tipo de terreno-", "0"));
            }
        }

        /// <summary>
        /// Fills the place dropdown and both state dropdowns, each with a placeholder of value "0"
        /// at index 0. It hides both sub-type dropdowns until a terrain or premises radio button
        /// shows one.
        /// </summary>
        private void LoadGrid()
        {
            DGParametros.DataSource = EdificioCN.ParametrosListarCN();
            DGParametros.DataBind();
            DataTable datos = new DataTable();
            datos = EdificioCN.LugarListarCN();
            ddlLugar.DataSource = datos;
            ddlLugar.DataTextField = "descripcion";
            ddlLugar.DataValueField = "idubigeo";
            ddlLugar.DataBind();
            ddlLugar.DataBind();
            ddlLugar.Items.Insert(0, new ListItem("-Seleccione un lugar-", "0"));
            datos = OficinaCN.EstadosListarCN();
            ddlEstado.DataSource = datos;
            ddlEstado.DataTextField = "descripcion";
            ddlEstado.DataValueField = "idEstado";
            ddlEstado.DataBind();
            ddlEstado.DataBind();
            ddlEstado.Items.Insert(0, new ListItem("-Seleccione un estado-", "0"));
            // The same state table feeds both state dropdowns, so the real and potential lists
            // offer identical ids.
            ddlEstadoPotencial.DataSource = datos;
            ddlEstadoPotencial.DataTextField = "descripcion";
            ddlEstadoPotencial.DataValueField = "idEstado";
            ddlEstadoPotencial.DataBind();
            ddlEstadoPotencial.DataBind();
            ddlEstadoPotencial.Items.Insert(0, new ListItem("-Seleccione un estado potencial-", "0"));
            ddlTipoTerreno.Visible = false;
            ddlTipoLocal.Visible = false;
        }

        /// <summary>
        /// Clears any earlier validation message before running the search, so a stale error is not
        /// shown beside new results.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            lblMensaje.Text = "";
            Consultar();
        }

        protected void rbEstadoReal_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing real state resets the potential-state dropdown to its placeholder, so a
            // leftover choice is not carried into the other mode.
            ddlEstadoPotencial.SelectedIndex = 0;
        }

        protected void rbEstadoPotencial_CheckedChanged(object sender, EventArgs e)
        {
            ddlEstado.SelectedIndex = 0;
        }


        protected void btnParametros_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Each property-type handler rebinds DGParametros with that type's parameters, which drops
        /// any checked boxes. It resets both sub-type dropdowns to the placeholder and shows at
        /// most the one that belongs to the type.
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
        /// Toggles the calendar's visibility on each click.
        /// </summary>
        protected void btnCalendario_Click(object sender, ImageClickEventArgs e)
        {
            if (Calendar1.Visible == false)
            {
                Calendar1.Visible = true;
            }
            else
            {
                Calendar1.Visible = false;
            }
        }

        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            // Writes the date in the server's short date format; Consultar passes this text
            // unchanged as the date of a potential-state search.
            txtFecha.Text = Calendar1.SelectedDate.ToShortDateString();
            Calendar1.Visible = false;
        }
        /// <summary>
        /// Stores each data row's index in the TabIndex of its two image buttons. The click
        /// handlers read it back to find the row's DataKeys entry, because the sender carries no
        /// other link to its row.
        /// </summary>
        protected void DGCp_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType==DataControlRowType.DataRow)
            {
                ImageButton verObs;
                verObs = (ImageButton)e.Row.FindControl("btnverobs");
                // The cast to short keeps only the low 16 bits of the index.
                verObs.TabIndex = (short)e.Row.DataItemIndex;
                ImageButton verFoto;
                verFoto = (ImageButton)e.Row.FindControl("btnVerFoto");
                verFoto.TabIndex = (short)e.Row.DataItemIndex;
            }
        }
        protected void btnverobs_Click(object sender, ImageClickEventArgs e)
        {
            int linea;
            // TabIndex holds the row index set in DGCp_RowDataBound.
            linea = ((ImageButton)sender).TabIndex;
            Convert.ToInt32(DGCp.DataKeys[linea]["ID"]);
        }
        protected void btnVerFoto_Click(object sender, ImageClickEventArgs e)
        {
            int linea;
            linea = ((ImageButton)sender).TabIndex;
            String foto = "";
            String ruta = "";
            // RutaFoto is a data key of DGCp, so it stays readable on postback without rebinding
            // the grid.
            foto = Convert.ToString(DGCp.DataKeys[linea]["RutaFoto"]);
            Image1.ImageUrl = "";
            // The photo folder follows the property type that is currently checked, not the type
            // in force when the grid was filled. If no type radio button is checked, ruta stays
            // empty.
            if (rbOficina.Checked)
            {
                ruta = "~/FotosOficina/";
            }
            else if (rbTerreno.Checked)
            {
                ruta = "~/FotosTerreno/";
            }
            else if (rbLocalComercial.Checked)
            {
                ruta = "~/FotosLocal/";
            }
            // An empty value or the literal "&nbsp;" leaves Image1 without a URL, so the window
            // opens with no picture.
            if (foto.Length != 0 && foto != "&nbsp;")
            {
                Image1.ImageUrl = ruta + foto;
            }
            // Registers a startup script that calls openVentana_msj on the client after this
            // postback renders.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptManager1", "javascript:openVentana_msj();", true);

        }

        /// <summary>
        /// Builds two filter strings: q is used by the real-state query and q2 by the
        /// potential-state query. Place, area, cost and sub-type conditions are appended to both.
        /// Validation errors set lblMensaje and return before anything is stored or bound.
        /// </summary>
        private void Consultar()
        {
            int idEstado = 0;
            string q = "";
            string q2 = "";
            idEstado = Convert.ToInt32(ddlEstado.SelectedValue);
            int idEstadoPotencial = Convert.ToInt32(ddlEstadoPotencial.SelectedValue);
            // Placeholder 0 turns the real-state filter into "any non-zero state", so q always
            // begins with a where clause that the later " and" fragments can extend.
            if (idEstado == 0)
            {
                q = " where epo.IdEstado<>0 ";
            }
            else
            {
                q = " where  epo.IdEstado=" + idEstado;
            }
            // q2 starts empty and gets a state condition only when a potential state is chosen.
            if (idEstadoPotencial != 0)
            {
                q2 = " and epo.IdEstado=" + idEstadoPotencial;
            }
            Decimal metraje = 0;
            Decimal metrajeMenor = 0;
            Decimal metrajeMayor = 0;
            Decimal costo = 0;
            Decimal costoMenor = 0;
            Decimal costoMayor = 0;
            Decimal metrajeOver=0;
            Decimal costoOver=0;
            string qstrName = "";
            string strParametros = "";
            int NroLugar = 0;
            // A count minus one of -1 means the place list is empty, so no place filter is added.
            NroLugar = lstLugar.Items.Count-1;
            if (NroLugar == -1)
            {
                q = q + "";
            }
            else
            {
                string lugar = "";
                string lugarid="";
                string ubigeos="";
                // lstLugar holds display names only, so each name is turned back into an id. For
                // names with ids 5 and 7, added in that order, the reverse loop gives "7,5," and
                // the trim gives "7,5".
                for (int i = lstLugar.Items.Count - 1; i >= 0; i--)
                {
                    lugar = lstLugar.Items[i].ToString();
                    lugarid=Convert.ToString(EdificioCN.LugarNombreIdCN(lugar));
                    ubigeos = ubigeos + lugarid + ",";
                }
                ubigeos = ubigeos.Substring(0, ubigeos.Length - 1);
                q = q + " and u.IdUbigeo in (" +ubigeos +" )";
                q2 = q2 + " and u.IdUbigeo in (" + ubigeos + " )";
            }
           // A blank area is not a filter, and metrajeOver stays 0 for the search record.
           if (txtMetraje.Text.Length==0)
           {
               metrajeOver = 0;
           }
           else if (!Decimal.TryParse(txtMetraje.Text, out metraje))
           {
               lblMensaje.Text = "Ingrese un metraje valido";
               return;
           }
           else
           {
               metraje = Convert.ToDecimal(txtMetraje.Text);
               metrajeOver = Convert.ToDecimal(txtMetraje.Text);
               // The area range is ±15% of the input: 100 gives 85 to 115.
               metrajeMenor = metraje - ((metraje * 15) / 100);
               metrajeMayor = metraje + ((metraje * 15) / 100);
               q = q + " and (metraje>=" + metrajeMenor + " and metraje<=" + metrajeMayor + ") ";
               q2 = q2 + " and (metraje>=" + metrajeMenor + " and metraje<=" + metrajeMayor + ") ";
           }
           if (txtCosto.Text.Length==0)
           {
               costoOver = 0;
           }
           else if (!Decimal.TryParse(txtCosto.Text, out costo))
           {
               lblMensaje.Text = "Ingrese un costo valido";
               return;
           }
           else
           {
               costo = Convert.ToDecimal(txtCosto.Text);
               costoOver = Convert.ToDecimal(txtCosto.Text);
               // The cost range is also ±15%: 200 gives 170 to 230.
               costoMenor = costo - ((costo * 15) / 100);
               costoMayor = costo + ((costo * 15) / 100);
               q = q + " and (epo.costo>=" + costoMenor + " and epo.costo<=" + costoMayor + ") ";
               q2 = q2 + " and (epo.costo>=" + costoMenor + " and epo.costo<=" + costoMayor + ") ";
           }
           

            strParametros = "";
            // Column 1 of each checked parameter row holds the parameter id. Ids 3 and 8 build
            // "3,8,", and the trim leaves "3,8".
            foreach (GridViewRow row in DGParametros.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("CheckBox1");
                if (chk != null && chk.Checked)
                {
                    Convert.ToInt32(row.Cells[1].Text);
                    strParametros = strParametros + row.Cells[1].Text + ",";
                }
            }
            if (strParametros.Length!=0 & strParametros!="0")
            {
                strParametros = strParametros.Substring(0, strParametros.Length - 1);
            }
            // The real-state and potential-state blocks are checked independently. If neither
            // radio button is checked, DGCp is not rebound.
            if (rbEstadoReal.Checked)
            {
                int IdTPInsertar = 0;
                int constInsertar = 0;
                if (rbOficina.Checked)
                {
                    qstrName = "OficinaEstadoListar";
                    // The id list is wrapped into an inner join, so only properties linked to at
                    // least one checked parameter are returned.
                    if (strParametros.Length!=0)
                    {
                        strParametros = " inner join OficinaParametros op on epo.IdPisoOficina=op.IdOficina and op.IdParametros in (" + strParametros +")";
                    }
                    // IdTPInsertar records the property type of the search (2 office, 4 terrain, 3
                    // premises). constInsertar records the chosen sub-type, or 0 for offices or
                    // the placeholder.
                    IdTPInsertar = 2;
                    constInsertar = 0;
                }
                if (rbTerreno.Checked)
                {
                    qstrName = "TerrenoEstadoListar";
                    string cTipoTerreno="";
                    cTipoTerreno = ddlTipoTerreno.SelectedValue;
                    if (cTipoTerreno != "0")
                    {
                        q = q + " and IdTipoTerreno=" + cTipoTerreno;
                        q2 = q2 + " and IdTipoTerreno=" + cTipoTerreno;
                    }
                    if (strParametros.Length != 0)
                    {
                        strParametros = " inner join TerrenoParametros op on epo.IdTerreno=op.IdTerreno and op.IdParametros in (" + strParametros + ")";
                    }
                    IdTPInsertar = 4;
                    constInsertar = Convert.ToInt32(cTipoTerreno);
                }
                if (rbLocalComercial.Checked)
                {
                    qstrName = "LocalComercialEstadoListar";
                    string cTiposLocales = "";
                    cTiposLocales = ddlTipoLocal.SelectedValue;
                    if (cTiposLocales != "0")
                    {
                        q = q + " and IdTipoLocal=" + cTiposLocales;
                        q2 = q2 + " and IdTipoLocal=" + cTiposLocales;
                    }
                    if (strParametros.Length != 0)
                    {
                        strParametros = " inner join LocalParametros op on epo.IdLocal=op.IdLocal and op.IdParametros in (" + strParametros + ")";
                    }
                    IdTPInsertar = 3;
                    constInsertar = Convert.ToInt32(cTiposLocales);
                }
                int IdNuevaBusquedaRegistro = 0;
                int codUsuario = 0;
                String usuario = "";
                usuario = Convert.ToString(Session["user"]);
                // The session user name is mapped to a user code for the search record.
                codUsuario = OficinaCN.BusquedaVerUsuarioCN(usuario);

                // Returns the id of the new search record, which the place and parameter rows
                // below are linked to. The raw area and cost inputs are stored, or 0 where the
                // field was blank.
                IdNuevaBusquedaRegistro = OficinaCN.BusquedaInsertarCN(IdTPInsertar,constInsertar, codUsuario,metrajeOver,costoOver);
                NroLugar = lstLugar.Items.Count - 1;
                if (NroLugar != -1)
                {
                    string lugar = "";
                    int idLugar = 0;
                    // Looks up each place name again, as in the filter loop above, and links its
                    // id to the search record.
                    for (int i = lstLugar.Items.Count - 1; i >= 0; i--)
                    {
                        lugar = lstLugar.Items[i].ToString();
                        idLugar = EdificioCN.LugarNombreIdCN(lugar);
                        OficinaCN.BusquedaLugarInsertarCN(IdNuevaBusquedaRegistro, idLugar);
                    }
                }
                // Each checked parameter is stored against the search; this loop repeats the
                // checkbox scan used to build strParametros.
                foreach (GridViewRow row in DGParametros.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("CheckBox1");
                    if (chk != null && chk.Checked)
                    {
                        int idParametro = 0;
                        idParametro = Convert.ToInt32(row.Cells[1].Text);
                        OficinaCN.BusquedaParametroInsertarCN(IdNuevaBusquedaRegistro, idParametro);                  
                    }
                }
                // Runs the stored query name with the real-state filter q and the join clause.
                DGCp.DataSource = OficinaCN.ConsultaCN(qstrName, q, strParametros);
                DGCp.DataBind();
            }
           // Potential-state searches are not recorded. They use q2 and the text from txtFecha,
           // which may be blank.
           if (rbEstadoPotencial.Checked)
            {
                string tFecha = "";
                tFecha = txtFecha.Text;
                if (rbOficina.Checked)
                {
                    qstrName = "OficinaProyectadaListar";
                    if (strParametros.Length != 0)
                    {
                        // The join alias here is opar rather than op.
                        strParametros = " inner join OficinaParametros opar on epo.IdPisoOficina=opar.IdOficina and opar.IdParametros in (" + strParametros + ")";
                    }
                }
                if (rbTerreno.Checked)
                {
                    qstrName = "TerrenoProyectadaListar";
                    string cTipoTerreno = "";
                    cTipoTerreno = ddlTipoTerreno.SelectedValue;
                    if (cTipoTerreno != "0")
                    {
                        q = q + " and IdTipoTerreno=" + Convert.ToInt32(cTipoTerreno);
                        q2 = q2 + " and IdTipoTerreno=" + Convert.ToInt32(cTipoTerreno);
                    }
                    if (strParametros.Length != 0)
                    {
                        strParametros = " inner join TerrenoParametros opar on epo.IdTerreno=opar.IdTerreno and opar.IdParametros in (" + strParametros + ")";
                    }
                }
                if (rbLocalComercial.Checked)
                {
                    qstrName = "LocalComercialProyectadaListar";
                    string cTiposLocales = "";
                    cTiposLocales = ddlTipoLocal.SelectedValue;
                    if (cTiposLocales != "0")
                    {
                        q = q + " and IdTipoLocal=" + Convert.ToInt32(cTiposLocales);
                        q2 = q2 + " and IdTipoLocal=" + Convert.ToInt32(cTiposLocales);
                    }
                    if (strParametros.Length != 0)
                    {
                        strParametros = " inner join LocalParametros opar on epo.IdLocal=opar.IdLocal and opar.IdParametros in (" + strParametros + ")";
                    }
                }
                // The date is passed as the text typed or picked, without parsing.
                DGCp.DataSource = OficinaCN.ConsultaProyectadaCN(qstrName,tFecha,q2,strParametros);
                DGCp.DataBind();
            }
        }

        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            
        }

        protected void btncancelar_Click(object sender, EventArgs e)
        {
            // Registers a startup script that calls the client function cloceVentana_msj, which
            // closes the photo window.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ScriptManager1", "javascript:cloceVentana_msj();", true);
        }
        /// <summary>
        /// Adds the selected place to lstLugar unless an item with the same display text is already
        /// there. On a duplicate it returns early, leaving the dropdown selection and the list's
        /// visibility unchanged.
        /// </summary>
        protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
        {
            string lugar="";
            string lugarOption="";
            lugar =  ddlLugar.SelectedValue;
            // The placeholder "0" adds nothing and only makes the list visible.
            if (lugar!="0")
            {
                lugarOption = Convert.ToString(ddlLugar.SelectedItem);
                for (int i = 0; i < lstLugar.Items.Count; i++)
                {
                    string lugarlist = lstLugar.Items[i].ToString();
                    if (lugarOption == lugarlist)
                    {
                        return;
                    }
                }
                lstLugar.Items.Add(lugarOption); 
                // Resetting to the placeholder lets the next place be picked.
                ddlLugar.SelectedValue = "0";
            }
            lstLugar.Visible = true;
        }
        /// <summary>
        /// Empties the place list from the end backward, then hides it, so the next search has no
        /// place filter.
        /// </summary>
        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = lstLugar.Items.Count-1  ; i >=0; i--)
            {
                lstLugar.Items.RemoveAt(i);
            }
            lstLugar.Visible = false;
        }
    }
}
