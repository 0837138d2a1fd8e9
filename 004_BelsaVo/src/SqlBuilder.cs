/*
 * Turns an element tree of SqlBuilder nodes into the text of one SQL query. It reads the query
 * parts from attributes (Select, Table, Where, Group, Having, Order, Relation, XmlRaw) and from
 * Field, Where and nested SqlBuilder child nodes. Sql refills the per-instance Results list in
 * clause order, then adds UNION ALL parts, ORDER BY, FOR XML RAW and the text of Child builders.
 * FormatResults joins the pieces, wrapping near 120 characters through FormatMerge. A Child
 * builder's FROM clause joins against its parent's query rebuilt by SqlWithoutOrder, which
 * reenters the parent while the parent's own Sql is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo
{
    public class SqlBuilder : ElmBase<SqlBuilder>
    {
        /// <summary>
        /// Pieces of the query for the build in progress, in output order; null until Sql or
        /// SqlWithoutOrder first runs, and replaced by a new list on each build.
        /// </summary>
        List<string> Results;

        protected List<ElmBase<SqlBuilder>> _Debug子节点和复杂属性信息 { get { return base._Debug子节点和复杂属性信息; } }
        public bool Is请求等待 { get { return Bool("Is请求等待"); } }

        /// <summary>
        /// Only a top builder, one with no parent or with a parent that is not a SqlBuilder node,
        /// gets ORDER BY without XmlRaw; nested Union and Child builders do not.
        /// </summary>
        bool IsTop
        {
            get { return Parent == null || Parent.NodeName != "SqlBuilder"; }
        }
        public bool HasChild
        {
            get { return FindChild(sb => sb.NodeName == "SqlBuilder" && sb.Type == "Child") != null; }
        }
        /// <summary>
        /// Reads the Relation attribute of the first nested SqlBuilder that has one, split at the
        /// colon into the two comma lists that GetRelationCondition pairs up; null when no such
        /// child exists.
        /// </summary>
        public string[] Relations
        {
            get
            {
                var sb = FindChild(o => o.NodeName == "SqlBuilder" && o.HasAttr("Relation"));
                if (sb == null) return null;
                return sb.Attr("Relation").Split(':');
            }
        }

        /// <summary>
        /// With no Select attribute the result is SELECT *. Otherwise every Field child whose Key
        /// equals a whole entry of the comma list replaces that entry with Caption=Val, or with
        /// Caption=(Sql) when Val is null; Select "a,b" and a Field with Key b, Caption n and Val 1
        /// give "a,n=1".
        /// </summary>
        string SelectToken
        {
            get
            {
                string s = Attr("Select");
                if (s == null) return "SELECT *";

                string[] ss = null;

                foreach (var field in ChildrenByNodeName("Field"))
                {
                    // The list is split only when at least one Field child exists; with none, ss
                    // stays null and the attribute is used as written.
                    if (ss == null) ss = s.Split(',');

                    int i = ss.IndexOf(field.Key);
                    if (i >= 0)
                    {
                        if (field.Val != null)
                            ss[i] = field.Caption + "=" + field.Val;
                        else
                            ss[i] = field.Caption + "=(" + field.Sql + ")";
                    }
                }

                string ss1 = null;
                // Appending the null separator to a null ss1 turns it into an empty string on the
                // first entry, so ss1.Length is safe; once the next entry would take the text past
                // 120 characters, FormatMerge puts a space or line break after the comma.
                if (ss == null) ss1 += s;
                else foreach (var s2 in ss) { ss1 += ss1 == null ? null : ","; if (ss1.Length + s2.Length > 120) FormatMerge(ref ss1, s2); else ss1 += s2; }


                // For XML output each entry ending in 日期 is wrapped in
                // CONVERT(varchar(10),...,120), the SQL Server style that at ten characters keeps
                // yyyy-mm-dd: "a日期" becomes "a日期=CONVERT(varchar(10),a日期,120)" and "a日期=t.b日期"
                // becomes "a日期=CONVERT(varchar(10),(t.b日期),120)".
                if (HasAttr("XmlRaw"))
                {
                    ss = ss1.Split(',');
                    for (int i = 0; i < ss.Count(); i++)
                    {
                        string s1 = ss[i];
                        if (s1.EndsWith("日期"))
                        {
                            // Clearing ss1 marks that an entry changed, so it is rebuilt from ss
                            // below; with no date entry the joined text, line breaks included, is
                            // kept.
                            if (ss1 != null) ss1 = null;
                            if (s1.Contains("="))
                            {
                                var sa = s1.Substring(0, s1.IndexOf("="));
                                var sb = s1.Substring(s1.IndexOf("=") + 1);
                                s1 = sa + "=CONVERT(varchar(10),(" + sb + "),120)";
                            }
                            else s1 = s1 + "=CONVERT(varchar(10)," + s1 + ",120)";
                            ss[i] = s1;
                        }
                    }
                    if (ss1 == null)
                        foreach (var s1 in ss) ss1 += (ss1 == null ? null : ",") + s1;

                }

                return "SELECT " + ss1;
            }
        }
        string HavingToken { get { return Gbl.NullOrPrefix(Attr("Having"), "HAVING "); } }
        string GroupToken { get { return Gbl.NullOrPrefix(Attr("Group"), "GROUP BY "); } }
        string OrderToken { get { return Gbl.NullOrPrefix(Attr("Order"), "ORDER BY "); } }

        /// <summary>
        /// No Table attribute gives no FROM clause. A nested builder whose Type starts with Source
        /// becomes a derived table aliased by Table. Otherwise a non-Child builder reads the table
        /// directly, and a Child builder joins its parent's query on GetRelationCondition.
        /// </summary>
        string TableToken
        {
            get
            {
                string ss = Attr("Table");
                if (ss == null) return null;

                var sb = FindChild(o => o.NodeName == "SqlBuilder" && o.Type.StartsWith("Source"));
                if (sb != null)
                    return "FROM (" + sb.Sql + ") " + ss;

                if (Type != "Child")
                    return "FROM " + ss;

                string s = GetRelationCondition();

                // The parent's text is built with only the standard clauses, since a plain ORDER
                // BY is not accepted inside a derived table in SQL Server.
                return "FROM " + ss + " JOIN (" + Parent.SqlWithoutOrder + ") " + Parent.Attr("Table") + " ON " + s;
            }
        }
        /// <summary>
        /// Pairs the Relation lists by position, with parent columns before the colon and own
        /// columns after: Relation "a,b:c,d" with parent Table P and own Table C gives "P.a=C.c AND
        /// P.b=C.d". The attribute must hold a colon, and the second list must have at least as
        /// many entries as the first.
        /// </summary>
        string GetRelationCondition()
        {
            var rr = Attr("Relation").Split(':');
            var rs = rr[0].Split(',');
            var rp = rr[1].Split(',');
            string s1 = null;
            for (int i = 0; i < rs.Length; i++)
            {
                if (s1 != null) s1 += " AND ";
                s1 += Parent.Attr("Table") + "." + rs[i] + "=" + Attr("Table") + "." + rp[i];
            }
            return s1;
        }
        /// <summary>
        /// ANDs the Where attribute with the Val of every Where child, skipping empty ones, and
        /// prefixes WHERE only to a non-empty result; otherwise the attribute's own value, null
        /// when absent, is returned.
        /// </summary>
        string WhereToken
        {
            get
            {
                string ss = Attr("Where");
                foreach (var sb in ChildrenByNodeName("Where"))
                {
                    var s = sb.Val;
                    if (String.IsNullOrEmpty(s)) continue;

                    ss = ss == null ? s : ss + " AND " + s;
                }
                if (!String.IsNullOrEmpty(ss)) return "WHERE " + ss;
                return ss;
            }
        }
        /// <summary>
        /// Works by side effect: every Child builder's full Sql, after two line breaks, goes into
        /// Results. Source and Union children are handled by TableToken and Sql, and any other
        /// Type, null included, throws.
        /// </summary>
        string SubBuilders
        {
            get
            {
                string s = null;
                foreach (var sb in ChildrenByNodeName("SqlBuilder"))
                {
                    switch (sb.Type)
                    {
                        case "Source":
                            break;
                        case "Union":
                            break;
                        case "Child":
                            //判断是大家类：FROM (SqlBulder1) AS T JOIN (SqlBulder2) AS T2 ON xxx
                            //小类子父关系
                            AddResult("\n\n" + sb.Sql);
                            break;
                        default:
                            throw Gbl.Exception();
                    }
                }

                return s;
            }
        }


        public string Sql
        {
            get
            {
                MakeStandardResults();
                foreach (var sb in ChildrenByNodeName("SqlBuilder"))
                    if (sb.Type == "Union") AddResult("UNION ALL " + sb.Sql);
                if (IsTop || HasAttr("XmlRaw")) AddResult(OrderToken);
                if (HasAttr("XmlRaw")) AddResult("FOR XML RAW('" + Attr("XmlRaw") + "'),TYPE");

                // SubBuilders returns null and works by calling AddResult itself, so child parts
                // land after ORDER BY and FOR XML.
                AddResult(SubBuilders);
                return FormatResults();
            }
        }

        /// <summary>
        /// Called on the parent from a Child's TableToken while the parent's Sql is still filling
        /// Results, so the list is saved and put back; without that the parent would lose its
        /// UNION, ORDER BY and FOR XML parts.
        /// </summary>
        string SqlWithoutOrder
        {
            get
            {
                var saved = Results;
                MakeStandardResults();

                var s = FormatResults();
                Results = saved;
                return s;
            }
        }
        void MakeStandardResults()
        {
            Results = new List<string>();
            AddResult(SelectToken);
            AddResult(TableToken);
            AddResult(WhereToken);
            AddResult(GroupToken);
            AddResult(HavingToken);
        }

        public void AddWhere(string val)
        {
            if (string.IsNullOrEmpty(val)) return;
            AppendChild("Where").SetAttr("Val", val);
        }
        /// <summary>
        /// Removes each named field from the Select, Group, Having and Order lists unless no names
        /// are given or the condition holds the case-sensitive text LIKE past its first character:
        /// AddCondition("a=1","a") drops a, and AddCondition("a LIKE 'x%'","a") keeps it.
        /// </summary>
        public void AddCondition(string val, params string[] fieldNames)
        {
            if (string.IsNullOrEmpty(val)) return;
            AppendChild("Where").SetAttr("Val", val);
            if (fieldNames == null || fieldNames.Length == 0 || val.IndexOf("LIKE") > 0) return;
            foreach (var key in fieldNames)
            {
                RemoveField("Select", key);
                RemoveField("Group", key);
                RemoveField("Having", key);
                RemoveField("Order", key);
            }
        }
        public void RemoveField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return;
            RemoveField("Select", fieldName);
            RemoveField("Group", fieldName);
            RemoveField("Having", fieldName);
            RemoveField("Order", fieldName);
        }
        public void RemoveFieldList(params string[] fields)
        {
            foreach (var fd in fields)
                RemoveField(fd);
        }
        /// <summary>
        /// An exact entry match wins; otherwise exactly one entry starting with fieldName= is
        /// taken, and zero or several such entries leave the attribute unchanged. Removing b from
        /// "a,b=t.b,c" leaves "a,c".
        /// </summary>
        public void RemoveField(string attrName, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return;
            var val = Attr(attrName);
            if (string.IsNullOrEmpty(val)) return;

            var f = val.Split(',');
            int index = f.IndexOf(fieldName);
            if (index < 0)
            {
                var ss = f.Where(s => s.StartsWith(fieldName + "="));
                if (ss == null || ss.ToList().Count != 1) return;
                index = f.IndexOf(ss.ToList()[0]);
                if (index < 0) return;
            }

            string str = null;
            for (int i = 0; i < f.Length; i++)
                if (i != index) Gbl.AddMsgSeperateComma(ref str, f[i]);

            SetAttr(attrName, str);
        }

        void AddResult(string txt)
        {
            if (txt == null) return;
            Results.Add(txt);
        }

        string FormatResults()
        {
            string s = null;
            foreach (var r in Results)
                FormatMerge(ref s, r);
            return s;
        }

        /// <summary>
        /// j measures rt's last line (counting its break) and k the first line of s. Either one
        /// over 120 means a line break, and a sum under 120 means a space. Otherwise the shorter
        /// one decides: up to 20 a space, from 40 a break, a space in between. j=100,k=30 gives a
        /// space; j=80,k=50 gives a break.
        /// </summary>
        static void FormatMerge(ref string rt, string s)
        {
            const int NL = 120;
            if (rt == null)
            {
                rt = s;
                return;
            }
            int i = rt.LastIndexOf('\n');
            int j = i < 0 ? rt.Length : rt.Length - i;   //当前行（rt左边的）长度
            i = s.IndexOf('\n');
            int k = i < 0 ? s.Length : i;                //待连接项（右边的第一行）长度
            if (j > NL || k > NL) { rt = rt + "\n" + s; return; }    //换行
            if ((j + k) < NL) { rt = rt + " " + s; return; }

            if ((Math.Min(j, k)) <= (NL / 6)) { rt = rt + " " + s; return; }

            if ((Math.Min(j, k)) >= (NL / 3)) { rt = rt + "\n" + s; return; }
            rt = rt + " " + s;
        }

    }
}
