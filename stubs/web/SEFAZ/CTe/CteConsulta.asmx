<%@ WebService Language="C#" Class="Stubs.Web.SEFAZ.CTe.CteConsulta" %>
