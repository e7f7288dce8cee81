/*
 * Drives a web form for keeping land records. Page_Load checks the session user, then on the first
 * request fills the parameter, place and land-type lists and the DG grid from the TerrenoCN and
 * EdificioCN layers. Picking a grid row copies its cells into the inputs and stores the record id
 * in lblIdOficina, and that label decides the path: cmbGrabar inserts only when it is empty, while
 * btnModificar and btnAgregarParametro act only when it holds an id. Photos get a fresh GUID name
 * in ~/FotosTerreno/ through the two preview buttons or btnModificar, and lblRuta1 and lblRuta2
 * carry those names across postbacks into the saved record.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CapaNegocio;
using CapaDatos;

namespace Inmobiliario.Terreno
{
    public partial class TerrenoMantenimiento : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ///Validar si la session es admin o ofertante
            string login = "";
            // Convert.ToString of a missing session entry gives an empty string rather than null,
            // so the role checks below receive "" for a visitor who is not logged in.
            login = Convert.ToString(Session["user"]);
            int esOfertante = 0;
            int esAdmin = 0;

            esOfertante = OperacionCN.EsOfertanteCN(login);
            esAdmin = OperacionCN.EsAdministradorCN(login);
            // Access needs at least one of the two roles; when both checks return 0 the user is
            // sent to the main page.
            if (esOfertante == 0 && esAdmin == 0)
            {
                // Response.Redirect with one argument ends the response, so the list loading below
                // does not run for a rejected user.
                Response.Redirect("../Principal.aspx");
            }
            // Lists and grid are bound on the first request only; on postbacks the controls keep
            // their items and selection from view state, and binding again here would reset the
            // user's choices before the click handlers read them.
            if (!IsPostBack)
            {

                ///Listar parametros
                ddplParametros.DataSource = TerrenoCN.ParametrosTerrenoListarCN();
                ddplParametros.DataTextField = "Parametro";
                ddplParametros.DataValueField = "ID";
                ddplParametros.DataBind();
                // The placeholder's value "0" is how the handlers detect no choice;
                // btnAgregarParametro stops with "Escoja un parametro" when it is still selected.
                ddplParametros.Items.Insert(0, new ListItem("-Seleccione un parametro-", "0"));

                ///Listar terreno
                DG.DataSource = TerrenoCN.TerrenoListarCN();
                DG.DataBind();


                //Listar Departamento
                System.Data.DataTable dt = new System.Data.DataTable();
                // The same DataTable variable is reused for the place list and the land-type list;
                // each call replaces it.
                dt = EdificioCN.LugarListarCN();
                ddlIdLugar.DataSource = dt;
                ddlIdLugar.DataTextField = "descripcion";
                ddlIdLugar.DataValueField = "idubigeo";
                ddlIdLugar.DataBind();
                ddlIdLugar.DataBind();
                ddlIdLugar.Items.Insert(0, new ListItem("-Seleccione un lugar-", "0"));

                dt = TerrenoCN.TerrenoTiposListarCN();
                ddlTipoTerreno.DataSource = dt;
                ddlTipoTerreno.DataTextField = "descripcion";
                ddlTipoTerreno.DataValueField = "IdTipoTerreno";
                ddlTipoTerreno.DataBind();
                ddlTipoTerreno.DataBind();
                // A type of 0 is rejected by both save handlers, while the place placeholder's 0
                // is not checked and passes into the record.
                ddlTipoTerreno.Items.Insert(0, new ListItem("-Seleccione el tipo de terreno-", "0"));
            }
        }

        /// <summary>
        /// Validates the form and inserts a new record. Checks run in a fixed order (description,
        /// floors, metraje, cost, type); the first failure writes its label, focuses its control
        /// and returns, so only one error shows at a time, and labels of passed checks are cleared.
        /// </summary>
        protected void cmbGrabar_Click(object sender, ImageClickEventArgs e)
        {
            string descripcion = "";
            string propietario = "";
            string ubicacion = "";
            string numero = "";
            decimal costo = 0;
            int metraje = 0;
            int IdLugar = 0;
            int IdTipoTerreno = 0;
            int cantidadPisos = 0;

            descripcion = txtDescripcion.Text;
            propietario = txtPropietario.Text;
            // TryParse leaves 0 when parsing fails, so decimal or non-numeric text such as "120.5"
            // ends as 0 and is reported by the metraje check below.
            if (txtMetraje.Text.Length != 0) { int.TryParse(txtMetraje.Text, out metraje); }
            // decimal.TryParse uses the server's current culture, so whether "1500.50" or
            // "1500,50" parses depends on it; a failed parse leaves 0 and trips the cost check.
            if (txtCosto.Text.Length != 0) { decimal.TryParse(txtCosto.Text, out costo); }

            //Validacion Descripcion
            if (descripcion.Length == 0)
            {
                lblDescripcion.Text = "Ingrese una descripcion";
                txtDescripcion.Focus();
                return;
            }
            else { lblDescripcion.Text = ""; }

            //Validacion Propietario
            if (propietario.Length == 0) { propietario = ""; }

            if (txtDireccion.Text.Length != 0)
            {
                ubicacion = txtDireccion.Text;
            }
            if (txtNumero.Text.Length != 0)
            {
                numero = txtNumero.Text;
            }
            //Validacion ddlLugar
            IdLugar = Convert.ToInt32(ddlIdLugar.SelectedValue);


            IdTipoTerreno = Convert.ToInt32(ddlTipoTerreno.SelectedValue);


            // Floors are optional: an empty box leaves 0 and passes, but text that does not parse
            // as a whole number, such as "tres" or "2.5", stops the save.
            if (txtCantidadPisos.Text.Length != 0 && !int.TryParse(txtCantidadPisos.Text, out cantidadPisos))
            {
                lblCantidadPisos.Text = "Ingrese la cantidad de pisos";
                txtCantidadPisos.Focus();
                return;
            }
            else { lblCantidadPisos.Text = ""; }

            //Validacion Metrajes
            if (metraje == 0)
            {
                // A value of 0 covers both an empty box and unparsable text, since the parse above
                // left the default; negative numbers pass this check.
                lblMetraje.Text = "Ingrese el metraje";
                txtMetraje.Focus();
                return;
            }
            else { lblMetraje.Text = ""; }

            //Validacion Costo
            if (costo == 0)
            {
                lblCosto.Text = "Ingrese el costo";
                txtCosto.Focus();
                return;
            }
            else { lblCosto.Text = ""; }

            //Validacion Tipo de terreno
            if (IdTipoTerreno == 0)
            {
                lblTipoTerreno.Text = "Ingrese el lblTipoTerreno";
                ddlTipoTerreno.Focus();
                return;
            }
            else { lblTipoTerreno.Text = ""; }

            ///Adicionar datos del producto a la clase
            TerrenoCD terreno = new TerrenoCD();
            // IdTerreno is not set on this object because this path creates a new record.
            terreno.descripcion = descripcion;
            terreno.metraje = metraje;
            terreno.costo = costo;
            terreno.Propietario = propietario;
            terreno.ubicacion = ubicacion;
            terreno.numero = numero;

            terreno.IdLugar = IdLugar;
            terreno.CantidadPisos = cantidadPisos;
            terreno.IdTipoTerreno = IdTipoTerreno;

            string rutaFoto1 = "";
            string rutaFoto2 = "";

            // Photo names come from lblRuta1 and lblRuta2, which the preview buttons fill after
            // writing the file; a file chosen in fu1 or fu2 without pressing a preview button is
            // not used here.
            rutaFoto1 = lblRuta1.Text;
            rutaFoto2 = lblRuta2.Text;

            if (rutaFoto1.Length == 0)
            {
                terreno.RutaFoto1 = "";
            }
            else { terreno.RutaFoto1 = rutaFoto1; }

            if (rutaFoto2.Length == 0)
            {
                terreno.RutaFoto2 = "";
            }
            else { terreno.RutaFoto2 = rutaFoto2; }

            string mensaje = "";

            ///Grabar
            if (lblIdOficina.Text == "")
            {
                // Reached only when lblIdOficina is empty, that is, no grid row is loaded; with a
                // row loaded this handler validates but writes nothing. Afterwards LimPiar clears
                // the form and the grid is re-read so the new record appears.
                mensaje = TerrenoCN.TerrenoInsertarCN(terreno);
                lblMensaje.Text = mensaje;
                LimPiar();
                DG.DataSource = TerrenoCN.TerrenoListarCN();
                DG.DataBind();
            }
        }

        /// <summary>
        /// Clears inputs, previews, photo names and lblIdOficina, which puts the form back into
        /// insert mode for cmbGrabar; the land-type list and the validation labels are left as they
        /// are.
        /// </summary>
        private void LimPiar()
        {
            txtDescripcion.Text = "";
            txtPropietario.Text = "";
            txtDireccion.Text = "";
            txtNumero.Text = "";
            txtCosto.Text = "";
            ddlIdLugar.SelectedIndex = 0;
            txtMetraje.Text = "";
            txtCantidadPisos.Text = "";
            Image1.ImageUrl = "";
            Image2.ImageUrl = "";
            lblRuta1.Text = "";
            lblRuta2.Text = "";
            lblIdOficina.Text = "";
        }

        /// <summary>
        /// Updates the record whose id is in lblIdOficina, using the same validation order as
        /// cmbGrabar. For each photo, a new upload in fu1 or fu2 is checked and given a new name;
        /// without one, the name already in lblRuta1 or lblRuta2 is kept.
        /// </summary>
        protected void btnModificar_Click(object sender, ImageClickEventArgs e)
        {
            string descripcion = "";
            string propietario = "";
            string ubicacion = "";
            string numero = "";
            decimal costo = 0;
            int metraje = 0;
            int IdLugar = 0;
            int cantidadPisos = 0;
            int IdTipoTerreno = 0;

            descripcion = txtDescripcion.Text;
            propietario = txtPropietario.Text;
            if (txtMetraje.Text.Length != 0) { int.TryParse(txtMetraje.Text, out metraje); }
            if (txtCosto.Text.Length != 0) { decimal.TryParse(txtCosto.Text, out costo); }

            //Validacion Descripcion
            if (descripcion.Length == 0)
            {
                lblDescripcion.Text = "Ingrese una descripcion";
                txtDescripcion.Focus();
                return;
            }
            else { lblDescripcion.Text = ""; }

            //Validacion Propietario
            if (propietario.Length == 0) { propietario = ""; }

            if (txtDireccion.Text.Length != 0)
            {
                ubicacion = txtDireccion.Text;
            }
            if (txtNumero.Text.Length != 0)
            {
                numero = txtNumero.Text;
            }
            //Validacion ddlLugar
            IdLugar = Convert.ToInt32(ddlIdLugar.SelectedValue);
            IdTipoTerreno = Convert.ToInt32(ddlTipoTerreno.SelectedValue);


            if (txtCantidadPisos.Text.Length != 0 && !int.TryParse(txtCantidadPisos.Text, out cantidadPisos))
            {
                lblCantidadPisos.Text = "Ingrese la cantidad de pisos";
                txtCantidadPisos.Focus();
                return;
            }
            else { lblCantidadPisos.Text = ""; }

            //Validacion Metrajes
            if (metraje == 0)
            {
                lblMetraje.Text = "Ingrese el metraje";
                txtMetraje.Focus();
                return;
            }
            else { lblMetraje.Text = ""; }

            //Validacion Costo
            if (costo == 0)
            {
                lblCosto.Text = "Ingrese el costo";
                txtCosto.Focus();
                return;
            }
            else { lblCosto.Text = ""; }

            //Validacion Tipo de terreno
            if (IdTipoTerreno == 0)
            {
                lblTipoTerreno.Text = "Ingrese el lblTipoTerreno";
                ddlTipoTerreno.Focus();
                return;
            }
            else { lblTipoTerreno.Text = ""; }




            ///Adicionar datos del producto a la clase
            TerrenoCD terreno = new TerrenoCD();
            terreno.descripcion = descripcion;
            terreno.metraje = metraje;
            terreno.costo = costo;
            terreno.Propietario = propietario;
            terreno.ubicacion = ubicacion;
            terreno.numero = numero;

            terreno.IdLugar = IdLugar;
            terreno.CantidadPisos = cantidadPisos;
            terreno.IdTipoTerreno = IdTipoTerreno;

            string rutaFoto1 = "";
            string rutaFoto2 = "";

            if (fu1.HasFile)
            {
                //1er filro: solo imagenes
                string extension = System.IO.Path.GetExtension(fu1.FileName);
                // The extension is compared after lowering its case: "foto.JPG" passes, while
                // "foto.jpeg" or "foto.png" is rejected and stops the whole update.
                if (extension.ToLower() != ".jpg")
                {
                    lblImagen1.Text = "Solo puede cargar archivos .jpg";
                    lblImagen1.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                //1er filro: solo imagenes de 2 MB maximo
                int tamano = fu1.PostedFile.ContentLength;
                // 2097152 is 2 × 1024 × 1024; a 2,500,000-byte file is rejected, one of exactly
                // 2097152 bytes is accepted.
                if (tamano > 2097152)
                { //2097152 bytes equivalen a 2MB
                    lblImagen1.Text = "Solo puede cargar archivos menores a 2 MB";
                    lblImagen1.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                // Format "N" gives 32 hex digits with no hyphens, so with ".jpg" the name is 36
                // characters; the file itself is written only after the update call below.
                rutaFoto1 = Guid.NewGuid().ToString("N") + extension;
                terreno.RutaFoto1 = rutaFoto1;
            }
            else
            {
                if (lblRuta1.Text == "")
                {
                    terreno.RutaFoto1 = "";
                }
                else { terreno.RutaFoto1 = lblRuta1.Text; }
            }

            if (fu2.HasFile)
            {
                //1er filro: solo imagenes
                string extension = System.IO.Path.GetExtension(fu2.FileName);
                if (extension.ToLower() != ".jpg")
                {
                    lblImagen2.Text = "Solo puede cargar archivos .jpg";
                    lblImagen2.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                //1er filro: solo imagenes de 2 MB maximo
                int tamano = fu2.PostedFile.ContentLength;
                if (tamano > 2097152)
                { //2097152 bytes equivalen a 2MB
                    lblImagen2.Text = "Solo puede cargar archivos menores a 2 MB";
                    lblImagen2.ForeColor = System.Drawing.Color.Blue;
                    return;
                }
                rutaFoto2 = Guid.NewGuid().ToString("N") + extension;
                terreno.RutaFoto2 = rutaFoto2;
            }
            else
            {
                if (lblRuta2.Text == "")
                {
                    terreno.RutaFoto2 = "";
                }
                else { terreno.RutaFoto2 = lblRuta2.Text; }
            }

            string mensaje = "";

            ///Grabar
            if (lblIdOficina.Text != "")
            {
                // The id text was copied from cell 1 of the grid by DG_SelectedIndexChanged.
                terreno.IdTerreno = Convert.ToInt32(lblIdOficina.Text);
                mensaje = TerrenoCN.TerrenoActualizarCN(terreno);
                lblMensaje.Text = mensaje;
                // A file is written only when a new upload was taken in this request; rutaFoto1
                // stays empty when the existing name was kept. The write follows
                // TerrenoActualizarCN whatever message it returns.
                if (rutaFoto1.Length != 0)
                {
                    fu1.SaveAs(Server.MapPath("~/FotosTerreno/") + rutaFoto1);
                    lblRuta1.Text = rutaFoto1;
                    Image1.ImageUrl = "~/FotosTerreno/" + rutaFoto1;
                }
                if (rutaFoto2.Length != 0)
                {
                    fu2.SaveAs(Server.MapPath("~/FotosTerreno/") + rutaFoto2);
                    lblRuta2.Text = rutaFoto2;
                    Image2.ImageUrl = "~/FotosTerreno/" + rutaFoto2;
                }
                DG.DataSource = TerrenoCN.TerrenoListarCN();
                DG.DataBind();
            }
        }

        /// <summary>
        /// Checks the file in fu1, writes it at once under a new name, shows it in Image1 and
        /// records the name in lblRuta1, where cmbGrabar and btnModificar later read it.
        /// </summary>
        protected void btnVerImagen1_Click(object sender, EventArgs e)
        {
            try
            {
                if (fu1.HasFile)
                {
                    // The preview is cleared before the checks, so a rejected file leaves no
                    // earlier picture on screen.
                    Image1.ImageUrl = "";
                    //1er filro: solo imagenes
                    String extension = System.IO.Path.GetExtension(fu1.FileName);
                    if (extension.ToLower() != ".jpg")
                    {
                        lblImagen1.Text = "Solo puede cargar archivos .jpg";
                        lblImagen1.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                    //1er filro: solo imagenes de 2 MB maximo
                    int tamano = fu1.PostedFile.ContentLength;
                    if (tamano > 2097152)
                    { //2097152 bytes equivalen a 2MB
                        lblImagen1.Text = "Solo puede cargar archivos menores a 2 MB";
                        lblImagen1.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                }
                else
                {
                    // With no file chosen, lblRuta1 keeps whatever name it already held.
                    lblImagen1.Text = "Seleccione un archivo .jpg";
                    return;
                }

                //Un nombre nuevo por foto: dos archivos con el mismo nombre no se pisan
                string nombre = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(fu1.FileName);
                string path = Server.MapPath("~/FotosTerreno/") + nombre;
                // The file goes to disk before any record refers to it; the record only gets the
                // name when a save handler runs.
                fu1.SaveAs(path);
                Image1.ImageUrl = "~/FotosTerreno/" + nombre;
                lblRuta1.Text = nombre;
                lblImagen1.Text = "";
            }
            catch (Exception)
            {
                // Any exception, such as a failed write, lands here; lblRuta1 is set after SaveAs,
                // so it keeps its previous value.
                lblImagen1.Text = "No se pudo cargar la foto";
            }
        }

        /// <summary>
        /// Same steps as btnVerImagen1_Click, for fu2, Image2 and lblRuta2.
        /// </summary>
        protected void btnImagen2_Click(object sender, EventArgs e)
        {
            try
            {
                if (fu2.HasFile)
                {
                    Image2.ImageUrl = "";
                    //1er filro: solo imagenes
                    String extension = System.IO.Path.GetExtension(fu2.FileName);
                    if (extension.ToLower() != ".jpg")
                    {
                        lblImagen2.Text = "Solo puede cargar archivos .jpg";
                        lblImagen2.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                    //1er filro: solo imagenes de 2 MB maximo
                    int tamano = fu2.PostedFile.ContentLength;
                    if (tamano > 2097152)
                    { //2097152 bytes equivalen a 2MB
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

                //Un nombre nuevo por foto: dos archivos con el mismo nombre no se pisan
                string nombre = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(fu2.FileName);
                string path = Server.MapPath("~/FotosTerreno/") + nombre;
                fu2.SaveAs(path);
                Image2.ImageUrl = "~/FotosTerreno/" + nombre;
                lblRuta2.Text = nombre;
                lblImagen2.Text = "";
            }
            catch (Exception)
            {
                lblImagen2.Text = "No se pudo cargar la foto";
            }
        }

        /// <summary>
        /// Adds a parameter with quantity and cost to the loaded record. Checks run in order
        /// (loaded id, parameter, quantity, cost) and share lblMensaje, so each failure overwrites
        /// the previous message.
        /// </summary>
        protected void btnAgregarParametro_Click(object sender, EventArgs e)
        {
            string idOficina = "";
            idOficina = lblIdOficina.Text;

            //Si el terreno ya es existente
            if (idOficina.Length == 0)
            {
                lblMensaje.Text = "Debe seleccionar un terreno";
                return;
            }

            //Parametro
            int idParametro = 0;
            idParametro = Convert.ToInt32(ddplParametros.SelectedValue);
            if (idParametro == 0)
            {
                lblMensaje.Text = "Escoja un parametro";
                ddplParametros.Focus();
                return;
            }
            else { lblMensaje.Text = ""; }

            //Cantidad
            decimal Cantidad = 0;
            // An empty box is caught here; text that does not parse, such as "dos", leaves 0 and
            // is caught by the next check with the same message.
            if (txtCantidad.Text.Length == 0)
            {
                lblMensaje.Text = "Ingrese una cantidad";
                txtCantidad.Focus();
                return;
            }
            decimal.TryParse(txtCantidad.Text, out Cantidad);
            if (Cantidad == 0)
            {
                lblMensaje.Text = "Ingrese una cantidad";
                txtCantidad.Focus();
                return;
            }
            else { lblMensaje.Text = ""; }


            decimal costo = 0;

            if (txtCostoParametro.Text.Length == 0)
            {
                lblMensaje.Text = "Ingrese el costo";
                txtCostoParametro.Focus();
                return;
            }
            // Same two-step check as the quantity: empty text first, then a parse result of 0.
            decimal.TryParse(txtCostoParametro.Text, out costo);
            if (costo == 0)
            {
                lblMensaje.Text = "Ingrese el costo";
                txtCostoParametro.Focus();
                return;
            }
            else { lblMensaje.Text = ""; }

            int idTerreno = 0;
            idTerreno = Convert.ToInt32(idOficina);

            string mensaje = "";
            // After the insert the child grid is re-read for the same id, then the inputs return
            // to the placeholder and empty boxes for the next entry.
            mensaje = TerrenoCN.TerrenoParametroInsertarCN(idTerreno, idParametro, Cantidad, costo);
            lblMensaje.Text = mensaje;
            DGOficinaParametros.DataSource = TerrenoCN.TerrenoParametroListarCN(idTerreno);
            DGOficinaParametros.DataBind();

            ddplParametros.SelectedIndex = 0;
            txtCantidad.Text = "";
            txtCostoParametro.Text = "";
        }

        /// <summary>
        /// Loads the selected grid row into the form and sets lblIdOficina, which switches the save
        /// handlers to update mode. Fields are read by fixed cell positions 1 to 11, so reordering
        /// the grid's columns would shift every field.
        /// </summary>
        protected void DG_SelectedIndexChanged(object sender, EventArgs e)
        {
            string idTerreno = ""; //cell 1
            string descripcion = ""; //cell 2
            string metraje = ""; //cell 3
            string costo = ""; //cell 4
            string rutaFoto1 = ""; //Cell 5
            string rutaFoto2 = ""; //6
            string propietario = ""; //7
            string direccion = ""; //8
            string numero = ""; //9
            string IdLugar = "0"; //10
            string IdTipoTerreno = "0"; //11

            idTerreno = DG.SelectedRow.Cells[1].Text;
            descripcion = DG.SelectedRow.Cells[2].Text;
            metraje = DG.SelectedRow.Cells[3].Text;
            costo = DG.SelectedRow.Cells[4].Text;
            rutaFoto1 = DG.SelectedRow.Cells[5].Text;
            rutaFoto2 = DG.SelectedRow.Cells[6].Text;
            propietario = DG.SelectedRow.Cells[7].Text;

            // The grid renders an empty cell as "&nbsp;", so this text means no value;
            // description, metraje and cost are copied without this check.
            if (propietario == "&nbsp;") //no contiene valores
            { propietario = ""; }

            direccion = DG.SelectedRow.Cells[8].Text;
            numero = DG.SelectedRow.Cells[9].Text;
            IdLugar = DG.SelectedRow.Cells[10].Text;
            IdTipoTerreno = DG.SelectedRow.Cells[11].Text;

            if (direccion == "&nbsp;") { direccion = ""; }
            if (numero == "&nbsp;") { numero = ""; }

            // Grid cell text is HTML-encoded, so HtmlDecode turns "&amp;" back into "&" before
            // editing; without it a later save would store the encoded text.
            txtPropietario.Text = Server.HtmlDecode(propietario);


            // Convert.ToInt32 throws when cell 1 does not hold a whole number.
            int id = Convert.ToInt32(idTerreno);
            lblIdOficina.Text = idTerreno;
            txtDescripcion.Text = Server.HtmlDecode(descripcion);
            txtMetraje.Text = metraje;
            txtCosto.Text = costo;
            txtDireccion.Text = Server.HtmlDecode(direccion);
            txtNumero.Text = Server.HtmlDecode(numero);
            // Setting SelectedValue to a value missing from the list throws, so cells 10 and 11
            // must hold ids present in the lists loaded in Page_Load.
            ddlIdLugar.SelectedValue = IdLugar;
            ddlTipoTerreno.SelectedValue = IdTipoTerreno;
            Image1.ImageUrl = "";
            Image2.ImageUrl = "";
            // Both previews and names are reset first, so a row without photos does not keep the
            // previous row's names, which btnModificar would otherwise save to this record.
            lblRuta1.Text = "";
            lblRuta2.Text = "";
            if (rutaFoto1.Length != 0 && rutaFoto1 != "&nbsp;")
            {
                Image1.ImageUrl = "~/FotosTerreno/" + rutaFoto1;
                lblRuta1.Text = rutaFoto1;
            }
            if (rutaFoto2.Length != 0 && rutaFoto2 != "&nbsp;")
            {
                Image2.ImageUrl = "~/FotosTerreno/" + rutaFoto2;
                lblRuta2.Text = rutaFoto2;
            }

            //llenar el datagrid del hijo
            DGOficinaParametros.DataSource = TerrenoCN.TerrenoParametroListarCN(id);
            DGOficinaParametros.DataBind();
        }

    }
}
