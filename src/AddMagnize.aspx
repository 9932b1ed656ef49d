<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.AddMagnize" %>
<%@ Register TagPrefix="Dream" Namespace="SellSystem" Assembly="SellSystem" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<table>
				<tr><th colspan="2">添加期刊</th></tr>
				<tr>
					<td>期刊号:</td>
					<td><asp:TextBox id="Mark" runat="server" />
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Mark" ErrorMessage="*请输入期刊号" Display="Dynamic" />
						<asp:RangeValidator id="datail_oicq" runat="server" ControlToValidate="Mark" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="*期刊号必须是数字" Display="Dynamic" /></td>
				</tr>
				<tr><td>期刊名称:</td><td><asp:TextBox id="Mname" runat="server" /></td></tr>
				<tr><td>期刊模板:</td><td><Dream:TempDropDownList id="Temp1" runat="server" /></td></tr>
				<tr><td></td><td><asp:Button id="button1" runat="server" Text="添加期刊" /></td></tr>
			</table>
		</div>
	</form>
</body>
</html>
