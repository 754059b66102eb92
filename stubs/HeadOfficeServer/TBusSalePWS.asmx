<%@ WebService Language="C#" Class="HeadOfficeServer.TBusSalePWS, HeadOfficeServer" %>
