<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.ListMagnize" %>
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
					<asp:BoundColumn DataField="Mark" HeaderText="期刊号" />
					<asp:BoundColumn DataField="Mname" HeaderText="期刊名称" />
					<asp:BoundColumn DataField="TempName" HeaderText="期刊模板" />
					<asp:TemplateColumn HeaderText="页面路径">
						<ItemTemplate><%# GetPath(DataBinder.Eval(Container.DataItem, "ReadPath").ToString()) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="addTime" HeaderText="添加时间" />
					<asp:HyperLinkColumn Text="添加文章" DataNavigateUrlField="id" DataNavigateUrlFormatString="addTopic.aspx?mid={0}" />
					<asp:BoundColumn DataField="TempID" HeaderText="模板编号" />
					<asp:HyperLinkColumn Text="文章列表" DataNavigateUrlField="id" DataNavigateUrlFormatString="EditMaganize.aspx?id={0}" />
				</Columns>
			</asp:DataGrid>
			<asp:Button id="Button1" runat="server" Text="删除选中期刊" />
			<asp:Button id="Button2" runat="server" Text="生成选中期刊" />
			<asp:CheckBox id="checkbox1" runat="server" Text="同时发送邮件给订阅者" />
		</div>
	</form>
</body>
</html>
