<%@ Page Title="Edificios" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="EdificioMantenimiento.aspx.cs" Inherits="Inmobiliario.Edificio.EdificioMantenimiento" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mantenimiento de edificios</h2>
    <table>
        <tr>
            <td>Nombre</td>
            <td><asp:TextBox ID="txtDescripcion" runat="server" Width="300" />
                <asp:Label ID="lbltxtDescripcion" runat="server" ForeColor="Red" /></td>
            <td><asp:ImageButton ID="cmbGrabar" runat="server" ImageUrl="~/Imagenes/grabar.svg" AlternateText="Grabar" OnClick="cmbGrabar_Click" /></td>
        </tr>
        <tr>
            <td>Propietario</td>
            <td><asp:TextBox ID="txtPropietario" runat="server" Width="300" /></td>
        </tr>
        <tr>
            <td>Direccion</td>
            <td><asp:TextBox ID="txtDireccion" runat="server" Width="220" />
                Numero <asp:TextBox ID="txtNumero" runat="server" Width="60" /></td>
        </tr>
        <tr>
            <td>Lugar</td>
            <td><asp:DropDownList ID="ddlIdLugar" runat="server" />
                <asp:Label ID="lblddlIdLugar" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Numero de pisos</td>
            <td><asp:TextBox ID="txtPisos" runat="server" Width="60" />
                <asp:Label ID="lbltxtPisos" runat="server" ForeColor="Red" /></td>
            <td><asp:ImageButton ID="btnModificar" runat="server" ImageUrl="~/Imagenes/modificar.svg" AlternateText="Modificar" OnClick="btnModificar_Click" /></td>
        </tr>
        <tr>
            <td>Costo</td>
            <td><asp:TextBox ID="txtCosto" runat="server" Width="120" />
                <asp:Label ID="lbltxtCosto" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Foto 1</td>
            <td><asp:FileUpload ID="fu1" runat="server" />
                <asp:Button ID="btnVerImagen1" runat="server" Text="Ver" OnClick="btnVerImagen1_Click" />
                <asp:Label ID="lblImagen1" runat="server" />
                <asp:Label ID="lblRuta1" runat="server" /><br />
                <asp:Image ID="Image1" runat="server" Height="120" /></td>
        </tr>
        <tr>
            <td>Foto 2</td>
            <td><asp:FileUpload ID="fu2" runat="server" />
                <asp:Button ID="btnImagen2" runat="server" Text="Ver" OnClick="btnImagen2_Click" />
                <asp:Label ID="lblImagen2" runat="server" />
                <asp:Label ID="lblRuta2" runat="server" /><br />
                <asp:Image ID="Image2" runat="server" Height="120" /></td>
        </tr>
    </table>
    <h3>Caracteristicas</h3>
    <asp:GridView ID="DGParametros" runat="server" OnSelectedIndexChanged="DGParametros_SelectedIndexChanged" OnSelectedIndexChanging="DGParametros_SelectedIndexChanging">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Label ID="lblMensaje" runat="server" ForeColor="Blue" /> <asp:Label ID="lblIdEdificio" runat="server" Visible="false" /></p>
    <h3>Edificios</h3>
    <asp:GridView ID="DGEdificio" runat="server" AutoGenerateSelectButton="true" OnSelectedIndexChanged="DGEdificio_SelectedIndexChanged" />
    <h3>Caracteristicas del edificio</h3>
    <asp:GridView ID="DGEdificioParametros" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Imagenes/eliminar.svg" AlternateText="Eliminar" OnClick="ImageButton1_Click" OnClientClick="return confirm('Eliminar el edificio?');" />
    <asp:Label ID="lblTexto" runat="server" />
    <asp:GridView ID="dg1" runat="server" />
    <asp:Button ID="btncancelar" runat="server" Text="Cancelar" OnClick="btncancelar_Click" />
</asp:Content>
