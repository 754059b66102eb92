<%@ WebService Language="C#" Class="HeadOfficeServer.DataInvokePWS, HeadOfficeServer" %>
