<%@ Page Title="Historial de busquedas" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="HistorialBusqueda.aspx.cs" Inherits="Inmobiliario.Consultas.HistorialBusqueda" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <script type="text/javascript">
        function openVentana_msj() { document.getElementById('ventana_msj').style.display = 'block'; }
        function cloceVentana_msj() { document.getElementById('ventana_msj').style.display = 'none'; }
    </script>
    <div id="ventana_msj" style="display:none; position:fixed; top:80px; left:30%; padding:10px; background:#fff; border:2px solid #555;">
        <asp:Image ID="Image1" runat="server" Width="360" /><br />
        <asp:Button ID="btncancelar" runat="server" Text="Cerrar" OnClick="btncancelar_Click" />
    </div>
    <h2>Historial de busquedas</h2>
    <table>
        <tr>
            <td>Propiedad</td>
            <td><asp:RadioButton ID="rbOficina" runat="server" GroupName="tipo" Text="Oficina" AutoPostBack="true" OnCheckedChanged="rbOficina_CheckedChanged" />
                <asp:RadioButton ID="rbTerreno" runat="server" GroupName="tipo" Text="Terreno" AutoPostBack="true" OnCheckedChanged="rbTerreno_CheckedChanged" />
                <asp:RadioButton ID="rbLocalComercial" runat="server" GroupName="tipo" Text="Local comercial" AutoPostBack="true" OnCheckedChanged="rbLocalComercial_CheckedChanged" />
                <asp:DropDownList ID="ddlTipoTerreno" runat="server" />
                <asp:DropDownList ID="ddlTipoLocal" runat="server" /></td>
        </tr>
        <tr>
            <td>Metraje (m2)</td>
            <td><asp:TextBox ID="txtMetraje" runat="server" Width="80" /> Costo <asp:TextBox ID="txtCosto" runat="server" Width="100" /> (mas o menos 15 %)</td>
        </tr>
        <tr>
            <td>Estado</td>
            <td><asp:RadioButton ID="rbEstadoReal" runat="server" GroupName="estado" Text="Estado real" AutoPostBack="true" OnCheckedChanged="rbEstadoReal_CheckedChanged" />
                <asp:DropDownList ID="ddlEstado" runat="server" /><br />
                <asp:RadioButton ID="rbEstadoPotencial" runat="server" GroupName="estado" Text="Estado potencial" AutoPostBack="true" OnCheckedChanged="rbEstadoPotencial_CheckedChanged" />
                <asp:DropDownList ID="ddlEstadoPotencial" runat="server" />
                al <asp:TextBox ID="txtFecha" runat="server" Width="90" />
                <asp:ImageButton ID="btnCalendario" runat="server" ImageUrl="~/Imagenes/calendario.svg" AlternateText="Fecha" OnClick="btnCalendario_Click" />
                <asp:Calendar ID="Calendar1" runat="server" OnSelectionChanged="Calendar1_SelectionChanged" /></td>
        </tr>
        <tr>
            <td>Lugares</td>
            <td><asp:DropDownList ID="ddlLugar" runat="server" />
                <asp:ImageButton ID="ImageButton4" runat="server" ImageUrl="~/Imagenes/agregar.svg" AlternateText="Agregar" OnClick="ImageButton4_Click" />
                <asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="~/Imagenes/limpiar.svg" AlternateText="Limpiar" OnClick="ImageButton5_Click" /><br />
                <asp:ListBox ID="lstLugar" runat="server" Visible="false" Rows="4" Width="200" /></td>
        </tr>
    </table>
    <h3>Caracteristicas</h3>
    <asp:GridView ID="DGParametros" runat="server">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/Imagenes/buscar.svg" AlternateText="Buscar" OnClick="ImageButton1_Click" />
        <asp:Label ID="lblMensaje" runat="server" ForeColor="Blue" /></p>
    <asp:GridView ID="DGCp" runat="server" DataKeyNames="ID,RutaFoto" OnRowDataBound="DGCp_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:ImageButton ID="btnverobs" runat="server" ImageUrl="~/Imagenes/ver.svg" AlternateText="Elegir" OnClick="btnverobs_Click" />
                    <asp:ImageButton ID="btnVerFoto" runat="server" ImageUrl="~/Imagenes/foto.svg" AlternateText="Foto" OnClick="btnVerFoto_Click" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
