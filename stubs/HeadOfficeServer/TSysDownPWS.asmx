<%-- Stand-in for the head-office application server's web service TSysDownPWS.asmx (code in TSysDownPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TSysDownPWS, HeadOfficeServer" %>
