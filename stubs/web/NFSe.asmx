<%@ WebService Language="C#" Class="Stubs.Web.EDIWS.NFSe" %>
