/*
 * Checks the client maintenance page as admin: adding a client, the message for each missing
 * required field, loading a selected row into the form, modifying and deleting. Cliente builds a
 * complete valid form, and the tests change it one field at a time.
 */
using Xunit;

namespace Inmobiliario.Tests;

[Collection("Sitio")]
public class ClienteTests
{
    /// <summary>
    /// Every key is a control on the page, and every required field gets a valid value. Dropping
    /// one field is then the only reason a save can fail.
    /// </summary>
    static Dictionary<string, string> Cliente(string nombre) => new()
    {
        ["txtDescripcion"] = nombre, ["ddlTipoDoc"] = "1", ["txtRuc"] = "20600000001", ["ddlIdLugar"] = "3", ["txtTelefono"] = "2710000",
        ["txtDireccion"] = "Av. Benavides", ["txtNumero"] = "4500", ["ddlGiroComercial"] = "2", ["ddlTipoEmpresa"] = "3", ["txtUsuario"] = "demandante",
        ["txtCelular"] = "999888777", ["txtContacto"] = "Luis Diaz", ["txtCargo"] = "Jefe", ["txtMail"] = "luis@benavides.pe", ["txtObservacion"] = "Busca oficina",
    };

    static Task<Navegador> Abrir() => IngresoTests.Abrir("admin", "Cliente/ClienteMantenimiento.aspx");

    [Fact]
    public async Task AgregarUnCliente()
    {
        var navegador = await Abrir();
        await navegador.Post("cmbGrabar", Cliente("Servicios Benavides"));
        Assert.Equal("Se registro el cliente", navegador.Texto("lblMensaje"));
        // Single both finds the new row and requires that only one grid row carries that name.
        var fila = navegador.Filas("dg").Single(f => f.Contains("Servicios Benavides"));
        Assert.Contains("luis@benavides.pe", fila);
        // Surco is the place text expected for ddlIdLugar 3, so the grid shows the place's name
        // rather than its id.
        Assert.Contains("Surco", fila);
    }

    [Theory]
    [InlineData("txtDescripcion", "", "lbltxtDescripcion", "Ingrese una descripcion")]
    [InlineData("ddlTipoDoc", "0", "lblTipoDoc", "Ingrese el tipo de docuemnto")]
    [InlineData("txtRuc", "", "lbltxtRuc", "Ingrese el RUC")]
    [InlineData("ddlIdLugar", "0", "lblddlIdLugar", "Ingrese el lugar")]
    [InlineData("txtTelefono", "", "lblTelefono", "Ingrese el telefono")]
    [InlineData("txtDireccion", "", "lblDireccion", "Ingrese la direccion")]
    [InlineData("ddlGiroComercial", "0", "lblGiro", "Ingrese el Giro Comercial")]
    [InlineData("ddlTipoEmpresa", "0", "lblTipoEmpresa", "Ingrese el tipo de empresa")]
    [InlineData("txtUsuario", "", "lblUsuario", "Ingrese el usuario")]
    public async Task UnCampoFaltanteMuestraSuMensajeYNoGraba(string campo, string valor, string etiqueta, string mensaje)
    {
        var navegador = await Abrir();
        var campos = Cliente("Cliente Incompleto");
        // Lists use "0" and text boxes use "" to mean no value.
        campos[campo] = valor;
        await navegador.Post("cmbGrabar", campos);
        Assert.Equal(mensaje, navegador.Texto(etiqueta));
        // The description box is stored in Cliente.nombre, so a count of 0 there shows that
        // nothing was saved.
        Assert.Equal("0", Sitio.Sql("select count(*) from Cliente where nombre='Cliente Incompleto'"));
    }

    [Fact]
    public async Task SeleccionarLlenaTodoElFormulario()
    {
        var navegador = await Abrir();
        // The ampersand and accented letters check that the name survives HTML encoding when the
        // row is loaded back into the form.
        await navegador.Post("cmbGrabar", Cliente("Cliente Completo & Cía Peñaloza"));
        await navegador.Seleccionar("dg", "Cliente Completo");
        foreach (var campo in Cliente("Cliente Completo & Cía Peñaloza")) Assert.Equal(campo.Value, navegador.Valor(campo.Key));
    }

    [Fact]
    public async Task ModificarElClienteSeleccionado()
    {
        var navegador = await Abrir();
        await navegador.Seleccionar("dg", "Comercial Andina");
        await navegador.Post("btnModificar", new() { ["txtTelefono"] = "4401234", ["txtNumero"] = "1250" });
        Assert.Equal("Se actualizo el cliente", navegador.Texto("lblMensaje"));
        var fila = navegador.Filas("dg").Single(f => f.Contains("Comercial Andina"));
        Assert.Contains("4401234", fila);
        Assert.Contains("1250", fila);

        // A second modify right after the first must fail with the selection message, so a
        // successful update leaves no client selected. The typed values stay in the form and no
        // row is written.
        await navegador.Post("btnModificar", Cliente("Cliente Sin Seleccionar"));
        Assert.Equal("Debe seleccionar un cliente", navegador.Texto("lblMensaje"));
        Assert.Equal("Cliente Sin Seleccionar", navegador.Valor("txtDescripcion"));
        // "1|0" means the earlier update is kept and the unselected modify inserted no client.
        Assert.Equal("1|0", Sitio.Sql("select count(*) from Cliente where nombre='Comercial Andina' and telefono='4401234'") + "|" +
            Sitio.Sql("select count(*) from Cliente where nombre='Cliente Sin Seleccionar'"));
    }

    [Fact]
    public async Task EliminarElClienteSeleccionado()
    {
        var navegador = await Abrir();
        await navegador.Post("ImageButton1");
        Assert.Equal("Debe seleccionar un cliente", navegador.Texto("lblMensaje"));
        await navegador.Post("cmbGrabar", Cliente("Cliente Por Eliminar"));
        await navegador.Seleccionar("dg", "Cliente Por Eliminar");
        await navegador.Post("ImageButton1");
        Assert.Equal("Se elimino el cliente", navegador.Texto("lblMensaje"));
        Assert.DoesNotContain(navegador.Filas("dg"), f => f.Contains("Cliente Por Eliminar"));
        var clientes = Sitio.Sql("select count(*) from Cliente");
        // After a delete the selection is gone too. A repeated delete only shows the message, and
        // the row count stays the same.
        await navegador.Post("ImageButton1");
        Assert.Equal("Debe seleccionar un cliente", navegador.Texto("lblMensaje"));
        Assert.Equal(clientes, Sitio.Sql("select count(*) from Cliente"));
    }
}
