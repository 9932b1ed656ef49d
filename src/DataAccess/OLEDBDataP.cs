/*
 * Implements the DataProvider operations against an OLE DB database whose connection string is
 * read from Globals.DataBase. Each method opens its own connection inside a using block, runs one
 * SQL statement and closes the connection. Results return in one of three ways: a scalar read
 * directly, a DataTable built by the inherited ConvertDataReaderToDataTable, or an open reader
 * passed to a GetDataReadeHand callback while the connection is still open. Text values are bound
 * as positional ? parameters through AddText. Integer values are formatted or concatenated into
 * the SQL, and comma-separated id lists pass through SafeIdList first.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web;

namespace SellSystem.DataAccess
{
    public class OLEDBDataP : DataProvider
    {
        /// <summary>
        /// Creates the connection but does not open it. If the constructor rejects the connection
        /// string, the original exception is replaced by one whose message is the connection string
        /// itself.
        /// </summary>
        OleDbConnection GetOledbConnection()
        {
            try
            {
                return new OleDbConnection(ConnectionString);
            }
            catch
            {
                //抛出自定义错误
                throw new Exception(ConnectionString);
            }
        }

        /// <summary>
        /// Read again from Globals.DataBase on every access, so each new connection uses the
        /// current value.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return Globals.DataBase;
            }
        }

        /// <summary>
        /// OLE DB text commands bind ? markers by position, so the "?" name is ignored. The order
        /// of AddText calls must therefore match the order of markers in the SQL. A null value is
        /// stored as an empty string, not as a database null.
        /// </summary>
        static void AddText(OleDbCommand cmd, string value)
        {
            cmd.Parameters.AddWithValue("?", value ?? "");
        }

        /// <summary>
        /// Turns a comma-separated id string into digits that can be spliced into an IN clause.
        /// Each part is trimmed of spaces and single quotes and kept only if it parses as an int.
        /// Example: "3, '7',x,,12" gives "3,7,12". Duplicates and negative numbers are kept.
        /// </summary>
        static string SafeIdList(string ids)
        {
            List<string> list = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(' ', '\''), out value))
                    list.Add(value.ToString());
            }
            // When no part is valid, including null or empty input, the result is NULL. "id in
            // (NULL)" then matches no rows instead of producing malformed SQL.
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "NULL";
        }

        /// <summary>
        /// Holds the statement of the latest call. Every method assigns it before building its
        /// command, so nothing carries over from a previous call.
        /// </summary>
        string sql = "";
        /// <summary>
        /// Returns true when at least one Users row matches both the name and the password exactly
        /// as given.
        /// </summary>
        public override bool Validate(string username, string pwd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "select top 1 id from Users where UserName=? and UserPsw=?";
                bool isok = false;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                // The username is bound before the password to match the order of the two markers.
                AddText(cmd, username);
                AddText(cmd, pwd);
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    isok = true;
                conn.Close();
                return isok;
            }
        }

        /// <summary>
        /// Sets the password on every Users row with that name. If no row matches, the table is
        /// left unchanged.
        /// </summary>
        public override void ModUserPsw(string username, string pwd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update Users set UserPsw=? where UserName=?";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                // The new password is bound first because UserPsw=? comes before UserName=? in the
                // statement. Swapping these calls would write the name into UserPsw of rows
                // matched by the password.
                AddText(cmd, pwd);
                AddText(cmd, username);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }


        public override void AddMagnize(int mark, string Mname, int TempID)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into MagazineList (mark,Mname,TempID)values({0},?,{1})";
                // string.Format fills only the numbered slots and leaves the ? for Mname. For
                // example, mark 5 and TempID 2 give "values(5,?,2)".
                OleDbCommand cmd = new OleDbCommand(string.Format(sql, mark, TempID), conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, Mname);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }


        /// <summary>
        /// Returns true when any MagazineList row already has this mark value.
        /// </summary>
        public override bool CheckMagnizeList(int mark)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                bool isok = false;
                sql = "Select * from MagazineList where mark={0}";
                OleDbCommand cmd = new OleDbCommand(string.Format(sql, mark), conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    isok = true;
                conn.Close();
                return isok;
            }
        }

        /// <summary>
        /// The callback gets the reader while the connection is still open. It must read everything
        /// it needs before returning, because the connection is closed right after.
        /// </summary>
        public override void GetTempList(GetDataReadeHand gtd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from MagazineTemp order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }


        /// <summary>
        /// Returns the same rows as GetTempList, highest id first, but copied into a DataTable
        /// whose values are all strings.
        /// </summary>
        public override DataTable GetTempListTable()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select * from  MagazineTemp order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }


        /// <summary>
        /// The correlated subquery adds each magazine's template name. A magazine whose TempID
        /// matches no template gets a null TempName, which the table conversion turns into an empty
        /// string.
        /// </summary>
        public override DataTable GetMagnizeList()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select m.*,(Select TempName from MagazineTemp where id=m.TempID) as TempName from MagazineList m order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }

        /// <summary>
        /// Streams every MagazineList row to the callback, highest id first, while the connection
        /// is open.
        /// </summary>
        public override void CreatedMagList(GetDataReadeHand gtd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from MagazineList order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }


        /// <summary>
        /// Inner-joins each topic to its type and to that type's template. A topic of magazine Mid
        /// whose type or template row is missing is therefore left out.
        /// </summary>
        public override DataTable GetMagTopicList(int Mid)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select mC.*,mT.TypeName,mT.TypeTempID,mT.TypeReplaceStr,mTe.TempName from MagazineContent mC,magazineType mT,MagazineTemp mTe where mC.MagazineID={0} and mC.MagazineTypeID=mT.id and mTe.id=mT.TypeTempID order by mC.id desc";
                // Mid is an int, so formatting it into the statement inserts only digits and
                // possibly a minus sign.
                OleDbCommand cmd = new OleDbCommand(string.Format(sql, Mid), conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }

        /// <summary>
        /// Runs the same join as GetMagTopicList but hands the open reader to the callback instead
        /// of building a table.
        /// </summary>
        public override void GetShortMagTopicList(GetDataReadeHand gtd, int Mid)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select mC.*,mT.TypeName,mT.TypeTempID,mT.TypeReplaceStr,mTe.TempName from MagazineContent mC,magazineType mT,MagazineTemp mTe where mC.MagazineID=" + Mid.ToString() + " and mC.MagazineTypeID=mT.id and mTe.id=mT.TypeTempID order by mC.id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Passes the callback a reader over the MagazineList row with that id. The reader is empty
        /// if no such row exists.
        /// </summary>
        public override void GetMagDetail(GetDataReadeHand gtd, int Mid)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from MagazineList where id={0}";
                OleDbCommand cmd = new OleDbCommand(string.Format(sql, Mid), conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Streams all magazineType rows to the callback, highest id first.
        /// </summary>
        public override void GetMagTypeList(GetDataReadeHand gtd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from magazineType order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Counts the topics in magazine Mid that are filed under type Tid.
        /// </summary>
        public override int GetSameTypeTopic(int Mid, int Tid)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                int num = 0;
                sql = "Select count(id) as num from MagazineContent where MagazineID={0} and MagazineTypeID={1}";
                OleDbCommand cmd = new OleDbCommand(string.Format(sql, Mid, Tid), conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    num = int.Parse(dr["num"].ToString());
                conn.Close();
                return num;
            }
        }

        /// <summary>
        /// Inserts a topic with the title and content bound as parameters and the magazine and type
        /// ids written into the SQL text.
        /// </summary>
        public override void SaveTopic(int Mid, int Tid, string title, string content)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into MagazineContent (title,content,MagazineID,MagazineTypeID)values(?,?," + Mid + "," + Tid + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, title);
                AddText(cmd, content);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }


        /// <summary>
        /// Rewrites the title, content and type of topic id. The magazine the topic belongs to is
        /// not changed.
        /// </summary>
        public override void SaveEditTopic(int id, int Tid, string title, string content)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update MagazineContent set title=?,content=?,MagazineTypeID=" + Tid + " where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, title);
                AddText(cmd, content);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Streams the MagazineContent row with that id, or an empty result.
        /// </summary>
        public override void GetEditTopic(GetDataReadeHand gtd, int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from MagazineContent where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }




        /// <summary>
        /// Ids pass through SafeIdList. A list such as "4,9" deletes both templates, and a list
        /// with no valid integer deletes nothing.
        /// </summary>
        public override void DeleteTemp(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from MagazineTemp where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Streams the MagazineTemp row with that id.
        /// </summary>
        public override void GetEditTemp(GetDataReadeHand gtd, int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from MagazineTemp where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Creates a template from its name and content.
        /// </summary>
        public override void SaveTemp(string Title, string content)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into MagazineTemp (TempContet,TempName)values(?,?)";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                // Content is bound first because TempContet is listed before TempName, which is
                // the reverse of the argument order.
                AddText(cmd, content);
                AddText(cmd, Title);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }


        /// <summary>
        /// Rewrites the content and name of template id, binding them in the same reversed order as
        /// SaveTemp.
        /// </summary>
        public override void SaveEditTemp(string Title, string content, int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update MagazineTemp set TempContet=?,TempName=? where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, content);
                AddText(cmd, Title);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Lists types, highest id first, with each type's template name looked up by TypeTempID.
        /// An unmatched template leaves TempName empty in the string table.
        /// </summary>
        public override DataTable GetTypeList()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select mT.*,(Select TempName from MagazineTemp where id=mT.TypeTempID) as TempName from  magazineType mT order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }

        /// <summary>
        /// Deletes the types whose ids survive SafeIdList filtering.
        /// </summary>
        public override void DelType(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from magazineType where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Creates a type from its name and replacement string, with tempid written into the SQL
        /// text.
        /// </summary>
        public override void AddType(string title, string repstr, int tempid)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into magazineType (TypeName,TypeReplaceStr,TypeTempID)values(?,?," + tempid + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, title);
                AddText(cmd, repstr);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Rewrites the name, replacement string and template of type id. The two text values bind
        /// in the order of their markers.
        /// </summary>
        public override void EditType(string title, string repstr, int tempid, int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update magazineType set TypeName=?,TypeReplaceStr=?,TypeTempID=" + tempid + " where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, title);
                AddText(cmd, repstr);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Streams the magazineType row with that id.
        /// </summary>
        public override void GetEditType(GetDataReadeHand gtd, int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from magazineType where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the template body, or an empty string when no template has that id.
        /// </summary>
        public override string GetTempContentByID(int id)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "select TempContet from MagazineTemp where id=" + id;
                string tempcontent = "";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    tempcontent = dr["TempContet"].ToString();
                conn.Close();
                return tempcontent;
            }
        }

        /// <summary>
        /// Writes the topic's title and content into the ref arguments. When the id matches no row,
        /// both are set to empty strings, so callers never keep their earlier values on a miss.
        /// </summary>
        public override void GetTopicDetail(int id, ref string title, ref string content)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "select Title,Content from MagazineContent where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    title = dr["Title"].ToString();
                    // The lowercase key still finds the Content column, because the reader falls
                    // back to a case-insensitive name match.
                    content = dr["content"].ToString();
                }
                else
                    title = content = "";
                conn.Close();
            }
        }

        /// <summary>
        /// Stores Path in the RunPath column of topic id.
        /// </summary>
        public override void UpdatePathTopic(int id, string Path)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update MagazineContent set RunPath=? where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, Path);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Stores Path in the ReadPath column of magazine id.
        /// </summary>
        public override void UpdatePathMag(int id, string Path)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Update MagazineList set ReadPath=? where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, Path);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes topics by their own ids after SafeIdList filtering.
        /// </summary>
        public override void DeleteTopic(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from MagazineContent  where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes every topic whose MagazineID is in the filtered list, so all topics of those
        /// magazines are removed at once.
        /// </summary>
        public override void DeleteTopicByMid(string mids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from MagazineContent  where MagazineID in (" + SafeIdList(mids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// This statement touches only MagazineList; topics are deleted by DeleteTopicByMid.
        /// </summary>
        public override void DeleteMag(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from MagazineList  where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the highest magazine id, or 0 for an empty table. In that case max(id) yields a
        /// null whose text is empty, so TryParse fails and sets num to 0.
        /// </summary>
        public override int GetLastMid()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                int num = 0;
                sql = "Select max(id) as num from MagazineList ";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    int.TryParse(dr["num"].ToString(), out num);
                conn.Close();
                return num;
            }
        }

        /// <summary>
        /// Streams the magazine row with the highest id, which is the same row whose id GetLastMid
        /// returns.
        /// </summary>
        public override void GetLastMagInfo(GetDataReadeHand gtd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select top 1 * from MagazineList order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// Streams one SysConfig row. There is no ORDER BY, so if several rows exist, the database
        /// decides which one comes first.
        /// </summary>
        public override void GetConfig(GetDataReadeHand gtd)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select top 1 * from SysConfig";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }

        /// <summary>
        /// The statement has no WHERE clause, so every SysConfig row receives the new mail
        /// settings.
        /// </summary>
        public override void ModConfig(string mailcontent, string smptaddress, string mailaddress, int isvalid, string smtpname, string smtppsw)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                // isvalid is concatenated as a number between the third and fourth markers, so it
                // takes no parameter slot.
                sql = "Update SysConfig set EmailContent=?,EmailAddress=?,SmtpAddress=?,IsValid=" + isvalid + ",SmtpName=?,SmtpPwd=?";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, mailcontent);
                // The mail address is bound before the SMTP address because EmailAddress comes
                // before SmtpAddress in the statement, unlike the argument order.
                AddText(cmd, mailaddress);
                AddText(cmd, smptaddress);
                AddText(cmd, smtpname);
                AddText(cmd, smtppsw);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Lists the mail entries, highest id first, as a string table.
        /// </summary>
        public override DataTable GetMailList()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select * from EmailList order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }

        /// <summary>
        /// Deletes the mail entries whose ids survive SafeIdList filtering.
        /// </summary>
        public override void DelEmail(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from EmailList  where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns how many EmailList rows hold this address. A null argument is compared as an
        /// empty string because of AddText.
        /// </summary>
        public override int GetMailNum(string MailAddress)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                int num = 0;
                sql = "Select count(id) as num from EmailList where EmailAddress=? ";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, MailAddress);
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                    num = int.Parse(dr["num"].ToString());
                conn.Close();
                return num;
            }
        }

        /// <summary>
        /// There is no duplicate check here, so calling this twice with the same address stores two
        /// rows.
        /// </summary>
        public override void AddEmail(string MailAddress, string IP)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into EmailList (EmailAddress,IP)values(?,?)";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, MailAddress);
                AddText(cmd, IP);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Removes every row with this address, including duplicates.
        /// </summary>
        public override void DelEmailByAddress(string MailAddress)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from EmailList  where EmailAddress=?";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, MailAddress);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts a contribution. The four values bind in the order of the column list.
        /// </summary>
        public override void AddCb(string title, string author, string content, string ip)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Insert into Contribute (title,author,content,ip) values (?,?,?,?)";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                AddText(cmd, title);
                AddText(cmd, author);
                AddText(cmd, content);
                AddText(cmd, ip);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Lists contributions, highest id first, as a string table.
        /// </summary>
        public override DataTable GetCbList()
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                DataTable dt = null;
                sql = "Select * from Contribute order by id desc";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                dt = ConvertDataReaderToDataTable(dr);
                conn.Close();
                return dt;
            }
        }

        /// <summary>
        /// Deletes the contributions whose ids survive SafeIdList filtering.
        /// </summary>
        public override void DelCbByids(string ids)
        {
            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Delete from Contribute  where id in (" + SafeIdList(ids) + ")";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Streams the Contribute row with that id to the callback while the connection is open.
        /// </summary>
        public override void GetCbByID(GetDataReadeHand gtd, int id)
        {

            using (OleDbConnection conn = GetOledbConnection())
            {
                sql = "Select * from Contribute where id=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                OleDbDataReader dr = cmd.ExecuteReader();
                gtd(dr);
                conn.Close();
            }
        }
    }
}
