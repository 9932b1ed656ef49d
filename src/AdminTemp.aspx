<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="SellSystem.AdminTemp" %>
<%@ Register TagPrefix="CE" Namespace="CuteEditor" Assembly="CuteEditor" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">期刊模板</th></tr>
				<tr>
					<td>模板名称:</td>
					<td><asp:TextBox id="Title" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Title" ErrorMessage="*请输入模板名称" /></td>
				</tr>
				<tr><td>模板内容:</td><td><CE:Editor id="Editor1" runat="server" rows="20" cols="80" /></td></tr>
				<tr><td></td><td><asp:Button id="button1" runat="server" Text="添加模板" /><asp:Button id="Button2" runat="server" Text="修改模板" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
