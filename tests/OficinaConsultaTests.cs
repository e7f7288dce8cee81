/*
 * These tests cover the property search on Edificio/OficinaConsulta.aspx, and in one test also
 * Proceso/AlquilerVenta.aspx and Consultas/HistorialBusqueda.aspx. The Consulta helpers fill the
 * filters, run the search and read the result rows. Expected names and states come from the seed
 * data the Sitio fixture loads. Each test signs in afresh, but all share one database, so
 * CadaBusquedaPorEstadoRealSeRegistra finds its own Busqueda row as the largest IdBusqueda.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class OficinaConsultaTests
{
    /// <summary>
    /// The default is demandante. The calendar test passes "admin" instead.
    /// </summary>
    static Task<Navegador> Abrir(string login = "demandante") => IngresoTests.Abrir(login, "Edificio/OficinaConsulta.aspx");

    // Each filter of the real-state search narrows the rows as the seed says (area and cost each within 15 %).
    [Theory]
    [InlineData("rbOficina", null, null, "", "", "", "", "Oficina 301 Torre Larco,Oficina 502 Torre Larco,Oficina 401 Camino Real")]
    [InlineData("rbOficina", null, "2", "", "", "", "", "Oficina 301 Torre Larco")]
    [InlineData("rbOficina", null, "1", "", "", "", "", "Oficina 502 Torre Larco,Oficina 401 Camino Real")]
    [InlineData("rbOficina", null, null, "", "", "2", "", "Oficina 401 Camino Real")]
    [InlineData("rbOficina", null, null, "", "", "1,2", "", "Oficina 301 Torre Larco,Oficina 502 Torre Larco,Oficina 401 Camino Real")]
    [InlineData("rbOficina", null, null, "115", "", "", "", "Oficina 301 Torre Larco")]
    [InlineData("rbOficina", null, null, "78.3", "", "", "", "Oficina 401 Camino Real")]
    [InlineData("rbOficina", null, null, "", "170000", "", "", "Oficina 301 Torre Larco")]
    [InlineData("rbOficina", null, null, "", "", "", "10", "Oficina 301 Torre Larco,Oficina 401 Camino Real")]
    [InlineData("rbTerreno", "1", null, "", "", "", "", "Terreno La Molina,Lote Miraflores")]
    [InlineData("rbTerreno", "0", "3", "", "", "", "", "Terreno Surco")]
    [InlineData("rbTerreno", "1", null, "", "", "", "7", "Terreno La Molina")]
    [InlineData("rbLocalComercial", "1", null, "", "", "", "", "Local Larco 101,Local Camino Real")]
    [InlineData("rbLocalComercial", "0", null, "", "", "", "13", "Local Jockey Plaza,Local Camino Real")]
    [InlineData("rbLocalComercial", "0", null, "", "500000", "3", "", "Local Jockey Plaza")]
    public async Task BuscarPorEstadoReal(string tipo, string detalle, string estado, string metraje, string costo, string lugares, string parametros, string esperado)
    {
        var navegador = await Abrir();
        // The null entries leave those filters untouched, and the empty strings post empty text
        // boxes.
        var filas = await Consulta.Buscar(navegador, tipo, detalle, estado, metraje, costo, lugares, parametros);
        Assert.Equal(esperado, Consulta.Nombres(filas));
    }

    [Fact]
    public async Task LosLugaresNoSeRepitenYLimpiarVaciaLaLista()
    {
        var navegador = await Abrir();
        // Place 1 is added twice through ImageButton4, but the list must hold Miraflores once,
        // next to San Isidro from place 2.
        foreach (var lugar in new[] { "1", "1", "2" }) await navegador.Post("ImageButton4", new() { ["ddlLugar"] = lugar });
        // Singleline lets .*? run across the lines of the option list. Only the lstLugar select is
        // checked, so other drop-downs showing the same names don't count.
        var lista = System.Text.RegularExpressions.Regex.Match(navegador.Html, "<select [^>]*lstLugar.*?</select>", System.Text.RegularExpressions.RegexOptions.Singleline).Value;
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(lista, ">Miraflores<"));
        Assert.Contains(">San Isidro<", lista);
        // ImageButton5 clears the places, and the list then isn't rendered at all.
        await navegador.Post("ImageButton5");
        Assert.DoesNotContain("lstLugar", navegador.Html);
        // With no places left, the default search gives back the three offices of the unfiltered
        // case.
        Assert.Equal(3, (await Consulta.Buscar(navegador)).Count);
    }

    [Fact]
    public async Task BuscarPorEstadoEnUnaFechaDelCalendario()
    {
        var navegador = await Abrir("admin");
        // The radio is posted as a link event, with its group set to itself so the posted form has
        // it checked.
        await navegador.Post("evento:ctl00$MainContent$rbLocalComercial:", new() { ["tipo"] = "rbLocalComercial" });
        await navegador.Post("evento:ctl00$MainContent$rbEstadoPotencial:", new() { ["estado"] = "rbEstadoPotencial" });
        // The day is picked through the calendar control, and txtFecha must then show the text
        // Consulta.Dia gives for the same offset.
        await Consulta.Calendario(navegador, 90);
        Assert.Equal(Consulta.Dia(90), navegador.Valor("txtFecha"));
        await navegador.Post("ImageButton1");
        // Column 2 holds the property's name and column 6 its state.
        Assert.Equal("Alquilado", Consulta.Filas(navegador).Single(f => f[2] == "Local Larco 101")[6]);
    }

    // A property under an operation on a date is in that operation's state, and available outside its dates.
    [Theory]
    [InlineData("rbOficina", 0, "Oficina 301 Torre Larco", "Alquilado")]
    [InlineData("rbOficina", 400, "Oficina 301 Torre Larco", "Disponible")]
    [InlineData("rbTerreno", -20, "Terreno Surco", "Disponible")]
    [InlineData("rbTerreno", 30, "Terreno Surco", "Vendido")]
    [InlineData("rbLocalComercial", 200, "Local Larco 101", "Disponible")]
    public async Task ElEstadoEnUnaFechaSigueALasOperaciones(string tipo, int dias, string propiedad, string estado)
    {
        var navegador = await Abrir();
        // Only the type and the date are set, so the state shown comes from the operations on that
        // day.
        var filas = await Consulta.Buscar(navegador, tipo, fecha: Consulta.Dia(dias));
        Assert.Equal(estado, filas.Single(f => f[2] == propiedad)[6]);
    }

    // On each page that searches, the state picked for a date narrows the rows, and a size or cost that is no number is told.
    [Theory]
    [InlineData("Edificio/OficinaConsulta.aspx", "demandante")]
    [InlineData("Proceso/AlquilerVenta.aspx", "ofertante")]
    [InlineData("Consultas/HistorialBusqueda.aspx", "demandante")]
    public async Task ElEstadoPotencialFiltraYUnNumeroErradoSeAvisa(string pagina, string login)
    {
        var navegador = await IngresoTests.Abrir(login, pagina);
        // A size with units is no number, so no rows come back and lblMensaje explains why.
        Assert.Empty(await Consulta.Buscar(navegador, metraje: "100 m2"));
        Assert.Equal("Ingrese un metraje valido", navegador.Texto("lblMensaje"));
        Assert.Empty(await Consulta.Buscar(navegador, costo: "S/ 150000"));
        Assert.Equal("Ingrese un costo valido", navegador.Texto("lblMensaje"));
        // A fresh GET drops the bad size and cost, which Post would otherwise send again from the
        // current form.
        await navegador.Get(pagina);
        // State "2" on day 0 leaves only Oficina 301, which the test above shows as Alquilado on
        // that day.
        Assert.Equal("Oficina 301 Torre Larco", Consulta.Nombres(await Consulta.Buscar(navegador, estado: "2", fecha: Consulta.Dia(0))));
        Assert.Equal("", navegador.Texto("lblMensaje"));
    }

    [Fact]
    public async Task CadaBusquedaPorEstadoRealSeRegistra()
    {
        var navegador = await Abrir();
        // This searches land with detail 1, no state, size 500, cost 250000, place 4 and
        // parameters 5 and 7.
        await Consulta.Buscar(navegador, "rbTerreno", "1", null, "500", "250000", "4", "5,7");
        // The newest search is the one with the largest IdBusqueda.
        var id = Sitio.Sql("select max(IdBusqueda) from Busqueda");
        // psql's -A and -F| options join the columns with "|". The size and cost come back as
        // numbers with two decimals.
        Assert.Equal("4|1|3|500.00|250000.00|1", Sitio.Sql("select IdTipoConsulta, IdTipoConsultaDetalle, IdUsuario, metraje, costo, IdEstado from Busqueda where IdBusqueda=" + id));
        Assert.Equal("4", Sitio.Sql("select string_agg(IdLugar::text, ',') from BusquedaLugar where IdBusqueda=" + id));
        Assert.Equal("5,7", Sitio.Sql("select string_agg(IdParametro::text, ',' order by IdParametro) from BusquedaParametro where IdBusqueda=" + id));
        // A search by date must not add a Busqueda row, so the maximum id stays the same.
        await Consulta.Buscar(navegador, "rbTerreno", fecha: Consulta.Dia(1));
        Assert.Equal(id, Sitio.Sql("select max(IdBusqueda) from Busqueda"));
    }

    [Fact]
    public async Task LaFotoDeUnResultadoSeAbreYSeCierra()
    {
        var navegador = await Abrir();
        await Consulta.Buscar(navegador);
        // Nombre turns the row's control ID into its full posted name. The ctl02 row is the one
        // expected to show oficina301.jpg.
        await navegador.Post(navegador.Nombre("DGCp$ctl02$btnVerFoto"));
        Assert.Contains("src=\"../FotosOficina/oficina301.jpg\"", navegador.Html);
        Assert.Contains("openVentana_msj();", navegador.Html);
        await navegador.Post("btncancelar");
        // Pressing btncancelar makes the page call the script that closes the photo window.
        Assert.Contains("cloceVentana_msj();", navegador.Html);
    }
}
