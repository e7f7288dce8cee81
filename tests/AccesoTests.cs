/*
 * Drives each role-protected page through a browser session, first with plain visits and then with
 * a post-back made after the user's role is revoked in the database. Logins are seeded users named
 * by role, and an empty login stands for a visitor who never signed in. Both tests share the
 * "Sitio" collection with the other test classes and work against its one database.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class AccesoTests
{
    // Each page opens for its roles, showing its data, and sends anyone else to Principal.aspx.
    [Theory]
    [InlineData("Edificio/EdificioMantenimiento.aspx", "Torre Larco", "ofertante,admin", "demandante,")]
    [InlineData("Terreno/TerrenoMantenimiento.aspx", "Terreno La Molina", "ofertante,admin", "demandante,")]
    [InlineData("Cliente/ClienteMantenimiento.aspx", "Comercial Andina", "admin", "ofertante,demandante,")]
    [InlineData("Edificio/OficinaConsulta.aspx", "Aire acondicionado", "demandante,admin", "ofertante,")]
    [InlineData("Proceso/AlquilerVenta.aspx", "Comercial Andina", "ofertante,admin", "demandante,")]
    [InlineData("Consultas/HistorialBusqueda.aspx", "Aire acondicionado", "demandante,admin", "ofertante,")]
    public async Task CadaPaginaAbreSoloParaSusRoles(string pagina, string dato, string entran, string noEntran)
    {
        // Each noEntran string ends with a comma, so splitting it also yields an empty login. For
        // example, "demandante," gives "demandante" and "", so the page is also tried without
        // signing in.
        foreach (var login in entran.Split(',').Concat(noEntran.Split(',')))
        {
            var navegador = login == "" ? new Navegador() : await IngresoTests.Ingresar(login);
            await navegador.Get(pagina);
            var entra = entran.Split(',').Contains(login);
            // An allowed user stays on the requested path, shown with a leading slash. Anyone else
            // must land on Principal.aspx, and the page's sample data must show only in the
            // allowed case.
            Assert.Equal(entra ? "/" + pagina : "/Principal.aspx", navegador.Url);
            Assert.Equal(entra, navegador.Html.Contains(dato));
        }
    }

    // A post-back is checked too: once the user has lost the page's roles, it goes to Principal.aspx and changes nothing.
    [Theory]
    [InlineData("Edificio/EdificioMantenimiento.aspx", "ofertante", "EsOfertante", "cmbGrabar", "txtDescripcion=Sin Rol;ddlIdLugar=1;txtPisos=1;txtCosto=1")]
    [InlineData("Terreno/TerrenoMantenimiento.aspx", "ofertante", "EsOfertante", "cmbGrabar", "txtDescripcion=Sin Rol;ddlTipoTerreno=1;txtMetraje=1;txtCosto=1")]
    [InlineData("Edificio/OficinaConsulta.aspx", "demandante", "EsDemandante", "ImageButton1", "")]
    [InlineData("Proceso/AlquilerVenta.aspx", "ofertante", "EsOfertante", "ImageButton2", "txtIdPropiedad=3;ddlTipoOperacion=1;ddlCliente=1;txtFechaIni=1/1/2030;txtFechaFin=2/1/2030")]
    [InlineData("Cliente/ClienteMantenimiento.aspx", "admin", "EsAdministrador", "cmbGrabar",
        "txtDescripcion=Sin Rol;ddlTipoDoc=1;txtRuc=1;ddlIdLugar=1;txtTelefono=1;txtDireccion=1;ddlGiroComercial=1;ddlTipoEmpresa=1;txtUsuario=x")]
    [InlineData("Consultas/HistorialBusqueda.aspx", "demandante", "EsDemandante", "ImageButton1", "")]
    public async Task UnPostBackSinElRolNoHaceNada(string pagina, string login, string rol, string boton, string campos)
    {
        // Sums the row counts of the five tables the tested buttons can write, so one number taken
        // before and after the post shows whether any row was added or removed.
        const string datos = "select (select count(*) from Edificio) + (select count(*) from Terreno) + (select count(*) from Cliente) + (select count(*) from Operacion) + (select count(*) from Busqueda)";
        var navegador = await IngresoTests.Abrir(login, pagina);
        var antes = Sitio.Sql(datos);
        // The role is revoked only after the page has loaded with it, so the post-back is the
        // first request made without the role.
        Sitio.Sql("update Usuario set " + rol + "=false where login='" + login + "'");
        try
        {
            // campos is split into name=value pairs: "txtPisos=1;txtCosto=1" gives txtPisos 1 and
            // txtCosto 1. An empty string gives no fields at all.
            await navegador.Post(boton, campos.Split(';', StringSplitOptions.RemoveEmptyEntries).ToDictionary(c => c.Split('=')[0], c => c.Split('=')[1]));
        }
        finally
        {
            // Restoring the role in finally keeps the seeded user usable for later tests even when
            // the post throws.
            Sitio.Sql("update Usuario set " + rol + "=true where login='" + login + "'");
        }
        Assert.Equal("/Principal.aspx", navegador.Url);
        Assert.Equal(antes, Sitio.Sql(datos));
    }
}
