<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CopiaFatura.aspx.cs" Inherits="CopiaFatura" %>
