/*
 * Converts text into drawing, printing, numeric, boolean, enum and type values, and gives a
 * fallback value instead of an exception when the input is empty. Geometric values are
 * comma-separated parts, and a wrong part count returns the type's empty value. Bad numbers inside
 * geometry, colors and dates still throw from int.Parse, byte.Parse, float.Parse or
 * DateTime.Parse. The scalar numeric parsers use TryParse and fall back to 0. ToType and FromType
 * work as a pair that turns a type name plus text into a boxed value, and every member is static
 * with no shared state.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;

namespace BelsaVo
{
    /// <summary>
    /// 字符串解析器
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// Alias that forwards to ToRectangle, so it has the same fallbacks.
        /// </summary>
        public static Rectangle ToRect(string rectText)
        {
            return Parser.ToRectangle(rectText);
        }

        /// <summary>
        /// Alias that forwards to ToPointF.
        /// </summary>
        public static PointF ToV2(string pointText)
        {
            return Parser.ToPointF(pointText);
        }

        /// <summary>
        /// 根据规定的语法，解析"Rectangle"的子串。
        /// 该函数的对应函数是Rectangle.ToFormatString(string rectText）
        /// </summary>
        public static Rectangle ToRectangle(string rectText)
        {
            if (String.IsNullOrEmpty(rectText))
                return Rectangle.Empty;
            string[] ss = rectText.Split(',');
            // "10,20,30,40" becomes X=10, Y=20, Width=30, Height=40. Any other part count gives
            // Rectangle.Empty, and a non-integer part makes int.Parse throw.
            if (ss.Length != 4)
                return Rectangle.Empty;
            return new Rectangle(
                int.Parse(ss[0]), int.Parse(ss[1]),
                int.Parse(ss[2]), int.Parse(ss[3]));
        }

        public static Margins ToMargins(string marginsText)
        {
            // Empty text or a wrong part count falls back to the parameterless Margins rather than
            // throwing.
            if (String.IsNullOrEmpty(marginsText))
                return new Margins();
            string[] ss = marginsText.Split(',');
            if (ss.Length != 4)
                return new Margins();
            // The Margins constructor takes left, right, top, bottom in that order, so "1,2,3,4"
            // gives Left=1, Right=2, Top=3, Bottom=4.
            return new Margins(
                int.Parse(ss[0]), int.Parse(ss[1]),
                int.Parse(ss[2]), int.Parse(ss[3]));
        }

        public static PointF ToPointF(string pointText)
        {
            if (String.IsNullOrEmpty(pointText))
                return PointF.Empty;

            string[] ss = pointText.Split(',');
            if (ss.Length != 2)
                return PointF.Empty;
            // The parts are parsed as float, so "1.5,2" gives a fractional point.
            return new PointF(float.Parse(ss[0]), float.Parse(ss[1]));
        }

        /// <summary>
        /// Integer counterpart of ToPointF: "1.5,2" makes int.Parse throw here.
        /// </summary>
        public static Point ToPoint(string pointText)
        {
            if (String.IsNullOrEmpty(pointText))
                return Point.Empty;

            string[] ss = pointText.Split(',');
            if (ss.Length != 2)
                return Point.Empty;
            return new Point(int.Parse(ss[0]), int.Parse(ss[1]));
        }

        /// <summary>
        /// The point's X becomes Width and Y becomes Height, so "3,4" gives a 3 by 4 size, and bad
        /// input gives 0 by 0 through PointF.Empty.
        /// </summary>
        public static SizeF ToSizeF(string sizeText)
        {
            return new SizeF(Parser.ToPointF(sizeText));
        }

        /// <summary>
        /// Same mapping with integers through ToPoint.
        /// </summary>
        public static Size ToSize(string sizeText)
        {
            return new Size(Parser.ToPoint(sizeText));
        }

        /// <summary>
        /// Empty text gives default(DateTime), which is DateTime.MinValue. Non-empty text that
        /// cannot be parsed throws from DateTime.Parse, unlike the numeric parsers below.
        /// </summary>
        public static DateTime ToDateTime(string dateTimeText)
        {
            if (String.IsNullOrEmpty(dateTimeText))
                return default(DateTime);

            return DateTime.Parse(dateTimeText);
        }

        /// <summary>
        /// TryParse follows the current culture's number format. Both "" and "abc" return 0, so a
        /// result of 0 cannot tell bad input from a real zero; the decimal, float and int versions
        /// behave the same way.
        /// </summary>
        public static double ToDouble(string doubleText)
        {
            if (String.IsNullOrEmpty(doubleText))
                return 0;

            double d;

            if (double.TryParse(doubleText, out d))
                return d;
            else 
                return 0;
        }

        public static decimal ToDecimal(string decimalText)
        {
            if (String.IsNullOrEmpty(decimalText))
                return 0;

            decimal d;

            if (decimal.TryParse(decimalText, out d))
                return d;
            else
                return 0;
        }

        public static float ToFloat(string floatText)
        {
            if (String.IsNullOrEmpty(floatText))
                return 0;

            float f;

            if (float.TryParse(floatText, out f))
                return f;
            else
                return 0;
        }

        public static int ToInt(string intText)
        {
            if (String.IsNullOrEmpty(intText))
                return 0;

            int i;

            if (int.TryParse(intText, out i))
                return i;
            else
                return 0;
        }

        /// <summary>
        /// 视为真的文本（不区分大小写）有："1"，"true"，"y"，"t"；
        ///    其余文本均视为假。
        /// </summary>
        public static bool ToBool(string boolText)
        {
            if (String.IsNullOrEmpty(boolText))
                return false;

            // The text is compared after upper-casing, so "True" and "t" are true while "yes" or
            // "2" are false.
            string txt = boolText.ToUpper();
            return txt == "1" || txt == "TRUE" || txt == "Y" || txt == "T";
        }

        public static Color ToColorD(string colorText)
        {
            if (String.IsNullOrEmpty(colorText))
                return Color.White;

            // A single part is treated as a color name for Color.FromName. Three parts are R,G,B
            // with full opacity, and four parts put alpha first, so "128,255,0,0" is
            // half-transparent red. Two or five or more parts give White, and byte.Parse throws
            // for values outside 0..255.
            string[] ss = colorText.Split(',');
            if (ss.Length == 1)
                return Color.FromName(colorText);
            if (ss.Length != 3 && ss.Length != 4)
                return Color.White;
            if (ss.Length == 3)
                return Color.FromArgb(byte.Parse(ss[0]), byte.Parse(ss[1]), byte.Parse(ss[2]));
            return Color.FromArgb(byte.Parse(ss[0]), byte.Parse(ss[1]), byte.Parse(ss[2]), byte.Parse(ss[3]));
        }

        /// <summary>
        /// Color.FromArgb throws ArgumentException for components outside 0..255.
        /// </summary>
        public static Color ToColorD(int r, int g, int b)
        {
            return Color.FromArgb(r, g, b);
        }

        public static Color ToColorD(int a, int r, int g, int b)
        {
            return Color.FromArgb(a, r, g, b);
        }

        public static StringFormat ToStringFormat(string txt)
        {
            // Maps the layout keywords to a StringFormat. Unknown text, including null, reaches
            // the default non-wrapping format.
            switch (txt)
            {
                case "左上": return new StringFormat() { FormatFlags = StringFormatFlags.NoWrap };
                case "左上自动换行": return new StringFormat();
                case "左上自动缩小": return new StringFormat() { FormatFlags = StringFormatFlags.NoWrap };
                case "左边": return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
                // XOR toggles NoWrap on whatever format Gbl.GetStringFormat returns, so a format
                // with NoWrap set comes back able to wrap.
                case "左边自动换行": { var sf = Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center); sf.FormatFlags ^= StringFormatFlags.NoWrap; return sf; }
                case "左边自动缩小": return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
                case "左下": return Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Far);
                case "上边": return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Near);
                case "中间": return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Center);
                case "中间自动缩小": return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Center);
                case "下边": return Gbl.GetStringFormat(StringAlignment.Center, StringAlignment.Far);
                case "右上": return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Near);
                case "右边": return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Center);
                case "右下": return Gbl.GetStringFormat(StringAlignment.Far, StringAlignment.Far);
                default: return new StringFormat() { FormatFlags = StringFormatFlags.NoWrap };
            }
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here. An unknown name raises ArgumentException, which is
        /// caught, reported on the console and turned into default(T); other exception types still
        /// propagate.
        /// </summary>
        public static T ToEnum<T>(string enumTypeText)
        {
            try
            {
                if (String.IsNullOrEmpty(enumTypeText))
                    return default(T);
                return (T)Enum.Parse(typeof(T), enumTypeText);
            }
            catch (ArgumentException)
            {
                Console.WriteLine("Warning: Parser.ToEnum<" + typeof(T) + "> 无法解释的信息：" + enumTypeText);
                return default(T);
            }
        }

        /// <param name="text">使用标准格式的文本</param>
        public static object FromType(string text, Type type)
        {
            // Supports exactly five types. A string is returned as is, numbers go through the
            // tolerant parsers so bad text yields 0, and any other type throws.
            if (type == typeof(string)) return text;
            if (type == typeof(int)) return Parser.ToInt(text);
            if (type == typeof(decimal)) return Parser.ToDecimal(text);
            if (type == typeof(float)) return Parser.ToFloat(text);
            if (type == typeof(double)) return Parser.ToDouble(text);
            throw Gbl.Exception();
        }

        public static Type ToType(string typeText)
        {
            // Names are case-sensitive, so "int" throws. The five names match the types FromType
            // accepts.
            switch (typeText)
            {
                case "String": return typeof(string);
                case "Int": return typeof(int);
                case "Decimal": return typeof(decimal);
                case "Float": return typeof(float);
                case "Double": return typeof(double);
            }
            throw Gbl.Exception();
        }

        public static T ToObject<T>(string standardText)
        {
            // Any exception from the converter, including one for a type it cannot convert from
            // text, yields default(T).
            var cvt = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                return (T)cvt.ConvertFromString(standardText);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static string FromComplexText(string txt, string part)
        {
            // Reads key:value pairs, so "a:1,b:2" with part "b" returns "2". The first matching
            // key wins, and null is returned when no key matches.
            foreach (string s in txt.Split(','))
            {
                string[] ss = s.Split(':');
                if (ss[0] == part)
                    return ss[1];
            }
            return null;
        }



    }
}
