<%@ WebService Language="C#" Class="HeadOfficeServer.TDefVipManagerPWS, HeadOfficeServer" %>
