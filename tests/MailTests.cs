/*
 * Checks subscribing, mailing, settings and contributions against the live site, whose SMTP server
 * is the local debugging listener. The constructor resets the configuration with the template
 * "No.<!--Dream.NO--> <!--Dream.Name-->" and localhost, so a mailed issue 301 reads "No.301
 * 第301期". Mail bodies are read back through site.MailsTo.
 */
using System.Data;
using Xunit;

[Collection("site")]
public class MailTests
{
	readonly Site site;
	readonly Browser admin;

	public MailTests(Site site)
	{
		this.site = site;
		admin = new Browser(site).SignIn();
		site.Data.ModConfig("No.<!--Dream.NO--> <!--Dream.Name-->", "localhost", "mag@localhost", 0, "", "");
	}

	[Fact]
	public void VisitorsSubscribeAndUnsubscribe()
	{
		Browser visitor = new Browser(site);
		Assert.Contains("操作成功", visitor.Submit("AddEmail.aspx", "TextBox1", "sub@example.com", "Button2", "x").Body);
		// The subscriber's IP is stored, and requests from the tests come from 127.0.0.1.
		Assert.Equal("127.0.0.1", site.Data.GetMailList().Select("EmailAddress='sub@example.com'")[0]["IP"]);
		Assert.Contains("已经订阅过了", visitor.Submit("AddEmail.aspx", "TextBox1", "sub@example.com", "Button2", "x").Body);
		Assert.Contains("邮件地址格式不正确", visitor.Submit("AddEmail.aspx", "TextBox1", "sub.example.com", "Button2", "x").Body);
		Assert.Contains("请输入邮件地址", visitor.Submit("AddEmail.aspx", "TextBox1", "", "Button2", "x").Body);
		// With an id in the query, the same form unsubscribes, and an address that is not
		// subscribed is refused.
		Assert.Contains("不存在此邮件", visitor.Submit("AddEmail.aspx?id=1", "TextBox1", "none@example.com", "Button2", "x").Body);
		Assert.Contains("操作成功", visitor.Submit("AddEmail.aspx?id=1", "TextBox1", "sub@example.com", "Button2", "x").Body);
		Assert.Equal(0, site.Data.GetMailNum("sub@example.com"));
	}

	[Fact]
	public void TickedSubscribersGetTheNewestIssueOrAreDeleted()
	{
		site.Data.AddEmail("m1@example.com", "10.0.0.1");
		site.Data.AddEmail("not an address", "");
		site.Issue(301, site.Template("x"));
		Page list = admin.Get("MailMagnize.aspx");
		Assert.Contains("<td>m1@example.com</td><td>10.0.0.1</td>", list.Body);
		Page sent = admin.Post("MailMagnize.aspx", list, list.Row("m1@example.com"), "on", list.Row("not an address"), "on", "Button2", "x");
		// The malformed address makes one send fail, so the page counts one success and then lists
		// the failure.
		Assert.Contains("共成功发送<b>1</b>条信息!<br>有关发送失败情况如下:<br><li>", sent.Body);
		// The ticked subscriber receives exactly one mail, built from the template for issue 301.
		Assert.Equal(new[] { "No.301 第301期" }, site.MailsTo("m1@example.com"));

		list = admin.Get("MailMagnize.aspx");
		Assert.Contains("删除邮件成功", admin.Post("MailMagnize.aspx", list, list.Row("not an address"), "on", "Button1", "x").Body);
		Assert.Equal(0, site.Data.GetMailNum("not an address"));
		Assert.Equal(1, site.Data.GetMailNum("m1@example.com"));
	}

	[Fact]
	public void GeneratingTheNewestIssueWithTheBoxTickedMailsEverySubscriber()
	{
		site.Data.AddEmail("all1@example.com", "");
		site.Data.AddEmail("all2@example.com", "");
		site.Issue(302, site.Template("x"));
		Page list = admin.Get("ListMagnize.aspx");
		// Ticking checkbox1 while generating mails the issue to every subscriber, without ticking
		// any mail rows.
		admin.Post("ListMagnize.aspx", list, list.Row("302"), "on", "checkbox1", "on", "Button2", "x");
		Assert.Equal(new[] { "No.302 第302期" }, site.MailsTo("all1@example.com"));
		Assert.Equal(new[] { "No.302 第302期" }, site.MailsTo("all2@example.com"));
	}

	[Fact]
	public void SettingsNeedTheCurrentPasswordAndCanChangeIt()
	{
		Page p = admin.Get("SysConfig.aspx");
		Assert.Contains("value=\"mag@localhost\"", p.Body);
		Assert.DoesNotContain("id=\"TRcname\"", p.Body);
		// Posting with __EVENTTARGET set to CheckBox1 acts as that check box's postback, which
		// reveals the TRcname row.
		Assert.Contains("id=\"TRcname\"", admin.Post("SysConfig.aspx", p, "__EVENTTARGET", "CheckBox1", "CheckBox1", "on").Body);
		Assert.Contains("验证密码错误", admin.Submit("SysConfig.aspx", "PWD", "bad", "EmailAddress", "new@localhost", "SmtpAddress", "localhost", "EmailContent", "c", "Button1", "x").Body);
		Assert.Contains("两次输入的新密码不一致", admin.Submit("SysConfig.aspx", "PWD", "admin", "ChPwd", "n1", "SChPwd", "n2", "EmailAddress", "new@localhost", "SmtpAddress", "localhost", "EmailContent", "c", "Button1", "x").Body);
		// The refused saves leave the sender address unchanged.
		Assert.Contains("value=\"mag@localhost\"", admin.Get("SysConfig.aspx").Body);
		// The finally block restores the admin password, so later tests can still sign in with
		// admin and admin.
		try
		{
			Assert.Contains("修改系统设置成功", admin.Submit("SysConfig.aspx", "PWD", "admin", "ChPwd", "n1", "SChPwd", "n1", "EmailAddress", "new@localhost", "SmtpAddress", "localhost", "EmailContent", "c", "Button1", "x").Body);
			Assert.Contains("value=\"new@localhost\"", admin.Get("SysConfig.aspx").Body);
			// A 302 from the login page means the new password n1 was accepted.
			Assert.Equal(302, new Browser(site).Submit("Admin_Login.aspx", "Title", "admin", "Pwd", "n1", "Button1", "x").Status);
		}
		finally
		{
			site.Data.ModUserPsw("admin", "admin");
		}
	}

	[Fact]
	public void ContributionsAreAddedListedReadAndDeleted()
	{
		site.Data.AddCb("投稿一", "作者一", "内容一", "10.0.0.2");
		site.Data.AddCb("投稿二", "作者二", "内容二", "10.0.0.3");
		DataTable list = site.Data.GetCbList();
		// The newest contribution comes first in the list.
		Assert.Equal("投稿二", list.Rows[0]["title"]);
		string author = null;
		// GetCbByID hands a reader to the callback, and the author is read only if a row exists.
		site.Data.GetCbByID(dr => { if (dr.Read()) author = dr["author"].ToString(); }, int.Parse(list.Rows[1]["id"].ToString()));
		Assert.Equal("作者一", author);
		// Both ids go to a single delete call, joined with a comma.
		site.Data.DelCbByids(list.Rows[0]["id"] + "," + list.Rows[1]["id"]);
		Assert.Equal(0, site.Data.GetCbList().Rows.Count);
	}
}
