<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="SellSystem.AdminType" %>
<%@ Register TagPrefix="Dream" Namespace="SellSystem" Assembly="SellSystem" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">期刊栏目</th></tr>
				<tr>
					<td>栏目名称:</td>
					<td><asp:TextBox id="Title" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Title" ErrorMessage="*请输入栏目名称" /></td>
				</tr>
				<tr>
					<td>替换字符串:</td>
					<td><asp:TextBox id="ReplaceStr" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="ReplaceStr" ErrorMessage="*请输入替换字符串,例如&lt;!--Dream.Type1--&gt;" /></td>
				</tr>
				<tr><td>栏目模板:</td><td><Dream:TempDropDownList id="Temp1" runat="server" /></td></tr>
				<tr><td></td><td><asp:Button id="button1" runat="server" Text="添加栏目" /><asp:Button id="Button2" runat="server" Text="修改栏目" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
