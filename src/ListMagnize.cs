/*
 * Admin page that lists magazine issues in a paged grid and acts on the rows whose checkbox is
 * ticked. On the first request the issue table is fetched once and kept in ViewState, so paging
 * rebinds from it without another query. One button deletes the ticked issues: first their
 * generated HTML files, through a reader callback, then their articles and issue records. The
 * other button rebuilds each ticked issue's page from its template; for the latest issue it also
 * writes the home page copy and can mail subscribers. The two mail callbacks share the ms and
 * Content fields, and the config callback must run before the issue-info callback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SellSystem.DataAccess;

namespace SellSystem
{
	public class ListMagnize : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.CheckBox checkbox1;
		protected System.Web.UI.WebControls.Label msg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				DataProvider dp = DataFactory.GetFactory;
				DataTable dt = dp.GetMagnizeList();
				// Paging rebinds from this ViewState copy, so issues added elsewhere only appear
				// after a fresh, non-postback load.
				ViewState["DataList"] = dt;
				DataGrid1.DataSource = dt.DefaultView;
				DataGrid1.DataBind();
				// If the user cancels, confirm returns false, which cancels the postback, so
				// Button1_Click never runs.
				Button1.Attributes["onclick"]="javascript:return confirm('您确认要删除吗?删除的同时将删除他所有的文章!');";
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// An empty path maps to a placeholder text. Button2_Click compares Cells[4] against that
		/// same text, so the two strings must stay identical.
		/// </summary>
		public string GetPath(string path)
		{
			if(path=="") return "还未生成!";
			else return path;
		}

		#region 删除代码
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Selected keys collect as a comma-terminated list, e.g. keys 3 and 7 give "3,7,".
			// Both database deletes below receive this string once, after the loop.
			string DelMID="";
			DataProvider dp = DataFactory.GetFactory;
			try
			{
				foreach (DataGridItem dgi in DataGrid1.Items)
				{
					// The checkbox must be the second control of the first cell; with any other
					// layout this cast throws and control goes to the catch below.
					CheckBox checkb = (CheckBox)dgi.Cells[0].Controls[1];
					if(checkb.Checked)
					{
						DelMID+=this.DataGrid1.DataKeys[dgi.ItemIndex].ToString()+",";
						//1 查刊期当前期刊下的文章 获取生成文件路径删除文件
						dp.GetShortMagTopicList(new DataAccess.GetDataReadeHand(DeleteHtml),int.Parse(DataGrid1.DataKeys[dgi.ItemIndex].ToString()));
						//2 删除该刊期的页面文件
						System.IO.File.Delete(Server.MapPath("index"+DataGrid1.DataKeys[dgi.ItemIndex].ToString()+".html"));
					}
				}
				//3 删除文章(数据库)
				dp.DeleteTopicByMid(DelMID);
				//4 删除刊期(数据库)
				dp.DeleteMag(DelMID);
				msg.Text=Globals.ShowSuccess("删除成功!","期刊列表","ListMagnize.aspx","");
				maintable.Visible=false;
			}
			catch(Exception ex)
			{
				// Any exception skips the remaining steps, including the database deletes, but
				// files already removed stay removed.
				msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"删除信息成功");
				maintable.Visible=false;
			}
		}
		//删除网页文件
		private void DeleteHtml(IDataReader dr)
		{
			// GetShortMagTopicList calls this with a reader over the issue's articles. Rows with
			// an empty RunPath are skipped, and File.Delete does not throw when the mapped file is
			// absent.
			while(dr.Read())
				if(dr["RunPath"].ToString()!="")
					System.IO.File.Delete(Server.MapPath(dr["RunPath"].ToString()));
		}

		#endregion
		
		#region 页面显示代码
		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			// The grid keeps no data source across postbacks, so it must be rebound from the
			// stored table after the page index changes.
			DataGrid1.DataSource = ((DataTable)ViewState["DataList"]).DefaultView;
			DataGrid1.DataBind();
		}
		
		#endregion

		#region	生成期刊

		/// <summary>
		/// CreatedList appends to this. Button2_Click clears it before each issue so that links do
		/// not pile up across issues.
		/// </summary>
		string ListStr="";
		private void CreatedList(IDataReader dr)
		{
			// Adds one link per issue, e.g. id 5 named Spring gives <a
			// href=index5.html>Spring</a><br>, which points at the index{id}.html files this page
			// writes.
			while(dr.Read())
				ListStr+="<a href=index"+dr["id"].ToString()+".html>"+dr["MName"].ToString()+"</a><br>";
		}
		
		#region 发送邮件
		/// <summary>
		/// One sender per page instance, shared by both callbacks and reused for every recipient;
		/// only To changes between sends.
		/// </summary>
		MailSender ms=new MailSender();
		private void InitMailContent(IDataReader dr)
		{
			// Fills placeholders in the template that InitMailSender stored in Content. Called
			// before it, Content is still empty and Body ends up empty.
			if(dr.Read())
			{
				Content=Content.Replace("<!--Dream.NO-->",dr["Mark"].ToString());
				Content=Content.Replace("<!--Dream.Name-->",dr["MName"].ToString());
				Content=Content.Replace("<!--Dream.AddDate-->",dr["addTime"].ToString());
				ms.Body =Content;
			}

		}
		private void InitMailSender(IDataReader dr)
		{
			if(dr.Read())
			{
				ms.From = dr["EmailAddress"].ToString();
				ms.Subject = "你订阅的期刊消息[有新期刊咯..]";
				// User name and password are set only when the flag is "1", the value SysConfig
				// saves from its checkbox.
				if(dr["IsValid"].ToString()=="1")
				{
					ms.UserName=dr["SmtpName"].ToString();
					ms.Password=dr["SmtpPwd"].ToString();
				}
				Content=dr["EmailContent"].ToString();
				ms.Server=dr["SmtpAddress"].ToString();			
			}		
		}

		private string Content="";
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach (DataGridItem dgi in DataGrid1.Items)
				{
					CheckBox checkb = (CheckBox)dgi.Cells[0].Controls[1];
					if(checkb.Checked)
					{
						DataProvider dp=DataFactory.GetFactory;
						// The grid key is the issue id, which also names the output file
						// index{id}.html.
						int id=int.Parse(DataGrid1.DataKeys[dgi.ItemIndex].ToString());
						//1获得期刊模板
						string MagStr=dp.GetTempContentByID(int.Parse(dgi.Cells[7].Text));
						//2 获得文章列表
						DataTable dt=dp.GetMagTopicList(id);
						//3 生成文章
						foreach(DataRow dr in dt.Rows)
						{
							// Each article's own page is written first. Its TypeReplaceStr
							// placeholder in the issue template then becomes a link to {id}.html,
							// with Globals.SplitStr of the content (limit 100) as the text.
							Globals.RunHtml(int.Parse(dr["id"].ToString()),dr["Title"].ToString(),dr["Content"].ToString(),int.Parse(dr["TypeTempID"].ToString()));
							MagStr=MagStr.Replace(dr["TypeReplaceStr"].ToString(),"<A href="+dr["id"].ToString()+".html>"+Globals.SplitStr(dr["Content"].ToString(),100)+"</a>");
						}
						// The issue number comes from the grid's second column text, and the date
						// is the generation time.
						MagStr=MagStr.Replace("<!--Dream.NO-->",dgi.Cells[1].Text);
						MagStr=MagStr.Replace("<!--Dream.AddDate-->",System.DateTime.Now.ToString());
						//3.1创建菜单列表
						this.ListStr="";
						// The menu of all issues is rebuilt for each ticked issue, which is why
						// ListStr is cleared just before.
						dp.CreatedMagList(new DataAccess.GetDataReadeHand(CreatedList));
						MagStr=MagStr.Replace("<!--Dream.List-->",this.ListStr);
					
						//4保存该期刊
						Globals.WriteTxt(MagStr,"index"+id+".html");
						// Only the issue whose id equals GetLastMid is also written as
						// netmarketing.html.
						if(dp.GetLastMid()==id)
						{
							Globals.WriteTxt(MagStr,"netmarketing.html");
							// Mail goes out only when Cells[4] differs from GetPath's placeholder
							// and checkbox1 is ticked. The cell text comes from the grid as bound
							// before this click, since UpdatePathMag runs later.
							if(dgi.Cells[4].Text!="还未生成!" && checkbox1.Checked)
							{
								//发送邮件
								dp.GetConfig(new DataAccess.GetDataReadeHand(InitMailSender));
								// The config must load first, because InitMailContent fills the
								// template that InitMailSender puts in Content.
								dp.GetLastMagInfo(new DataAccess.GetDataReadeHand(InitMailContent));
								DataTable dtm=dp.GetMailList();
								foreach(DataRow dr in dtm.Rows)
								{
									ms.To =dr["EmailAddress"].ToString();					
									// A failed send throws to the outer catch, which stops the
									// remaining recipients and issues.
									ms.SendMail();
								}
							}
						}
						// The path is stored only after the files are written. An exception
						// earlier leaves this issue's stored path unchanged.
						dp.UpdatePathMag(id,"index"+id+".html");
					}
				}
				msg.Text=Globals.ShowSuccess("生成成功!","期刊列表","ListMagnize.aspx","");
				maintable.Visible=false;
			}
			catch(Exception ex)
			{
				msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"生成信息成功");
				maintable.Visible=false;
			}
		}
		#endregion

	}
}
