/*
 * Adds or edits a page template made of a name and HTML content. A numeric id in the query string
 * selects edit mode: the buttons are switched on every request, and the stored template is loaded
 * into the form only on the first one. button1 inserts a new template and Button2 updates the one
 * named by EditID. Both handlers hide the form and show either a success or an error message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	public class AdminTemp : System.Web.UI.Page
	{   
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.TextBox Title;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected CuteEditor.Editor Editor1;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		/// <summary>
		/// Template id in edit mode, and 0 when adding.
		/// </summary>
		private int EditID=0;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Button visibility is set on every request here, not only on the first, so postbacks
			// in edit mode keep showing Button2.
			if(Request["id"]!=null&&Globals.ISNumeric(Request["id"]))
			{
				EditID=int.Parse(Request["id"]);
			    button1.Visible=false;
				Button2.Visible=true;
				if(!IsPostBack)
				{
					SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
					dp.GetEditTemp(new SellSystem.DataAccess.GetDataReadeHand(InitEditTable),EditID);
				}
			}
			else
			{
				button1.Visible=true;
				Button2.Visible=false;
			}
			
		}
		
		/// <summary>
		/// Copies only the first returned row into the name and editor fields. With no row, the
		/// form stays empty.
		/// </summary>
		private void InitEditTable(System.Data.IDataReader dr)
		{
			if(dr.Read())
			{
				Title.Text=dr["TempName"].ToString();
				Editor1.Text=dr["TempContet"].ToString();
			}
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				try
				{
					// The name is trimmed and the editor content is saved as entered.
					dp.SaveTemp(Title.Text.Trim(),Editor1.Text);
                    maintable.Visible=false;
					msg.Text=Globals.ShowSuccess("添加模板成功!","返回模板添加","AdminTemp.aspx","");
				}
				catch(Exception ex)
				{
					maintable.Visible=false;
					msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"添加模板错误!");
				}
			}			
		}
		
		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid )
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				try
				{
					// The arguments go in the order name, content, then id, unlike the add call.
					dp.SaveEditTemp(Title.Text.Trim(),Editor1.Text ,EditID);
                    maintable.Visible=false;
					msg.Text=Globals.ShowSuccess("修改模板成功!","返回模板列表","TempMagnize.aspx","");
				}
				catch(Exception ex)
				{
					maintable.Visible=false;
					msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"修改模板错误!");
				}
			}
			
		}
		
	}
}
