/*
 * Exercises the rent-or-sale page as the ofertante user. The tests cover its search form, picking
 * a result into the property field, registering an operation and checking the state it causes by
 * date, the messages for incomplete input, and clearing the form. Each test opens its own
 * signed-in browser on the page.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class AlquilerVentaTests
{
    const string Pagina = "Proceso/AlquilerVenta.aspx";

    static Task<Navegador> Abrir() => IngresoTests.Abrir("ofertante", Pagina);

    // Searches as OficinaConsulta does, and records no search.
    [Theory]
    [InlineData("rbOficina", null, "2", "Oficina 401 Camino Real")]
    [InlineData("rbTerreno", "3", "", "Terreno Surco")]
    [InlineData("rbLocalComercial", "2", "", "Local Jockey Plaza")]
    public async Task BuscarComoEnLaConsulta(string tipo, string detalle, string lugares, string esperado)
    {
        var navegador = await Abrir();
        // Counting Busqueda rows before and after the search proves that this page's search
        // records nothing.
        var busquedas = Sitio.Sql("select count(*) from Busqueda");
        Assert.Equal(esperado, Consulta.Nombres(await Consulta.Buscar(navegador, tipo, detalle, lugares: lugares)));
        Assert.Equal(busquedas, Sitio.Sql("select count(*) from Busqueda"));
    }

    [Fact]
    public async Task ElegirUnResultadoLlenaLaPropiedad()
    {
        var navegador = await Abrir();
        await Consulta.Buscar(navegador, "rbTerreno", "3");
        // Posts the select button of the first data row of DGCp. In GridView naming the header row
        // takes ctl01, so ctl02 is the first result.
        await navegador.Post(navegador.Nombre("DGCp$ctl02$btnverobs"));
        Assert.Equal("2", navegador.Valor("txtIdPropiedad"));
    }

    [Fact]
    public async Task RegistrarUnAlquilerCambiaElEstadoSoloEnSusFechas()
    {
        var navegador = await Abrir();
        await navegador.Get("Terreno/TerrenoMantenimiento.aspx");
        // A new terrain with the unique area 777 lets later searches by metraje find this one row
        // only.
        await navegador.Post("cmbGrabar", new() { ["txtDescripcion"] = "Terreno Para Alquilar", ["ddlTipoTerreno"] = "2", ["txtMetraje"] = "777", ["txtCosto"] = "77000" });
        await navegador.Get(Pagina);
        await Consulta.Buscar(navegador, "rbTerreno", metraje: "777");
        await navegador.Post(navegador.Nombre("DGCp$ctl02$btnverobs"));
        // The start date is today and the end date 40 days later, both picked with the page's two
        // calendars. The end date is then read back in M/d/yyyy form.
        await Consulta.Calendario(navegador, 0, "btnCalendario2", "Calendar2");
        await Consulta.Calendario(navegador, 40, "btnCalendario3", "Calendar3");
        Assert.Equal(Consulta.Dia(40), navegador.Valor("txtFechaFin"));
        await navegador.Post("ImageButton2", new() { ["ddlTipoOperacion"] = "1", ["ddlCliente"] = "1" });
        Assert.Equal("Se registro la operacion", navegador.Texto("lblMensaje"));
        Assert.Equal("", navegador.Valor("txtIdPropiedad"));
        Assert.Equal("", navegador.Valor("txtFechaIni"));
        // Skip(2) followed by positions 0 and 4 keeps cells 2 and 6 of the single row, which are
        // the description and the state.
        Assert.Equal("Terreno Para Alquilar|Alquilado", string.Join("|", Consulta.Filas(navegador).Single().Skip(2).Where((c, i) => i is 0 or 4)));

        var consulta = await IngresoTests.Ingresar("demandante");
        await consulta.Get("Edificio/OficinaConsulta.aspx");
        Assert.Equal("Alquilado", (await Consulta.Buscar(consulta, "rbTerreno", metraje: "777")).Single()[6]);
        // Day 20 falls inside the operation's range and day 41 comes after its end. The state seen
        // on those dates must therefore switch from Alquilado to Disponible.
        foreach (var (dias, estado) in new[] { (20, "Alquilado"), (41, "Disponible") })
        {
            await consulta.Get("Edificio/OficinaConsulta.aspx");
            Assert.Equal(estado, (await Consulta.Buscar(consulta, "rbTerreno", metraje: "777", fecha: Consulta.Dia(dias))).Single()[6]);
        }
    }

    [Theory]
    [InlineData("0", "1", "lblTipoOperacion", "Escoja una operacion")]
    [InlineData("1", "0", "lblCliente", "Escoja un cliente")]
    [InlineData("2", "1", "lblFechaIni", "Ingrese la fecha de inicio")]
    [InlineData("2", "1", "lblFechaFin", "Ingrese la fecha de fin")]
    [InlineData("2", "1", "lblMensaje", "Escoja una propiedad")]
    public async Task UnaOperacionIncompletaNoSeRegistra(string tipo, string cliente, string etiqueta, string mensaje)
    {
        var navegador = await Abrir();
        var operaciones = Sitio.Sql("select count(*) from Operacion");
        // Only the field named by etiqueta is made invalid. That is "0" for the operation or
        // client list, a blank date for a date label, or a blank property for lblMensaje; every
        // other value is valid.
        await navegador.Post("ImageButton2", new()
        {
            ["txtIdPropiedad"] = etiqueta == "lblMensaje" ? "" : "3", ["ddlTipoOperacion"] = tipo, ["ddlCliente"] = cliente,
            ["txtFechaIni"] = etiqueta == "lblFechaIni" ? "" : Consulta.Dia(0), ["txtFechaFin"] = etiqueta == "lblFechaFin" ? "" : Consulta.Dia(9),
        });
        Assert.Equal(mensaje, navegador.Texto(etiqueta));
        Assert.Equal(operaciones, Sitio.Sql("select count(*) from Operacion"));
    }

    [Fact]
    public async Task LimpiarVaciaLaOperacion()
    {
        var navegador = await Abrir();
        await navegador.Post("ImageButton3", new() { ["txtIdPropiedad"] = "3", ["ddlTipoOperacion"] = "2", ["ddlCliente"] = "1", ["txtFechaIni"] = Consulta.Dia(0) });
        // Valor reads each control back. "|0|0|" means both text boxes are empty and both lists
        // are back at "0".
        Assert.Equal("|0|0|", string.Join("|", new[] { "txtIdPropiedad", "ddlTipoOperacion", "ddlCliente", "txtFechaIni" }.Select(navegador.Valor)));
    }
}
