/*
 * Land maintenance tests run as ofertante on Terreno/TerrenoMantenimiento.aspx. They cover saving,
 * missing fields, selecting a row, photo uploads, editing and adding parameters. Terreno builds a
 * full valid form keyed by control ID, which tests copy and then change. Rows saved here stay in
 * the shared database for later tests, so each test uses its own descriptions and checks rows by
 * those names. Results are read back from the page's labels and grids, and from the database and
 * the photo folder through Sitio.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class TerrenoTests
{
    const string Pagina = "Terreno/TerrenoMantenimiento.aspx";

    /// <summary>
    /// These fields all have to be filled for a save to work. ddlTipoTerreno "2" shows as
    /// "Agricola" in the grid.
    /// </summary>
    static Dictionary<string, string> Terreno(string nombre) => new()
    {
        ["txtDescripcion"] = nombre, ["txtPropietario"] = "Familia Soto", ["txtDireccion"] = "Av. Los Frutales", ["txtNumero"] = "40",
        ["ddlIdLugar"] = "4", ["ddlTipoTerreno"] = "2", ["txtMetraje"] = "2000", ["txtCosto"] = "180000", ["txtCantidadPisos"] = "0",
    };

    static Task<Navegador> Abrir() => IngresoTests.Abrir("ofertante", Pagina);

    [Fact]
    public async Task AgregarUnTerreno()
    {
        var navegador = await Abrir();
        await navegador.Post("cmbGrabar", Terreno("Terreno Los Frutales"));
        Assert.Equal("Se registro el terreno", navegador.Texto("lblMensaje"));
        // Single also checks that the save added exactly one row with this description.
        var fila = navegador.Filas("DG").Single(f => f.Contains("Terreno Los Frutales"));
        Assert.Contains("<td>2000</td>", fila);
        Assert.Contains("Agricola", fila);
    }

    [Theory]
    [InlineData("txtDescripcion", "", "lblDescripcion", "Ingrese una descripcion")]
    [InlineData("txtMetraje", "", "lblMetraje", "Ingrese el metraje")]
    [InlineData("txtCosto", "", "lblCosto", "Ingrese el costo")]
    [InlineData("ddlTipoTerreno", "0", "lblTipoTerreno", "Ingrese el lblTipoTerreno")]
    public async Task UnCampoFaltanteMuestraSuMensajeYNoGraba(string campo, string valor, string etiqueta, string mensaje)
    {
        var navegador = await Abrir();
        var campos = Terreno("Terreno Incompleto");
        // Exactly one field is blanked per case. For the drop-down, "0" means nothing is chosen.
        campos[campo] = valor;
        await navegador.Post("cmbGrabar", campos);
        Assert.Equal(mensaje, navegador.Texto(etiqueta));
        // All four cases use the same description, so a count of 0 shows that none of them saved
        // anything.
        Assert.Equal("0", Sitio.Sql("select count(*) from Terreno where descripcion='Terreno Incompleto'"));
    }

    [Fact]
    public async Task SeleccionarLlenaElFormularioYSusParametros()
    {
        var navegador = await Abrir();
        // Seleccionar presses the select link of the row whose HTML holds the name, which fills
        // the form and the parameter grid.
        await navegador.Seleccionar("DG", "Terreno La Molina");
        Assert.Equal("Terreno La Molina", navegador.Valor("txtDescripcion"));
        Assert.Equal("500", navegador.Valor("txtMetraje"));
        Assert.Equal("4", navegador.Valor("ddlIdLugar"));
        Assert.Equal("1", navegador.Valor("ddlTipoTerreno"));
        Assert.Equal("Familia Rojas", navegador.Valor("txtPropietario"));
        // The rows are joined so each check searches the whole parameter grid.
        var parametros = string.Join("|", navegador.Filas("DGOficinaParametros"));
        Assert.Contains("Agua", parametros);
        Assert.Contains("Luz", parametros);
        Assert.DoesNotContain("Desague", parametros);
    }

    [Fact]
    public async Task VerUnaFotoLaGuardaEnFotosTerreno()
    {
        var navegador = await Abrir();
        // The photo is uploaded through fu2 by pressing btnImagen2, without saving the land.
        await navegador.Post("btnImagen2", null, ("fu2", "lote.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }));
        // lblRuta2 holds the stored file name, which must show up both in the img src and on disk.
        var ruta = navegador.Texto("lblRuta2");
        Assert.Contains("src=\"../FotosTerreno/" + ruta + "\"", navegador.Html);
        Assert.True(File.Exists(Path.Combine(Sitio.Raiz, "src/Inmobiliario/FotosTerreno", ruta)));
        // A file that isn't .jpg is refused with a message in lblImagen1.
        await navegador.Post("btnVerImagen1", null, ("fu1", "lote.gif", new byte[10]));
        Assert.Equal("Solo puede cargar archivos .jpg", navegador.Texto("lblImagen1"));
    }

    [Fact]
    public async Task ModificarElTerrenoSeleccionado()
    {
        var navegador = await Abrir();
        await navegador.Post("cmbGrabar", Terreno("Terreno Por Modificar"));
        await navegador.Seleccionar("DG", "Terreno Por Modificar");
        // An empty size blocks the change with the same message as when saving.
        await navegador.Post("btnModificar", new() { ["txtMetraje"] = "" });
        Assert.Equal("Ingrese el metraje", navegador.Texto("lblMetraje"));
        // The new photo holds the single byte 7, so reading it back through Sitio.Foto gives "7".
        await navegador.Post("btnModificar", new() { ["txtDescripcion"] = "Terreno Modificado", ["txtMetraje"] = "2500" }, ("fu1", "frente.jpg", new byte[] { 7 }));
        Assert.Equal("Se actualizo el terreno", navegador.Texto("lblMensaje"));
        Assert.Contains("<td>2500</td>", navegador.Filas("DG").Single(f => f.Contains("Terreno Modificado")));
        Assert.Equal("7", Sitio.Foto("FotosTerreno", "select RutaFoto1 from Terreno where descripcion='Terreno Modificado'"));
    }

    // Two photos of the same name stay apart, a photo stays with its land, and a selected land's text comes back as typed.
    [Fact]
    public async Task CadaTerrenoGuardaSusPropiasFotosYSusDatos()
    {
        var navegador = await Abrir();
        // Both photos are named frente.jpg but differ by one byte, so each land must keep its own
        // file.
        foreach (var (nombre, dato) in new[] { ("Terreno Foto Uno", (byte)1), ("Terreno Rios & Hijos", (byte)2) })
        {
            // The photo is uploaded before the save, and the page keeps it until cmbGrabar.
            await navegador.Post("btnVerImagen1", null, ("fu1", "frente.jpg", new[] { dato }));
            var campos = Terreno(nombre);
            // The address and number are left blank so the edit below can check they stay empty.
            campos["txtDireccion"] = campos["txtNumero"] = "";
            await navegador.Post("cmbGrabar", campos);
        }
        // This save comes right after the second land's, with no new upload, so it must not take
        // that photo.
        await navegador.Post("cmbGrabar", Terreno("Terreno Sin Foto"));
        // Sitio.Foto returns "" when RutaFoto1 is empty, which gives "1|2|" when the first two
        // lands have photos and the third has none.
        string Foto(string terreno) => Sitio.Foto("FotosTerreno", "select RutaFoto1 from Terreno where descripcion='" + terreno + "'");
        Assert.Equal("1|2|", Foto("Terreno Foto Uno") + "|" + Foto("Terreno Rios & Hijos") + "|" + Foto("Terreno Sin Foto"));

        // Only "Rios" is searched, because the row's raw HTML may hold the ampersand encoded.
        await navegador.Seleccionar("DG", "Rios");
        // Saving the selected land without changes must keep its photo, its empty address and its
        // name with the ampersand.
        await navegador.Post("btnModificar");
        // psql joins the two empty columns with "|", and the photo's byte follows, giving "||2".
        Assert.Equal("||2", Sitio.Sql("select direccion, numero from Terreno where descripcion='Terreno Rios & Hijos'") + "|" + Foto("Terreno Rios & Hijos"));
        await navegador.Seleccionar("DG", "Terreno Sin Foto");
        await navegador.Post("btnModificar");
        // Editing a land with no photo must not give it another land's photo.
        Assert.Equal("", Foto("Terreno Sin Foto"));
    }

    [Fact]
    public async Task AgregarUnParametroAlTerrenoSeleccionado()
    {
        var navegador = await Abrir();
        await navegador.Seleccionar("DG", "Lote Miraflores");
        // Parameter 8 is the one shown below as "Cerco perimetrico".
        await navegador.Post("btnAgregarParametro", new() { ["ddplParametros"] = "8", ["txtCantidad"] = "120", ["txtCostoParametro"] = "9000" });
        Assert.Equal("Se agrego el parametro al terreno", navegador.Texto("lblMensaje"));
        Assert.Contains("Cerco perimetrico", string.Join("|", navegador.Filas("DGOficinaParametros")));
    }

    [Theory]
    [InlineData(false, "8", "1", "1", "Debe seleccionar un terreno")]
    [InlineData(true, "0", "1", "1", "Escoja un parametro")]
    [InlineData(true, "8", "", "1", "Ingrese una cantidad")]
    [InlineData(true, "8", "0", "1", "Ingrese una cantidad")]
    [InlineData(true, "8", "1", "", "Ingrese el costo")]
    public async Task UnParametroIncompletoNoSeGraba(bool seleccionado, string parametro, string cantidad, string costo, string mensaje)
    {
        var navegador = await Abrir();
        if (seleccionado) await navegador.Seleccionar("DG", "Terreno Surco");
        await navegador.Post("btnAgregarParametro", new() { ["ddplParametros"] = parametro, ["txtCantidad"] = cantidad, ["txtCostoParametro"] = costo });
        Assert.Equal(mensaje, navegador.Texto("lblMensaje"));
        // The count for IdTerreno 2 stays at 1 in every case, so a refused parameter adds no row.
        Assert.Equal("1", Sitio.Sql("select count(*) from TerrenoParametros where IdTerreno=2"));
    }
}
