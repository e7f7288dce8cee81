<%@ Page Title="Inicio" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Inmobiliario._Default" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h1>Inmobiliario</h1>
    <p>Edificios, oficinas, terrenos y locales comerciales: mantenimiento, consultas, alquileres y ventas.</p>
    <p><a href="Principal.aspx">Iniciar sesion</a></p>
</asp:Content>
