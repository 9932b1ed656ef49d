/*
 * Edits the system settings: sender address, mail template, SMTP server, an optional SMTP login
 * and the admin password. The first request fills the form through the InitTable reader callback.
 * Saving requires the page validators to pass and the current password to match the user named by
 * the Dream cookie. Only then are a new password, if given, and the settings written.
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
	/// <summary>
	/// SysConfig 的摘要说明。
	/// </summary>
	public class SysConfig : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox PWD;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox ChPwd;
		protected System.Web.UI.WebControls.TextBox SChPwd;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox EmailAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox SmtpAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox SmtpName;
		protected System.Web.UI.WebControls.TextBox SmtpPwd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox EmailContent;
		protected System.Web.UI.HtmlControls.HtmlTableRow TRcname;
		protected System.Web.UI.HtmlControls.HtmlTableRow TRCPwd;
		protected System.Web.UI.WebControls.Literal msg;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				DataProvider dp=DataFactory.GetFactory;
				dp.GetConfig(new DataAccess.GetDataReadeHand(InitTable));
			}
		}

		/// <summary>
		/// A flag of "1" shows the saved SMTP login and ticks CheckBox1. Any other value hides both
		/// login rows and leaves the box unticked.
		/// </summary>
		private void InitTable(IDataReader dr)
		{
			if(dr.Read())
			{
				this.EmailAddress.Text=dr["EmailAddress"].ToString();
				this.EmailContent.Text=dr["EmailContent"].ToString();
				this.SmtpAddress.Text=dr["SmtpAddress"].ToString();
				if(dr["IsValid"].ToString()=="1")
				{
					this.CheckBox1.Checked=true;
					this.SmtpName.Text=dr["SmtpName"].ToString();
					this.SmtpPwd.Text=dr["SmtpPwd"].ToString();
				}
				else 
					TRCPwd.Visible=TRcname.Visible=false;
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
			this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//设置邮件参数
		private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the two login rows' visibility in step with the checkbox whenever a postback
			// reports a change.
			TRCPwd.Visible=TRcname.Visible=this.CheckBox1.Checked;
		}

		//修改系统设置
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// IsValid is true only when every validator declared above passes; otherwise nothing
			// is saved and no message is shown.
			if(this.IsValid)
			{
				DataProvider dp=DataFactory.GetFactory;
				// The Dream cookie value, the name Login_Info shows, identifies whose password is
				// checked, so this handler expects that cookie to be present.
				if(dp.Validate(Request.Cookies["Dream"].Value,this.PWD.Text.Trim()))
				{
					// An empty new-password box leaves the stored password unchanged.
					if(ChPwd.Text!="")
						dp.ModUserPsw(Request.Cookies["Dream"].Value,ChPwd.Text.Trim());
					// The checkbox is stored as 1 or 0, the flag InitTable and the mail pages test
					// against "1". SMTP name and password are saved even when the box is unticked.
					dp.ModConfig(EmailContent.Text.Trim(),SmtpAddress.Text.Trim(),EmailAddress.Text.Trim(),this.CheckBox1.Checked?1:0,SmtpName.Text.Trim(),SmtpPwd.Text.Trim());
					msg.Text=Globals.ShowSuccess("修改系统设置成功","返回系统设置","SysConfig.aspx","");
					maintable.Visible=false;
				}
				else
				{
					msg.Text=Globals.ShowError("对不起,验证密码错误,不能修改","修改系统设置出错");
					maintable.Visible=false;
				}
			}
		}
	}
}
