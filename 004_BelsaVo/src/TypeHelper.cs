/*
 * Infers a value kind from a column or attribute name, then uses it to decide SQL quoting and to
 * copy PkElm attributes onto an object by reflection. A lowercase first letter is a type prefix,
 * which GetType strips. Otherwise the name, or its last two characters, is looked up in a fixed
 * list whose position decides the kind. 设置所有属性值到对象 passes each attribute name through GetType,
 * then sets the property or field named by the stripped name with a value converted for that kind.
 */
namespace BelsaVo
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public static class TypeHelper
    {
        /// <summary>
        /// Order matters, because positions map to kinds: 0–1 are bool, 2–3 name list, 4 time, 5
        /// date, 6–9 decimal, and 10 onward int.
        /// </summary>
        static List<string> 特殊字段名称List;

        static TypeHelper()
        {
            特殊字段名称List = new List<string>();
            特殊字段名称List.AddRange(new string[] {
                "Visible",  "Enable",
                "Depend", "Prize",
                "时间", "日期",
                "重量", "公斤",
                "单价", "金额",
                "数量", "条数", "匹数",
                "次数", "ID"
            });
        }

        public static bool IsXml(string columnName)
        {
            // Needs a non-empty name; only the l and o prefixes count as XML.
            switch (columnName[0])
            {
                case 'l':
                case 'o':
                    return true;
                default: return false;
            }
        }

        public static bool IsObj(string columnName)
        {
            return columnName.StartsWith("o");
        }

        public static bool IsList(string columnName)
        {
            return columnName.StartsWith("l");
        }
        public static bool IsNameList(string columnName)
        {
            return columnName.StartsWith("n");
        }

        /// <summary>
        /// 判断对应的字段在数据库中是否应作为数值对待（无需用'号括起来）
        /// </summary>
        public static bool IsSql数值类型(string columnName)
        {
            // Prefixes i, b, f and m are numeric. So are names ending in a list entry from
            // position 6 onward, such as 金额, and names starting with Is. Time and date suffixes
            // stay quoted. The suffix check needs at least two characters.
            switch (columnName[0])
            {
                case 'i':
                case 'b':
                case 'f':
                case 'm':
                    return true;
            }
            if (特殊字段名称List.IndexOf(columnName.Substring(columnName.Length - 2)) > 5) return true;
            if (columnName.StartsWith("Is")) return true;
            return false;
        }

        public static char GetType(ref string columnName)
        {
            // Names shorter than two characters are plain strings, and their text is left as is.
            if (columnName.Length < 2) return 's';
            char res = columnName[0];
            // A lowercase first letter is the kind itself, so "iAge" returns 'i' and leaves "Age"
            // in columnName. This check runs before the list lookup.
            if (Char.IsLower(res))
            {
                columnName = columnName.Substring(1);
                return res;
            }

            // Tries an exact match first, then the last two characters. "UserID" finds ID at
            // position 14 and returns 'i', while "IsOpen" misses both and returns 'b'.
            int i = 特殊字段名称List.IndexOf(columnName);
            if (i < 0) i = 特殊字段名称List.IndexOf(columnName.Substring(columnName.Length - 2));
            if (i < 0)
            {
                if (!columnName.StartsWith("Is"))
                    return 's';
                return 'b';
            }

            if (i <= 1) return 'b';
            if (i <= 3) return 'n';
            if (i <= 5) return i == 4 ? 't' : 'd';
            if (i > 9) return 'i';
            return 'm';
        }

        public static void 设置所有属性值到对象(PkElm source, object obj)
        {
            string name;
            char res;
            PropertyInfo p;
            FieldInfo f;
            // Source values are read by the original prefixed name; only the member lookup uses
            // the stripped name.
            foreach (var attrName in source.AttrNames)
            {
                name = attrName;
                res = TypeHelper.GetType(ref name);
                p = obj.GetType().GetProperty(name);
                // With no public property of that name, the matching public field is set instead,
                // using the same per-kind conversions as the property branch below.
                if (p == null)
                {
                    f = obj.GetType().GetField(name);
                    switch (res)
                    {
                        case 's':
                            // Plain-string kinds fill only string or enum members; members of
                            // other types are left untouched.
                            if (f.FieldType == typeof(string))
                                f.SetValue(obj, source.Attr(attrName));
                            else if (f.FieldType.IsEnum)
                                f.SetValue(obj, Enum.Parse(f.FieldType, source.Attr(attrName)));
                            break;
                        case 'i':
                            f.SetValue(obj, source.Int(attrName));
                            break;
                        case 'a':
                            f.SetValue(obj, source.GetBinary(attrName));
                            break;
                        case 'b':
                            f.SetValue(obj, source.Bool(attrName));
                            break;
                        case 'd':
                        case 't':
                            f.SetValue(obj, DateTime.Parse(source.Attr(attrName)));
                            break;
                        case 'f':
                            f.SetValue(obj, source.Float(attrName));
                            break;
                        case 'm':
                            f.SetValue(obj, decimal.Parse(source.Attr(attrName)));
                            break;
                        case 'r':
                            f.SetValue(obj, ResKey.From(source.Attr(attrName)));
                            break;
                        case 'n':
                            f.SetValue(obj, new NameList(source.Attr(attrName)));
                            break;
                        case 'o':
                            // Object and list members are created with their parameterless
                            // constructor, filled from the nested packet via SetToObject, and then
                            // assigned, replacing any existing instance.
                            var node = f.FieldType.GetConstructor(Type.EmptyTypes).Invoke(null);
                            source.AttrObj(attrName).SetToObject(node);
                            f.SetValue(obj, node);
                            break;
                        case 'l':
                            var collection = f.FieldType.GetConstructor(Type.EmptyTypes).Invoke(null);
                            source.AttrList<PkElm>(attrName).SetToObject(collection);
                            f.SetValue(obj, collection);
                            break;
                        default:
                            // A lowercase prefix outside this set, such as x, ends here with an
                            // exception.
                            throw Gbl.Exception("无法识别的字段类型前缀：" + res);
                    }
                    continue;
                }
                // Property path, with the same conversions as the field branch; the null argument
                // means the property is not indexed.
                switch (res)
                {
                    case 's':
                        if (p.PropertyType == typeof(string))
                            p.SetValue(obj, source.Attr(attrName), null);
                        else if (p.PropertyType.IsEnum)
                            p.SetValue(obj, Enum.Parse(p.PropertyType, source.Attr(attrName)), null);
                        break;
                    case 'i':
                        p.SetValue(obj, source.Int(attrName), null);
                        break;
                    case 'a':
                        p.SetValue(obj, source.GetBinary(attrName), null);
                        break;
                    case 'b':
                        p.SetValue(obj, source.Bool(attrName), null);
                        break;
                    case 'd':
                    case 't':
                        p.SetValue(obj, DateTime.Parse(source.Attr(attrName)), null);
                        break;
                    case 'f':
                        p.SetValue(obj, source.Float(attrName), null);
                        break;
                    case 'm':
                        p.SetValue(obj, decimal.Parse(source.Attr(attrName)), null);
                        break;
                    case 'r':
                        p.SetValue(obj, ResKey.From(source.Attr(attrName)), null);
                        break;
                    case 'n':
                        p.SetValue(obj, new NameList(source.Attr(attrName)), null);
                        break;
                    case 'o':
                        var node = p.PropertyType.GetConstructor(Type.EmptyTypes).Invoke(null);
                        source.AttrObj(attrName).SetToObject(node);
                        p.SetValue(obj, node, null);
                        break;
                    case 'l':
                        var collection = p.PropertyType.GetConstructor(Type.EmptyTypes).Invoke(null);
                        source.AttrList<PkElm>(attrName).SetToObject(collection);
                        p.SetValue(obj, collection, null);
                        break;
                    default:
                        throw Gbl.Exception("无法识别的字段类型前缀：" + res);
                }
            }
        }
    }
}
