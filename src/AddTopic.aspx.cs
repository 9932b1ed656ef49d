/*
 * Adds or edits an article inside a magazine issue. The query-string "mid" is required and names
 * the issue, and a numeric "id" switches the page to edit mode. In edit mode the existing article
 * is loaded on the first request and its type is remembered in ViewState. The custom validator
 * uses that type to allow at most one article of each type per issue. button1 saves a new article
 * and Button2 saves an edit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SellSystem
{
	/// <summary>
	/// addTopic is the code-behind class for the addTopic.aspx form.
	/// </summary>
	public class addTopic : System.Web.UI.Page
	{
		/// <summary>
		/// Issue id from "mid". It is set on every request because both save handlers and the
		/// validator need it.
		/// </summary>
		public int Mid=0;
		/// <summary>
		/// Article id in edit mode, and 0 when adding.
		/// </summary>
		private int editID=0;
		
		protected System.Web.UI.WebControls.TextBox Title;
		protected SellSystem.TypeDropDownList typelist1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
		protected CuteEditor.Editor Editor1;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;
		protected System.Web.UI.WebControls.Button Button2;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a numeric mid the request is redirected away, and Response.Redirect(string)
			// ends the response.
			if(Request["mid"]==null||!Globals.ISNumeric(Request["mid"]))
				Response.Redirect("Login_info.aspx");
			else
				Mid=int.Parse(Request["mid"]);
			if(Request["id"]!=null&&Globals.ISNumeric(Request["id"]))
			{
				editID=int.Parse(Request["id"]);
				// Data is loaded only on the first request, so a postback keeps what the user
				// typed.
				if(!IsPostBack)
				{
					button1.Visible=false;
					Button2.Visible=true;
					SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
					dp.GetEditTopic(new SellSystem.DataAccess.GetDataReadeHand(InitEditData),editID);
				}
			}
			else
			{
				button1.Visible=true;
				Button2.Visible=false;
			}
		}
		
		/// <summary>
		/// Fills the form from the first row, if there is one. Any exception is swallowed, for
		/// example when FindByValue finds no matching type and returns null, so fields set before
		/// the failure keep their values.
		/// </summary>
		private void InitEditData(System.Data.IDataReader dr)
		{
			if(dr.Read())
			
			{try{
				Title.Text=dr["Title"].ToString();
				Editor1.Text=dr["content"].ToString();
				ViewState["TypeID"]=dr["MagazineTypeID"].ToString();
				typelist1.Items.FindByValue(dr["MagazineTypeID"].ToString()).Selected=true;}catch{}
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
			this.CustomValidator1.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidator1_ServerValidate);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The count of articles in this issue with the chosen type must equal editCheck. editCheck
		/// is 0 for a new article, and 1 when editing without changing the type, because the
		/// article counts itself. For example, editing an article of type 3 and keeping 3 expects a
		/// count of 1. Switching to type 5 when another article already has type 5 gives a count of
		/// 1, not 0, so it is rejected.
		/// </summary>
		private void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
			int editCheck=0;
			if(editID!=0&&args.Value==(string)ViewState["TypeID"])
				editCheck=1;
			if(dp.GetSameTypeTopic(Mid,int.Parse(args.Value))!=editCheck)
				args.IsValid=false;
			else
				args.IsValid=true;

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid )
			{
				SellSystem.DataAccess.DataProvider dp=SellSystem.DataAccess.DataFactory.GetFactory;
				try
				{
					dp.SaveTopic(Mid , int.Parse(typelist1.SelectedItem.Value),Title.Text,Editor1.Text);
					msg.Text=Globals.ShowSuccess("添加文章成功","继续添加", "addTopic.aspx?mid=" + Mid ,"");

					maintable.Visible=false;

				}
				catch(Exception ex)
				{
					msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"添加文章错误");
					maintable.Visible=false;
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
					// The update is keyed by editID, and the link returns to the issue's article
					// list using Mid.
					dp.SaveEditTopic(editID , int.Parse(typelist1.SelectedItem.Value),Title.Text,Editor1.Text);
					msg.Text=Globals.ShowSuccess("修改文章成功","当前期刊文章列表","EditMaganize.aspx?id="+Mid,"");
					maintable.Visible=false;
				}
				catch(Exception ex)
				{
					msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"修改文章错误");
					maintable.Visible=false;
				}
			}			
		}
	}
}
