<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.EditMaganize" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="msg" runat="server" />
		<div id="maintable" runat="server">
			<p>第<asp:Literal id="Mark" runat="server" />期 <asp:Literal id="MName" runat="server" /> 页面: <asp:Literal id="ReadPath" runat="server" /></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="10">
				<PagerStyle Mode="NumericPages" />
				<Columns>
					<asp:TemplateColumn HeaderText="选择">
						<ItemTemplate>
							<asp:CheckBox id="CheckBox1" runat="server" />
						</ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="Title" HeaderText="文章标题" />
					<asp:BoundColumn DataField="TypeName" HeaderText="栏目" />
					<asp:TemplateColumn HeaderText="页面路径">
						<ItemTemplate><%# GetPath(DataBinder.Eval(Container.DataItem, "RunPath").ToString()) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="RunPath" HeaderText="页面文件" />
					<asp:TemplateColumn HeaderText="修改">
						<ItemTemplate><a href="addTopic.aspx?mid=<%# DataBinder.Eval(Container.DataItem, "MagazineID") %>&id=<%# DataBinder.Eval(Container.DataItem, "id") %>">修改</a></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="TempName" HeaderText="栏目模板" />
					<asp:BoundColumn DataField="TypeTempID" HeaderText="模板编号" />
				</Columns>
			</asp:DataGrid>
			<asp:Button id="Button1" runat="server" Text="删除选中文章" />
			<asp:Button id="Button2" runat="server" Text="生成选中文章" />
		</div>
	</form>
</body>
</html>
