<%-- Stand-in for the head-office application server's web service TTDbHelperPWS.asmx (code in TTDbHelperPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TTDbHelperPWS, HeadOfficeServer" %>
