using System.Data;

namespace SellSystem.DataAccess
{
	//读取数据的接口
	public delegate void GetDataReadeHand(IDataReader dr);
}
