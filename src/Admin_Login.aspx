<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.Admin_Login" %>
<html>
<head>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<title>电子杂志管理系统 - 管理员登录</title>
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<table align="center">
			<tr><th colspan="2">管理员登录</th></tr>
			<tr>
				<td>用户名:</td>
				<td><asp:TextBox id="Title" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Title" ErrorMessage="*请输入用户名" /></td>
			</tr>
			<tr>
				<td>密码:</td>
				<td><asp:TextBox id="Pwd" runat="server" TextMode="Password" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="Pwd" ErrorMessage="*请输入密码" /></td>
			</tr>
			<tr><td></td><td><asp:CheckBox id="AutoRemberLoginName" runat="server" Text="记住用户名" /></td></tr>
			<tr><td></td><td><asp:Button id="Button1" runat="server" Text="登录" /></td></tr>
			<tr><td></td><td><asp:Label id="msg" runat="server" Visible="false" /></td></tr>
		</table>
	</form>
</body>
</html>
