/*
 * Each read of GetFactory builds a fresh OLEDBDataP, returned as DataProvider.
 */
namespace SellSystem.DataAccess
{
    public class DataFactory
    {
        public static DataProvider GetFactory
        {
            get
            {
                return new OLEDBDataP();
            }
        }
    }
}
