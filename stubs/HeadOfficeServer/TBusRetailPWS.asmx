<%-- Stand-in for the head-office application server's web service TBusRetailPWS.asmx (code in TBusRetailPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TBusRetailPWS, HeadOfficeServer" %>
