<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.AddEmail" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>订阅电子杂志</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">订阅/退订电子杂志</th></tr>
				<tr>
					<td>邮件地址:</td>
					<td><asp:TextBox id="TextBox1" runat="server" />
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*请输入邮件地址" Display="Dynamic" />
						<asp:RegularExpressionValidator id="Regularexpressionvalidator1" runat="server" ControlToValidate="TextBox1" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="*邮件地址格式不正确" Display="Dynamic" />
						<asp:CustomValidator id="CustomValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*此邮件地址已经订阅过了!" Display="Dynamic" /></td>
				</tr>
				<tr><td></td><td><asp:Button id="Button2" runat="server" Text="提交" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
