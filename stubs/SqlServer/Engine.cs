// Part of the SQL Server stand-in (see Server.cs): runs each statement of a batch on SQLite (Mono.Data.Sqlite)
// after translating the T-SQL the library emits (alias=expr, CONVERT(varchar(n),x,120), TOP n, FOR XML RAW,
// N'..', GETDATE(), ISNULL), and writes the results as TDS tokens: column metadata (with the table and key
// columns under SET NO_BROWSETABLE ON, none of the rows under SET FMTONLY ON), rows, DONE counts, errors.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class Engine
    {
        readonly Dictionary<string, SqliteConnection> catalogs = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The catalog's database, made empty on first use.</summary>
        SqliteConnection Catalog(string name)
        {
            SqliteConnection c;
            if (!catalogs.TryGetValue(name, out c))
            {
                // An unknown catalog name gives a new, empty in-memory database in this stub, and
                // its tables last only as long as this Engine does. SQL Server instead refuses a
                // login to a database that does not exist.
                c = new SqliteConnection("Data Source=:memory:");
                c.Open();
                catalogs[name] = c;
            }
            return c;
        }

        class Column { public string Name, Table, BaseName; public Type Type; public int Size; public bool Nullable = true, Key, AutoIncrement; }

        internal void Run(Connection cnn, string batch, Dictionary<string, object> ps, Tds w)
        {
            bool rpc = ps != null;
            byte done = (byte)(rpc ? 0xFF : 0xFD);
            lock (this)
            {
                var db = Catalog(cnn.Catalog);
                bool failed = false;
                foreach (var statement in Split(batch))
                {
                    if (statement.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only FMTONLY and NO_BROWSETABLE take effect here. Any other SET
                        // statement, or one whose value is not ON or OFF, is skipped without
                        // error, while SQL Server would apply it.
                        var set = Regex.Match(statement, @"^SET\s+(\w+)\s+(ON|OFF)$", RegexOptions.IgnoreCase);
                        if (set.Groups[1].Value.ToUpper() == "FMTONLY") cnn.FmtOnly = set.Groups[2].Value.ToUpper() == "ON";
                        if (set.Groups[1].Value.ToUpper() == "NO_BROWSETABLE") cnn.Browse = set.Groups[2].Value.ToUpper() == "ON";
                        continue;
                    }
                    string verb = statement.Split(' ', '\t', '\r', '\n', '(')[0].ToUpper();
                    if (failed || cnn.FmtOnly && verb != "SELECT")
                        continue;
                    try
                    {
                        string xmlRaw;
                        bool xmlType;
                        var sql = Translate(statement, out xmlRaw, out xmlType);
                        using (var cmd = new SqliteCommand(sql, db))
                        {
                            if (ps != null)
                                foreach (var p in ps)
                                    if (Regex.IsMatch(sql, Regex.Escape(p.Key) + @"(?![\w])"))
                                        cmd.Parameters.AddWithValue(p.Key, p.Value);
                            using (var r = cmd.ExecuteReader())
                            {
                                if (r.FieldCount == 0)
                                {
                                    bool counted = verb == "INSERT" || verb == "UPDATE" || verb == "DELETE";
                                    w.Done(done, 1 | (counted ? 0x10 : 0), counted ? (verb == "INSERT" ? 0xC3 : verb == "UPDATE" ? 0xC5 : 0xC4) : 0, counted ? r.RecordsAffected : 0);
                                    continue;
                                }
                                List<Column> cols;
                                var rows = Results(r, xmlRaw, xmlType, cnn.Browse, w, out cols);
                                if (!cnn.FmtOnly)
                                    foreach (var row in rows)
                                        Row(cols, row, w);
                                w.Done(done, 1 | 0x10, 0xC1, cnn.FmtOnly ? 0 : rows.Count);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only SQLite's missing table or column errors become SQL Server's numbers
                        // 208 and 207, and a syntax error becomes 102. Every other failure goes
                        // out as 50000, the number SQL Server keeps for user-raised messages, with
                        // SQLite's own text, where SQL Server would send its own number and
                        // message.
                        var m = e.Message.Replace("SQLite error", "").Trim();
                        var name = Regex.Match(m, @"no such (table|column): (\S+)");
                        if (name.Success)
                            w.Error(name.Groups[1].Value == "table" ? 208 : 207, "Invalid " + (name.Groups[1].Value == "table" ? "object" : "column") + " name '" + name.Groups[2].Value + "'.");
                        else
                            w.Error(m.Contains("syntax error") ? 102 : 50000, m);
                        w.Done(done, 1 | 2, 0, 0);
                        // The batch stops here, but its SET statements still apply: SqlClient ends a FillSchema batch
                        // with SET FMTONLY OFF, which must not be lost with the failed SELECT.
                        failed = true;
                    }
                }
            }
            if (rpc) w.Done(0xFE, 0, 0xE0, 0);
            else w.Done(0xFD, 0, 0, 0);
        }

        /// <summary>
        /// Writes COLMETADATA (and TABNAME, COLINFO when browsing) and returns the rows: typed by the declared
        /// column type, else by the values (integers that fit become int, as SQL Server's COUNT gives);
        /// FOR XML RAW gives one xml value of all the rows.
        /// </summary>
        List<object[]> Results(SqliteDataReader r, string xmlRaw, bool xmlType, bool browse, Tds w, out List<Column> cols)
        {
            cols = new List<Column>();
            var schema = r.GetSchemaTable();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var s = schema.Rows[i];
                cols.Add(new Column
                {
                    Name = r.GetName(i),
                    Type = r.GetDataTypeName(i) == "" ? null : r.GetFieldType(i),
                    Table = s["BaseTableName"] as string,
                    BaseName = s["BaseColumnName"] as string,
                    Nullable = !(s["AllowDBNull"] is bool) || (bool)s["AllowDBNull"],
                    Key = s["IsKey"] is bool && (bool)s["IsKey"],
                    AutoIncrement = s["IsAutoIncrement"] is bool && (bool)s["IsAutoIncrement"],
                    Size = s["ColumnSize"] is int ? (int)s["ColumnSize"] : 0,
                });
            }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var v = new object[r.FieldCount];
                r.GetValues(v);
                rows.Add(v);
            }
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                if (c.Type == null)
                {
                    var first = rows.Select(v => v[i]).FirstOrDefault(o => !(o is DBNull));
                    c.Type = first == null ? typeof(string) : first.GetType();
                    if (c.Type == typeof(long) && rows.All(v => v[i] is DBNull || (long)v[i] >= int.MinValue && (long)v[i] <= int.MaxValue))
                        c.Type = typeof(int);
                }
                c.Nullable |= rows.Any(v => v[i] is DBNull);
                if (c.Type == typeof(string))
                    c.Size = Math.Max(1, Math.Max(c.Size > 4000 ? 0 : c.Size, rows.Select(v => v[i] is DBNull ? 0 : Convert.ToString(v[i], CultureInfo.InvariantCulture).Length).DefaultIfEmpty(0).Max()));
                foreach (var v in rows)
                    if (!(v[i] is DBNull) && v[i].GetType() != c.Type)
                        v[i] = c.Type == typeof(byte[]) ? v[i] as byte[] ?? Encoding.UTF8.GetBytes(v[i].ToString()) : Convert.ChangeType(v[i], c.Type, CultureInfo.InvariantCulture);
            }
            if (xmlRaw != null)
            {
                var xml = new StringBuilder();
                foreach (var v in rows)
                {
                    xml.Append("<" + xmlRaw);
                    for (int i = 0; i < cols.Count; i++)
                        if (!(v[i] is DBNull))
                            xml.Append(" " + XmlConvert.EncodeLocalName(cols[i].Name) + "=\"" + XmlText(v[i]) + "\"");
                    xml.Append("/>");
                }
                cols = new List<Column> { new Column { Name = xmlType ? "" : "XML_F52E2B61-18A1-11d1-B105-00805F49916B", Type = xmlType ? typeof(XmlDocument) : typeof(string), Size = int.MaxValue } };
                rows = rows.Count == 0 && !xmlType ? new List<object[]>() : new List<object[]> { new object[] { rows.Count == 0 ? (object)DBNull.Value : xml.ToString() } };
            }

            w.Byte(0x81); w.UShort(cols.Count);
            foreach (var c in cols)
            {
                w.Int(0);
                w.UShort((c.Nullable ? 1 : 0) | (c.Table != "" && c.Table != null ? 1 << 2 : 0) | (c.AutoIncrement ? 0x10 : 0));
                // In this stub all text goes as NVARCHAR, even for columns SQL Server would send
                // as varchar or char. Decimal and float columns go as 8-byte floats, with their
                // values turned into double in Row, where SQL Server sends DECIMAL and 4-byte REAL
                // as their own types.
                var t = c.Type;
                // A NOT NULL column of a fixed-length type goes as that type (INT4, BIT...), whose values have no length.
                int fixedType = Array.IndexOf(FixedTypes, t);
                if (fixedType >= 0 && !c.Nullable) w.Byte(FixedTokens[fixedType]);
                else if (fixedType >= 0) { w.Byte(NullableTokens[fixedType]); w.Byte(FixedLengths[fixedType]); }
                else if (t == typeof(byte[])) { w.Byte(0xA5); w.UShort(0xFFFF); }
                else if (t == typeof(XmlDocument)) { w.Byte(0xF1); w.Byte(0); }
                else { w.Byte(0xE7); w.UShort(c.Size > 4000 ? 0xFFFF : c.Size * 2); w.Bytes(Tds.Collation); }
                w.BVarChar(c.Name);
            }
            if (browse && xmlRaw == null)
            {
                var tables = cols.Select(c => c.Table).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToList();
                var names = new Tds();
                foreach (var t in tables) { names.Byte(1); names.UsVarChar(t); }
                var b = names.ToArray();
                w.Byte(0xA4); w.UShort(b.Length); w.Bytes(b);
                var info = new Tds();
                for (int i = 0; i < cols.Count; i++)
                {
                    var c = cols[i];
                    int table = tables.IndexOf(c.Table) + 1;
                    bool renamed = table > 0 && c.BaseName != c.Name;
                    info.Byte((byte)(i + 1)); info.Byte((byte)table);
                    info.Byte((byte)((table == 0 ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (renamed ? 0x20 : 0)));
                    if (renamed) info.BVarChar(c.BaseName);
                }
                b = info.ToArray();
                w.Byte(0xA5); w.UShort(b.Length); w.Bytes(b);
            }
            return rows;
        }

        static readonly Type[] FixedTypes = { typeof(int), typeof(long), typeof(short), typeof(byte), typeof(bool), typeof(double), typeof(float), typeof(decimal), typeof(DateTime) };
        static readonly byte[] FixedTokens = { 0x38, 0x7F, 0x34, 0x30, 0x32, 0x3E, 0x3E, 0x3E, 0x3D };
        static readonly byte[] NullableTokens = { 0x26, 0x26, 0x26, 0x26, 0x68, 0x6D, 0x6D, 0x6D, 0x6F };
        static readonly byte[] FixedLengths = { 4, 8, 2, 1, 1, 8, 8, 8, 8 };

        static void Row(List<Column> cols, object[] row, Tds w)
        {
            w.Byte(0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                var t = cols[i].Type;
                var v = row[i] is DBNull ? null : row[i];
                int fixedType = Array.IndexOf(FixedTypes, t);
                if (fixedType >= 0)
                {
                    if (v == null) { w.Byte(0); continue; }
                    if (cols[i].Nullable) w.Byte(FixedLengths[fixedType]);
                    if (t == typeof(long)) w.Long((long)v);
                    else if (t == typeof(int)) w.Int((int)v);
                    else if (t == typeof(short)) w.UShort((short)v);
                    else if (t == typeof(byte)) w.Byte((byte)v);
                    else if (t == typeof(bool)) w.Byte((byte)((bool)v ? 1 : 0));
                    else if (t == typeof(DateTime)) w.DateTime((DateTime)v);
                    else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                }
                else if (t == typeof(byte[]))
                    w.Plp((byte[])v);
                else
                {
                    var b = v == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    if (t == typeof(XmlDocument) || cols[i].Size > 4000) w.Plp(b);
                    else if (b == null) w.UShort(0xFFFF);
                    else { w.UShort(b.Length); w.Bytes(b); }
                }
            }
        }

        /// <summary>A value as FOR XML writes it into an attribute.</summary>
        static string XmlText(object v)
        {
            string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss.FFF", CultureInfo.InvariantCulture)
                     : v is bool ? ((bool)v ? "1" : "0")
                     : v is byte[] ? Convert.ToBase64String((byte[])v)
                     : Convert.ToString(v, CultureInfo.InvariantCulture);
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// The batch's statements: split at ';' outside quotes and brackets, before the SET options that the
        /// client puts round a command without a ';' of its own, and before the child SELECTs that SqlBuilder
        /// puts after a blank line.
        /// </summary>
        static IEnumerable<string> Split(string batch)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < batch.Length; i++)
            {
                char c = batch[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == ';' || Regex.IsMatch(batch.Substring(i), @"^(\sSET\s+(FMTONLY|NO_BROWSETABLE)\s|\n\nSELECT\s)", RegexOptions.IgnoreCase))
                {
                    parts.Add(sb.ToString());
                    sb.Clear();
                    if (c == ';') continue;
                }
                sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts.Select(p => p.Trim()).Where(p => p != "");
        }

        /// <summary>T-SQL as the library writes it, to SQLite; string literals are left alone.</summary>
        static string Translate(string sql, out string xmlRaw, out bool xmlType)
        {
            var literals = new List<string>();
            sql = Regex.Replace(sql, @"(\bN)?('(?:[^']|'')*')", m => { literals.Add(m.Groups[2].Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });

            xmlRaw = null;
            xmlType = false;
            var forXml = Regex.Match(sql, @"\s+FOR\s+XML\s+RAW\s*(\(\s*\u0001(\d+)\u0001\s*\))?\s*(,\s*TYPE\s*)?$", RegexOptions.IgnoreCase);
            if (forXml.Success)
            {
                xmlRaw = forXml.Groups[2].Success ? literals[int.Parse(forXml.Groups[2].Value)].Trim('\'') : "row";
                xmlType = forXml.Groups[3].Success;
                sql = sql.Substring(0, forXml.Index);
            }
            var top = Regex.Match(sql, @"^(\s*SELECT\s+(DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[3].Value;

            // GETDATE() here gives local time to the whole second, as SQLite text. SQL Server's
            // value keeps fractions of a second.
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Convert120(sql);

            // The select list's alias=expr items (outside parentheses, before FROM) become expr AS alias.
            var select = Regex.Match(sql, @"^\s*SELECT\s+(DISTINCT\s+)?", RegexOptions.IgnoreCase);
            if (select.Success)
            {
                var items = new List<string>();
                int depth = 0, start = select.Length, end = sql.Length;
                for (int i = start; i < sql.Length && end == sql.Length; i++)
                {
                    char c = sql[i];
                    if (c == '(') depth++;
                    else if (c == ')') depth--;
                    else if (depth == 0 && c == ',') { items.Add(sql.Substring(start, i - start)); start = i + 1; }
                    else if (depth == 0 && Regex.IsMatch(sql.Substring(i), @"^\s(FROM|WHERE|GROUP|ORDER|LIMIT|UNION)\b", RegexOptions.IgnoreCase)) end = i;
                }
                items.Add(sql.Substring(start, end - start));
                items = items.Select(it =>
                {
                    var a = Regex.Match(it, @"^\s*(\[[^\]]+\]|[\w]+)\s*=(?![=])(.*)$", RegexOptions.Singleline);
                    return a.Success ? " (" + a.Groups[2].Value.Trim() + ") AS " + a.Groups[1].Value : it;
                }).ToList();
                sql = select.Value + string.Join(",", items) + sql.Substring(end);
            }
            return Regex.Replace(sql, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>CONVERT(type,x,style): a date style as text of the type's length, else CAST(x AS type).</summary>
        static string Convert120(string sql)
        {
            for (var m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase); m.Success; m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase))
            {
                var args = new List<string>();
                int depth = 0, start = m.Index + m.Length, i = start;
                for (; i < sql.Length; i++)
                {
                    char c = sql[i];
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                    else if (c == ',' && depth == 0) { args.Add(sql.Substring(start, i - start).Trim()); start = i + 1; }
                }
                args.Add(sql.Substring(start, i - start).Trim());
                var length = Regex.Match(args[0], @"\((\d+)\)");
                string x = Convert120(args[1]);
                // Any third argument is handled as style 120 (yyyy-mm-dd hh:mi:ss) whatever number
                // it holds, cut to the type's length, or to 30 when none is given. SQL Server
                // formats each style in its own way, for example 112 as yyyymmdd.
                string to = args.Count > 2
                    ? "substr(strftime('%Y-%m-%d %H:%M:%S'," + x + "),1," + (length.Success ? length.Groups[1].Value : "30") + ")"
                    : "CAST(" + x + " AS " + args[0] + ")";
                sql = sql.Substring(0, m.Index) + to + sql.Substring(Math.Min(i + 1, sql.Length));
            }
            return sql;
        }
    }
}
