<%@ WebService Language="C#" CodeBehind="DrateVioVirtual.asmx.cs" Class="DrateVioVirtual" %>
