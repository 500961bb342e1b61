<%@ WebService Language="C#" Class="Stubs.Web.SEFAZ.NFe.NfeConsulta" %>
