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
        foreach (var login in entran.Split(',').Concat(noEntran.Split(',')))
        {
            var navegador = login == "" ? new Navegador() : await IngresoTests.Ingresar(login);
            await navegador.Get(pagina);
            var entra = entran.Split(',').Contains(login);
            Assert.Equal(entra ? "/" + pagina : "/Principal.aspx", navegador.Url);
            Assert.Equal(entra, navegador.Html.Contains(dato));
        }
    }
}
