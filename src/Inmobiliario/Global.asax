<%@ Application Codebehind="Global.asax.cs" Inherits="Inmobiliario.Global" Language="C#" %>
