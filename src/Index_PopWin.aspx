<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.Index_PopWin" %>
<html>
<head>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<title>电子杂志管理系统</title>
</head>
<frameset rows="40,*">
	<frame name="top" src="Login_Info.aspx" scrolling="no">
	<frameset cols="180,*">
		<frame name="left" src="menu.aspx">
		<frame name="main" src="Main.aspx">
	</frameset>
</frameset>
</html>
