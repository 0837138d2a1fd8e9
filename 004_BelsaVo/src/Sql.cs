/*
 * Runs SQL text on a SqlConnection and turns the results into readers, scalars, strings,
 * name-value collections, DataTables or PkElm documents. It also builds SQL literal and condition
 * text. Command-based calls go through Execute, which applies DefaultCommandTimeout, retries once
 * after reopening the connection on a severe error, and reports failures through Invoker.Wait with
 * Gbl.Error. Callers get -1 or null instead of an exception. The table and packet helpers build on
 * ExecuteToTable, which reports errors through Gbl.Error and returns null.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;


using System.Data;
using System.Data.Common;



namespace BelsaVo {
	/// <summary>
	/// 这个类封装了SQL串的生成部分. 参数的非法性检查仍由本类内部执行
	/// </summary>
	public class Sql {

		/// <summary>
		/// 是否包含通配符
		/// </summary>
		public static bool ContainsWildChar(string cond) {
			return cond.IndexOfAny(WildChars) >= 0;
		}

		public static char[] WildChars = new char[] { '%', '_' };
		/// <summary>
		/// This is in seconds and is set on each command by Execute; the adapter in ExecuteToTable
		/// does not read it.
		/// </summary>
		public static int DefaultCommandTimeout = 30;

		private delegate T SqlDelegate<T>();  // 执行
		private static T Execute<T>(SqlCommand cmd, SqlDelegate<T> callback) {
			cmd.CommandTimeout = DefaultCommandTimeout;
			string msg;
			try {
				return callback();
			}
			catch (SqlException e) {
				msg = Gbl.GetExceptionMsg(e) + "\r\nSql语句:" + cmd.CommandText;
				Console.WriteLine("Sql.Execute发生错误：" + msg);
				// At severity 20 and above SQL Server closes the connection, so Execute reopens it
				// and runs the callback once more. A retry that succeeds returns its result with
				// no message shown; a failed retry adds its own error to the message.
				if (e.Class >= 20) {
					try {
						cmd.Connection.Open();
						return callback();
					}
					catch (Exception e2) {
						msg = "SqlServer 因为以下原因发生错误(Number=" + e.Number + ")：" + msg + "\r\n\r\n在重新打开连接时：再次发生如下错误：" + Gbl.GetExceptionMsg(e2);
					}
				}
				Invoker.Wait(Gbl.Error, msg);
				// The failure value is -1 for int results such as ExecuteNonQuery and default(T)
				// otherwise, so ExecuteReader and ExecuteScaler return null.
				if (typeof(T) == typeof(int))
					return (T)(object)(int)-1;
				return default(T);
			}
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public static SqlDataReader ExecuteReader(SqlConnection cnn, string sql) {
			var cmd = new SqlCommand(sql, cnn);
			// The caller owns the returned open reader and must close it; null means the query
			// failed.
			return Execute(cmd, cmd.ExecuteReader);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static int ExecuteNonQuery(SqlConnection cnn, string sql) {
			var cmd = new SqlCommand(sql, cnn);
			return Execute(cmd, cmd.ExecuteNonQuery);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static int ExecuteNonQuery_ByteArray(SqlConnection cnn, string sql, byte[] data, string parameterName) {
			var cmd = new SqlCommand(sql, cnn);
			if (data != null)
				cmd.Parameters.Add(parameterName, SqlDbType.Image).Value = data;
			return Execute(cmd, cmd.ExecuteNonQuery);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static int ExecuteNonQuery_ByteArray(SqlConnection cnn, string sql, byte[] data, string parameterName, byte[] data2, string parameterName2) {
			var cmd = new SqlCommand(sql, cnn);
			cmd.Parameters.Add(parameterName, SqlDbType.Image).Value = (data != null) ? data : (object)DBNull.Value;
			cmd.Parameters.Add(parameterName2, SqlDbType.Image).Value = (data2 != null) ? data2 : (object)DBNull.Value;
			return Execute(cmd, cmd.ExecuteNonQuery);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static int ExecuteNonQuery_VarChar(SqlConnection cnn, string sql, string data, string parameterName) {
			var cmd = new SqlCommand(sql, cnn);
			if (data != null)
				cmd.Parameters.Add(parameterName, SqlDbType.VarChar).Value = data;
			return Execute(cmd, cmd.ExecuteNonQuery);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static int ExecuteNonQuery_Text(SqlConnection cnn, string sql, string data, string parameterName) {
			var cmd = new SqlCommand(sql, cnn);
			if (data != null)
				cmd.Parameters.Add(parameterName, SqlDbType.Text).Value = data;
			return Execute(cmd, cmd.ExecuteNonQuery);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static object ExecuteScaler(SqlConnection cnn, string sql) {
			var cmd = new SqlCommand(sql, cnn);
			return Execute(cmd, cmd.ExecuteScalar);
		}

		public static string ExecuteToString(SqlConnection cnn, string sql) {
			var o = ExecuteScaler(cnn, sql);
			if (o == DBNull.Value || o == null)
				return null;

			// A DateTime is formatted with Def.TimeDataTypeFormat or Def.DateDataTypeFormat,
			// depending on what Gbl.Is时间字段 says of the SQL text.
			if (o is DateTime) {
				DateTime dt = (DateTime)o;
				return dt.ToString(Gbl.Is时间字段(sql) ? Def.TimeDataTypeFormat : Def.DateDataTypeFormat);		// 2010.04.25增加时间字段的判断
			}
			string str = o.ToString();
			return str;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static NameObjectCollection<object> ExecuteToList(SqlConnection cnn, string sql) {
			var rdr = ExecuteReader(cnn, sql);
			if (rdr == null)
				return null;
			// Only the first row is read. No rows and a failed query both give null, and the
			// reader is closed on every path once it exists.
			if (!rdr.Read()) {
				rdr.Close();
				return null;
			}

			var col = new NameObjectCollection<object>();
			for (int i = 0; i < rdr.FieldCount; ++i) {
				col[rdr.GetName(i)] = rdr[i];
			}
			rdr.Close();
			return col;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static NameObjectCollection<string> ExecuteToCollection(SqlConnection cnn, string sql) {
			var rdr = ExecuteReader(cnn, sql);
			if (rdr == null)
				return null;
			if (!rdr.Read()) {
				rdr.Close();
				return null;
			}
			var col = new NameObjectCollection<string>();
			for (int i = 0; i < rdr.FieldCount; ++i) {
				col[rdr.GetName(i)] = rdr.DispText(i);
			}
			rdr.Close();
			return col;
		}

		public static DataTable ExecuteToTable(SqlConnection cnn, string sql) {
			var tbl = new DataTable();
			try {
				var da = new SqlDataAdapter(sql, cnn);
				da.AcceptChangesDuringUpdate = false;  // 它默认的为true. 见MSDN:AcceptChanges
				da.MissingSchemaAction = MissingSchemaAction.AddWithKey;      // 连同主键、列信息一起填充
				da.FillSchema(tbl, SchemaType.Mapped);                        // 加上列信息
				// Switching to Ignore after FillSchema stops Fill from adding columns that the
				// schema pass did not create.
				da.MissingSchemaAction = MissingSchemaAction.Ignore;
				da.Fill(tbl);
			}
			catch (DbException e) {
				Gbl.Error(Gbl.GetExceptionMsg(e) + "\r\nSql语句:" + sql);
				return null;
			}
			catch (Exception e) {
				Gbl.Error(Gbl.GetExceptionMsg(e));
				return null;
			}
			return tbl;
		}

		/// <summary>
		/// 此函数已废除，请勿使用
		/// </summary>
		public static DataTable ExecuteToTableAsync(SqlConnection cnn, string sql) {
			var tbl = new DataTable();
			try {
				var da = new SqlDataAdapter(sql, cnn);
				da.AcceptChangesDuringUpdate = false;  // 它默认的为true. 见MSDN:AcceptChanges
				da.MissingSchemaAction = MissingSchemaAction.AddWithKey;      // 连同主键、列信息一起填充
				da.FillSchema(tbl, SchemaType.Mapped);                        // 加上列信息
				da.MissingSchemaAction = MissingSchemaAction.Ignore;
				da.Fill(tbl);
			}
			catch (DbException e) {
				Invoker.Wait(()=> Gbl.Error(Gbl.GetExceptionMsg(e) + "\r\nSql语句:" + sql));
				return null;
			}
			catch (Exception e) {
				Invoker.Wait(()=> Gbl.Error(Gbl.GetExceptionMsg(e)));
				return null;
			}
			return tbl;
		}

		/// <summary>
		/// Each row calls pk.AppendChild(rootName), then writes its non-DBNull columns through pk:
		/// byte arrays go through SetBinary and other values go as display text through SetAttr.
		/// Returns the row count, 0 when there are no rows, or -1 when the query failed.
		/// </summary>
		public static int ExecuteToPacketObject(PkElm pk, string rootName, SqlConnection cnn, string sql) {
			DataTable tbl = ExecuteToTable(cnn, sql);
			if (tbl == null)
				return -1;

			foreach (DataRow row in tbl.Rows) {
				pk.AppendChild(rootName);
				foreach (DataColumn col in tbl.Columns) {
					object v = row[col];
					if (v != DBNull.Value) {
						if (v is byte[])		// 视为binary
							pk.SetBinary(col.ColumnName, (byte[])v);
						else
							pk.SetAttr(col.ColumnName, row.DispText(col));
					}
				}
			}

			return tbl.Rows.Count;
		}

		/// <summary>
		/// Copies the first row's columns onto pk as attributes; returns false when the query
		/// failed or returned no rows.
		/// </summary>
		public static bool ExecuteToPacketCurrent(PkElm pk, SqlConnection cnn, string sql) {
			NameObjectCollection<string> list = ExecuteToCollection(cnn, sql);
			if (list == null)
				return false;

			foreach (string name in list.Keys) {
				pk.SetAttr(name, list[name]);
			}
			return true;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public static string ExecuteToXmlString(SqlConnection cnn, string sql) {
			var rdr = ExecuteReader(cnn, sql);
			if (rdr == null)
				return null;

			String xml = null;
			// Joins the first column of each row in order and stops at the first DBNull; a query
			// with no rows returns null.
			while (rdr.Read()) {
				Object o = rdr[0];
				if (o == DBNull.Value)
					break;
				xml += o.ToString();
			}
			rdr.Close();
			return xml;
		}

		/// <summary>
		/// Equal bounds give "f='x'"; otherwise the result is the inclusive range "f&gt;='a' AND
		/// f&lt;='b'".
		/// </summary>
		public static string DateText(string fieldName, DateTime from, DateTime to) {
			return from == to ? fieldName + "=" + Text(from) : fieldName + ">=" + Text(from) + " AND " + fieldName + "<=" + Text(to);
		}

		public static string Text(object o) {
			// An empty string becomes NULL rather than ''. Quotes are doubled, so it's renders as
			// 'it''s'.
			if (o is string) {
				string text = (string)o;
				return text == "" ? "NULL" : "'" + text.Replace("'", "''") + "'";
			}

			if (o is ResKey)
				return o == null ? "NULL" : "'" + o.ToString().Replace("'", "''") + "'";

			if (o is DBNull || o == null)
				return "NULL";

			// The date text uses an ISO 8601 form that does not depend on the culture.
			if (o is DateTime)
				return Text((DateTime)o);

			// Booleans render as 1 and 0; any other type falls back to ToString without quotes.
			if (o is bool)
				return (bool)o ? "1" : "0";

			return o.ToString();
		}

		/// <summary>
		/// Needs at least one field name: with none, s stays empty and Substring(0, -1) throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static string Texts(DataRow dr, params string[] fieldNames) {
			string s = "";
			foreach (string n in fieldNames) {
				s += Text(dr[n]) + ",";
			}
			return s.Substring(0, s.Length - 1);
		}

		public static string Texts(params object[] objs) {
			// The result starts as null, so with no arguments this returns null and
			// TextsWithBracket gives "()".
			string s = null;
			foreach (object o in objs) {
				Gbl.AddMsgSeperateComma(ref s, Text(o));
			}
			return s;
		}

		public static string TextsWithBracket(params object[] objs) {
			return "(" + Texts(objs) + ")";
		}

		public static string Text(DateTime dt) {
			// Invariant culture and a fixed pattern without fractional seconds give the same
			// literal on every locale.
			string s = dt.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			return s == null ? null : "'" + s + "'";
		}

		public static string ConditionText(object val, string fieldName) {
			// Passing a control instead of its value throws through Gbl.Exception.
			if (val is Control)
				throw Gbl.Exception(null);
			string vs = Text(val);
			// The operator follows the rendered literal: NULL gives IS, text containing % or _
			// gives LIKE, and anything else gives "=". For example, "ab%" gives "name LIKE 'ab%'",
			// 5 gives "id=5", and "" gives "name IS NULL".
			return fieldName + (vs == "NULL" ? " IS " : ContainsWildChar(vs) ? " LIKE " : "=") + vs;
		}
	}
}
