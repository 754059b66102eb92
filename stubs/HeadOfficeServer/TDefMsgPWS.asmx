<%@ WebService Language="C#" Class="HeadOfficeServer.TDefMsgPWS, HeadOfficeServer" %>
