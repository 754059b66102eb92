<%@ WebService Language="C#" Class="HeadOfficeServer.TSysParmPWS, HeadOfficeServer" %>
