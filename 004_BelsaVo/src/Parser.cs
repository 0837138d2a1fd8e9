/*
 * Turns configuration text into drawing, printing, numeric, enum and type values, mostly from
 * comma-separated fields. The methods keep no state. ToSizeF and ToSize reuse the point parsers,
 * and FromType dispatches to the numeric parsers for the types that ToType names. Empty or badly
 * shaped input generally yields a neutral value such as an empty struct, zero, false, white or
 * default. Fields that do split correctly are read with strict Parse calls, so a non-numeric field
 * throws rather than falling back.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace BelsaVo
{
    /// <summary>
    /// 提供把字符串解释为真正的值的类
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// Expects x,y,width,height, so "10,20,300,40" gives X=10, Y=20, Width=300, Height=40. Any
        /// other field count gives Rectangle.Empty, but a non-integer field throws FormatException
        /// from int.Parse.
        /// </summary>
        public static Rectangle ToRectangle(string rectText)
        {
            if (string.IsNullOrEmpty(rectText))
            {
                return Rectangle.Empty;
            }

            var items = rectText.Split(',');
            if (items.Length != 4)
            {
                return Rectangle.Empty;
            }

            return new Rectangle(int.Parse(items[0]), int.Parse(items[1]), int.Parse(items[2]), int.Parse(items[3]));
        }
        /// <summary>
        /// Fields reach the Margins constructor in its own order of left, right, top, bottom, so
        /// "5,6,7,8" sets Left=5, Right=6, Top=7, Bottom=8.
        /// </summary>
        public static Margins ToMargins(string marginsText)
        {
            if (string.IsNullOrEmpty(marginsText)) {
                // The parameterless Margins constructor sets 100 on every side, so empty or
                // malformed text yields those margins, not zero.
                return new Margins();
            }

            var items = marginsText.Split(',');
            if (items.Length != 4) {
                return new Margins();
            }

            return new Margins(int.Parse(items[0]), int.Parse(items[1]), int.Parse(items[2]), int.Parse(items[3]));
        }
        public static PointF ToPointF(string pointText)
        {
            if (string.IsNullOrEmpty(pointText))
            {
                return PointF.Empty;
            }

            var items = pointText.Split(',');
            if (items.Length != 2)
            {
                return PointF.Empty;
            }

            // Parsed with float.Parse, so "1.5,2" gives a fractional point.
            return new PointF(float.Parse(items[0]), float.Parse(items[1]));
        }
        /// <summary>
        /// Same shape as ToPointF but read with int.Parse, so "1.5,2" throws FormatException
        /// instead of giving a fractional point.
        /// </summary>
        public static Point ToPoint(string pointText)
        {
            if (string.IsNullOrEmpty(pointText)) {
                return Point.Empty;
            }

            var items = pointText.Split(',');
            if (items.Length != 2) {
                return Point.Empty;
            }

            return new Point(int.Parse(items[0]), int.Parse(items[1]));
        }
        /// <summary>
        /// The point's X becomes Width and its Y becomes Height, so "120,40" gives a 120 by 40
        /// size. Empty or malformed text gives a zero size.
        /// </summary>
        public static SizeF ToSizeF(string sizeText)
        {
            return new SizeF(Parser.ToPointF(sizeText));
        }
        public static Size ToSize(string sizeText)
        {
            return new Size(Parser.ToPoint(sizeText));
        }
        /// <summary>
        /// Empty text gives default(DateTime), the minimum value. Other text goes to DateTime.Parse
        /// with the current culture and throws if it cannot be read, unlike the numeric parsers
        /// below.
        /// </summary>
        public static DateTime ToDateTime(string dateTimeText)
        {
            if (string.IsNullOrEmpty(dateTimeText))
            {
                return default(DateTime);
            }

            return DateTime.Parse(dateTimeText);
        }
        /// <summary>
        /// Unreadable text and text equal to zero both return 0, so "abc" and "0" cannot be told
        /// apart. The next three methods behave the same way.
        /// </summary>
        public static double ToDouble(string doubleText)
        {
            if (string.IsNullOrEmpty(doubleText))
            {
                return 0;
            }

            double ret;
            if (double.TryParse(doubleText, out ret))
            {
                return ret;
            }

            return 0;
        }
        public static decimal ToDecimal(string decimalText)
        {
            if (string.IsNullOrEmpty(decimalText)) {
                return 0;
            }

            decimal ret;
            if (decimal.TryParse(decimalText, out ret)) {
                return ret;
            }

            return 0;
        }
        public static float ToFloat(string floatText)
        {
            if (string.IsNullOrEmpty(floatText))
            {
                return 0;
            }

            float ret;
            if (float.TryParse(floatText, out ret))
            {
                return ret;
            }

            return 0;
        }
        
        /// <summary>
        /// Out-of-range text such as "99999999999" fails TryParse and also returns 0.
        /// </summary>
        public static int ToInt(string intText)
        {
            if (string.IsNullOrEmpty(intText))
            {
                return 0;
            }

            int ret;
            if (int.TryParse(intText, out ret))
            {
                return ret;
            }

            return 0;
        }
        /// <summary>
        /// ToUpper folds case, so "true", "t", "y" and "1" are true. All other text, including
        /// "yes", is false.
        /// </summary>
        public static bool ToBool(string boolText)
        {
            if (string.IsNullOrEmpty(boolText))
            {
                return false;
            }

            var s = boolText.ToUpper();
            return s == "1" || s == "TRUE" || s == "Y" || s == "T";
        }
        /// <summary>
        /// Takes one color name, "r,g,b", or "a,r,g,b" with alpha first, so "128,255,0,0" is
        /// half-transparent red. Two fields, or five or more, give white, and a field above 255
        /// throws from byte.Parse.
        /// </summary>
        public static Color ToColorD(string colorText)
        {
            if (string.IsNullOrEmpty(colorText))
            {
                return Color.White;
            }

            var items = colorText.Split(',');
            if (items.Length == 1)
            {
                // An unknown name gives a color whose ARGB value is 0, not the white used for
                // empty text.
                return Color.FromName(colorText);
            }

            if (items.Length != 3 && items.Length != 4)
            {
                return Color.White;
            }

            if (items.Length == 3)
            {
                return Color.FromArgb(byte.Parse(items[0]), byte.Parse(items[1]), byte.Parse(items[2]));
            }
            else
            {
                return Color.FromArgb(byte.Parse(items[0]), byte.Parse(items[1]), byte.Parse(items[2]), byte.Parse(items[3]));
            }
        }
        /// <summary>
        /// FromArgb throws ArgumentException for any component outside 0 to 255. These overloads do
        /// no clamping.
        /// </summary>
        public static Color ToColorD(int r, int g, int b)
        {
            return Color.FromArgb(r, g, b);
        }
        public static Color ToColorD(int a, int r, int g, int b)
        {
            return Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// Maps Chinese alignment names, some with auto-wrap or auto-shrink variants, to a
        /// StringFormat. Null or any unmatched text falls through to the same no-wrap format as
        /// "左上".
        /// </summary>
        public static System.Drawing.StringFormat ToStringFormat(string txt)
        {
            switch (txt)
            {
                case "左上":
                    return new System.Drawing.StringFormat()
                    {
                        FormatFlags = System.Drawing.StringFormatFlags.NoWrap,
                    };
                case "左上自动换行":
                    return new System.Drawing.StringFormat();
                // StringFormat has no shrink flag, so each auto-shrink name returns the same
                // format as its plain counterpart.
                case "左上自动缩小":
                    return new System.Drawing.StringFormat()
                    {
                        FormatFlags = System.Drawing.StringFormatFlags.NoWrap,
                    };
                case "左边":
                    return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
                case "左边自动换行":
                    {
                        var format = Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
                        // XOR flips NoWrap: it clears the flag if Gbl.GetStringFormat set it, and
                        // sets it otherwise.
                        format.FormatFlags = format.FormatFlags ^ StringFormatFlags.NoWrap;
                        return format;
                    }
                case "左边自动缩小":
                    return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
                case "左下":
                    return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Far);
                case "上边":
                    return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Near);
                case "中间":
                    return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Center);
                case "中间自动缩小":
                    return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Center);
                case "下边":
                    return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Far);
                case "右上":
                    return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Near);
                case "右边":
                    return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Center);
                case "右下":
                    return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Far);
            }

            return new System.Drawing.StringFormat()
            {
                FormatFlags = System.Drawing.StringFormatFlags.NoWrap,
            };
        }
        /// <summary>
        /// Enum.Parse is case-sensitive and accepts numeric text, so "2" yields the value 2 even if
        /// no member has it. An unknown name logs a warning and returns default(T).
        /// </summary>
        public static T ToEnum<T>(string enumTypeText)
        {
            try
            {
                if (string.IsNullOrEmpty(enumTypeText))
                {
                    return default(T);
                }

                return (T)Enum.Parse(typeof(T), enumTypeText);
            }
            catch (ArgumentException)
            {
                Console.WriteLine("Warning: Parser.ToEnum<" + typeof(T) + "> 无法解释的信息：" + enumTypeText);
                return default(T);
            }
        }
        /// <summary>
        /// Handles the types ToType returns. A string passes through unchanged, the numeric types
        /// use the lenient parsers so bad text becomes 0, and any other type throws.
        /// </summary>
        public static object FromType(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(int))
            {
                return ToInt(text);
            }
            if (type == typeof(decimal))
            {
                return ToDecimal(text);
            }
            if (type == typeof(float))
            {
                return ToFloat(text);
            }
            if (type == typeof(double))
            {
                return ToDouble(text);
            }

            throw Gbl.Exception();
        }
        /// <summary>
        /// Names match exactly, so "Int" gives typeof(int) but "int" throws.
        /// </summary>
        public static Type ToType(string typeText)
        {
            switch (typeText)
            {
                case "String":
                    return typeof(string);
                case "Int":
                    return typeof(int);
                case "Decimal":
                    return typeof(decimal);
                case "Float":
                    return typeof(float);
                case "Double":
                    return typeof(double);
            }

            throw Gbl.Exception();
        }
        /// <summary>
        /// Uses the TypeConverter registered for T, so ToObject&lt;Color&gt;("Red") goes through
        /// ColorConverter. Any exception, including one from a type with no string conversion,
        /// returns default(T).
        /// </summary>
        public static T ToObject<T>(string standardText)
        {
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            try
            {
                return (T)converter.ConvertFromString(standardText);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
        /// <summary>
        /// Reads one value from "key:value,key:value" text, so ("w:10,h:20", "h") gives "20". The
        /// first matching key wins, only the text up to a second colon is kept ("t:10:30" gives
        /// "10"), and a missing key gives null.
        /// </summary>
        public static string FromComplexText(string txt, string part)
        {
            var members = txt.Split(',');
            foreach (var m in members)
            {
                var items = m.Split(':');
                if (items[0] == part)
                {
                    return items[1];
                }
            }

            return null;
        }
    }
}
