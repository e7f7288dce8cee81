<%@ Page Title="Principal" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Principal.aspx.cs" Inherits="Inmobiliario.Principal" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="pnlIngreso" runat="server">
        <h2>Iniciar sesion</h2>
        <table>
            <tr><td>Usuario</td><td><asp:TextBox ID="txtLogin" runat="server" /></td></tr>
            <tr><td>Clave</td><td><asp:TextBox ID="txtClave" runat="server" TextMode="Password" /></td></tr>
        </table>
        <asp:Button ID="btnIngresar" runat="server" Text="Ingresar" OnClick="btnIngresar_Click" />
        <asp:Label ID="lblMensaje" runat="server" ForeColor="Red" />
    </asp:Panel>
    <asp:Panel ID="pnlEnlaces" runat="server" Visible="false">
        <h2>Bienvenido <asp:Label ID="lblUsuario" runat="server" /></h2>
        <ul>
            <li><asp:HyperLink ID="lnkEdificio" runat="server" NavigateUrl="~/Edificio/EdificioMantenimiento.aspx" Text="Edificios" /></li>
            <li><asp:HyperLink ID="lnkTerreno" runat="server" NavigateUrl="~/Terreno/TerrenoMantenimiento.aspx" Text="Terrenos" /></li>
            <li><asp:HyperLink ID="lnkAlquilerVenta" runat="server" NavigateUrl="~/Proceso/AlquilerVenta.aspx" Text="Alquileres y ventas" /></li>
            <li><asp:HyperLink ID="lnkOficinaConsulta" runat="server" NavigateUrl="~/Edificio/OficinaConsulta.aspx" Text="Consulta de propiedades" /></li>
            <li><asp:HyperLink ID="lnkHistorial" runat="server" NavigateUrl="~/Consultas/HistorialBusqueda.aspx" Text="Historial de busquedas" /></li>
            <li><asp:HyperLink ID="lnkCliente" runat="server" NavigateUrl="~/Cliente/ClienteMantenimiento.aspx" Text="Clientes" /></li>
        </ul>
    </asp:Panel>
</asp:Content>
