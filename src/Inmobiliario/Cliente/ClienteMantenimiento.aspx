<%@ Page Title="Clientes" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ClienteMantenimiento.aspx.cs" Inherits="Inmobiliario.Cliente.ClienteMantenimiento" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Mantenimiento de clientes</h2>
    <table>
        <tr>
            <td>Nombre</td>
            <td><asp:TextBox ID="txtDescripcion" runat="server" Width="300" />
                <asp:Label ID="lbltxtDescripcion" runat="server" ForeColor="Red" /></td>
            <td><asp:ImageButton ID="cmbGrabar" runat="server" ImageUrl="~/Imagenes/grabar.svg" AlternateText="Grabar" OnClick="cmbGrabar_Click" /></td>
        </tr>
        <tr>
            <td>Tipo de documento</td>
            <td><asp:DropDownList ID="ddlTipoDoc" runat="server" />
                <asp:Label ID="lblTipoDoc" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>RUC</td>
            <td><asp:TextBox ID="txtRuc" runat="server" />
                <asp:Label ID="lbltxtRuc" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Lugar</td>
            <td><asp:DropDownList ID="ddlIdLugar" runat="server" />
                <asp:Label ID="lblddlIdLugar" runat="server" ForeColor="Red" /></td>
            <td><asp:ImageButton ID="btnModificar" runat="server" ImageUrl="~/Imagenes/modificar.svg" AlternateText="Modificar" OnClick="btnModificar_Click" /></td>
        </tr>
        <tr>
            <td>Telefono</td>
            <td><asp:TextBox ID="txtTelefono" runat="server" />
                <asp:Label ID="lblTelefono" runat="server" ForeColor="Red" />
                Celular <asp:TextBox ID="txtCelular" runat="server" /></td>
        </tr>
        <tr>
            <td>Direccion</td>
            <td><asp:TextBox ID="txtDireccion" runat="server" Width="220" />
                Numero <asp:TextBox ID="txtNumero" runat="server" Width="60" />
                <asp:Label ID="lblDireccion" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Giro comercial</td>
            <td><asp:DropDownList ID="ddlGiroComercial" runat="server" />
                <asp:Label ID="lblGiro" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Tipo de empresa</td>
            <td><asp:DropDownList ID="ddlTipoEmpresa" runat="server" />
                <asp:Label ID="lblTipoEmpresa" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Contacto</td>
            <td><asp:TextBox ID="txtContacto" runat="server" />
                Cargo <asp:TextBox ID="txtCargo" runat="server" /></td>
        </tr>
        <tr>
            <td>Correo</td>
            <td><asp:TextBox ID="txtMail" runat="server" /></td>
        </tr>
        <tr>
            <td>Usuario</td>
            <td><asp:TextBox ID="txtUsuario" runat="server" />
                <asp:Label ID="lblUsuario" runat="server" ForeColor="Red" /></td>
        </tr>
        <tr>
            <td>Observacion</td>
            <td><asp:TextBox ID="txtObservacion" runat="server" TextMode="MultiLine" Width="300" /></td>
        </tr>
    </table>
    <p><asp:Label ID="lblIdCliente" runat="server" Visible="false" /><asp:Label ID="lblMensaje" runat="server" ForeColor="Blue" /></p>
    <h3>Clientes</h3>
    <asp:GridView ID="dg" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="dg_SelectedIndexChanged">
        <Columns>
            <asp:CommandField ShowSelectButton="true" SelectText="Seleccionar" />
            <asp:BoundField DataField="IdCliente" HeaderText="Id" />
            <asp:BoundField DataField="nombre" HeaderText="Nombre" />
            <asp:BoundField DataField="Documento" HeaderText="Documento" />
            <asp:BoundField DataField="ruc" HeaderText="RUC" />
            <asp:BoundField DataField="Lugar" HeaderText="Lugar" />
            <asp:BoundField DataField="telefono" HeaderText="Telefono" />
            <asp:BoundField DataField="direccion" HeaderText="Direccion" />
            <asp:BoundField DataField="observacion" HeaderText="Observacion" />
            <asp:BoundField DataField="IdZona" HeaderText="IdZona" />
            <asp:BoundField DataField="IdTipoDocumento" HeaderText="IdTipoDocumento" />
            <asp:BoundField DataField="mail" HeaderText="Correo" />
            <asp:BoundField DataField="IdGiroComercial" HeaderText="IdGiro" />
            <asp:BoundField DataField="IdTipoEmpresa" HeaderText="IdTipoEmpresa" />
            <asp:BoundField DataField="celular" HeaderText="Celular" />
            <asp:BoundField DataField="contacto" HeaderText="Contacto" />
            <asp:BoundField DataField="contactoCargo" HeaderText="Cargo" />
            <asp:BoundField DataField="numero" HeaderText="Numero" />
            <asp:BoundField DataField="usuario" HeaderText="Usuario" />
        </Columns>
    </asp:GridView>
    <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Imagenes/eliminar.svg" AlternateText="Eliminar" OnClick="ImageButton1_Click" OnClientClick="return confirm('Eliminar el cliente?');" />
</asp:Content>
