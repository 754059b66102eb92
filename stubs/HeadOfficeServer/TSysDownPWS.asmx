<%@ WebService Language="C#" Class="HeadOfficeServer.TSysDownPWS, HeadOfficeServer" %>
