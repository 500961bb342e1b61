<%@ WebService Language="C#" Class="Stubs.Web.SEFAZ.NFe.NfeInutilizacao2" %>
