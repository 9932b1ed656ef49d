/*
 * Checks admin sign-in, the refusal of a wrong password, the redirect of anonymous visitors,
 * blocked files and logout against the shared live site.
 */
using Xunit;

[Collection("site")]
public class SignInTests
{
	readonly Site site;

	public SignInTests(Site site) { this.site = site; }

	[Fact]
	public void RightPasswordReachesTheFramesAndIsRemembered()
	{
		Browser b = new Browser(site);
		Page p = b.Submit("Admin_Login.aspx", "Title", "admin", "Pwd", "admin", "AutoRemberLoginName", "on", "Button1", "x");
		// A right password redirects to the frame page, and the ticked remember box keeps the user
		// name in the Dream cookie, which later prefills the login form.
		Assert.Equal("/Index_PopWin.aspx", p.Location);
		Assert.Equal("admin", b.Cookie("Dream"));
		Assert.Contains("src=\"Login_Info.aspx\"", b.Get("Index_PopWin.aspx").Body);
		Assert.Contains(">admin</span>", b.Get("Login_Info.aspx").Body);
		Assert.Contains("value=\"admin\" name=\"Title\"", b.Get("Admin_Login.aspx").Body);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		Page p = new Browser(site).Submit("Admin_Login.aspx", "Title", "admin", "Pwd", "bad", "Button1", "x");
		Assert.Contains("用户名或者密码错误", p.Body);
		// A refused login answers with the form itself and no redirect.
		Assert.Null(p.Location);
	}

	[Fact]
	public void AdminPagesSendAnonymousUsersToSignIn()
	{
		Assert.Contains("Admin_Login.aspx", new Browser(site).Get("ListMagnize.aspx").Location);
	}

	[Fact]
	public void SourcesSettingsAndDatabaseAreNotServed()
	{
		Browser b = new Browser(site).SignIn();
		// Source, config and database files must answer 403 even to a signed-in admin.
		foreach (string path in new[] { "Globals.cs", "Web.config", "App_Data/Magazine.db", "App_Data/schema.sql" })
			Assert.Equal(403, b.Get(path).Status);
	}

	[Fact]
	public void LogoutSignsOut()
	{
		Browser b = new Browser(site).SignIn();
		Assert.Equal(200, b.Get("Main.aspx").Status);
		Assert.Equal("/Admin_Login.aspx", b.Get("Logout.aspx").Location);
		Assert.Contains("Admin_Login.aspx", b.Get("Main.aspx").Location);
	}
}
