using System.Globalization;
using System.Text.RegularExpressions;

namespace Inmobiliario.Tests;

// The search form that OficinaConsulta, AlquilerVenta and HistorialBusqueda share, filled as a user does.
public static class Consulta
{
    /// <summary>
    /// Controls inside MainContent post under this prefix.
    /// </summary>
    const string Prefijo = "ctl00$MainContent$";

    /// <summary>
    /// Month and day without leading zeros and a four-digit year, the same in any culture. Day 5 of
    /// month 3 gives "3/5/" and the year.
    /// </summary>
    public static string Dia(int dias) => DateTime.Today.AddDays(dias).ToString("M/d/yyyy", CultureInfo.InvariantCulture);

    // tipo: rbOficina, rbTerreno or rbLocalComercial; lugares: ids of places; parametros: ids of parameters;
    // estado: the state picked, today's or, with fecha, on that date, typed. Returns the cells of DGCp's rows.
    public static async Task<List<string[]>> Buscar(Navegador n, string tipo = "rbOficina", string detalle = null, string estado = null,
        string metraje = "", string costo = "", string lugares = "", string parametros = "", string fecha = null)
    {
        // rbOficina is the form's default, so only the other kinds post the radio's postback.
        if (tipo != "rbOficina") await n.Post("evento:" + Prefijo + tipo + ":", new() { ["tipo"] = tipo });
        // A date means searching by potential state, which has its own radio.
        if (fecha != null) await n.Post("evento:" + Prefijo + "rbEstadoPotencial:", new() { ["estado"] = "rbEstadoPotencial" });
        // Places are added one per click; an empty list adds none.
        foreach (var lugar in lugares.Split(',', StringSplitOptions.RemoveEmptyEntries)) await n.Post("ImageButton4", new() { ["ddlLugar"] = lugar });
        var campos = new Dictionary<string, string> { ["txtMetraje"] = metraje, ["txtCosto"] = costo };
        // Offices, like locals, take ddlTipoLocal.
        if (detalle != null) campos[tipo == "rbTerreno" ? "ddlTipoTerreno" : "ddlTipoLocal"] = detalle;
        if (estado != null) campos[fecha == null ? "ddlEstado" : "ddlEstadoPotencial"] = estado;
        if (fecha != null) campos["txtFecha"] = fecha;
        // A parameter row is checked when its id cell is among parametros. Its checkbox is then
        // posted by name as "on".
        foreach (var fila in n.Filas("DGParametros"))
            if (parametros.Split(',').Contains(Regex.Match(fila, "<td>(\\d+)</td>").Groups[1].Value))
                campos[Regex.Match(fila, "name=\"([^\"]+)\"").Groups[1].Value] = "on";
        await n.Post("ImageButton1", campos);
        return Filas(n);
    }

    /// <summary>
    /// Only cells holding plain text match, so indexes count those cells alone: 2 is the
    /// description and 6 the state.
    /// </summary>
    public static List<string[]> Filas(Navegador n) =>
        n.Filas("DGCp").Select(f => Regex.Matches(f, "<td>([^<]*)</td>").Select(m => m.Groups[1].Value).ToArray()).ToList();

    // The descriptions of the rows, in order.
    public static string Nombres(List<string[]> filas) => string.Join(",", filas.Select(f => f[2]));

    // Picks a date with a calendar, opened by its button, going forward month by month.
    public static async Task Calendario(Navegador n, int dias, string boton = "btnCalendario", string calendario = "Calendar1")
    {
        await n.Post(boton);
        // Calendar day arguments count days from the first day of 2000; the 31st day after it is
        // "31".
        var dia = (DateTime.Today.AddDays(dias) - new DateTime(2000, 1, 1)).Days.ToString();
        // The page may write the quotes as &#39;.
        while (!Regex.IsMatch(n.Html, calendario + "(&#39;|'),(&#39;|')" + dia + "(&#39;|')"))
        {
            // The largest month link is the next month, so the loop only moves forward. The day
            // must not lie before the month first shown.
            var siguiente = Regex.Matches(n.Html, calendario + "(?:&#39;|'),(?:&#39;|')V(\\d+)").Max(m => int.Parse(m.Groups[1].Value));
            await n.Post("evento:" + Prefijo + calendario + ":V" + siguiente);
        }
        await n.Post("evento:" + Prefijo + calendario + ":" + dia);
    }
}
