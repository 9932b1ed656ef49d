/*
 * Shows one magazine issue's details and the list of its articles, with paging. It deletes the
 * checked articles along with their generated HTML files, or regenerates HTML for them. The ID
 * query value is required. The article table is queried on the first request only and kept in
 * ViewState, so paging and the button handlers work from that stored copy.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	public class EditMaganize : System.Web.UI.Page
	{
		public int Mid=0;

		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.Literal Mark;
		protected System.Web.UI.WebControls.Literal MName;
		protected System.Web.UI.WebControls.Literal ReadPath;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;
		protected  System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing or non-numeric ID sends the user back to the login page.
			if(Request["ID"]==null||!Globals.ISNumeric(Request["ID"]))
			{
				Response.Redirect("Login_Info.aspx");

				Response.End();
			}
			else
			{
				Mid=int.Parse(Request["ID"]);
				if(!IsPostBack)
				{
					SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
					dp.GetMagDetail(new SellSystem.DataAccess.GetDataReadeHand(InitLitral),Mid);
					System.Data.DataTable dt=dp.GetMagTopicList(Mid);
					// Storing the table in ViewState lets paging rebind without another query, at
					// the cost of page size.
					ViewState["DataList"]=dt;
					DataGrid1.DataSource=dt.DefaultView;
					DataGrid1.DataBind();
				}
			}
		}
		
		private void InitLitral(System.Data.IDataReader dr)
		{
			if(dr.Read())
			{
				Mark.Text=dr["Mark"].ToString();
				MName.Text=dr["MName"].ToString();
				// An empty path is shown as the "not yet generated" text.
				ReadPath.Text=dr["ReadPath"].ToString()==""?"尚未生成!"	:dr["ReadPath"].ToString()	;
			}
		}
		
		/// <summary>
		/// Returns the placeholder for an empty path. Button1_Click compares column 4 against this
		/// same text to skip files that were never generated.
		/// </summary>
		public string GetPath(string path)
		{
			if(path=="")
				return "还没有生成!";
			else
				return path;
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DataGrid1.DataSource=((System.Data.DataTable)ViewState["DataList"]).DefaultView;
			DataGrid1.DataBind();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string result="";
			
			foreach(DataGridItem di in DataGrid1.Items)
			{
				// The checkbox must be the second control in the first cell of the grid template.
				CheckBox Checkbox=(System.Web.UI.WebControls.CheckBox)di.Cells[0].Controls[1];
				if(Checkbox.Checked)
				{
					// Only generated pages have a file. Failures while deleting the file are
					// ignored, and the article is still queued for deletion.
					if(di.Cells[4].Text!="还没有生成!")
					{
						try
						{
							System.IO.File.Delete(Server.MapPath(di.Cells[4].Text));
						}
						catch
						{}
					}
					// Keys build a comma list with a trailing comma, for example "3,7,".
					result+=DataGrid1.DataKeys[di.ItemIndex].ToString()+",";
				}
			}
			// With nothing checked, nothing is called and no message is shown.
			if(result!="")
			{
				
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				try
				{
					dp.DeleteTopic(result);
					msg.Text=Globals.ShowSuccess("删除成功!","文章列表","EditMaganize.aspx?id="+Mid,"");
					maintable.Visible=false;
				}
				catch(Exception ex)
				{
					msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"删除文章出错!");
					maintable.Visible=false;
				}
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem di in DataGrid1.Items)
			{
				CheckBox Checkbox=(System.Web.UI.WebControls.CheckBox)di.Cells[0].Controls[1];
				if(Checkbox.Checked)
				{
					try
					{
					// Column 7 must hold the template id. The first failure stops the loop, and
					// pages generated before it stay written.
					Globals.RunHtml(int.Parse(DataGrid1.DataKeys[di.ItemIndex].ToString()),int.Parse(di.Cells[7].Text));
					}
					catch(Exception ex)
					{
						msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"生成文章出错!");
						maintable.Visible=false;
						return;
					}
				}
			}
			msg.Text=Globals.ShowSuccess("生成成功!","文章列表","EditMaganize.aspx?id="+Mid,"");
			maintable.Visible=false;
		}
	}
}
