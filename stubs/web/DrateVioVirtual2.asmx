<%@ WebService Language="C#" Class="Stubs.Web.EDIWS.DrateVioVirtual2" %>
