<%-- Stand-in for the head-office application server's web service TDefVipManagerPWS.asmx (code in TDefVipManagerPWS.cs). --%>
<%@ WebService Language="C#" Class="HeadOfficeServer.TDefVipManagerPWS, HeadOfficeServer" %>
