<%@ Application Codebehind="Global.asax.cs" Inherits="InternalAPI.Global" Language="C#" %>
