/*
 * Handles the admin login form. On the first request it pre-fills the user name from a remembered
 * cookie. On a successful check it sets a name cookie, optionally the remember cookie, and a
 * persistent forms-authentication ticket, then redirects. A failed check shows a message instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	public class Admin_Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Pwd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.CheckBox AutoRemberLoginName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.TextBox Title;
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// The pre-fill is skipped on postback so the typed name is not replaced.
			if(!IsPostBack)
				if(HttpContext.Current.Request.Cookies["AutoRemberLoginName"]!=null&&HttpContext.Current.Request.Cookies["AutoRemberLoginName"].Value!="")
					Title.Text=HttpContext.Current.Request.Cookies["AutoRemberLoginName"].Value;
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
			
				// Both the user name and the password are trimmed before they are checked.
				if(dp.Validate(Title.Text.Trim(),Pwd.Text.Trim()))
				{
					// The "Dream" cookie stores the login name for one month.
					System.Web.HttpContext.Current.Response.Cookies["Dream"].Value=Title.Text.Trim();
					System.Web.HttpContext.Current.Response.Cookies["Dream"].Expires = DateTime.Now.AddMonths(1);
					// With the box unchecked, an existing remember cookie is left unchanged, not
					// cleared.
					if (AutoRemberLoginName.Checked) 
					{
						System.Web.HttpContext.Current.Response.Cookies["AutoRemberLoginName"].Value=Title.Text.Trim();

						// DateTime.MaxValue makes the cookie effectively permanent.
						System.Web.HttpContext.Current.Response.Cookies["AutoRemberLoginName"].Expires=DateTime.MaxValue;

					}
					// The ticket always uses the fixed name "Admin", whatever name was entered,
					// and true makes it persistent.
					FormsAuthentication.SetAuthCookie("Admin", true);

					Response.Redirect("Index_PopWin.aspx");
				}
				else
				{
					msg.Visible=true;
					msg.Text="<li>用户名或者密码错误!</li>";				
				}
			}
		}
	}
}
