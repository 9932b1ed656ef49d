/*
 * Admin page that lists subscriber mail addresses in a paged grid, cached in ViewState for paging,
 * with buttons to delete or mail the ticked rows. Sending loads the SMTP settings and mail
 * template through InitMailSender, then fills in the latest issue's details through
 * InitMailContent. It sends one message per ticked address, counting successes and collecting
 * failure messages.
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
	public class MailMagnize : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				DataProvider dp = DataFactory.GetFactory;
				DataTable dt = dp.GetMailList();
				ViewState["DataList"] = dt;
				DataGrid1.DataSource = dt.DefaultView;
				DataGrid1.DataBind();
				// confirm returning false cancels the postback, so each click handler runs only
				// after the user agrees.
				Button1.Attributes["onclick"]="javascript:return confirm('您确认要删除吗?此操作不可逆!');";
				Button2.Attributes["onclick"]="javascript:return confirm('您确认要批量发送么?此操作占用操作时间比较长,以及占用服务器资源比较大!');";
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

		//删除操作
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string DelMID="";
			foreach (DataGridItem dgi in DataGrid1.Items)
			{
				CheckBox checkb = (CheckBox)dgi.Cells[0].Controls[1];
				if(checkb.Checked)
				{
					// Keys collect as, e.g., "4,9,". With nothing ticked, DelEmail still receives
					// an empty string.
					DelMID+=this.DataGrid1.DataKeys[dgi.ItemIndex].ToString()+",";
				}
			}
			try
			{
				DataProvider dp=DataFactory.GetFactory;
				dp.DelEmail(DelMID);
				maintable.Visible=false;
				msg.Text=Globals.ShowSuccess("删除邮件成功","邮件列表","MailMagnize.aspx","");
			}
			catch(Exception ex)
			{
				msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"删除邮件错误!");
				maintable.Visible=false;
			}
		}
		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DataGrid1.DataSource = ((DataTable)ViewState["DataList"]).DefaultView;
			DataGrid1.DataBind();
		}

		//发送邮件操作
		private void Button2_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string x="";
			DataProvider dp=DataFactory.GetFactory;
			// Settings load first and issue info second, because InitMailContent fills the
			// template that InitMailSender stores in Content.
			dp.GetConfig(new DataAccess.GetDataReadeHand(InitMailSender));
			dp.GetLastMagInfo(new DataAccess.GetDataReadeHand(InitMailContent));
			foreach (DataGridItem dgi in DataGrid1.Items)
			{
				CheckBox checkb = (CheckBox)dgi.Cells[0].Controls[1];
				if(checkb.Checked)
				{
					// The address comes from the second column's rendered text, not from the data
					// key.
					ms.To=dgi.Cells[1].Text.Trim();
					// Each send has its own try, so a failed address is recorded and the loop goes
					// on to the next one.
					try
					{
						ms.SendMail();
						i++;
					}
					catch(Exception ex)
					{
						// Each failure message becomes an <li> item in the summary shown below,
						// next to the success count i.
						x+="<li>"+ex.Message;
					}
				}
			}
			msg.Text=Globals.ShowSuccess("发送邮件完成","邮件列表","MailMagnize.aspx","共成功发送<b>"+i.ToString()+"</b>条信息!<br>"+"有关发送失败情况如下:<br>"+x);
		    maintable.Visible=false;
		}
		//发送邮件接口
		#region 发送邮件
		MailSender ms=new MailSender();
		private void InitMailContent(IDataReader dr)
		{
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
				// User name and password are set only when the flag is "1", the same flag
				// SysConfig saves from CheckBox1.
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

	}
}
