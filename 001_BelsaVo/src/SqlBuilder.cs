/*
 * Builds SQL SELECT text from an element tree. A SqlBuilder node's attributes Select, Table,
 * Where, Group, Having, Order, XmlRaw and Relation give the clauses, and Field and Where children
 * refine them. Nested SqlBuilder children of type Source, Union or Child are compiled recursively:
 * Source becomes a derived table in FROM, Union is appended with UNION ALL, and Child is emitted
 * as a separate statement joined to the parent's query through Relation. Sql fills the
 * per-instance Results list clause by clause, and FormatResults joins it, wrapping lines near 120
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo
{
    /// <summary>
    /// Sql 构建器
    /// </summary>
    /// <seealso cref="BelsaVo.ElmBase{BelsaVo.SqlBuilder}" />
    public class SqlBuilder : ElmBase<SqlBuilder>
    {
        protected List<ElmBase<SqlBuilder>> _Debug子节点和复杂属性信息
        {
            get { return base._Debug子节点和复杂属性信息; }
        }

        public bool Is请求等待 { get { return Bool("Is请求等待"); } }

        List<string> Results;

        /// <summary>
        /// True for a root builder or one whose parent is not a SqlBuilder node; only such
        /// builders, or XmlRaw ones, get ORDER BY in Sql.
        /// </summary>
        bool IsTop
        {
            get
            {
                if (Parent == null)
                    return true;

                return Parent.NodeName != "SqlBuilder";
            }
        }

        public bool HasChild
        {
            get
            {
                return FindChild(
                    sb => sb.NodeName == "SqlBuilder" && sb.Type == "Child")
                        != null;
            }
        }

        /// <summary>
        /// Splits the Relation attribute of the first SqlBuilder child that has one at ':'; null
        /// when no child has it.
        /// </summary>
        public string[] Relations
        {
            get
            {
                var up = FindChild(
                    sb => sb.NodeName == "SqlBuilder"
                            && sb.HasAttr("Relation"));

                if (up == null)
                    return null;

                return up.Attr("Relation").Split(':');
            }
        }

        string SelectToken
        {
            get
            {
                // Without a Select attribute every column is selected and Field children are
                // ignored.
                var select = Attr("Select");
                if (select == null)
                    return "SELECT *";

                string[] selFields = null;

                foreach (var @field in ChildrenByNodeName("Field"))
                {
                    if (selFields == null)
                        selFields = select.Split(',');

                    // A Field child whose Key is an entry of the Select list replaces that entry
                    // with Caption=Val, or Caption=(Sql) when Val is null; Select "A,B" with a
                    // Field of Key "B", Caption "Total" and Val "1" gives "A,Total=1".
                    var id = selFields.IndexOf(@field.Key);
                    if (id >= 0)
                    {
                        if (@field.Val != null)
                            selFields[id] = @field.Caption + "=" + @field.Val;
                        else
                            selFields[id] = @field.Caption + "=(" + @field.Sql + ")";
                    }
                }

                string sql = null;
                if (selFields == null)
                    sql += select;
                else
                {
                    // The comma is appended before the length check, so when a line would pass 120
                    // characters FormatMerge places the next field after the comma by its own
                    // spacing rules.
                    foreach (var s in selFields)
                    {
                        sql += sql == null ? null : ",";
                        if (sql.Length + s.Length > 120)
                        {
                            FormatMerge(ref sql, s);
                        }
                        else
                            sql += s;
                    }
                }

                if(HasAttr("XmlRaw"))
                {
                    selFields = sql.Split(',');
                    for(int si=0;si<selFields.Count();si++)
                    {
                        string sfield = selFields[si];
                        // Under XmlRaw each field ending in 日期 is wrapped in
                        // CONVERT(varchar(10),...,120), which in SQL Server keeps the yyyy-mm-dd
                        // part: "D日期=expr" becomes "D日期=CONVERT(varchar(10),(expr),120)" and a
                        // bare D日期 becomes "D日期=CONVERT(varchar(10),D日期,120)".
                        if (sfield.EndsWith("日期"))
                        {
                            if(sql!=null)
                                sql = null;
                            if(sfield.Contains("="))
                            {
                                string s1 = sfield.Substring(0,sfield.IndexOf("="));
                                string s2 = sfield.Substring(sfield.IndexOf("=")+1);
                                sfield = s1 + "=CONVERT(varchar(10),(" + s2 + "),120)";
                            }else
                            {
                                sfield = sfield + "=CONVERT(varchar(10)," + sfield + ",120)";
                            }
                            selFields[si] = sfield;
                        }
                    }
                    // sql is cleared only when some field was rewritten; the list is then rejoined
                    // with plain commas, and otherwise the formatted text is kept.
                    if(sql==null)
                    {
                        foreach(var sfield in selFields)
                        {
                            sql = sql + (sql==null?null:",") + sfield;
                        }
                    }
                }

                return "SELECT " + sql;
            }
        }

        string HavingToken { get { return Gbl.NullOrPrefix(Attr("Having"), "HAVING "); } }
        string GroupToken { get { return Gbl.NullOrPrefix(Attr("Group"), "GROUP BY "); } }
        string OrderToken { get { return Gbl.NullOrPrefix(Attr("Order"), "ORDER BY "); } }

        string TableToken
        {
            get
            {
                var table = Attr("Table");
                if (table == null)
                    return null;

                // With no Table attribute there is no FROM clause; a child whose Type starts with
                // Source is wrapped as a derived table aliased by this Table.
                var srcBuilder = FindChild(
                    sb => sb.NodeName == "SqlBuilder"
                            && sb.Type.StartsWith("Source"));

                if (srcBuilder != null)
                    return "FROM (" + srcBuilder.Sql + ") " + table;

                if (Type != "Child")
                    return "FROM " + table;

                // A Child builder joins its own table to the parent's query without ORDER BY,
                // aliased by the parent's Table.
                var relationCond = GetRelationCondition();

                return "FROM " + table
                     + " JOIN (" + Parent.SqlWithoutOrder + ") "
                     + Parent.Attr("Table") + " ON " + relationCond;
            }
        }

        /// <summary>
        /// Pairs the lists on both sides of ':' in Relation by position, qualifying the first with
        /// the parent's Table and the second with this Table; Relation "Pid:Id" with parent Table
        /// "T1" and own Table "T2" gives "T1.Pid=T2.Id", and further pairs are joined with AND. The
        /// second list needs at least as many entries as the first.
        /// </summary>
        string GetRelationCondition()
        {
            var databaseStr = Attr("Relation");
            var databaseAry = databaseStr.Split(':');

            var myFields = databaseAry[0].Split(',');
            var upFields = databaseAry[1].Split(',');

            string cond = null;

            for (int i = 0; i < myFields.Length; i++)
            {
                if (cond != null)
                    cond += " AND ";

                cond += Parent.Attr("Table") + "." + myFields[i]
                        + "=" + Attr("Table") + "." + upFields[i];
            }

            return cond;
        }

        string WhereToken
        {
            get
            {
                string where = Attr("Where");
                string w;

                // Combines the Where attribute and the Val of every non-empty Where child with
                // AND; with no condition the raw attribute value is returned, which is null when
                // it is absent.
                foreach (var oneWhere in ChildrenByNodeName("Where"))
                {
                    w = oneWhere.Val;
                    if (!string.IsNullOrEmpty(w))
                    {
                        where = where == null ? w : where + " AND " + w;
                    }
                }

                if (!string.IsNullOrEmpty(where))
                    return "WHERE " + where;

                return where;
            }
        }

        /// <summary>
        /// Adds Child builders directly to Results and always returns null; Source
        /// children are skipped here because TableToken uses them. Any other type throws.
        /// </summary>
        string SubBuilders
        {
            get
            {
                string sql = null;

                foreach (var oneBuilder in ChildrenByNodeName("SqlBuilder"))
                {
                    switch (oneBuilder.Type)
                    {
                        case "Source":
                            continue;
                        case "Union":
                            continue;
                        case "Child":
                            AddResult("\n\n" + oneBuilder.Sql);
                            continue;
                        default:
                            throw Gbl.Exception();
                    }
                }

                return sql;
            }
        }

        /// <summary>
        /// Order matters: standard parts, unions, ORDER BY (top or XmlRaw), FOR XML, then
        /// children. A child reading Parent.SqlWithoutOrder leaves the parent's list as it was.
        /// </summary>
        public string Sql
        {
            get
            {
                // MakeStandardResults starts a new Results list, so each read of Sql builds from
                // scratch.
                MakeStandardResults();
                foreach (var oneBuilder in ChildrenByNodeName("SqlBuilder"))
                    if (oneBuilder.Type == "Union") AddResult("UNION ALL " + oneBuilder.Sql);
                if (IsTop || HasAttr("XmlRaw"))
                    AddResult(OrderToken);
                if (HasAttr("XmlRaw"))
                    AddResult("FOR XML RAW('" + Attr("XmlRaw") + "'),TYPE");
                AddResult(SubBuilders);
                return FormatResults();
            }
        }

        string SqlWithoutOrder
        {
            get
            {
                // Reached from a Child's TableToken while this builder's Sql may be mid-build
                // (Sql, SubBuilders, child Sql, TableToken, here); restoring Results keeps the
                // clauses already collected.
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
            if (string.IsNullOrEmpty(val))
                return;

            AppendChild("Where").SetAttr("Val", val);
        }

        public void AddCondition(string val, params string[] fieldNames)
        {
            if (string.IsNullOrEmpty(val))
                return;

            AppendChild("Where").SetAttr("Val", val);
            // Unless the condition contains LIKE after its first character, every named field is
            // then dropped from the Select, Group, Having and Order lists.
            if (fieldNames == null || fieldNames.Length == 0
                    || val.IndexOf("LIKE") > 0)
                return;

            foreach (var field in fieldNames)
            {
                RemoveField("Select", field);
                RemoveField("Group", field);
                RemoveField("Having", field);
                RemoveField("Order", field);
            }
        }

        public void RemoveField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                return;

            RemoveField("Select", fieldName);
            RemoveField("Group", fieldName);
            RemoveField("Having", fieldName);
            RemoveField("Order", fieldName);
        }

        public void RemoveFieldList(params string[] fields)
        {
            foreach (var f in fields)
            {
                RemoveField(f);
            }
        }

        /// <summary>
        /// Looks for an exact entry first, then for a single entry of the form name=expression;
        /// with no match, or with several such entries, the attribute is left unchanged. Removing
        /// "B" from Select "A,B=x+1,C" keeps "A" and "C", rejoined through Gbl.AddMsgSeperateComma;
        /// merged stays null when nothing remains.
        /// </summary>
        public void RemoveField(string attrName, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
                return;

            var select = Attr(attrName);
            if (string.IsNullOrEmpty(select))
                return;

            var selFields = select.Split(',');
            var index = selFields.IndexOf(fieldName);

            if (index < 0)
            {
                var match = selFields.Where(
                    s => s.StartsWith(fieldName + "="));

                if (match == null || match.ToList().Count != 1)
                    return;

                index = selFields.IndexOf(match.ToList()[0]);

                if (index < 0)
                    return;
            }

            string merged = null;
            for (int i = 0; i < selFields.Length; i++)
            {
                if (i == index)
                    continue;

                Gbl.AddMsgSeperateComma(ref merged, selFields[i]);
            }

            SetAttr(attrName, merged);
        }

        void AddResult(string txt)
        {
            if (txt != null)
                Results.Add(txt);
        }

        string FormatResults()
        {
            string rt = null;

            foreach (var res in Results)
            {
                FormatMerge(ref rt, res);
            }

            return rt;
        }

        /// <summary>
        /// Joins s to rt with a space or a line break, comparing the length of rt's last line
        /// (counting its newline) with the length of s's first line. Either length over 120 gives a
        /// break, and a sum under 120 gives a space; otherwise a shorter side of at most 20 gives a
        /// space, at least 40 a break, and 21 to 39 a space. So 100 and 30 join with a space, and
        /// 100 and 50 with a break.
        /// </summary>
        static void FormatMerge(ref string rt, string s)
        {
            if (rt == null)
            {
                rt = s;
                return;
            }

            var lastLF = rt.LastIndexOf('\n');
            var rtLength = lastLF < 0 ? rt.Length : rt.Length - lastLF;

            var firstLF = s.IndexOf('\n');
            var sLength = firstLF < 0 ? s.Length : firstLF;

            if (rtLength > 120 || sLength > 120)
            {
                rt = rt + "\n" + s;
                return;
            }

            if (rtLength + sLength < 120)
            {
                rt = rt + " " + s;
                return;
            }

            if (Math.Min(rtLength, sLength) <= 20)
            {
                rt = rt + " " + s;
                return;
            }

            if (Math.Min(rtLength, sLength) >= 40)
            {
                rt = rt + "\n" + s;
                return;
            }

            rt = rt + " " + s;
        }

    }
}
