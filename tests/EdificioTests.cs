/*
 * Covers building maintenance as the ofertante user: adding with chosen parameters, messages for
 * required fields, loading a selected row, photo uploads with their type and size rules, modifying
 * with a new photo, keeping each building's photo apart, and deleting. Agregar fills the standard
 * form and ticks parameter boxes by row. Seleccionar then loads a row back for a modify or delete.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class EdificioTests
{
    const string Pagina = "Edificio/EdificioMantenimiento.aspx";

    static Dictionary<string, string> Edificio(string nombre) => new()
    {
        ["txtDescripcion"] = nombre, ["ddlIdLugar"] = "3", ["txtPisos"] = "5", ["txtCosto"] = "1000000",
        ["txtDireccion"] = "Av. Primavera", ["txtNumero"] = "120", ["txtPropietario"] = "Primavera SAC",
    };

    static Task<Navegador> Abrir(string login = "ofertante") => IngresoTests.Abrir(login, Pagina);

    /// <summary>
    /// filas are zero-based rows of DGParametros. Casillas gives the check-box names in row order,
    /// and each picked box is posted as "on".
    /// </summary>
    static async Task Agregar(Navegador navegador, string nombre, params int[] filas)
    {
        var campos = Edificio(nombre);
        var casillas = navegador.Casillas("DGParametros");
        foreach (var fila in filas) campos[casillas[fila]] = "on";
        await navegador.Post("cmbGrabar", campos);
    }

    [Fact]
    public async Task AgregarUnEdificioConSusParametros()
    {
        var navegador = await Abrir();
        await Agregar(navegador, "Edificio Primavera", 0, 1);
        // The label text for rows 0 and 1 is asserted exactly. With no parameters ticked it stays
        // empty, as the second add checks.
        Assert.Equal("01,2", navegador.Texto("lblMensaje"));
        await navegador.Seleccionar("DGEdificio", "Edificio Primavera");
        // The parameters saved for the selected building are joined into one string. The two
        // ticked rows, Ascensor and Estacionamiento, must appear in it and Seguridad must not.
        var parametros = string.Join("|", navegador.Filas("DGEdificioParametros"));
        Assert.Contains("Ascensor", parametros);
        Assert.Contains("Estacionamiento", parametros);
        Assert.DoesNotContain("Seguridad", parametros);

        await navegador.Get(Pagina);
        await Agregar(navegador, "Edificio Sin Parametros");
        Assert.Equal("", navegador.Texto("lblMensaje"));
        // The join counts parameter rows of that building. A count of 0 beside one Edificio row
        // shows the building was saved without parameters.
        Assert.Equal("0", Sitio.Sql("select count(*) from EdificioParametros ep join Edificio e using (IdEdificio) where e.Descripcion='Edificio Sin Parametros'"));
        Assert.Equal("1", Sitio.Sql("select count(*) from Edificio where Descripcion='Edificio Sin Parametros'"));
    }

    [Theory]
    [InlineData("txtDescripcion", "", "lbltxtDescripcion", "Debe de ingresar el nombre del edificio")]
    [InlineData("ddlIdLugar", "0", "lblddlIdLugar", "Debe de escoger un lugar")]
    [InlineData("txtPisos", "", "lbltxtPisos", "Debe de ingresar el numero de pisos")]
    [InlineData("txtCosto", "", "lbltxtCosto", "Debe de ingresar el costo del edificio")]
    public async Task UnCampoFaltanteMuestraSuMensajeYNoGraba(string campo, string valor, string etiqueta, string mensaje)
    {
        var navegador = await Abrir();
        // Appending the field name keeps each case's building distinct, and the like pattern below
        // catches all of them.
        var campos = Edificio("Edificio Incompleto " + campo);
        campos[campo] = valor;
        await navegador.Post("cmbGrabar", campos);
        Assert.Equal(mensaje, navegador.Texto(etiqueta));
        Assert.Equal("0", Sitio.Sql("select count(*) from Edificio where Descripcion like 'Edificio Incompleto%'"));
    }

    [Fact]
    public async Task SeleccionarLlenaElFormulario()
    {
        // admin can open this page as well, and the seeded Torre Larco is read back into every
        // field.
        var navegador = await Abrir("admin");
        await navegador.Seleccionar("DGEdificio", "Torre Larco");
        Assert.Equal("Torre Larco", navegador.Valor("txtDescripcion"));
        Assert.Equal("1", navegador.Valor("ddlIdLugar"));
        Assert.Equal("12", navegador.Valor("txtPisos"));
        // The cost is compared as a decimal, so text such as 3500000.00 still equals 3500000.
        Assert.Equal(3500000m, decimal.Parse(navegador.Valor("txtCosto"), System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal("Av. Larco", navegador.Valor("txtDireccion"));
        Assert.Equal("1150", navegador.Valor("txtNumero"));
        Assert.Equal("Inversiones Larco", navegador.Valor("txtPropietario"));
    }

    [Fact]
    public async Task VerUnaFotoLaGuardaSoloSiEsJpgMenorADosMegas()
    {
        var navegador = await Abrir();
        // The preview button saves the upload at once under a name the page chooses, which it
        // shows in lblRuta1. The stored file's bytes must equal the uploaded ones.
        await navegador.Post("btnVerImagen1", null, ("fu1", "vista.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }));
        var ruta = navegador.Texto("lblRuta1");
        Assert.Contains("src=\"../Fotos/" + ruta + "\"", navegador.Html);
        Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }, File.ReadAllBytes(Path.Combine(Sitio.Raiz, "src/Inmobiliario/Fotos", ruta)));

        // A .png name is rejected by its extension alone. A .jpg of 2 MB plus one byte (2,097,153
        // bytes) is rejected by size and must not be saved under its own name.
        await navegador.Post("btnVerImagen1", null, ("fu1", "vista.png", new byte[10]));
        Assert.Equal("Solo puede cargar archivos .jpg", navegador.Texto("lblImagen1"));
        await navegador.Post("btnImagen2", null, ("fu2", "grande.jpg", new byte[2 * 1024 * 1024 + 1]));
        Assert.Equal("Solo puede cargar archivos menores a 2 MB", navegador.Texto("lblImagen2"));
        Assert.False(File.Exists(Path.Combine(Sitio.Raiz, "src/Inmobiliario/Fotos/grande.jpg")));
    }

    [Fact]
    public async Task ModificarElEdificioConUnaFotoNueva()
    {
        var navegador = await Abrir();
        await Agregar(navegador, "Edificio Por Modificar");
        await navegador.Seleccionar("DGEdificio", "Edificio Por Modificar");
        await navegador.Post("btnModificar", new() { ["txtDescripcion"] = "Edificio Modificado", ["txtCosto"] = "777000" }, ("fu1", "modificado.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }));
        var fila = navegador.Filas("DGEdificio").Single(f => f.Contains("Edificio Modificado"));
        Assert.Contains("777000", fila);
        var ruta = Sitio.Sql("select RutaFoto1 from Edificio where Descripcion='Edificio Modificado'");
        // The stored name from RutaFoto1 must appear in the grid row. Once the row is selected
        // again, it must also be the preview's source.
        Assert.Contains(ruta, fila);
        Assert.Equal("255,216,255,217", Sitio.Foto("Fotos", "select RutaFoto1 from Edificio where Descripcion='Edificio Modificado'"));
        await navegador.Seleccionar("DGEdificio", "Edificio Modificado");
        Assert.Contains("src=\"../Fotos/" + ruta + "\"", navegador.Html);
    }

    // Two photos of the same name stay apart, a photo stays with its building, and a selected name comes back as typed.
    [Fact]
    public async Task CadaEdificioGuardaSusPropiasFotos()
    {
        var navegador = await Abrir();
        // Both buildings preview a photo named fachada.jpg, but with different one-byte contents,
        // 1 and 2. The contents then show which file each row points at.
        foreach (var (nombre, dato) in new[] { ("Edificio Foto Uno", (byte)1), ("Edificio Rios & Hijos", (byte)2) })
        {
            await navegador.Post("btnVerImagen1", null, ("fu1", "fachada.jpg", new[] { dato }));
            await Agregar(navegador, nombre);
        }
        await Agregar(navegador, "Edificio Sin Foto");
        string Foto(string edificio) => Sitio.Foto("Fotos", "select RutaFoto1 from Edificio where Descripcion='" + edificio + "'");
        // "1|2|" means each building kept its own file and the building added without a preview
        // has no photo.
        Assert.Equal("1|2|", Foto("Edificio Foto Uno") + "|" + Foto("Edificio Rios & Hijos") + "|" + Foto("Edificio Sin Foto"));

        await navegador.Seleccionar("DGEdificio", "Rios");
        // A modify with no new upload must keep the photo already stored.
        await navegador.Post("btnModificar");
        Assert.Equal("2", Foto("Edificio Rios & Hijos"));
        await navegador.Seleccionar("DGEdificio", "Rios");
        // Selecting Torre Larco after Rios must drop the Rios photo from the form, so modifying
        // Torre Larco does not give it that photo.
        await navegador.Seleccionar("DGEdificio", "Torre Larco");
        await navegador.Post("btnModificar");
        Assert.Equal("", Foto("Torre Larco"));
    }

    [Fact]
    public async Task EliminarElEdificioSeleccionado()
    {
        var navegador = await Abrir();
        await navegador.Post("ImageButton1");
        Assert.Equal("Debe seleccionar un edificio", navegador.Texto("lblMensaje"));
        await Agregar(navegador, "Edificio Por Eliminar");
        await navegador.Seleccionar("DGEdificio", "Edificio Por Eliminar");
        await navegador.Post("ImageButton1");
        Assert.Equal("Se elimino el edificio", navegador.Texto("lblMensaje"));
        Assert.DoesNotContain(navegador.Filas("DGEdificio"), f => f.Contains("Edificio Por Eliminar"));
        Assert.Equal("0", Sitio.Sql("select count(*) from Edificio where Descripcion='Edificio Por Eliminar'"));
        var edificios = Sitio.Sql("select count(*) from Edificio");
        // A second delete finds nothing selected, shows the message and leaves the count
        // unchanged.
        await navegador.Post("ImageButton1");
        Assert.Equal("Debe seleccionar un edificio", navegador.Texto("lblMensaje"));
        Assert.Equal(edificios, Sitio.Sql("select count(*) from Edificio"));
    }
}
