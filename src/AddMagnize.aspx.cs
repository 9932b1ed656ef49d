/*
 * Creates a magazine issue from a number, a name and a template chosen in Temp1. The issue number
 * must not already exist. On success the page links on to the issue's article list, and an error
 * from the data layer is shown in place of the form.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	public class AddMagnize : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Mname;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator datail_oicq;
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		protected TempDropDownList Temp1;
		protected System.Web.UI.WebControls.TextBox Mark;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				// Both values are parsed before the try, so a parse failure here is not handled by
				// the catch below.
				int mark=int.Parse(Mark.Text);
				string MagName=Mname.Text.Trim();
				int MagTemp=int.Parse(Temp1.SelectedItem.Value);
				// When the number already exists, only a script alert is written and the form
				// stays visible for correction.
				if(dp.CheckMagnizeList(mark)==true)
					Response.Write("<script>alert('对不起,已经存在此期刊号的期刊.不能再创建!请修改')</script>");
				else
				{
					try
					{
						dp.AddMagnize(mark,MagName,MagTemp);
						maintable.Visible=false;
				
						// The success message links to ListMagnize.aspx with the issue number as
						// id, for example ListMagnize.aspx?id=12.
						msg.Text=Globals.ShowSuccess("添加期刊成功","3秒后自动转到期刊文章添加页面!!","ListMagnize.aspx?id="+mark,"");

					}
					catch(Exception ex)
					{
						maintable.Visible=false;
						msg.Text=Globals.ShowError(ex.Message,"添加期刊出现未知错误");
					}
				}
			}		
		}
	}
}
