<%@ WebService Language="C#" CodeBehind="src/LocalConfig.asmx.cs" Class="K2_Server.LocalConfig" %>
