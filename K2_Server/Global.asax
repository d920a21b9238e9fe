<%@ Application Codebehind="src/Global.asax.cs" Inherits="K2_Server.WebApiApplication" Language="C#" %>
