<%@ WebService Language="C#" Class="HeadOfficeServer.TTDbHelperPWS, HeadOfficeServer" %>
