/*
 * Page tests check that the home page is built from the desktop master page and served as UTF-8.
 * They also check that the FriendlyUrls view switcher moves Contact.aspx to the mobile view and
 * back.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class SitioTests
{
    [Fact]
    public async Task LaPortadaSaleConSiteMaster()
    {
        // No sign-in is needed, so a new Navegador is used.
        var html = await new Navegador().Get("Default.aspx");
        Assert.Contains("id=\"cabecera\"", html);
        Assert.Contains("<h1>Inmobiliario</h1>", html);
        Assert.Contains("Vista Desktop", html);
        // Pages say they are UTF-8, so a browser posts accented text back as typed.
        using var http = new HttpClient();
        // A separate client is enough here, because only the Content-Type charset of the response
        // is read.
        Assert.Equal("utf-8", (await http.GetAsync("http://127.0.0.1:8080/Default.aspx")).Content.Headers.ContentType.CharSet);
    }

    [Fact]
    public async Task ElSelectorDeVistaPasaALaVistaMovilYVuelve()
    {
        var navegador = new Navegador();
        var html = await navegador.Get("Contact.aspx");
        // The switch link's href is HTML-encoded, so it is decoded before the GET, and the
        // redirect lands back on /Contact.aspx.
        html = await navegador.Get(WebUtility.HtmlDecode(Regex.Match(html, "href=\"(/__FriendlyUrls_SwitchView/[^\"]+)\"").Groups[1].Value));
        Assert.Equal("/Contact.aspx", navegador.Url);
        Assert.Contains("Inmobiliario movil", html);
        Assert.Contains("<h2>Contacto</h2>", html);
        // On the mobile page the same kind of link leads back to the desktop layout.
        html = await navegador.Get(WebUtility.HtmlDecode(Regex.Match(html, "href=\"(/__FriendlyUrls_SwitchView/[^\"]+)\"").Groups[1].Value));
        Assert.Contains("id=\"cabecera\"", html);
        Assert.DoesNotContain("Inmobiliario movil", html);
    }
}
