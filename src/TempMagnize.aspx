<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.TempMagnize" %>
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
					<asp:BoundColumn DataField="TempName" HeaderText="模板名称" />
					<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="AdminTemp.aspx?id={0}" />
				</Columns>
			</asp:DataGrid>
			<asp:Button id="Button1" runat="server" Text="删除选中模板" />
		</div>
	</form>
</body>
</html>
