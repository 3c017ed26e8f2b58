using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Database interfaces a connection can be opened with (registry value "Interface").
	/// </summary>
	public enum DB_TYPE
	{
		MYSQL_DIRECT
	}

	/// <summary>
	/// One column value for InsertValues/UpdateValues.
	/// </summary>
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;

		public Parameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		/// <summary>With the ODBC type the value is meant as; the value is sent as it is.</summary>
		public Parameter(string name, object value, System.Data.Odbc.OdbcType type) : this(name, value)
		{
		}

		/// <summary>With the SQL type the value is meant as; the value is sent as it is.</summary>
		public Parameter(string name, object value, System.Data.SqlDbType type) : this(name, value)
		{
		}
	}

	/// <summary>
	/// A value that is written as an SQL expression instead of a parameter, e.g. NOW().
	/// </summary>
	public sealed class SqlExpression
	{
		public readonly string Text;

		public SqlExpression(string text)
		{
			Text = text;
		}
	}

	/// <summary>
	/// The connection of a user to his tenant database (MySQL/MariaDB through MySqlConnector).
	/// </summary>
	public class DB_Connection
	{
		private readonly MySqlConnection conn;
		private readonly string iface;
		private readonly string server;
		private readonly uint port;
		private readonly string user;
		private readonly string password;
		private MySqlTransaction trans;
		private int transTiefe;
		private readonly DbFunctions functions = new DbFunctions();

		public DB_Connection(string Interface, string Database, string Server, uint Port, string User, string Password)
		{
			iface = Interface;
			server = Server;
			port = Port;
			user = User;
			password = Password;
			MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder();
			csb.Server = Server;
			csb.Port = Port;
			csb.Database = Database;
			csb.UserID = User;
			csb.Password = Password;
			csb.AllowUserVariables = true;
			csb.ConvertZeroDateTime = true;
			csb.Pooling = false;
			conn = new MySqlConnection(csb.ConnectionString);
			conn.Open();
		}

		public string getIFace { get { return iface; } }

		/// <summary>The login the connection was opened with.</summary>
		public string User { get { return user; } }

		public string Password { get { return password; } }

		/// <summary>Errors of the next call are thrown to the caller; this connection always throws them.</summary>
		public void EnableExceptions()
		{
		}

		public DB_TYPE getDB_Type { get { return DB_TYPE.MYSQL_DIRECT; } }

		public string Server { get { return server; } }

		public uint Port { get { return port; } }

		public string Database { get { return conn.Database; } }

		public ConnectionState State { get { return conn.State; } }

		public DbFunctions Functions { get { return functions; } }

		/// <summary>The server's id of this connection (CONNECTION_ID()).</summary>
		public int ConnectionID { get { return conn.ServerThread; } }

		public void Close()
		{
			conn.Close();
		}

		private MySqlCommand Command(string sql, Parameter[] param)
		{
			sql = Positional(sql, param);
			MySqlCommand cmd = new MySqlCommand(sql, conn, trans);
			if (param != null)
				for (int i = 0; i < param.Length; i++)
					// A name given twice (the same column set twice) keeps its first value.
					if (param[i] != null && !cmd.Parameters.Contains("@" + param[i].Name.Trim().TrimStart('@')))
						cmd.Parameters.AddWithValue("@" + param[i].Name.Trim().TrimStart('@'),
							// A quantity written to a number column (fp…) is its value; elsewhere value and unit (DBText).
							param[i].Value is WertEinheit && param[i].Name.Trim().TrimStart('@').StartsWith("fp", StringComparison.OrdinalIgnoreCase)
								? ((WertEinheit)param[i].Value).Wert : ParameterWert(param[i].Value));
			return cmd;
		}

		/// <summary>A program value as a command parameter takes it.</summary>
		private static object ParameterWert(object value)
		{
			if (value == null)
				return DBNull.Value;
			if (value is Enum)
				return Convert.ToInt32(value);
			if (value is EnumWrapper)
				return ((EnumWrapper)value).ID;
			if (value is IDatabaseRow)
				return ((IDatabaseRow)value).ID;
			if (value is LaufendeNummer)
				return value.ToString();
			if (value is FenvitoDate)
				return ((FenvitoDate)value).Date;
			if (value is WertEinheit)
				return ((WertEinheit)value).DBText;
			if (value is Einheit)
				return ((Einheit)value).ID;
			if (value is MehrsprachenText)
				return ((MehrsprachenText)value).ID;
			return value;
		}

		/// <summary>
		/// SQL written with positional '?' markers gets them replaced, in order, by the names of
		/// its parameters (markers inside quotes stay).
		/// </summary>
		private static string Positional(string sql, Parameter[] param)
		{
			if (param == null || param.Length == 0 || sql.IndexOf('?') < 0)
				return sql;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char quote = '\0';
			int n = 0;
			foreach (char c in sql)
			{
				if (quote != '\0') { if (c == quote) quote = '\0'; sb.Append(c); }
				else if (c == '\'' || c == '"' || c == '`') { quote = c; sb.Append(c); }
				else if (c == '?' && n < param.Length && param[n] != null) sb.Append("@" + param[n++].Name.TrimStart('@'));
				else sb.Append(c);
			}
			return sb.ToString();
		}

		public int nonquery(string sql, params Parameter[] param)
		{
			using (MySqlCommand cmd = Command(sql, param))
				return Ausführen(cmd);
		}

		/// <summary>
		/// Runs a command that changes data; a refused unique key or foreign key comes back as the
		/// program's FenvitoDuplicateEntryException or FenvitoConstraintException.
		/// </summary>
		private static int Ausführen(MySqlCommand cmd)
		{
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				if (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
					throw new FenvitoDuplicateEntryException(ex.Message);
				if (ex.ErrorCode == MySqlErrorCode.RowIsReferenced2 || ex.ErrorCode == MySqlErrorCode.NoReferencedRow2)
					throw new FenvitoConstraintException(ex.Message);
				throw;
			}
		}

		/// <summary>
		/// The whole result, read at once, so the connection is free again for the next command
		/// while the caller still walks the rows (callers nest queries inside their read loops).
		/// </summary>
		public DataReaderEx getResultReaderEx(string sql, params Parameter[] param)
		{
			return new DataReaderEx(Fill(sql, param));
		}

		/// <summary>The whole result, read at once, as a plain data reader.</summary>
		public IDataReader getResultReader(string sql, params Parameter[] param)
		{
			return Fill(sql, param).CreateDataReader();
		}

		private static string Text(object value)
		{
			return value == null || value is DBNull ? null : Convert.ToString(value);
		}

		/// <summary>The first column of the first row, or null.</summary>
		public object getScalar(string sql, params Parameter[] param)
		{
			using (MySqlCommand cmd = Command(sql, param))
			{
				object v = cmd.ExecuteScalar();
				return v is DBNull ? null : v;
			}
		}

		/// <summary>First column of the first row as text, or null.</summary>
		public string gettext(string sql, params Parameter[] param)
		{
			using (MySqlCommand cmd = Command(sql, param))
				return Text(cmd.ExecuteScalar());
		}

		/// <summary>First column of all rows as text.</summary>
		public IList getSingleColumn(string sql, params Parameter[] param)
		{
			ArrayList res = new ArrayList();
			foreach (object o in getSingleColumn_Raw(sql, param))
				res.Add(Text(o));
			return res;
		}

		/// <summary>First column of all rows as the database returns it.</summary>
		/// <summary>Ends another connection of the server.</summary>
		public void KillConnection(int connectionID)
		{
			nonquery("KILL " + connectionID);
		}

		/// <summary>Times are taken from the server rather than this computer.</summary>
		public bool ServerZeitVerwenden { get; set; } = true;

		/// <summary>Fetches the server's time, the base of the times the program writes.</summary>
		public DateTime ServerZeitAbrufen()
		{
			return GetDateTime(true);
		}

		public IList getSingleColumn_Raw(string sql, params Parameter[] param)
		{
			ArrayList res = new ArrayList();
			using (DataReaderEx rd = getResultReaderEx(sql, param))
				while (rd.Read())
					res.Add(rd.GetValue(0));
			return res;
		}

		/// <summary>All columns of the first row, or null without a row.</summary>
		public IList getSingleRow(string sql, params Parameter[] param)
		{
			IList rows = getmore(sql, param);
			return rows.Count > 0 ? (IList)rows[0] : null;
		}

		/// <summary>All columns of the first row as the database returns them, SQL NULL as null; null without a row.</summary>
		public IList getSingleRow_Raw(string sql)
		{
			IList row = getSingleRow(sql);
			if (row != null)
				for (int i = 0; i < row.Count; i++)
					if (row[i] is DBNull)
						row[i] = null;
			return row;
		}

		/// <summary>All rows, each an ArrayList of its column values as the database returns them.</summary>
		public IList getmore(string sql, params Parameter[] param)
		{
			ArrayList res = new ArrayList();
			using (DataReaderEx rd = getResultReaderEx(sql, param))
				while (rd.Read())
				{
					ArrayList row = new ArrayList(rd.FieldCount);
					for (int i = 0; i < rd.FieldCount; i++)
						row.Add(rd.GetValue(i));
					res.Add(row);
				}
			return res;
		}

		private static string Placeholder(Parameter p)
		{
			SqlExpression ex = p.Value as SqlExpression;
			return ex != null ? ex.Text : "@" + p.Name.Trim();
		}

		/// <summary>Inserts a row; empty (null) slots of the array are skipped.</summary>
		public int InsertValues(string table, params Parameter[] param)
		{
			string cols = "", vals = "";
			foreach (Parameter p in param)
			{
				if (p == null)
					continue;
				cols += (cols == "" ? "`" : ",`") + p.Name.Trim() + "`";
				vals += (vals == "" ? "" : ",") + Placeholder(p);
			}
			using (MySqlCommand cmd = Command("INSERT INTO " + table + " (" + cols + ") VALUES (" + vals + ")", param))
				return Ausführen(cmd);
		}

		/// <summary>Inserts a row and returns its new auto-increment key.</summary>
		public int InsertValues_ID(string table, params Parameter[] param)
		{
			string cols = "", vals = "";
			foreach (Parameter p in param)
			{
				if (p == null)
					continue;
				cols += (cols == "" ? "`" : ",`") + p.Name.Trim() + "`";
				vals += (vals == "" ? "" : ",") + Placeholder(p);
			}
			using (MySqlCommand cmd = Command("INSERT INTO " + table + " (" + cols + ") VALUES (" + vals + ")", param))
			{
				Ausführen(cmd);
				return (int)cmd.LastInsertedId;
			}
		}

		/// <summary>Updates the rows the condition names; empty (null) slots of the array are skipped.</summary>
		public int UpdateValues(string table, string condition, params Parameter[] param)
		{
			string set = "";
			foreach (Parameter p in param)
				if (p != null)
					set += (set == "" ? "`" : ",`") + p.Name.Trim() + "`=" + Placeholder(p);
			// An empty condition updates every row.
			using (MySqlCommand cmd = Command("UPDATE " + table + " SET " + set + (string.IsNullOrEmpty(condition) ? "" : " WHERE " + condition), param))
				return Ausführen(cmd);
		}

		/// <summary>
		/// Copies the rows of srcTable the condition selects into destTable; the given columns take
		/// the given values instead of the copied ones.
		/// </summary>
		public int InsertSelect(string destTable, string srcTable, string condition, params Parameter[] param)
		{
			string cols = "", vals = "";
			foreach (DataColumn c in Fill("SELECT * FROM " + srcTable + " WHERE FALSE").Columns)
			{
				Parameter given = null;
				foreach (Parameter p in param)
					if (p != null && String.Equals(p.Name, c.ColumnName, StringComparison.OrdinalIgnoreCase))
						given = p;
				cols += (cols == "" ? "`" : ",`") + c.ColumnName + "`";
				vals += (vals == "" ? "" : ",") + (given != null ? Placeholder(given) : "`" + c.ColumnName + "`");
			}
			using (MySqlCommand cmd = Command("INSERT INTO " + destTable + " (" + cols + ") SELECT " + vals + " FROM " + srcTable + " WHERE " + condition, param))
				return cmd.ExecuteNonQuery();
		}

		/// <summary>Deletes the one row the condition names.</summary>
		public bool DeleteRow(string table, string condition)
		{
			return nonquery("DELETE FROM " + table + " WHERE " + condition + " LIMIT 1") == 1;
		}

		/// <summary>The next free value of a numeric key column.</summary>
		public int NextAvailableID(string table, string column)
		{
			return Convert.ToInt32(gettext("SELECT IFNULL(MAX(" + column + "),0)+1 FROM " + table));
		}

		/// <summary>
		/// Loads a whole result into a DataTable, every row of it: no key is taken from the result,
		/// so a join that repeats a table's key (a model with one row per weekday) keeps all its rows.
		/// </summary>
		internal DataTable Fill(string sql, params Parameter[] param)
		{
			DataTable dt = new DataTable();
			using (MySqlCommand cmd = Command(sql, param))
			using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
				da.Fill(dt);
			return dt;
		}

		/// <summary>Stores the blob of one row of a table, adding the row if it is missing.</summary>
		public void WriteBlob(string table, string column, string keyColumn, int key, byte[] data)
		{
			if (nonquery("UPDATE " + table + " SET `" + column + "`=@data WHERE `" + keyColumn + "`=@key", new Parameter("data", data), new Parameter("key", key)) == 0
				&& gettext("SELECT COUNT(*) FROM " + table + " WHERE `" + keyColumn + "`=@key", new Parameter("key", key)) == "0")
				InsertValues(table, new Parameter(keyColumn, key), new Parameter(column, data));
		}

		/// <summary>A binary column of the row whose key is id, or null.</summary>
		public byte[] ReadBlob(string table, string column, string keyColumn, int id)
		{
			using (MySqlCommand cmd = Command("SELECT " + column + " FROM " + table + " WHERE " + keyColumn + "=" + id, null))
				return cmd.ExecuteScalar() as byte[];
		}

		public int DeleteMultipleRows(string table, string condition)
		{
			return nonquery("DELETE FROM " + table + " WHERE " + condition);
		}

		/// <summary>Time of the database server.</summary>
		public DateTime GetDateTime(bool bServer)
		{
			return Convert.ToDateTime(Command("SELECT NOW()", null).ExecuteScalar());
		}

		/// <summary>A date as SQL text (yyyy-MM-dd).</summary>
		public static string DateToDBString(DateTime date)
		{
			return date.ToString("yyyy-MM-dd");
		}

		/// <summary>A date and time as SQL text (yyyy-MM-dd HH:mm:ss).</summary>
		public static string DateTimeToDBString(DateTime date)
		{
			return date.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public DateTime GetDateTime()
		{
			return GetDateTime(true);
		}

		public DateTime GetDate()
		{
			return GetDateTime(true).Date;
		}

		/// <summary>Time for an offline tenant, which has no server to ask.</summary>
		public DateTime GetSpecialDateTime()
		{
			return DateTime.Now;
		}

		/// <summary>A date and time read as text (gettext or a reader's ToString()): empty gives DateTime.MinValue.</summary>
		public static DateTime DBStringToDateTime(string value)
		{
			return string.IsNullOrEmpty(value) ? DateTime.MinValue : Convert.ToDateTime(value);
		}

		/// <summary>A date read as text: empty gives DateTime.MinValue.</summary>
		public static DateTime DBStringToDate(string value)
		{
			return DBStringToDateTime(value).Date;
		}

		/// <summary>A key for writing: -1 (none) is written as NULL.</summary>
		public static object IntToDB(int value)
		{
			return value == -1 ? null : (object)value;
		}


		/// <summary>A key read as text (gettext): null or empty gives 0.</summary>
		public static int DBToInt(string value)
		{
			return string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
		}

		/// <summary>A key read from a column: NULL (no value) gives -1.</summary>
		public static int DBToInt(object value)
		{
			return value == null || value is DBNull ? -1 : Convert.ToInt32(value);
		}

		/// <summary>A date column's value; NULL or empty gives null.</summary>
		public static FenvitoDate DBStringToFenvitoDate(object value)
		{
			if (value == null || value is DBNull || Convert.ToString(value) == "")
				return null;
			return new FenvitoDate(Convert.ToDateTime(value));
		}

		/// <summary>A key for writing: 0 or less (no record) is written as NULL.</summary>
		public static object NullsafeInt(int value)
		{
			return value <= 0 ? null : (object)value;
		}

		/// <summary>A decimal as SQL text, with a point.</summary>
		public static string DecimalToDBDecimal(decimal value)
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>A transaction is open.</summary>
		public bool InTransaction
		{
			get { return transTiefe > 0; }
		}

		/// <summary>How deep the open transactions nest (0: none open).</summary>
		public int TransactionLevel
		{
			get { return transTiefe; }
		}

		/// <summary>How often Rollback was called (the ASCII import counts its refused records by it).</summary>
		public int Rollbacks;

		/// <summary>
		/// Raised when the outermost transaction has begun and when it has committed (the ASCII import
		/// takes the lines logged within a committed transaction as notes).
		/// </summary>
		public event EventHandler Transaktionsgrenze;

		/// <summary>
		/// Starts a transaction; inside one already open it only nests (a saving method called
		/// while its caller posts keeps the caller's transaction), and the outermost Commit commits.
		/// </summary>
		public void BeginTransaction()
		{
			if (transTiefe++ == 0)
			{
				trans = conn.BeginTransaction();
				if (Transaktionsgrenze != null)
					Transaktionsgrenze(this, EventArgs.Empty);
			}
		}

		public void Commit()
		{
			if (transTiefe > 0 && --transTiefe == 0 && trans != null)
			{
				trans.Commit();
				trans = null;
				if (Transaktionsgrenze != null)
					Transaktionsgrenze(this, EventArgs.Empty);
			}
		}

		/// <summary>Rolls the whole (outermost) transaction back.</summary>
		public void Rollback()
		{
			if (trans != null)
				trans.Rollback();
			trans = null;
			transTiefe = 0;
			Rollbacks++;
		}
	}

	/// <summary>SQL functions of the connection's dialect.</summary>
	public class DbFunctions
	{
		public readonly DateAndTimeFunctions DateAndTime = new DateAndTimeFunctions();
		public readonly DateFunction Date = new DateFunction();
		public readonly TimeFunction Time = new TimeFunction();
		public readonly SqlCacheFunction SQL_Cache = new SqlCacheFunction();

		/// <summary>The column holds no value.</summary>
		public Fenvito.Dal.Condition IsNull(Fenvito.Dal.TableColumn column)
		{
			return new Fenvito.Dal.Condition(column.QualifiedName + " IS NULL");
		}

		/// <summary>The hint that lets the server answer a SELECT from its query cache.</summary>
		public class SqlCacheFunction
		{
			public string ExpressionString { get { return "SQL_CACHE"; } }
		}

		public class DateAndTimeFunctions
		{
			/// <summary>The server's current time as a value for InsertValues/UpdateValues.</summary>
			public SqlExpression ExpressionValue { get { return new SqlExpression("NOW()"); } }

			/// <summary>The server's current time as SQL text.</summary>
			public string ExpressionString { get { return "NOW()"; } }
		}

		/// <summary>The server's current date as SQL text.</summary>
		public class DateFunction
		{
			public string ExpressionString { get { return "CURDATE()"; } }
		}

		/// <summary>The server's current time of day as SQL text.</summary>
		public class TimeFunction
		{
			public string ExpressionString { get { return "CURTIME()"; } }
		}
	}

	public static class DbTools
	{
		/// <summary>
		/// A program value as SQL text, for SQL the code puts together itself: NULL, a quoted
		/// and escaped text, a quoted date ('2021-06-15 00:00:00'), 1/0 for a flag, a number with
		/// a decimal point (a German culture would write a comma); enumerations and records give
		/// their ID. (Command parameters take the values themselves.)
		/// </summary>
		/// <summary>The value as SQL text (the ODBC type the caller names changes nothing).</summary>
		public static object ValueToDBValue(object value, System.Data.Odbc.OdbcType typ)
		{
			return ValueToDBValue(value);
		}

		public static object ValueToDBValue(object value)
		{
			if (value == null || value is DBNull)
				return "NULL";
			if (value is Enum)
				return Convert.ToInt32(value).ToString();
			if (value is EnumWrapper)
				return ((EnumWrapper)value).ID.ToString();
			if (value is IDatabaseRow)
				return ((IDatabaseRow)value).ID.ToString();
			if (value is FenvitoDate)
				value = ((FenvitoDate)value).Date;
			if (value is DateTime)
				return "'" + DB_Connection.DateTimeToDBString((DateTime)value) + "'";
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is string || value is LaufendeNummer)
				return "'" + Escape(value.ToString()) + "'";
			if (value is IFormattable)
				return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
			return "'" + Escape(value.ToString()) + "'";
		}

		/// <summary>Escapes a text for a quoted SQL string literal.</summary>
		public static string Escape(string text)
		{
			return (text ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
		}

		/// <summary>Escapes a text for a quoted SQL string literal.</summary>
		public static string EscapeFullText(string text)
		{
			return (text ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>A key for writing: NULL when it names no record.</summary>
		public static object NullSafeID(int id)
		{
			return DB_Connection.NullsafeInt(id);
		}

		/// <summary>The time as a quoted SQL literal: 'yyyy-MM-dd HH:mm:ss'.</summary>
		public static string DateTimeToDBValueApostr(DateTime value)
		{
			return "'" + DateTimeToDBValue(value) + "'";
		}

		/// <summary>The time as SQL takes it (yyyy-MM-dd HH:mm:ss), for a quoted literal or a parameter.</summary>
		public static object DateTimeToDBValue(DateTime value)
		{
			return value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>A date as a quoted SQL literal, for SQL put together as text.</summary>
		public static string DateToDBValue(DateTime value)
		{
			return "'" + DB_Connection.DateToDBString(value) + "'";
		}
	}
}
