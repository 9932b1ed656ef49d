/*
 * Drop-down that fills itself during OnInit through the GetDataReadeHand callback given to
 * GetMagTypeList, adding one item per reader row with TypeName as its text and id as its value.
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
	/// TypeDropDownList 的摘要说明。
	/// </summary>
	public class TypeDropDownList : System.Web.UI.WebControls.DropDownList
	{
		override protected void OnInit(EventArgs e)
		{
			DataProvider dp=DataFactory.GetFactory;
			dp.GetMagTypeList(new DataAccess.GetDataReadeHand(InitDropDownList));
			base.OnInit (e);
		}

		//接口	
		private void InitDropDownList(IDataReader dr)
		{
			while(dr.Read())
				this.Items.Add(new System.Web.UI.WebControls.ListItem(dr["TypeName"].ToString(),dr["id"].ToString()));
		}
	}
}
