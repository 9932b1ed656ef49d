<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="SellSystem.SysConfig" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Literal id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">系统设置</th></tr>
				<tr>
					<td>当前密码:</td>
					<td><asp:TextBox id="PWD" runat="server" TextMode="Password" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="PWD" ErrorMessage="*请输入当前密码" /></td>
				</tr>
				<tr><td>新密码:</td><td><asp:TextBox id="ChPwd" runat="server" TextMode="Password" />(不修改请留空)</td></tr>
				<tr>
					<td>确认新密码:</td>
					<td><asp:TextBox id="SChPwd" runat="server" TextMode="Password" /><asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="SChPwd" ControlToCompare="ChPwd" ErrorMessage="*两次输入的新密码不一致" /></td>
				</tr>
				<tr>
					<td>发信邮件地址:</td>
					<td><asp:TextBox id="EmailAddress" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="EmailAddress" ErrorMessage="*请输入发信邮件地址" /></td>
				</tr>
				<tr>
					<td>SMTP服务器:</td>
					<td><asp:TextBox id="SmtpAddress" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="SmtpAddress" ErrorMessage="*请输入SMTP服务器" /></td>
				</tr>
				<tr><td></td><td><asp:CheckBox id="CheckBox1" runat="server" AutoPostBack="True" Text="SMTP服务器需要验证" /></td></tr>
				<tr id="TRcname" runat="server"><td>SMTP用户名:</td><td><asp:TextBox id="SmtpName" runat="server" /></td></tr>
				<tr id="TRCPwd" runat="server"><td>SMTP密码:</td><td><asp:TextBox id="SmtpPwd" runat="server" /></td></tr>
				<tr>
					<td>邮件内容:</td>
					<td><asp:TextBox id="EmailContent" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /><br>可以使用&lt;!--Dream.NO--&gt;(期刊号) &lt;!--Dream.Name--&gt;(期刊名称) &lt;!--Dream.AddDate--&gt;(添加时间)</td>
				</tr>
				<tr><td></td><td><asp:Button id="Button1" runat="server" Text="保存设置" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
