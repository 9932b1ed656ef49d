/*
 * Drives the issue, article and generation admin pages over HTTP as a signed-in admin, and checks
 * both the page messages and the database through site.Data. Each test builds its own templates,
 * columns and issues with distinct issue numbers, so the tests can share one site and database.
 * Generated pages are fetched by an anonymous browser to check what visitors get.
 */
using System.Data;
using Xunit;

[Collection("site")]
public class IssueTests
{
	readonly Site site;
	readonly Browser admin, anonymous;

	public IssueTests(Site site) { this.site = site; admin = new Browser(site).SignIn(); anonymous = new Browser(site); }

	/// <summary>
	/// Returns the id of the first row that matches a DataTable filter such as "Title='甲'", and
	/// throws if no row matches.
	/// </summary>
	int Id(DataTable rows, string filter) { return int.Parse(rows.Select(filter)[0]["id"].ToString()); }

	[Fact]
	public void AddIssueRefusesAnExistingOrNonNumericNumber()
	{
		string temp = site.Template("x").ToString();
		Assert.Contains("添加期刊成功", admin.Submit("AddMagnize.aspx", "Mark", "101", "Mname", "一期", "Temp1", temp, "button1", "x").Body);
		Assert.Contains("已经存在此期刊号", admin.Submit("AddMagnize.aspx", "Mark", "101", "Mname", "又一期", "Temp1", temp, "button1", "x").Body);
		Assert.Contains("期刊号必须是数字", admin.Submit("AddMagnize.aspx", "Mark", "abc", "Mname", "又一期", "Temp1", temp, "button1", "x").Body);
		// Neither refused submit may write a row, so no issue carries the second title.
		Assert.Empty(site.Data.GetMagnizeList().Select("Mname='又一期'"));
	}

	[Fact]
	public void ArticlesTakeOneEachColumnAndCanBeEdited()
	{
		// Three columns let the edit steps try a taken column and then a free one.
		int temp = site.Template("x"), c1 = site.Column("<!--A1-->", temp), c2 = site.Column("<!--A2-->", temp), c3 = site.Column("<!--A3-->", temp), mid = site.Issue(102, temp);
		string add = "addTopic.aspx?mid=" + mid;
		Assert.Contains("添加文章成功", admin.Submit(add, "Title", "甲", "typelist1", c1 + "", "Editor1", "<b>一</b>", "button1", "x").Body);
		Assert.Contains("添加文章成功", admin.Submit(add, "Title", "乙", "typelist1", c2 + "", "Editor1", "二", "button1", "x").Body);
		// A second article on column c1 of the same issue is refused, so two rows remain.
		Assert.Contains("只能有一篇文章", admin.Submit(add, "Title", "丙", "typelist1", c1 + "", "Editor1", "三", "button1", "x").Body);
		Assert.Equal(2, site.Data.GetMagTopicList(mid).Rows.Count);

		string edit = add + "&id=" + Id(site.Data.GetMagTopicList(mid), "Title='甲'");
		Page p = admin.Get(edit);
		Assert.Contains("value=\"甲\"", p.Body);
		// The stored content comes back HTML-encoded inside the editor field.
		Assert.Contains("&lt;b&gt;一&lt;/b&gt;", p.Body);
		Assert.Contains("selected=\"selected\" value=\"" + c1 + "\"", p.Body);
		Assert.Contains("修改文章成功", admin.Post(edit, p, "Title", "甲改", "typelist1", c1 + "", "Editor1", "新", "Button2", "x").Body);
		Assert.Equal("新", site.Data.GetMagTopicList(mid).Select("Title='甲改'")[0]["Content"]);
		// Each post uses a freshly fetched page, so it carries current hidden fields.
		Assert.Contains("只能有一篇文章", admin.Post(edit, admin.Get(edit), "Title", "甲改", "typelist1", c2 + "", "Editor1", "新", "Button2", "x").Body);
		Assert.Contains("修改文章成功", admin.Post(edit, admin.Get(edit), "Title", "甲改", "typelist1", c3 + "", "Editor1", "新", "Button2", "x").Body);
		Assert.Equal(c3 + "", site.Data.GetMagTopicList(mid).Select("Title='甲改'")[0]["MagazineTypeID"]);
	}

	[Fact]
	public void GeneratingAnIssueWritesItsPages()
	{
		int at = site.Template("<h1><!--Dream.Title--></h1><!--Dream.Content-->"), c = site.Column("<!--G1-->", at);
		int mid = site.Issue(103, site.Template("No.<!--Dream.NO--> [<!--G1-->] <!--Dream.List--> (<!--Dream.AddDate-->)"));
		site.Data.SaveTopic(mid, c, "标题", "正文");
		int aid = Site.Last(site.Data.GetMagTopicList(mid));
		Page list = admin.Get("ListMagnize.aspx");
		// Ticking the row of issue 103 and pressing Button2 on the list page generates that issue.
		Assert.Contains("生成成功", admin.Post("ListMagnize.aspx", list, list.Row("103"), "on", "Button2", "x").Body);

		Assert.Contains("<h1>标题</h1>正文", anonymous.Get(aid + ".html").Body);
		string index = anonymous.Get("index" + mid + ".html").Body;
		// The G1 marker becomes a link to the article page whose text is the article's content,
		// and Dream.NO becomes 103.
		Assert.Contains("No.103 [<A href=" + aid + ".html>正文</a>] ", index);
		// Dream.List yields a link to this index, labelled with the issue name.
		Assert.Contains("<a href=index" + mid + ".html>第103期</a><br>", index);
		Assert.DoesNotContain("<!--Dream.AddDate-->", index);
		// netmarketing.html must be an exact copy of the generated index.
		Assert.Equal(index, anonymous.Get("netmarketing.html").Body);
		Assert.Contains(">index" + mid + ".html<", admin.Get("ListMagnize.aspx").Body);
	}

	[Fact]
	public void ArticlesAreGeneratedAndDeletedOneByOne()
	{
		int temp = site.Template("[<!--Dream.Title-->]"), mid = site.Issue(104, temp);
		site.Data.SaveTopic(mid, site.Column("<!--S1-->", temp), "单篇", "x");
		int aid = Site.Last(site.Data.GetMagTopicList(mid));
		string path = "EditMaganize.aspx?id=" + mid;
		Page p = admin.Get(path);
		Assert.Contains("还没有生成!", p.Body);
		// A directory at the article's file path makes the write fail, so the first generation
		// must report an error; once it is removed, the retry succeeds.
		string blocked = System.IO.Path.Combine(site.Root, aid + ".html");
		System.IO.Directory.CreateDirectory(blocked);
		Assert.Contains("生成文章出错", admin.Post(path, p, p.Row("单篇"), "on", "Button2", "x").Body);
		System.IO.Directory.Delete(blocked);
		Assert.Contains("生成成功", admin.Post(path, p, p.Row("单篇"), "on", "Button2", "x").Body);
		Assert.Contains("[单篇]", anonymous.Get(aid + ".html").Body);

		p = admin.Get(path);
		Assert.Contains("删除成功", admin.Post(path, p, p.Row("单篇"), "on", "Button1", "x").Body);
		Assert.Equal(404, anonymous.Get(aid + ".html").Status);
		Assert.Equal(0, site.Data.GetMagTopicList(mid).Rows.Count);
	}

	[Fact]
	public void DeletingAnIssueRemovesItsArticlesAndPagesEvenUngenerated()
	{
		int temp = site.Template("x"), mid = site.Issue(105, temp);
		site.Data.SaveTopic(mid, site.Column("<!--D1-->", temp), "已生成", "x");
		int aid = Site.Last(site.Data.GetMagTopicList(mid));
		Page list = admin.Get("ListMagnize.aspx");
		admin.Post("ListMagnize.aspx", list, list.Row("105"), "on", "Button2", "x");
		// The second article is saved after generation, so no page is ever written for it.
		site.Data.SaveTopic(mid, site.Column("<!--D2-->", temp), "未生成", "x");
		Assert.Equal(200, anonymous.Get(aid + ".html").Status);

		list = admin.Get("ListMagnize.aspx");
		Assert.Contains("删除成功", admin.Post("ListMagnize.aspx", list, list.Row("105"), "on", "Button1", "x").Body);
		// Deleting the issue removes the generated pages, both article rows and the issue number
		// itself.
		Assert.Equal(404, anonymous.Get(aid + ".html").Status);
		Assert.Equal(404, anonymous.Get("index" + mid + ".html").Status);
		Assert.Equal(0, site.Data.GetMagTopicList(mid).Rows.Count);
		Assert.False(site.Data.CheckMagnizeList(105));
	}

	[Fact]
	public void BothGridsPage()
	{
		int temp = site.Template("x"), c = site.Column("<!--P1-->", temp), mid = 0;
		for (int i = 0; i < 11; i++)
			mid = site.Issue(200 + i, temp);
		for (int i = 0; i < 11; i++)
			site.Data.SaveTopic(mid, c, "篇" + i, "x");
		// Eleven of each overflow the first grid page; page two must lack the newest issue 210 and
		// hold the oldest article 篇0, so both grids list newest first.
		Page second = admin.Page2("ListMagnize.aspx", admin.Get("ListMagnize.aspx"));
		Assert.Contains("<span>2</span>", second.Body);
		Assert.DoesNotContain(">210<", second.Body);
		second = admin.Page2("EditMaganize.aspx?id=" + mid, admin.Get("EditMaganize.aspx?id=" + mid));
		Assert.Contains(">篇0<", second.Body);
		Assert.DoesNotContain(">篇10<", second.Body);
	}
}
