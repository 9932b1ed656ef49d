/*
 * Subscribes or unsubscribes an email address for the mailing list. The query-string id picks the
 * mode: 1 unsubscribes and any other value subscribes. The custom validator checks the address
 * against the stored count before the button handler writes anything. The handler then replaces
 * the form with a result message.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	public class AddEmail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		protected RequiredFieldValidator RequiredFieldValidator1;

		protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
		/// <summary>
		/// Mode flag taken from the query string. It stays 0 when id is absent or not all digits,
		/// which means subscribe.
		/// </summary>
		private int id=0;

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request["id"]!=null&&Globals.ISNumeric(Request["id"]))
				id=int.Parse(Request["id"]);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.CustomValidator1.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidator1_ServerValidate);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The action runs only after every validator, including CustomValidator1_ServerValidate,
		/// has passed.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{	
			if(Page.IsValid )
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				if(id==1)
				{ 
					// The "Del" session flag allows only one unsubscribe per session. Any later
					// attempt in the same session shows an error and hides the form.
					if( Session["Del"]==null)
					{
						Session.Add("Del","1");
						dp.DelEmailByAddress(TextBox1.Text.Trim());

					}
					else
					{
						msg.Text=Globals.ShowError("对不起,同一时间只能退定一次","退定邮件订阅错误!");
						maintable.Visible=false;
						return;
					}
				}
				else
				{
					Session.Add("Add","1");
					dp.AddEmail(TextBox1.Text.Trim(),Request.UserHostAddress);
				}
				msg.Text=Globals.ShowSuccess("操作成功","返回期刊首页","netmarketing.html","");

				maintable.Visible=false;
			} 
		}

		/// <summary>
		/// For id 0, an address whose count is already non-zero is rejected. For id 1, the count
		/// must be exactly 1. Any other id is not checked here.
		/// </summary>
		private void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
			
			if(id==0&&dp.GetMailNum(args.Value)!=0)
				args.IsValid=false;
			if(id==1&&(dp.GetMailNum(args.Value)!=1))
			{
				CustomValidator1.ErrorMessage="*不存在此邮件,无法退定!";
				args.IsValid=false;			
			}
		}   
 
	}
}
