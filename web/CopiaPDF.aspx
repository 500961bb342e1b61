<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CopiaPDF.aspx.cs" Inherits="CopiaPDF" %>
