/*
 * Declares the database operations the program calls for magazines, topics, templates, types, mail
 * lists, contributions, configuration and user login, and supplies one helper that copies a data
 * reader into a string-typed DataTable. Subclasses implement each abstract operation. Those
 * returning a DataTable can build it with ConvertDataReaderToDataTable. Those taking a
 * GetDataReadeHand hand their reader to the caller's callback instead.
 */
using System;
using System.Data;
using System.IO;
using CuteEditor;
namespace SellSystem.DataAccess
{
    /// <summary>
    /// DataFactory.GetFactory returns values of this type, and the protected constructor limits
    /// construction to derived classes.
    /// </summary>
    public abstract class DataProvider
    {
        protected DataProvider() { }
        public abstract bool Validate(string username, string pwd);
        public abstract void ModUserPsw(string username, string pwd);
        public abstract void AddMagnize(int mark, string Mname, int TempID);
        public abstract bool CheckMagnizeList(int mark);
        public abstract void GetTempList(GetDataReadeHand gtd);
        public abstract DataTable GetTempListTable();
        public abstract DataTable GetMagnizeList();
        public abstract void CreatedMagList(GetDataReadeHand gtd);
        public abstract DataTable GetMagTopicList(int Mid);
        public abstract void GetShortMagTopicList(GetDataReadeHand gtd, int Mid);
        public abstract void GetMagDetail(GetDataReadeHand gtd, int Mid);
        public abstract void GetMagTypeList(GetDataReadeHand gtd);
        public abstract int GetSameTypeTopic(int Mid, int Tid);
        public abstract void SaveTopic(int Mid, int Tid, string title, string content);
        public abstract void SaveEditTopic(int id, int Tid, string title, string content);
        public abstract void GetEditTopic(GetDataReadeHand gtd, int id);
        public abstract void DeleteTemp(string ids);
        public abstract void GetEditTemp(GetDataReadeHand gtd, int id);
        public abstract void SaveTemp(string Title, string content);
        public abstract void SaveEditTemp(string Title, string content, int id);
        public abstract DataTable GetTypeList();
        public abstract void DelType(string ids);
        public abstract void AddType(string title, string repstr, int tempid);
        public abstract void EditType(string title, string repstr, int tempid, int id);
        public abstract void GetEditType(GetDataReadeHand gtd, int id);
        public abstract string GetTempContentByID(int id);
        public abstract void GetTopicDetail(int id, ref string title, ref string content);
        public abstract void UpdatePathTopic(int id, string Path);
        public abstract void UpdatePathMag(int id, string Path);
        public abstract void	DeleteTopic(string ids);
        public abstract void DeleteTopicByMid(string mids);
        public abstract void DeleteMag(string ids);
        public abstract int GetLastMid();
        public abstract void GetLastMagInfo(GetDataReadeHand gtd);
        public abstract void GetConfig(GetDataReadeHand gtd);
        public abstract void ModConfig(string mailcontent, string smptaddress, string mailaddress, int isvalid, string smtpname, string smtppsw);
        public abstract DataTable GetMailList();
        public abstract void DelEmail(string ids);
        public abstract int GetMailNum(string MailAddress);
        public abstract void AddEmail(string MailAddress, string IP);
        public abstract void DelEmailByAddress(string MailAddress);
        public abstract void AddCb(string title, string author, string content, string ip);
        public abstract DataTable GetCbList();
        public abstract void DelCbByids(string ids);
        public abstract void GetCbByID(GetDataReadeHand gtd, int id);
        #region 数据读取器转换成数据表
        /// <summary>
        /// Every column of the result has type string, so numbers and dates come back as their
        /// ToString text and database nulls become empty strings. Example: a reader with columns id
        /// and Mname holding the row (3, A) yields two string columns and one row ("3", "A").
        /// </summary>
        public DataTable ConvertDataReaderToDataTable(IDataReader dataReader)
        {

            DataTable objDataTable = new DataTable();

            // The schema is fetched before the try, so a failure here propagates without the
            // wrapper below. It holds one row per result column, in reader order.
            DataTable objDataTableSchema = dataReader.GetSchemaTable();

            try
            {
                // A repeated column name makes Columns.Add throw, and the catch below wraps that.
                foreach (DataRow myRow in objDataTableSchema.Rows)
                {
                    DataColumn objDataColumn = new DataColumn();
                    objDataColumn.DataType = typeof(string);
                    // The column name comes from the first field of each schema row.
                    objDataColumn.ColumnName = myRow[0].ToString();
                    objDataTable.Columns.Add(objDataColumn);
                }

                while (dataReader.Read())
                {
                    DataRow objDataRow = objDataTable.NewRow();
                    // Filling by position works because the columns were added in the same order
                    // as the schema rows.
                    for (int i = 0; i < objDataTableSchema.Rows.Count;
                    i++)
                        objDataRow[i] = dataReader[i].ToString();
                    objDataTable.Rows.Add(objDataRow);
                    objDataRow = null;
                }

                objDataTableSchema = null;
                // The reader is closed only on success; when an exception occurs this method
                // leaves it open.
                dataReader.Close();
                return objDataTable;
            }

            catch (Exception ex)
            {
                // Any failure while building columns or copying rows is rethrown as a plain
                // Exception, with the original kept as InnerException.
                throw new Exception("转换出错出错!", ex);
            }
        }



        #endregion



    }
}
