/*
 * Takes templates and columns through add, edit, list and delete on the admin pages, and checks
 * that empty required fields are refused.
 */
using Xunit;

[Collection("site")]
public class TemplateTests
{
	readonly Site site;
	readonly Browser admin;

	public TemplateTests(Site site) { this.site = site; admin = new Browser(site).SignIn(); }

	[Fact]
	public void TemplatesAreAddedEditedListedAndDeleted()
	{
		Assert.Contains("添加模板成功", admin.Submit("AdminTemp.aspx", "Title", "模板甲", "Editor1", "<p>甲</p>", "button1", "x").Body);
		int id = Site.Last(site.Data.GetTempListTable());
		string edit = "AdminTemp.aspx?id=" + id;
		Page p = admin.Get(edit);
		Assert.Contains("value=\"模板甲\"", p.Body);
		Assert.Contains("&lt;p&gt;甲&lt;/p&gt;", p.Body);
		Assert.Contains("修改模板成功", admin.Post(edit, p, "Title", "模板乙", "Editor1", "<p>乙</p>", "Button2", "x").Body);
		// The saved template content is read back raw from the database.
		Assert.Equal("<p>乙</p>", site.Data.GetTempContentByID(id));

		Page list = admin.Get("TempMagnize.aspx");
		Assert.Contains("href=\"" + edit + "\"", list.Body);
		Assert.Contains("删除模板成功", admin.Post("TempMagnize.aspx", list, list.Row("模板乙"), "on", "Button1", "x").Body);
		// Row gives null once no grid row shows the name, so the template is gone.
		Assert.Null(admin.Get("TempMagnize.aspx").Row("模板乙"));
	}

	[Fact]
	public void ColumnsAreAddedEditedListedAndDeleted()
	{
		// Two templates let the edit move the column from one template to the other.
		site.Data.SaveTemp("栏目模板一", "x");
		int t1 = Site.Last(site.Data.GetTempListTable());
		site.Data.SaveTemp("栏目模板二", "x");
		int t2 = Site.Last(site.Data.GetTempListTable());
		Assert.Contains("添加栏目成功", admin.Submit("AdminType.aspx", "Title", "栏目甲", "ReplaceStr", "<!--Dream.T1-->", "Temp1", t1 + "", "button1", "x").Body);
		int id = Site.Last(site.Data.GetTypeList());
		string edit = "AdminType.aspx?id=" + id;
		Page p = admin.Get(edit);
		Assert.Contains("value=\"栏目甲\"", p.Body);
		// Only the < is encoded in the value attribute, so the expected text keeps a raw >.
		Assert.Contains("value=\"&lt;!--Dream.T1-->\"", p.Body);
		Assert.Contains("selected=\"selected\" value=\"" + t1 + "\"", p.Body);
		Assert.Contains("修改栏目成功", admin.Post(edit, p, "Title", "栏目乙", "ReplaceStr", "<!--Dream.T2-->", "Temp1", t2 + "", "Button2", "x").Body);

		Page list = admin.Get("TypeMagnize.aspx");
		// The list shows the column's name, its encoded replace string and the name of its
		// template.
		Assert.Contains("<td>栏目乙</td><td>&lt;!--Dream.T2--&gt;</td><td>栏目模板二</td>", list.Body);
		Assert.Contains("删除栏目成功", admin.Post("TypeMagnize.aspx", list, list.Row("栏目乙"), "on", "Button1", "x").Body);
		Assert.Empty(site.Data.GetTypeList().Select("id=" + id));
	}

	[Fact]
	public void EmptyRequiredFieldsAreRefused()
	{
		Assert.Contains("请输入模板名称", admin.Submit("AdminTemp.aspx", "Title", "", "Editor1", "x", "button1", "x").Body);
		Assert.Contains("请输入替换字符串", admin.Submit("AdminType.aspx", "Title", "空栏目", "ReplaceStr", "", "button1", "x").Body);
		// The refused column form must not have added a row.
		Assert.Empty(site.Data.GetTypeList().Select("TypeName='空栏目'"));
	}
}
