<%-- Stand-in for the head-office application server's web service TSysTransPWS.asmx (code in TSysTransPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TSysTransPWS, HeadOfficeServer" %>
