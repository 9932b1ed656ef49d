/*
 * Reuses the whole TempMagnize list page for the column table; only the list query, the delete
 * call, the item name and the return URL differ.
 */
using System.Data;
using SellSystem.DataAccess;

namespace SellSystem
{
	/// <summary>
	/// 栏目列表:与模板列表相同,只是数据来自栏目表。
	/// </summary>
	public class TypeMagnize : TempMagnize
	{
		protected override DataTable GetList(DataProvider dp) { return dp.GetTypeList(); }
		protected override void Delete(DataProvider dp,string ids) { dp.DelType(ids); }
		protected override string ItemName { get { return "栏目"; } }
		protected override string ListUrl { get { return "TypeMagnize.aspx"; } }
	}
}
