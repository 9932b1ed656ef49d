<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.Main" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<h3>欢迎使用电子杂志管理系统</h3>
	<p>请从左边的菜单选择操作。</p>
</body>
</html>
