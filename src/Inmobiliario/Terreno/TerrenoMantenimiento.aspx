<%@ Page Title="Terrenos" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="TerrenoMantenimiento.aspx.cs" Inherits="Inmobiliario.Terreno.TerrenoMantenimiento" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mantenimiento de terrenos</h2>
    <table>
        <tr>
            <td>Descripcion</td>
            <td><asp:TextBox ID="txtDescripcion" runat="server" Width="300" />
                <asp:Label ID="lblDescripcion" runat="server" ForeColor="Red" /></td>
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
            <td>Tipo de terreno</td>
            <td><asp:DropDownList ID="ddlTipoTerreno" runat="server" />
                <asp:Label ID="lblTipoTerreno" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Metraje (m2)</td>
            <td><asp:TextBox ID="txtMetraje" runat="server" Width="80" />
                <asp:Label ID="lblMetraje" runat="server" ForeColor="Red" /></td>
            <td><asp:ImageButton ID="btnModificar" runat="server" ImageUrl="~/Imagenes/modificar.svg" AlternateText="Modificar" OnClick="btnModificar_Click" /></td>
        </tr>
        <tr>
            <td>Costo</td>
            <td><asp:TextBox ID="txtCosto" runat="server" Width="120" />
                <asp:Label ID="lblCosto" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Cantidad de pisos</td>
            <td><asp:TextBox ID="txtCantidadPisos" runat="server" Width="60" />
                <asp:Label ID="lblCantidadPisos" runat="server" ForeColor="Red" /></td>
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
    <p><asp:Label ID="lblIdOficina" runat="server" Visible="false" /><asp:Label ID="lblMensaje" runat="server" ForeColor="Blue" /></p>
    <h3>Caracteristicas del terreno</h3>
    <p>
        <asp:DropDownList ID="ddplParametros" runat="server" />
        Cantidad <asp:TextBox ID="txtCantidad" runat="server" Width="60" />
        Costo <asp:TextBox ID="txtCostoParametro" runat="server" Width="80" />
        <asp:Button ID="btnAgregarParametro" runat="server" Text="Agregar" OnClick="btnAgregarParametro_Click" />
    </p>
    <asp:GridView ID="DGOficinaParametros" runat="server" />
    <h3>Terrenos</h3>
    <asp:GridView ID="DG" runat="server" AutoGenerateSelectButton="true" OnSelectedIndexChanged="DG_SelectedIndexChanged" />
    <asp:ImageButton ID="ImageButton1" runat="server" Visible="false" />
</asp:Content>
