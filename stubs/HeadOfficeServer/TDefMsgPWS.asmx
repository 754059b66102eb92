<%-- Stand-in for the head-office application server's web service TDefMsgPWS.asmx (code in TDefMsgPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TDefMsgPWS, HeadOfficeServer" %>
