<%@ WebService Language="C#" CodeBehind="MeldaLia.asmx.cs" Class="InternalAPI.MeldaLia" %>
