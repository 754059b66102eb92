<%-- Stand-in for the head-office application server's web service DataInvokePWS.asmx (code in DataInvokePWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.DataInvokePWS, HeadOfficeServer" %>
