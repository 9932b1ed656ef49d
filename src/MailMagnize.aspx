<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.MailMagnize" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="10">
				<PagerStyle Mode="NumericPages" />
				<Columns>
					<asp:TemplateColumn HeaderText="选择">
						<ItemTemplate>
							<asp:CheckBox id="CheckBox1" runat="server" />
						</ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="EmailAddress" HeaderText="邮件地址" />
					<asp:BoundColumn DataField="IP" HeaderText="订阅IP" />
					<asp:BoundColumn DataField="addTime" HeaderText="订阅时间" />
				</Columns>
			</asp:DataGrid>
			<asp:Button id="Button1" runat="server" Text="删除选中邮件" />
			<asp:Button id="Button2" runat="server" Text="给选中邮件发送最新期刊" />
		</div>
	</form>
</body>
</html>
