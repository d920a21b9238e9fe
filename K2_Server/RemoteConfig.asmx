<%@ WebService Language="C#" CodeBehind="src/RemoteConfig.asmx.cs" Class="K2_Server.RemoteConfig" %>
