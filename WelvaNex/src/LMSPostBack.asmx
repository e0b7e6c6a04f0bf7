<%@ WebService Language="C#" Class="LMSPostBack" %>
