<%@ WebService Language="C#" Class="HeadOfficeServer.TSysTransPWS, HeadOfficeServer" %>
