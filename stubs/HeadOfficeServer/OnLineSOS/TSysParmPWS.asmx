<%-- Stand-in for the head-office application server's web service TSysParmPWS.asmx (code in ../TSysParmPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TSysParmPWS, HeadOfficeServer" %>
