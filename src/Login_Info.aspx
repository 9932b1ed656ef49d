<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.Login_Info" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	电子杂志管理系统 &nbsp; 欢迎您: <asp:Label id="username" runat="server" /> &nbsp; <a href="Logout.aspx" target="_top">退出登录</a>
</body>
</html>
