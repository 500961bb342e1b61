<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CopiaCte.aspx.cs" Inherits="CopiaCte" %>
