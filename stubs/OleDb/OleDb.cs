// Stand-in for System.Data.OleDb, which Mono does not implement and whose Jet engine is not here:
// the few types that OLEDBDataP uses, handing the work to SQLite through Mono.Data.Sqlite.
// The Data Source of the connection string names the SQLite file; "?" markers are bound in order
// and Jet's "select top N ..." runs as "... limit N".
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection Sqlite;
		internal List<IDataReader> Readers = new List<IDataReader>();

		public OleDbConnection(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split(new char[] { '=' }, 2);
				if (pair.Length == 2 && string.Compare(pair[0].Trim(), "Data Source", true) == 0)
					Sqlite = new SqliteConnection("Data Source=" + pair[1].Trim());
			}
			if (Sqlite == null)
				throw new ArgumentException("no Data Source: " + connectionString);
		}

		public void Open() { Sqlite.Open(); }

		public void Close()
		{
			foreach (IDataReader reader in Readers)
				reader.Close();
			Readers.Clear();
			Sqlite.Close();
		}

		public void Dispose() { Close(); }
	}

	public class OleDbParameterCollection
	{
		internal List<object> Values = new List<object>();

		public void AddWithValue(string parameterName, object value) { Values.Add(value); }
	}

	public class OleDbCommand
	{
		OleDbConnection connection;
		string commandText;

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		/// <summary>
		/// CommandType is stored but never read, so every command runs as SQL text; the real
		/// OleDbCommand runs StoredProcedure and TableDirect commands differently.
		/// </summary>
		public CommandType CommandType { get; set; }

		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		SqliteCommand Prepare()
		{
			// Unlike OleDb, which hands the text to the provider unchanged, a leading top is
			// rewritten here: "select top 5 * from T" runs as "select * from T limit 5", and a top
			// anywhere else in the text stays.
			string sql = Regex.Replace(commandText, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			SqliteCommand cmd = new SqliteCommand(sql, connection.Sqlite);
			foreach (object value in Parameters.Values)
				cmd.Parameters.Add(new SqliteParameter { Value = value });
			return cmd;
		}

		public int ExecuteNonQuery() { return Prepare().ExecuteNonQuery(); }

		public OleDbDataReader ExecuteReader()
		{
			OleDbDataReader reader = new OleDbDataReader(Prepare().ExecuteReader());
			connection.Readers.Add(reader);
			return reader;
		}
	}

	public class OleDbDataReader : IDataReader
	{
		IDataReader r;

		internal OleDbDataReader(IDataReader reader) { r = reader; }

		public object this[string name] => r[name];
		public object this[int i] => r[i];
		public bool Read() => r.Read();
		public void Close() => r.Close();
		public DataTable GetSchemaTable() => r.GetSchemaTable();
		public int Depth => r.Depth;
		public bool IsClosed => r.IsClosed;
		public int RecordsAffected => r.RecordsAffected;
		public int FieldCount => r.FieldCount;
		public bool NextResult() => r.NextResult();
		public void Dispose() => r.Dispose();
		public bool GetBoolean(int i) => r.GetBoolean(i);
		public byte GetByte(int i) => r.GetByte(i);
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => r.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
		public char GetChar(int i) => r.GetChar(i);
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => r.GetChars(i, fieldoffset, buffer, bufferoffset, length);
		public IDataReader GetData(int i) => r.GetData(i);
		public string GetDataTypeName(int i) => r.GetDataTypeName(i);
		public DateTime GetDateTime(int i) => r.GetDateTime(i);
		public decimal GetDecimal(int i) => r.GetDecimal(i);
		public double GetDouble(int i) => r.GetDouble(i);
		public Type GetFieldType(int i) => r.GetFieldType(i);
		public float GetFloat(int i) => r.GetFloat(i);
		public Guid GetGuid(int i) => r.GetGuid(i);
		public short GetInt16(int i) => r.GetInt16(i);
		public int GetInt32(int i) => r.GetInt32(i);
		public long GetInt64(int i) => r.GetInt64(i);
		public string GetName(int i) => r.GetName(i);
		public int GetOrdinal(string name) => r.GetOrdinal(name);
		public string GetString(int i) => r.GetString(i);
		public object GetValue(int i) => r.GetValue(i);
		public int GetValues(object[] values) => r.GetValues(values);
		public bool IsDBNull(int i) => r.IsDBNull(i);
	}
}
