using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Inmobiliario.Tests;

// Starts the site as start.sh does, on a database freshly loaded from db/, and stops it at the end.
public class Sitio : IDisposable
{
    public static readonly string Raiz = BuscarRaiz();

    public Sitio()
    {
        // The database is reloaded before the site starts, so every run begins from the rows in
        // db/ and not from what earlier runs saved.
        Ejecutar("bash", "start.sh db");
        Ejecutar("bash", "start.sh");
    }

    public void Dispose() => Ejecutar("bash", "start.sh stop");

    static string BuscarRaiz()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static string Ejecutar(string programa, string argumentos)
    {
        var psi = new ProcessStartInfo(programa, argumentos) { WorkingDirectory = Raiz, RedirectStandardOutput = true, RedirectStandardError = true };
        // Set for every program run here, so psql and start.sh never stop at a password prompt.
        psi.Environment["PGPASSWORD"] = "inmobiliario";
        using var p = Process.Start(psi);
        // Both streams are read before WaitForExit, so a child that writes a lot cannot fill one
        // pipe and block while nobody reads it.
        var salida = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.WaitForExit();
        // A failing command fails the test with its command line and everything it printed.
        if (p.ExitCode != 0) throw new Exception(programa + " " + argumentos + ": " + salida.Result + error.Result);
        return salida.Result.Trim();
    }

    // Reads the database as the pages leave it.
    public static string Sql(string consulta) =>
        Ejecutar("psql", "-h 127.0.0.1 -U inmobiliario -d inmobiliario -qtA -F| -c \"" + consulta.Replace("\"", "\\\"") + "\"");

    // The bytes of the photo that a query names in a photo folder, or "" when it names none.
    public static string Foto(string carpeta, string consulta)
    {
        // psql prints a NULL path as an empty line, which Trim leaves as "".
        var ruta = Sql(consulta);
        // The path is relative to the photo folder under src/Inmobiliario; a file holding bytes 7
        // and 200 comes back as "7,200".
        return ruta == "" ? "" : string.Join(",", File.ReadAllBytes(Path.Combine(Raiz, "src/Inmobiliario", carpeta, ruta)));
    }
}

/// <summary>
/// Every class marked [Collection("Sitio")] shares one Sitio, so the site starts once and those
/// tests do not run in parallel with each other.
/// </summary>
[CollectionDefinition("Sitio")]
public class SitioColeccion : ICollectionFixture<Sitio> { }

// A browser: keeps cookies, and posts a page back with its fields as a form does.
public class Navegador
{
    /// <summary>
    /// The cookie container carries the session from one request to the next, and relative URLs
    /// such as "Default.aspx" resolve against the base address.
    /// </summary>
    readonly HttpClient cliente = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Html { get; private set; } = "";
    public string Url { get; private set; } = "";

    public async Task<string> Get(string url) => await Leer(await cliente.GetAsync(url));

    async Task<string> Leer(HttpResponseMessage r)
    {
        Html = await r.Content.ReadAsStringAsync();
        // The path of the last request, after any redirect, is the page actually shown; Post
        // resolves the form's action against it.
        Url = r.RequestMessage.RequestUri.AbsolutePath;
        // Html is stored before the check so a failing status shows the page body.
        Assert.True(r.IsSuccessStatusCode, Html);
        return Html;
    }

    // The full name of the control whose ID is id.
    public string Nombre(string id)
    {
        // Matches a name that ends in "$" plus the ID, as naming containers render it (txtMetraje
        // finds ctl00$MainContent$txtMetraje), or a name equal to the ID.
        var m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + "|" + Regex.Escape(id) + ")\"");
        return m.Success ? m.Groups[1].Value : throw new Exception("no hay " + id);
    }

    public Dictionary<string, string> Campos()
    {
        var campos = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
        {
            var t = m.Value;
            var nombre = Atributo(t, "name");
            var tipo = Atributo(t, "type") ?? "text";
            // Buttons are posted only when pressed, and file inputs only through the upload.
            if (nombre == null || tipo is "submit" or "image" or "file" or "button") continue;
            // Unchecked boxes and radios are left out, as a browser leaves them out.
            if (tipo is "checkbox" or "radio" && !t.Contains("checked=\"checked\"")) continue;
            // A checked box with no value posts "on"; a later field with the same name overwrites
            // an earlier one.
            campos[WebUtility.HtmlDecode(nombre)] = WebUtility.HtmlDecode(Atributo(t, "value") ?? (tipo is "checkbox" or "radio" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // The selected option wins, otherwise the first option, as a browser posts a single
            // select; multiple selects are not posted.
            var opcion = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!opcion.Success) opcion = Regex.Match(m.Groups[2].Value, "<option [^>]*value=\"([^\"]*)\"");
            if (opcion.Success && !m.Value.Contains("multiple")) campos[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(opcion.Groups[1].Value);
        }
        foreach (Match m in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            campos[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return campos;
    }

    static string Atributo(string etiqueta, string nombre)
    {
        // The leading whitespace keeps "name" from matching the tail of a longer attribute name.
        var m = Regex.Match(etiqueta, "\\s" + nombre + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    // Posts the page back: fields by ID (a value of null unchecks a box), then the button pressed:
    // an ImageButton's ID, a Button's ID, or "evento:target:argument" for a link's postback.
    public async Task<string> Post(string boton, Dictionary<string, string> valores = null, (string id, string archivo, byte[] datos)? subida = null)
    {
        var campos = Campos();
        // Keys are control IDs, turned into full posted names; an ID not on the page throws.
        foreach (var v in valores ?? new())
        {
            var nombre = Nombre(v.Key);
            if (v.Value == null) campos.Remove(nombre); else campos[nombre] = v.Value;
        }
        if (boton.StartsWith("evento:"))
        {
            // Target and argument are split on ':', so neither may hold a colon.
            var partes = boton.Split(':');
            campos["__EVENTTARGET"] = partes[1];
            campos["__EVENTARGUMENT"] = partes[2];
        }
        else
        {
            var nombre = Nombre(boton);
            var etiqueta = Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(nombre) + "\"[^>]*>").Value;
            // An image button posts click coordinates under name.x and name.y instead of a value.
            if (etiqueta.Contains("type=\"image\"")) { campos[nombre + ".x"] = "5"; campos[nombre + ".y"] = "5"; }
            else campos[nombre] = WebUtility.HtmlDecode(Atributo(etiqueta, "value") ?? "");
        }
        var accion = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        // The action is relative, so it is resolved against the page that was read.
        var destino = new Uri(new Uri(cliente.BaseAddress, Url), accion);
        HttpContent contenido;
        if (subida is { } s)
        {
            var multi = new MultipartFormDataContent();
            foreach (var c in campos) multi.Add(new StringContent(c.Value), c.Key);
            // The file part goes under the full name of the upload control, next to every field as
            // a plain part.
            multi.Add(new ByteArrayContent(s.datos), Nombre(s.id), s.archivo);
            contenido = multi;
        }
        else contenido = new FormUrlEncodedContent(campos);
        return await Leer(await cliente.PostAsync(destino, contenido));
    }

    // The text of the element whose ID ends with id.
    public string Texto(string id)
    {
        // The first element whose id ends with id; the lazy match stops at the first closing tag
        // of the same name. Returns null when nothing matches.
        var m = Regex.Match(Html, "<(\\w+) [^>]*id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Value.Trim()) : null;
    }

    // The value that the control whose ID is id would post.
    public string Valor(string id) => Campos().TryGetValue(Nombre(id), out var v) ? v : null;

    // The rows of a grid, each row's html.
    public List<string> Filas(string grid)
    {
        var tabla = Regex.Match(Html, "<table [^>]*id=\"[^\"]*" + grid + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
        // Header rows are dropped, so index 0 is the first data row.
        return Regex.Matches(tabla, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).Where(f => !f.Contains("<th")).ToList();
    }

    // Presses the postback link of the first row of a grid that holds texto (its select or check link).
    public async Task<string> Seleccionar(string grid, string texto)
    {
        var fila = Filas(grid).First(f => f.Contains(texto));
        // The page writes the quotes of __doPostBack as &#39;, and target and argument stop at the
        // first '&'.
        var m = Regex.Match(fila, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;([^&]+)&#39;\\)");
        return await Post("evento:" + m.Groups[1].Value + ":" + m.Groups[2].Value);
    }

    // The names of the check boxes of a grid, row by row.
    public List<string> Casillas(string grid) =>
        Regex.Matches(Html, "name=\"([^\"]*" + grid + "\\$ctl\\d+\\$CheckBox1)\"").Select(m => m.Groups[1].Value).ToList();
}
