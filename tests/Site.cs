// Starts the site the way start.sh does, on a copy of the web root with a fresh database and a free
// port, beside an SMTP listener on localhost:25 that prints what it receives; drives pages like a browser.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SellSystem;
using SellSystem.DataAccess;
using Xunit;

/// <summary>
/// Every test class in the site collection shares one Site, so one server and one database serve
/// all of them in turn.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

public class Site : IDisposable
{
	public readonly string Root, Url;
	readonly Process server, smtp;
	/// <summary>
	/// Output of the SMTP listener; it is appended from the output thread and read by MailsTo, so
	/// both sides lock it.
	/// </summary>
	readonly StringBuilder mails = new StringBuilder();

	public Site()
	{
		string repo = AppDomain.CurrentDomain.BaseDirectory;
		// Walks up from the test binaries to the folder that holds start.sh.
		while (!File.Exists(Path.Combine(repo, "start.sh")))
			repo = Path.GetDirectoryName(repo.TrimEnd('/'));
		Root = Path.Combine(Path.GetTempPath(), "site" + Guid.NewGuid().ToString("N"));
		string src = Path.Combine(repo, "src");
		foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
		{
			string rel = file.Substring(src.Length + 1);
			// Build output, generated pages and database files are skipped, so the copy starts
			// with no generated pages and no old database.
			if (rel.StartsWith("obj/") || rel.EndsWith(".html") || rel.EndsWith(".db"))
				continue;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, rel)));
			File.Copy(file, Path.Combine(Root, rel));
		}
		// Port 0 lets the system choose a free port, which is released again for the server to
		// bind.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		server = new Process { StartInfo = new ProcessStartInfo("bash", Path.Combine(repo, "start.sh")) { UseShellExecute = false } };
		server.StartInfo.EnvironmentVariables["ROOT"] = Root;
		server.StartInfo.EnvironmentVariables["PORT"] = port.ToString();
		server.Start();
		// The smtpd DebuggingServer prints each message instead of delivering it, and -u keeps the
		// printed lines flowing unbuffered.
		smtp = new Process { StartInfo = new ProcessStartInfo("/usr/bin/python3", "-u -m smtpd -n -c DebuggingServer localhost:25") { UseShellExecute = false, RedirectStandardOutput = true } };
		smtp.OutputDataReceived += (s, e) => { lock (mails) mails.AppendLine(e.Data); };
		smtp.Start();
		smtp.BeginOutputReadLine();
		// Waits up to 120 seconds for the login page to answer 200; a failed request gives status
		// 0 and keeps the loop going.
		for (int i = 0; i < 120 && new Browser(this).Get("Admin_Login.aspx").Status != 200; i++)
			Thread.Sleep(1000);
		// Points the test process's own DataProvider at the copied database, so tests read and
		// write the same data as the server.
		Globals.DataBase = "Provider = Microsoft.Jet.OLEDB.4.0;Data Source =" + Path.Combine(Root, "App_Data/Magazine.db");
	}

	public DataProvider Data { get { return DataFactory.GetFactory; } }

	/// <summary>
	/// Template, Column and Issue each add a row and return its id; Last takes the id of the first
	/// row, so it relies on lists coming newest first.
	/// </summary>
	public int Template(string content) { Data.SaveTemp("模板", content); return Last(Data.GetTempListTable()); }

	public int Column(string marker, int temp) { Data.AddType("栏目" + marker, marker, temp); return Last(Data.GetTypeList()); }

	public int Issue(int mark, int temp) { Data.AddMagnize(mark, "第" + mark + "期", temp); return Data.GetLastMid(); }

	public static int Last(System.Data.DataTable dt) { return int.Parse(dt.Rows[0]["id"].ToString()); }

	// The decoded mail bodies received so far for an address.
	public List<string> MailsTo(string address)
	{
		// The pause gives the listener time to print mails that were just sent.
		Thread.Sleep(500);
		// The output is split per message and kept where it has this To line; the printed lines
		// after its first b'' line are stripped of b' and the closing quote, joined,
		// base64-decoded and read as UTF-8.
		lock (mails)
			return mails.ToString().Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None)
				.Where(m => m.Contains("b'To: " + address + "'"))
				.Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(
					m.Substring(m.IndexOf("b''")).Split('\n').Skip(1).TakeWhile(l => l.StartsWith("b'")).Select(l => l.Trim().Substring(2).TrimEnd('\''))))))
				.ToList();
	}

	public void Dispose()
	{
		// kill sends the default signal to the server, which gets up to ten seconds to exit before
		// its web root is deleted.
		Process.Start("kill", server.Id.ToString()).WaitForExit();
		server.WaitForExit(10000);
		smtp.Kill();
		Directory.Delete(Root, true);
	}
}

public class Page
{
	public int Status;
	public string Body, Location;

	// The check box's name in the grid row that shows the text.
	public string Row(string text)
	{
		// Returns the name ending in CheckBox1 from the first table row that has the text as a
		// whole cell; the name is empty if that row has no check box, and null comes back if no
		// row matches.
		foreach (Match row in Regex.Matches(Body, "<tr>(.*?)</tr>", RegexOptions.Singleline))
			if (row.Value.Contains(">" + text + "<"))
				return Regex.Match(row.Value, "name=\"([^\"]*CheckBox1)\"").Groups[1].Value;
		return null;
	}
}

public class Browser
{
	readonly Site site;
	readonly CookieContainer cookies = new CookieContainer();
	readonly HttpClient http;

	public Browser(Site site)
	{
		this.site = site;
		// Redirects are not followed, so tests can read the status and Location, and the cookie
		// container keeps the session between requests.
		http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies }) { Timeout = TimeSpan.FromMinutes(3) };
	}

	public string Cookie(string name) { return cookies.GetCookies(new Uri(site.Url))[name]?.Value; }

	public Page Get(string path) { return Send(new HttpRequestMessage(HttpMethod.Get, site.Url + path)); }

	// Posts the page back with its hidden fields and the given name, value pairs.
	public Page Post(string path, Page page, params string[] fields)
	{
		// Carries over hidden inputs written as name, id and value in that order, such as the view
		// state; the given pairs then overwrite or add fields.
		var form = Regex.Matches(page.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
			.Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		string body = string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
		return Send(new HttpRequestMessage(HttpMethod.Post, site.Url + path) { Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded") });
	}

	// Follows the grid's pager link to its second page.
	public Page Page2(string path, Page page)
	{
		// Takes the postback target of the pager link whose text is 2, with its quotes written
		// plain or as &#39;, and posts it as __EVENTTARGET.
		return Post(path, page, "__EVENTTARGET", Regex.Match(page.Body, @"__doPostBack\((?:'|&#39;)([^'&]+)(?:'|&#39;)[^>]*>2<").Groups[1].Value);
	}

	public Page Submit(string path, params string[] fields) { return Post(path, Get(path), fields); }

	Page Send(HttpRequestMessage request)
	{
		try
		{
			HttpResponseMessage response = http.SendAsync(request).Result;
			return new Page { Status = (int)response.StatusCode, Body = response.Content.ReadAsStringAsync().Result, Location = response.Headers.Location?.ToString() };
		}
		catch (AggregateException) { return new Page(); }
	}

	public Browser SignIn()
	{
		// Sign-in must answer with a redirect, and the session cookie stays in this browser.
		Assert.Equal(302, Submit("Admin_Login.aspx", "Title", "admin", "Pwd", "admin", "Button1", "x").Status);
		return this;
	}
}
