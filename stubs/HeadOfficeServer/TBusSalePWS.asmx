<%-- Stand-in for the head-office application server's web service TBusSalePWS.asmx (code in TBusSalePWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TBusSalePWS, HeadOfficeServer" %>
