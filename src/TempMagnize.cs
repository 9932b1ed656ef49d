/*
 * Lists rows from the DataProvider in a paged grid and deletes the ticked ones. The first request
 * loads the table, keeps it in ViewState and binds it, and paging rebinds from that copy without a
 * new query. Deleting joins the keys of the ticked rows into one id string for Delete, then hides
 * the table and shows a success or error message. Subclasses swap the data, the delete call and
 * the texts through the four virtual members.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SellSystem.DataAccess;

namespace SellSystem
{
	public class TempMagnize : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label msg;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl maintable;

		//列表的数据与删除,栏目列表(TypeMagnize)重写这几个成员
		protected virtual DataTable GetList(DataProvider dp) { return dp.GetTempListTable(); }
		protected virtual void Delete(DataProvider dp,string ids) { dp.DeleteTemp(ids); }
		protected virtual string ItemName { get { return "模板"; } }
		protected virtual string ListUrl { get { return "TempMagnize.aspx"; } }

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				DataProvider dp = DataFactory.GetFactory;
				DataTable dt = GetList(dp);
				// DataGrid1_PageIndexChanged reads the table back from here, so it must be stored
				// on the first load.
				ViewState["DataList"] = dt;
				DataGrid1.DataSource = dt.DefaultView;
				DataGrid1.DataBind();
				Button1.Attributes["onclick"]="javascript:return confirm('您确认要删除吗?此操作不可逆!');";
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//删除操作
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string DelID="";
			foreach (DataGridItem dgi in DataGrid1.Items)
			{
				CheckBox checkb = (CheckBox)dgi.Cells[0].Controls[1];
				if(checkb.Checked)
				{
					// Keys end with a comma, so ticked keys 3 and 7 give "3,7,"; with nothing
					// ticked, Delete still gets an empty string.
					DelID+=this.DataGrid1.DataKeys[dgi.ItemIndex].ToString()+",";
				}
			}
			try
			{
				DataProvider dp=DataFactory.GetFactory;
				Delete(dp,DelID);
				maintable.Visible=false;
				msg.Text=Globals.ShowSuccess("删除"+ItemName+"成功",ItemName+"列表",ListUrl,"");
			}
			catch(Exception ex)
			{
				msg.Text=Globals.ShowError("错误信息如下:"+ex.Message,"删除"+ItemName+"错误!");
				maintable.Visible=false;
			}
		}

		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DataGrid1.DataSource = ((DataTable)ViewState["DataList"]).DefaultView;
			DataGrid1.DataBind();
		}
	}
}
