<%@ Application Codebehind="Global.asax.cs" Inherits="ERPWeb.MvcApplication" Language="C#" %>
