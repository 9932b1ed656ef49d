<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.Logout" %>
