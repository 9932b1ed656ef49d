/*
 * Shared helpers for the pages. They build HTML result panels that refresh to another URL, check
 * query strings for digits, and write text files under the site. They also generate an article's
 * static HTML page from a template and record its path.
 */
using System;
using System.IO;
using System.Web;

namespace SellSystem
{
	public class Globals
	{
		public static string DataBase="";

		/// <summary>
		/// The referer is attribute-encoded before it goes into the refresh tag. Without a referer,
		/// the empty URL refreshes the current page after 6 seconds.
		/// </summary>
		public static string ShowError(string msg,string title)
		{
			string referer=HttpContext.Current.Request.ServerVariables["HTTP_REFERER"];
			referer=HttpUtility.HtmlAttributeEncode(referer==null?"":referer);
			return "<br><meta http-equiv=refresh content=\"6;URL="+referer
				+"\"><br><table cellpadding=3 cellspacing=1 align=center class=tableborder1><tr align=center><th width=\"100%\" height=25 colspan=2 class=BarTitleBg>错误信息:"+title
				+"</td></tr><tr><td width=\"100%\" class=BarTitle colspan=2>&nbsp;&nbsp;&nbsp;<b>您在\"<font color=\"#FF0000\">访问页面</font>\"的时候发生错误,下面是错误的详细信息</b></td></tr><tr><td width=100% class=BarTitle colspan=2>"+msg
				+"</td></tr><tr><td width=100% class=BarTitle colspan=2><li>请仔细阅读帮助文件，确保您有相应的操作权限。</td></tr><tr><td class=BarTitle valign=middle colspan=2 align=center><a href=\"javascript:history.go(-1)\"><< 返回上一页</a></td></tr></table>";
		}

		/// <summary>
		/// The page refreshes to RestrUrl after 6 seconds. RestrUrl is inserted without encoding,
		/// and msg goes in as extra list items between the home link and the return link.
		/// </summary>
		public static string ShowSuccess(string title,string Restr,string RestrUrl,string msg)
		{
			return "<br><meta http-equiv=refresh content=\"6;URL="+RestrUrl
				+"\"><br><table cellpadding=3 cellspacing=1 align=center class=tableborder1><tr align=center><th width=\"100%\" height=25 colspan=2 class=BarTitleBg>状态:"+title
				+"</td></tr><tr><td width=\"100%\" class=BarTitle colspan=2>&nbsp;&nbsp;&nbsp;本页面将在3秒后自动返回"+Restr
				+"，<b>您可以选择以下操作：</b><br><ul><li><a href=index.aspx>返回首页</a></li>"+msg
				+"<li><a href="+RestrUrl+">"+Restr
				+"</a></li></ul></td></tr></table>";
		}

		/// <summary>
		/// Accepts only ASCII digits, with no sign and no length limit. For example, "99999999999"
		/// passes, but int.Parse on it throws OverflowException.
		/// </summary>
		public static bool ISNumeric(string s)
		{
			if(s==null||s=="")
				return false;
			foreach(char c in s)
			{
				if(c<'0'||c>'9')
					return false;
			}
			return true;
		}

		public static void WriteTxt(string str,string path)
		{
			string filePath=HttpContext.Current.Server.MapPath(path);
			// FileMode.Create makes a new file or truncates an existing one. The text is written
			// in the system's default ANSI encoding.
			FileStream fs=new FileStream(filePath,FileMode.Create,FileAccess.Write);
			StreamWriter sw=new StreamWriter(fs,System.Text.Encoding.Default);
			sw.Write(str);
			sw.Close();
		}

		/// <summary>
		/// Fills the template's title and content markers from the stored article. It writes the
		/// result to "&lt;id&gt;.html", for example 12.html, relative to the current request, then
		/// saves that path on the article.
		/// </summary>
		public static void RunHtml(int id,int Tid)
		{
			SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
			string temp=dp.GetTempContentByID(Tid);
			string title="";
			string content="";
			dp.GetTopicDetail(id,ref title,ref content);
			temp=temp.Replace("<!--Dream.Title-->",title);
			temp=temp.Replace("<!--Dream.Content-->",content);
			WriteTxt(temp,id.ToString()+".html");
			dp.UpdatePathTopic(id,id.ToString()+".html");
		}

		/// <summary>
		/// Same as the overload above, but the caller supplies the title and content instead of
		/// loading them.
		/// </summary>
		public static void RunHtml(int id,string title,string content,int Tid)
		{
			SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
			string temp=dp.GetTempContentByID(Tid);
			temp=temp.Replace("<!--Dream.Title-->",title);
			temp=temp.Replace("<!--Dream.Content-->",content);
			WriteTxt(temp,id.ToString()+".html");
			dp.UpdatePathTopic(id,id.ToString()+".html");
		}

		/// <summary>
		/// For example, ("abcdef", 3) returns "abc....". A string no longer than num is returned
		/// unchanged.
		/// </summary>
		public static string SplitStr(string content,int num)
		{
			if(content.Length>num)
				content=content.Substring(0,num)+"....";
			return content;
		}

		public static void SendMail(string mailaddress,string content)
		{
		}
	}
}
