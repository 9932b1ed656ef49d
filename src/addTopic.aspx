<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="SellSystem.addTopic" %>
<%@ Register TagPrefix="Dream" Namespace="SellSystem" Assembly="SellSystem" %>
<%@ Register TagPrefix="CE" Namespace="CuteEditor" Assembly="CuteEditor" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">期刊文章</th></tr>
				<tr>
					<td>文章标题:</td>
					<td><asp:TextBox id="Title" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Title" ErrorMessage="*请输入文章标题" /></td>
				</tr>
				<tr>
					<td>所属栏目:</td>
					<td><Dream:TypeDropDownList id="typelist1" runat="server" /><asp:CustomValidator id="CustomValidator1" runat="server" ControlToValidate="typelist1" ErrorMessage="*本期的这个栏目已经有文章了,每个栏目只能有一篇文章" /></td>
				</tr>
				<tr><td>文章内容:</td><td><CE:Editor id="Editor1" runat="server" rows="20" cols="80" /></td></tr>
				<tr><td></td><td><asp:Button id="button1" runat="server" Text="添加文章" /><asp:Button id="Button2" runat="server" Text="修改文章" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
