<%@ WebService Language="C#" Class="HeadOfficeServer.TBusRetailPWS, HeadOfficeServer" %>
