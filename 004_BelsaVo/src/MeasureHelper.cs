/*
 * Measures text with one shared Graphics created on a 1×1 bitmap, so sizing needs no visible
 * control. Besides thin MeasureString wrappers, GetString splits off the longest prefix of a
 * string that fits a given width.
 */
namespace BelsaVo
{
    using System.Drawing;

    public static class MeasureHelper
    {

        public static Graphics g;
        private static Bitmap bmp;

        static MeasureHelper()
        {
            bmp = new Bitmap(1, 1);
            g = Graphics.FromImage(bmp);
        }

        public static SizeF Measure(string txt, Font font)
        {
            return g.MeasureString (txt, font);
        }
        public static SizeF Measure(string txt, Font font, int width)
        {
            return g.MeasureString(txt, font, width);
        }

        public static SizeF Measure(string txt, Font font, int width, StringFormat sf)
        {
            return g.MeasureString(txt, font, width, sf);
        }

        public static float MeasureHeight(Font font)
        {
            // The sample mixes Latin capitals and CJK characters so the measured height covers
            // both kinds of glyph.
            return g.MeasureString("ABCG字体", font).Height;
        }

        /// <summary>
        /// 返回文本中能放进 maxWidth 的最大字符串，并去掉返回的字符串。
        /// </summary>
        public static string GetString(ref string txt, Font font, int maxWidth)
        {
            var source = txt;
            var min = 0; // min 为确定长度够，max为确定长度不够
            var max = txt.Length + 1;
            int i = txt.Length / 2; // 设置从中点开始尝试
            // Text of zero or one character is returned whole without being measured.
            if (max <= 2)
            {
                txt = "";
                return source;
            }

            float len;
            // Binary search on prefix length, where min is known to fit and max is known not to.
            // For 10 characters where 6 fit, it tries 5 (fits), 8 (no), 6 (fits) and 7 (no), then
            // settles on 6. If no single character fits, i ends at 0, giving "" and leaving txt
            // unchanged.
            while (true)
            {
                len = g.MeasureString(source.Substring(0, i), font).Width;
                if (len <= maxWidth)
                {
                    if (i == max - 1) break;
                    min = i;
                }
                else
                {
                    if (i == min + 1)
                    {
                        i = min;
                        break;
                    }
                    max = i;
                }
                i = (min + max) / 2;
            }

            var result = txt.Substring(0, i);
            txt = txt.Substring(i);
            return result;
        }

    }
}
