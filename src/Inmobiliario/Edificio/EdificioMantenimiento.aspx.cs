/*
 * Runs a page for maintaining building records. Users stay on it only if EsOfertanteCN or
 * EsAdministradorCN returns nonzero for the session user, and the first load fills the place list,
 * the parameter checklist and the building grid. Selecting a grid row copies its cells into the
 * form and stores its id in lblIdEdificio; cmbGrabar inserts only while that label is empty, and
 * btnModificar updates only when it holds an id. The two photo buttons write uploads under ~/Fotos
 * and keep the generated names in lblRuta1 and lblRuta2, which both save handlers read. After an
 * insert, update or delete the building grid is rebound.
 */
using CapaDatos;
using CapaNegocio;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Inmobiliario.Edificio
{
    public partial class EdificioMantenimiento : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            string dato_user = "";
            // Convert.ToString turns a missing session entry into an empty string rather than
            // null, so both checks below get a string.
            dato_user = Convert.ToString(Session["user"]);
            int resultado = 0;
            int resultado1 = 0;
            resultado = OperacionCN.EsOfertanteCN(dato_user);
            resultado1 = OperacionCN.EsAdministradorCN(dato_user);
            // Both checks returning 0 means neither role applies; Redirect with its default
            // behavior ends the response, so the rest of the page does not run for that user.
            if (resultado == 0 && resultado1 == 0)
            {
                Response.Redirect("../Principal.aspx");
            }
            // Binding only on the first request lets postbacks keep their view-state data,
            // including the ticks in DGParametros. Rebinding here would clear those ticks before
            // the click handlers read them.
            if (!IsPostBack)
            {
                LoadGrid();
            }
        }
        private void LoadGrid()
        {
            {
                DataTable dt = new DataTable();
                dt = EdificioCN.LugarListarCN();

                this.ddlIdLugar.DataSource = dt;
                this.ddlIdLugar.DataTextField = "descripcion";
                this.ddlIdLugar.DataValueField = "idubigeo";
                ddlIdLugar.DataBind();
                ddlIdLugar.DataBind();
                // The placeholder sits at index 0 with value "0". Both save handlers treat 0 as no
                // place chosen, and LimPiar resets the list to it.
                ddlIdLugar.Items.Insert(0, new ListItem("-Seleccione un lugar-", "0"));
                // Each row here is read by its CheckBox with ID CheckBox1 and by the parameter id
                // in its second cell; both save handlers and LimPiar depend on that layout.
                DGParametros.DataSource = EdificioCN.ParametrosListarCN();
                DGParametros.DataBind();

                DGEdificio.DataSource = EdificioCN.EdificioLisatrCN();
                DGEdificio.DataBind();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
        }

        protected void btncancelar_Click(object sender, EventArgs e)
        {
        }

        protected void DGParametros_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void DGParametros_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
        {

        }

        protected void cmbGrabar_Click(object sender, ImageClickEventArgs e)
        {
            EdificioCD p = new EdificioCD();
            string descripcion = "";
            descripcion = txtDescripcion.Text;

            // Only an empty box is rejected. Each failed check here sets its own label, focuses
            // the field and returns before anything is stored.
            if (descripcion.Length == 0)
            {
                lbltxtDescripcion.Text = "Debe de ingresar el nombre del edificio";
                txtDescripcion.Focus();
                return;
            }
            else
            {
                lbltxtDescripcion.Text = "";
            }

            p.Descripcion = descripcion;

            int idlugar = 0;

            // The placeholder yields 0 here, which is rejected just below.
            idlugar = Convert.ToInt32(ddlIdLugar.SelectedValue);
            if (idlugar == 0)
            {
                lblddlIdLugar.Text = "Debe de escoger un lugar";
                ddlIdLugar.Focus();
                return;
            }
            else
            {
                lblddlIdLugar.Text = "";
            }
            p.IdLugar = idlugar;

            int pisos = 0;
            // TryParse fails on empty or non-numeric text, e.g. "abc", so the message shows and
            // nothing is saved; "12" passes and gives 12 floors.
            if (!int.TryParse(txtPisos.Text, out pisos))
            {
                lbltxtPisos.Text = "Debe de ingresar el numero de pisos";
                txtPisos.Focus();
                return;
            }
            else
            {
                pisos = Convert.ToInt32(txtPisos.Text);
                lbltxtPisos.Text = "";
            }
            p.NumeroPisos = pisos;

            decimal costo = 0;
            // decimal.TryParse reads the text with the server's current culture, so the accepted
            // decimal separator depends on that culture.
            if (!decimal.TryParse(txtCosto.Text, out costo))
            {
                lbltxtCosto.Text = "Debe de ingresar el costo del edificio";
                txtCosto.Focus();
                return;
            }
            else
            {
                costo = Convert.ToDecimal(txtCosto.Text);
                lbltxtCosto.Text = "";
            }
            p.Costo = costo;




            string direccion = "";
            string numero = "";
            if (txtDireccion.Text.Length == 0)
            {
                direccion = "";
            }
            else
            {
                direccion = txtDireccion.Text;
            }

            if (txtNumero.Text.Length == 0)
            {
                numero = "";
            }
            else
            {
                numero = txtNumero.Text;
            }
            p.direccion = direccion;
            p.numero = numero;

            string propietario = "";
            if (txtPropietario.Text.Length == 0)
            {
                propietario = "";
            }
            else
            {
                propietario = txtPropietario.Text;
            }
            p.propietario = propietario;


            string strParametros = "0";
            // Collects the second-cell value of each ticked row, each followed by a comma.
            foreach (GridViewRow gridRow in DGParametros.Rows)
            {
                CheckBox cb1 = (CheckBox)gridRow.FindControl("CheckBox1");
                if (cb1 != null && cb1.Checked)
                {
                    strParametros = strParametros + gridRow.Cells[1].Text + ",";

                }
            }
            // With no box ticked the string stays "0" and the label is cleared. Otherwise the last
            // character, the trailing comma, is cut and the list is shown in lblMensaje.
            if (strParametros.Length != 0 && strParametros != "0")
            {
                strParametros = strParametros.Substring(0, strParametros.Length - 1);
                lblMensaje.Text = strParametros;
            }
            else
            {
                lblMensaje.Text = "";
            }
            string ruta1 = "";
            // These labels hold names written by the photo buttons or copied from a selected row,
            // so the files are already in ~/Fotos when the record is saved.
            ruta1 = lblRuta1.Text;

            string ruta2 = "";
            ruta2 = lblRuta2.Text;
            if (ruta1.Length == 0)
            {
                p.RutaFoto1 = "";
            }
            else
            {
                p.RutaFoto1 = ruta1;
            }

            if (ruta2.Length == 0)
            {
                p.RutaFoto2 = "";
            }
            else
            {
                p.RutaFoto2 = ruta2;
            }
            // INSERTAR
            if (lblIdEdificio.Text == "")
            {
                // Reached only while no row is loaded. When lblIdEdificio holds an id, this
                // handler stores nothing but still refreshes the grid and clears the form. The
                // insert result is not shown.
                EdificioCN.EdificioInsertarCN(p, strParametros);
            }



            DGEdificio.DataSource = EdificioCN.EdificioLisatrCN();
            DGEdificio.DataBind();
            // Clearing the form also empties lblIdEdificio, which returns the page to insert mode.
            LimPiar();
        }
        private void LimPiar()
        {
            txtDescripcion.Text = "";
            txtCosto.Text = "";
            txtPisos.Text = "";
            ddlIdLugar.SelectedIndex = 0;

            foreach (GridViewRow gr in DGParametros.Rows)
            {
                CheckBox cb = gr.FindControl("CheckBox1") as CheckBox;
                // The grid is not rebound, so each tick has to be cleared by hand.
                cb.Checked = false;

            }
            Image1.ImageUrl = "";
            Image2.ImageUrl = "";
            lblRuta1.Text = "";
            lblRuta2.Text = "";

            lblIdEdificio.Text = "";
            txtDireccion.Text = "";
            txtNumero.Text = "";
            txtPropietario.Text = "";


        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            int IdEdificio = 0;
            string IdEditar = "";

            string mensaje = "";

            // The row comes from the grid's own selection; its second cell holds the building id.
            if (DGEdificio.SelectedRow == null)
            {
                lblMensaje.Text = "Debe seleccionar un edificio";
                return;
            }
            IdEditar = DGEdificio.SelectedRow.Cells[1].Text;
            IdEdificio = Convert.ToInt32(IdEditar);

            // The text returned by the business layer is shown as it is, whether the delete worked
            // or not.
            mensaje = EdificioCN.EdificioEliminarCN(IdEdificio);
            lblMensaje.Text = mensaje;
            // The selection is cleared before rebinding so no row stays selected after the list
            // changes.
            DGEdificio.SelectedIndex = -1;



            DGEdificio.DataSource = EdificioCN.EdificioLisatrCN();
            DGEdificio.DataBind();
        }

        protected void DGEdificio_SelectedIndexChanged(object sender, EventArgs e)
        {
            int IdEdificio = 0;
            string IdEditar = "";
            string Descripcion = "";
            string Costo = "";
            string NumPiso = "";
            string IdLugar = "";
            string RutaImagen = "";



            string RutaImagen1 = "";

            // Cell positions are fixed: 1 id, 2 name, 3 floors, 5 cost, 6 place id, 7 and 8 photo
            // names, 9 address, 10 number, 11 owner. Reordering the grid's columns changes what
            // lands in each field.
            IdEditar = DGEdificio.SelectedRow.Cells[1].Text;
            Descripcion = DGEdificio.SelectedRow.Cells[2].Text;
            NumPiso = DGEdificio.SelectedRow.Cells[3].Text;
            IdLugar = DGEdificio.SelectedRow.Cells[6].Text;
            Costo = DGEdificio.SelectedRow.Cells[5].Text;
            RutaImagen = DGEdificio.SelectedRow.Cells[7].Text;
            RutaImagen1 = DGEdificio.SelectedRow.Cells[8].Text;

            string direccion = "";
            string numero = "";
            direccion = DGEdificio.SelectedRow.Cells[9].Text;
            numero = DGEdificio.SelectedRow.Cells[10].Text;

            // GridView renders an empty bound cell as "&nbsp;", so that text is mapped back to an
            // empty string. Other cell text is HTML-encoded, hence HtmlDecode: "Torre &amp; Sol"
            // becomes "Torre & Sol".
            if (direccion == "&nbsp;")
            {
                direccion = "";
            }

            if (numero == "&nbsp;")
            {
                numero = "";
            }

            txtDireccion.Text = Server.HtmlDecode(direccion);
            txtNumero.Text = Server.HtmlDecode(numero);

            string propietario = "";
            propietario = DGEdificio.SelectedRow.Cells[11].Text;

            if(propietario == "&nbsp;")
            {
                propietario = "";
            }

            txtPropietario.Text = Server.HtmlDecode(propietario);

            IdEdificio = Convert.ToInt32(IdEditar);

            // Storing the id here switches the form to update mode for btnModificar.
            lblIdEdificio.Text = IdEditar;
            txtDescripcion.Text = Server.HtmlDecode(Descripcion);
            txtPisos.Text = NumPiso;
            // The place id must match a value already in the list; otherwise assigning
            // SelectedValue throws.
            ddlIdLugar.SelectedValue = IdLugar;
            txtCosto.Text = Costo;
            // Photos from the previously selected row are cleared first, so a row without photos
            // shows none.
            Image1.ImageUrl = "";
            Image2.ImageUrl = "";
            lblRuta1.Text = "";
            lblRuta2.Text = "";
            // Only a real name is shown; the stored name goes to the label so an update keeps it
            // when no new file is chosen.
            if (RutaImagen.Length != 0 && RutaImagen != "&nbsp;")
            {

                Image1.ImageUrl = "~/Fotos/" + RutaImagen;
                lblRuta1.Text = RutaImagen;
            }

            if (RutaImagen1.Length != 0 && RutaImagen1 != "&nbsp;")
            {

                Image2.ImageUrl = "~/Fotos/" + RutaImagen1;
                lblRuta2.Text = RutaImagen1;
            }


            // The building's stored parameters appear in a separate grid; the ticks in
            // DGParametros are not set from them.
            DGEdificioParametros.DataSource = EdificioCN.EdificioParametrosListarCN(IdEdificio);
            DGEdificioParametros.DataBind();
        }

        protected void btnFoto1_Click(object sender, EventArgs e)
        {

        }

        protected void btnVerImagen1_Click(object sender, EventArgs e)
        {
            try
            {
                if (fu1.HasFile)
                {
                    Image1.ImageUrl = "";

                    string extension = System.IO.Path.GetExtension(fu1.FileName);
                    // Only the file name's extension is compared, lowercased first, so ".JPG" also
                    // passes.
                    if (extension.ToLower() != ".jpg")
                    {
                        lblImagen1.Text = "Solo puede cargar archivos .jpg";
                        lblImagen1.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                    int tamanio = fu1.PostedFile.ContentLength;
                    // 1024 * 1024 * 2 is 2,097,152 bytes; a file of exactly that size passes.
                    if (tamanio > (1024 * 1024 * 2))
                    {
                        lblImagen1.Text = "Solo puede cargar archivos menores a 2 MB";
                        lblImagen1.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                }
                else
                {
                    lblImagen1.Text = "Seleccione un archivo .jpg";
                    return;
                }
                // Un nombre nuevo por foto: dos archivos con el mismo nombre no se pisan.
                string nombre = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(fu1.FileName);
                // MapPath turns the app-relative folder into a disk path. The file is written now,
                // before any save, and lblRuta1 carries its name to the save handlers across
                // postbacks.
                string ruta1 = Server.MapPath("~/Fotos/") + nombre;
                fu1.SaveAs(ruta1);
                Image1.ImageUrl = "~/Fotos/" + nombre;
                lblRuta1.Text = nombre;
                lblImagen1.Text = "";
            }
            catch (Exception)
            {
                // A failure while mapping or writing lands here; lblRuta1 then keeps its previous
                // name, but Image1 was already emptied.
                lblImagen1.Text = "No se pudo cargar la foto";
            }
        }

        protected void btnImagen2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same steps as btnVerImagen1_Click, applied to fu2, Image2 and lblRuta2.
                if (fu2.HasFile)
                {
                    Image2.ImageUrl = "";

                    string extension = System.IO.Path.GetExtension(fu2.FileName);
                    if (extension.ToLower() != ".jpg")
                    {
                        lblImagen2.Text = "Solo puede cargar archivos .jpg";
                        lblImagen2.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                    int tamanio = fu2.PostedFile.ContentLength;
                    if (tamanio > (1024 * 1024 * 2))
                    {
                        lblImagen2.Text = "Solo puede cargar archivos menores a 2 MB";
                        lblImagen2.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                }
                else
                {
                    lblImagen2.Text = "Seleccione un archivo .jpg";
                    return;
                }
                // Un nombre nuevo por foto: dos archivos con el mismo nombre no se pisan.
                string nombre = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(fu2.FileName);
                string ruta1 = Server.MapPath("~/Fotos/") + nombre;
                fu2.SaveAs(ruta1);
                Image2.ImageUrl = "~/Fotos/" + nombre;
                lblRuta2.Text = nombre;
                lblImagen2.Text = "";
            }
            catch (Exception)
            {
                lblImagen2.Text = "No se pudo cargar la foto";
            }
        }

        protected void btnModificar_Click(object sender, ImageClickEventArgs e)
        {
            // Runs the same field checks as cmbGrabar, with the address, number and owner read
            // before the place check.
            EdificioCD p = new EdificioCD();
            string descripcion = "";
            descripcion = txtDescripcion.Text;
            if (descripcion.Length == 0)
            {
                lbltxtDescripcion.Text = "Debe de ingresar el nombre del edificio";
                txtDescripcion.Focus();
                return;
            }
            else
            {
                lbltxtDescripcion.Text = "";
            }

            p.Descripcion = descripcion;

            string direccion = "";
            string numero = "";
            if (txtDireccion.Text.Length == 0)
            {
                direccion = "";
            }
            else
            {
                direccion = txtDireccion.Text;
            }

            if (txtNumero.Text.Length == 0)
            {
                numero = "";
            }
            else
            {
                numero = txtNumero.Text;
            }
            p.direccion = direccion;
            p.numero = numero;

            string propietario = "";
            if (txtPropietario.Text.Length == 0)
            {
                propietario = "";
            }
            else
            {
                propietario = txtPropietario.Text;
            }
            p.propietario = propietario;

            int idlugar = 0;

            idlugar = Convert.ToInt32(ddlIdLugar.SelectedValue);
            if (idlugar == 0)
            {
                lblddlIdLugar.Text = "Debe de escoger un lugar";
                ddlIdLugar.Focus();
                return;
            }
            else
            {
                lblddlIdLugar.Text = "";
            }
            p.IdLugar = idlugar;

            int pisos = 0;
            if (!int.TryParse(txtPisos.Text, out pisos))
            {
                lbltxtPisos.Text = "Debe de ingresar el numero de pisos";
                txtPisos.Focus();
                return;
            }
            else
            {
                pisos = Convert.ToInt32(txtPisos.Text);
                lbltxtPisos.Text = "";
            }
            p.NumeroPisos = pisos;

            decimal costo = 0;
            if (!decimal.TryParse(txtCosto.Text, out costo))
            {
                lbltxtCosto.Text = "Debe de ingresar el costo del edificio";
                txtCosto.Focus();
                return;
            }
            else
            {
                costo = Convert.ToDecimal(txtCosto.Text);
                lbltxtCosto.Text = "";
            }
            p.Costo = costo;





            string strParametros = "0";
            foreach (GridViewRow gridRow in DGParametros.Rows)
            {
                CheckBox cb1 = (CheckBox)gridRow.FindControl("CheckBox1");
                if (cb1 != null && cb1.Checked)
                {
                    strParametros = strParametros + gridRow.Cells[1].Text + ",";

                }
            }
            if (strParametros.Length != 0 && strParametros != "0")
            {
                strParametros = strParametros.Substring(0, strParametros.Length - 1);
                lblMensaje.Text = strParametros;
            }
            else
            {
                lblMensaje.Text = "";
            }

            string vRutaTemporal1 = "";
            string vRutaTemporal2 = "";

            // A file chosen in fu1 on this postback takes precedence over lblRuta1. It is checked
            // and given a fresh name now, but written only after the update succeeds; a failed
            // check returns before anything is updated.
            if (fu1.HasFile)
            {
                string extension1 = System.IO.Path.GetExtension(fu1.FileName);
                if (extension1.ToLower() != ".jpg")
                {
                    lblImagen1.Text = "Solo puede cargar archivos .jpg";
                    lblImagen1.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                int tamanio1 = fu1.PostedFile.ContentLength;
                if (tamanio1 > (1024 * 1024 * 2))
                {
                    lblImagen1.Text = "Solo puede cargar archivos menores a 2 MB";
                    lblImagen1.ForeColor = System.Drawing.Color.Blue;
                    return;
                }

                vRutaTemporal1 = Guid.NewGuid().ToString("N") + extension1;
                p.RutaFoto1 = vRutaTemporal1;
            }
            else
            {
                // Without a new file the record keeps the name loaded from the selected row or set
                // by the photo button.
                if (lblRuta1.Text == "")
                {
                    p.RutaFoto1 = "";
                }
                else
                {
                    p.RutaFoto1 = lblRuta1.Text;
                }




            }
            // Same rules for the second photo, using fu2 and lblRuta2.
            if (fu2.HasFile)
            {
                string extension2 = System.IO.Path.GetExtension(fu2.FileName);
                if (extension2.ToLower() != ".jpg")
                {
                    lblImagen2.Text = "Solo puede cargar archivos .jpg";
                    lblImagen2.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                int tamanio2 = fu2.PostedFile.ContentLength;
                if (tamanio2 > (1024 * 1024 * 2))
                {
                    lblImagen2.Text = "Solo puede cargar archivos menores a 2 MB";
                    lblImagen2.ForeColor = System.Drawing.Color.Blue;
                    return;
                }

                vRutaTemporal2 = Guid.NewGuid().ToString("N") + extension2;
                p.RutaFoto2 = vRutaTemporal2;
            }
            else
            {
                if (lblRuta2.Text == "")
                {
                    p.RutaFoto2 = "";
                }
                else
                {
                    p.RutaFoto2 = lblRuta2.Text;
                }

            }

            /// modificar
            string mensaje = "";
            // With no loaded row, mensaje stays empty, so no update runs and no file is written.
            if (lblIdEdificio.Text != "")
            {
                p.IdEdificio = Convert.ToInt32(lblIdEdificio.Text);
                mensaje = EdificioCN.EdificioActualizarCN(p);
            }
            // guardar imagen
            if (mensaje == "OK se actualizo correctamente")
            {
                // Files are written only when the message equals that exact text, so a failed
                // update leaves ~/Fotos unchanged.
                if (vRutaTemporal1.Length != 0 && vRutaTemporal1 != "&nbsp;")
                {

                    fu1.SaveAs(Server.MapPath("~/Fotos/" + vRutaTemporal1));
                }
                if (vRutaTemporal2.Length != 0 && vRutaTemporal2 != "&nbsp;")
                {

                    fu2.SaveAs(Server.MapPath("~/Fotos/" + vRutaTemporal2));
                }
            }


            DGEdificio.DataSource = EdificioCN.EdificioLisatrCN();
            DGEdificio.DataBind();
            // The form is cleared whatever the update returned, which also drops the loaded id.
            LimPiar();
        }
    }
}
