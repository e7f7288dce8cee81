/*
 * Sign-in tests drive the site through Navegador, which keeps cookies between requests. Ingresar
 * loads Principal.aspx and posts btnIngresar, and Abrir adds a GET of a page once signed in; the
 * other test classes reuse both to start a session. The tests check that wrong or empty
 * credentials are rejected, that each role sees only its own links, and that signing out ends the
 * session. The "Sitio" collection shares the running site with the other classes, and xUnit does
 * not run classes in the same collection in parallel.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class IngresoTests
{
    // Signs in through Principal.aspx, as a user would.
    public static async Task<Navegador> Ingresar(string login, string clave = null)
    {
        var navegador = new Navegador();
        // This GET must come first, because Post takes the form's fields, hidden ones included,
        // and its action from the current Html.
        await navegador.Get("Principal.aspx");
        // A null clave falls back to the login plus "123", so "admin" signs in with "admin123".
        await navegador.Post("btnIngresar", new() { ["txtLogin"] = login, ["txtClave"] = clave ?? login + "123" });
        return navegador;
    }

    // Signs in, then opens a page.
    public static async Task<Navegador> Abrir(string login, string pagina)
    {
        var navegador = await Ingresar(login);
        await navegador.Get(pagina);
        return navegador;
    }

    [Fact]
    public async Task UnaClaveErradaOVaciaSeRechaza()
    {
        var navegador = await Ingresar("admin", "otra");
        Assert.Equal("Usuario o clave incorrectos", navegador.Texto("lblMensaje"));
        // The post reuses the form of the rejected page, and an empty password gets its own
        // message rather than the wrong-password one.
        await navegador.Post("btnIngresar", new() { ["txtLogin"] = "admin", ["txtClave"] = "" });
        Assert.Equal("Ingrese el usuario y la clave", navegador.Texto("lblMensaje"));
        // Without a session the admin's maintenance link must not appear.
        Assert.DoesNotContain("EdificioMantenimiento.aspx", navegador.Html);
    }

    [Theory]
    [InlineData("admin", "EdificioMantenimiento,TerrenoMantenimiento,AlquilerVenta,OficinaConsulta,HistorialBusqueda,ClienteMantenimiento", "")]
    [InlineData("ofertante", "EdificioMantenimiento,TerrenoMantenimiento,AlquilerVenta", "OficinaConsulta,HistorialBusqueda,ClienteMantenimiento")]
    [InlineData("demandante", "OficinaConsulta,HistorialBusqueda", "EdificioMantenimiento,TerrenoMantenimiento,AlquilerVenta,ClienteMantenimiento")]
    public async Task CadaRolVeSusEnlaces(string login, string ve, string noVe)
    {
        var navegador = await Ingresar(login);
        Assert.Contains("Bienvenido", navegador.Html);
        // A stored password starting with "$2a$10$" is a bcrypt hash with cost 10, so no plain
        // text is kept.
        Assert.StartsWith("$2a$10$", Sitio.Sql("select clave from Usuario where login='" + login + "'"));
        foreach (var pagina in ve.Split(',')) Assert.Contains(pagina + ".aspx", navegador.Html);
        // RemoveEmptyEntries matters for admin, whose noVe is "": plain Split would yield one ""
        // entry, and the check for ".aspx" alone would fail.
        foreach (var pagina in noVe.Split(',', StringSplitOptions.RemoveEmptyEntries)) Assert.DoesNotContain(pagina + ".aspx", navegador.Html);
    }

    [Fact]
    public async Task CerrarSesionTerminaElIngreso()
    {
        var navegador = await Ingresar("ofertante");
        Assert.Contains("Bienvenido", navegador.Html);
        // In the rendered HTML the link's quotes are encoded as &#39;, and the postback argument
        // is empty, so only the target is captured.
        var salir = System.Text.RegularExpressions.Regex.Match(navegador.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">Cerrar sesion");
        Assert.True(salir.Success, navegador.Html);
        // The trailing colon makes __EVENTARGUMENT empty, as the link itself would send.
        await navegador.Post("evento:" + salir.Groups[1].Value + ":");
        Assert.Equal("/Principal.aspx", navegador.Url);
        Assert.Contains("Iniciar sesion", navegador.Html);
        Assert.DoesNotContain("Bienvenido", navegador.Html);
        await navegador.Get("Principal.aspx");
        Assert.Contains("txtLogin", navegador.Html);
        // HttpClient follows the redirect, so Url holds the final path and shows a protected page
        // is refused without a session.
        await navegador.Get("Edificio/EdificioMantenimiento.aspx");
        Assert.Equal("/Principal.aspx", navegador.Url);
        Assert.Contains("txtLogin", navegador.Html);
    }
}
