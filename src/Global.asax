<%@ Application Inherits="SellSystem.Global" Language="C#" %>
