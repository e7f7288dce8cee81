/*
 * Tests the search history page as the demandante user. Searches recorded through OficinaConsulta
 * are matched against queries by kind, type, place, area, cost and parameters. Properties are also
 * listed with their state on a given date.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class HistorialBusquedaTests
{
    static Task<Navegador> Abrir(string pagina = "Consultas/HistorialBusqueda.aspx") => IngresoTests.Abrir("demandante", pagina);

    // Searches recorded by OficinaConsulta, listed by kind, type, place, area and cost (within 15 %) and parameters.
    [Fact]
    public async Task ListarLasBusquedasRegistradas()
    {
        // Each recorded search uses a freshly opened OficinaConsulta page, so no earlier choice
        // carries over.
        await Consulta.Buscar(await Abrir("Edificio/OficinaConsulta.aspx"), metraje: "321", parametros: "9");
        await Consulta.Buscar(await Abrir("Edificio/OficinaConsulta.aspx"), "rbTerreno", "2", metraje: "654", lugares: "3", parametros: "5");
        await Consulta.Buscar(await Abrir("Edificio/OficinaConsulta.aspx"), "rbLocalComercial", "3", costo: "12345");
        // A record matches when its area or cost lies within 15 % of the queried value. A query of
        // 369 spans 313.65 to 424.35 and takes 321, while 380 starts at 323 and misses it. A cost
        // of 10735 reaches 12345.25 and takes 12345, while 10734 stops at 12344.10.
        var casos = new (string tipo, string detalle, string metraje, string costo, string lugares, string parametros, string esperado)[]
        {
            ("rbOficina", null, "369", "", "", "", "Oficina||demandante|321.00|0.00||Aire acondicionado|Disponible"),
            ("rbOficina", null, "380", "", "", "", ""),
            ("rbOficina", null, "280", "", "", "9", "Oficina||demandante|321.00|0.00||Aire acondicionado|Disponible"),
            ("rbOficina", null, "321", "", "", "10", ""),
            ("rbTerreno", "2", "654", "", "3", "5", "Terreno|Agricola|demandante|654.00|0.00|Surco|Agua|Disponible"),
            ("rbTerreno", "2", "654", "", "1", "", ""),
            ("rbTerreno", "1", "654", "", "", "", ""),
            ("rbLocalComercial", "3", "", "10735", "", "", "Local comercial|Galeria|demandante|0.00|12345.00|||Disponible"),
            ("rbLocalComercial", "3", "", "10734", "", "", ""),
            ("rbLocalComercial", "2", "", "12345", "", "", ""),
        };
        foreach (var c in casos)
        {
            var filas = await Consulta.Buscar(await Abrir(), c.tipo, c.detalle, null, c.metraje, c.costo, c.lugares, c.parametros);
            // Cells 2 to 9 of the single matching row are compared after removing the &nbsp; of
            // empty cells. No matching row gives an empty string.
            Assert.Equal(c.esperado, string.Join("|", filas.SingleOrDefault()?.Skip(2).Take(8).Select(t => t.Replace("&nbsp;", "")) ?? []));
        }
    }

    [Fact]
    public async Task ListarLasPropiedadesConSuEstadoEnUnaFecha()
    {
        var filas = await Consulta.Buscar(await Abrir(), "rbOficina", lugares: "1", fecha: Consulta.Dia(0));
        Assert.Equal("Oficina 301 Torre Larco|Alquilado,Oficina 502 Torre Larco|Disponible", string.Join(",", filas.Select(f => f[2] + "|" + f[6])));
        // A date 20 days back checks the state on a past day.
        filas = await Consulta.Buscar(await Abrir(), "rbTerreno", "3", costo: "600000", fecha: Consulta.Dia(-20));
        Assert.Equal("Terreno Surco|Disponible", string.Join(",", filas.Select(f => f[2] + "|" + f[6])));
    }
}
