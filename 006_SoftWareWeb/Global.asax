<%@ Application Codebehind="Global.asax.cs" Inherits="SoftWareWeb.MvcApplication" Language="C#" %>
