<%@ Page Title="Contacto" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="Inmobiliario.Contact" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Contacto</h2>
    <p>Inmobiliario: consultas sobre oficinas, terrenos y locales comerciales.</p>
</asp:Content>
