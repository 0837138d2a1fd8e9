/*
 * Assigns each resource a short ID (RID) and packs paired files into single buffers. A RID is
 * built by the RidRule entry for the resource's type. It consists of one prefix character, three
 * values taken from a sampled content hash, and two values that encode the content length on a
 * compressed 0..3599 scale, so an approximate length can be read back from the RID alone. The
 * static Is/Get helpers classify a RID by its first character, and the Make/Parse pairs write and
 * read an 8-byte-headed layout that joins PNG with XML or joins two sound files. The copy routine
 * brings newer files from the project AppData folder into the product location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;

namespace BelsaVo
{
    /// <summary>
    /// 给资源分配ID，并打包用的类
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// 棋盘的数量
        /// </summary>
        public const int FigureCount = 6;

        /// <summary>
        /// PhotoWidth also serves as the 100 boundary of the first RID length segment in RidRule,
        /// so changing it moves that boundary too.
        /// </summary>
        public const int PhotoWidth = 100;
        public const int PhotoHeight = 150;
        public const int FaceWidth = 53;
        public const int FaceHeight = 51;

        //减少读成员耦合：封装一下RootDir
        private static string RootDir = Path.Combine(Application.StartupPath, "AppData");

        /// <summary>
        /// Pairs a ResType with its one-character RID prefix; Res.TypeList exposes the rules only
        /// through this base type.
        /// </summary>
        public class TypeInfo
        {
            public ResType Type;
            public string Prefix;
        }

        public class RidRule : TypeInfo
        {
            /// <summary>
            /// 值100 is the byte length reached at code 100, and 因子100 is bytes per code below it;
            /// for example, Png图标 with lower 2000 gets 因子100 = 20.
            /// </summary>
            public int 值100, 因子100;
            public int 值3100;
            public int 值3590;
            /// <summary>
            /// 因子3100 sets the quadratic growth between codes 100 and 3099, and 值3590 is the length
            /// where the top, linear segment starts.
            /// </summary>
            public double 因子3100;

            /// <summary>
            /// 特别注意：此内容的顺序为 Code Block 一致的顺序！
            /// </summary>
            static public List<RidRule> TypeList { get; private set; }

            /// <summary>
            /// Lookups elsewhere use Single on Type or Prefix, so each type and each prefix must
            /// appear exactly once. Digit prefixes are text rules, and Is文本 relies on digits
            /// sorting below 'A'.
            /// </summary>
            static RidRule()
            {
                TypeList = new List<RidRule> {
                    new RidTextRule("1", ResType.Txt字符串,	200,	60000 ),
                    new RidTextRule("2", ResType.Xml文本,	400,	60000 ),
                    new RidTextRule("3", ResType.Csx代码文本,	400,	60000 ),
                    new RidTextRule("4", ResType.Sgf围棋文本,	400,	60000 ),
                    new RidTextRule("5", ResType.Sgf象棋文本,	400,	60000 ),
                    new RidTextRule("6", ResType.Sgf国象文本,	400,	60000 ),
                    new RidTextRule("7", ResType.Sgf国跳文本,	400,	60000 ),
                    new RidTextRule("8", ResType.Sgf故事文本,	400,	60000 ),
                    
                    new RidRule("A", ResType.Png图标, 2000, 62000 ),
                    new RidRule("B", ResType.Png图像, 50000,	950000 ),
                    new RidRule("D", ResType.Bmp图像,	20000,	1520000 ),
                    new RidRule("E", ResType.Jpg图像,	4000,	604000 ),
                    new RidRule("F", ResType.Tif图像,	4000,	604000 ),
                    new RidRule("G", ResType.Gif图像,	4000,	604000 ),
                    
                    new RidRule("H", ResType.Pnx混合图像,20000,	1520000 ),
                    
                    new RidRule("J", ResType.Wav声音, 100000, 3100000 ),
                    new RidRule("K", ResType.Wma声音,	20000,	1520000 ),
                    new RidRule("L", ResType.Mp3声音,	20000,	1520000 ),
                    
                    new RidRule("P", ResType.Wmv视频,	100000,	10100000 ),

                    new RidRule("S", ResType.Swf动画,	50000,	6050000 ),
                    new RidRule("T", ResType.Xnb资源,	10000,	3010000 ),
                    new RidRule("U", ResType.Dll资源,	50000,	3050000 ),
                    new RidRule("V", ResType.Exe资源,	10000,	1510000 ),
                    new RidRule("Z", ResType.Res其他资源,10000,	1510000 )
                };
            }

            /// <summary>
            /// Round-trips sample lengths through Make文件长度 and Get文件长度 for the filtered prefixes.
            /// "C" and "M" have no rule, so eight types print. A "*" marks codes in the quadratic
            /// 100..3099 segment, and a "?" marks relative error above 0.1%.
            /// </summary>
            public static void Test()
            {
                var list123 = new[] { 10, 205, 1915, 2041, 2205, 12023, 16047, 19205, 20018, 48023, 50027, 51808, 52033, 100033, 110026, 300637, 800000, 1010000, 1900000, 2900000, 10000000, 30000000, 100000000, };
                foreach (var tt in TypeList.Where(_ => new[] { "1", "2", "A", "B", "C", "E", "J", "M", "P", "U" }.Contains(_.Prefix)))
                {
                    Console.WriteLine("类型 " + tt.Type + "(" + tt.Prefix + ") 分布值：(临界值:" + tt.值100 + "," + tt.值3100 + "," + tt.值3590 + ")");
                    foreach (int len in list123)
                    {
                        var len3600 = tt.Make文件长度(len);
                        var newlen = tt.Get文件长度(len3600);
                        var 误差 = (((float)newlen - (float)len) / len);
                        Console.WriteLine((len3600 >= PhotoWidth && len3600 < 3100 ? " *" : "  ") + len + " => " + len3600 + " => " + newlen + ", 误差:" + (Math.Abs(误差) > 0.001f ? "?" : null) + 误差);
                    }
                }
            }

            /// <summary>
            /// For Png图标 (2000, 62000), 因子3100 = 57000·2/3000² ≈ 0.012667, chosen so that code 3100
            /// maps exactly to upper: 2000 + 3000 + 3000²·0.012667/2 = 62000. 值3590 = 62000 +
            /// 240100·39 = 9,425,900, where 240100 = 490² keeps the third segment continuous at
            /// code 3590.
            /// </summary>
            public RidRule(string prefix, ResType type, int lower, int upper)
            {
                this.Type = type;
                this.Prefix = prefix;
                值100 = lower;
                因子100 = lower / PhotoWidth;
                值3100 = upper;
                因子3100 = (upper - lower - 3000) * 2.0 / 3000.0 / 3000.0;
                值3590 = 值3100 + (int)(240100 * (1 + 因子3100 * 3000));
            }

            /// <summary>
            /// Null content gives a null RID. Text rules inherit this byte overload as well.
            /// Splitting the code by 60 yields two values, each 0..59, because Make文件长度 caps the
            /// code at 3599.
            /// </summary>
            public string GetRID(byte[] content)
            {
                if (content == null)
                    return null;
                int len3600 = Make文件长度(content.Length);
                return Prefix + GetCRC123(content) + Gbl.SetN60(len3600 / 60) + Gbl.SetN60(len3600 % 60);
            }

            /// <summary>
            /// Only RidTextRule overrides this, so MakeRID with string content on a non-text type
            /// throws the exception that Gbl.Exception() builds.
            /// </summary>
            virtual public string GetRID(string content)
            {
                throw Gbl.Exception();
            }

            /// <summary>
            /// Reads indexes 4 and 5, which assumes the prefix and each hash value occupy one
            /// character. It rebuilds the code as n1·60 + n2 and then expands it to a byte length.
            /// </summary>
            public int GetLength(string rid)
            {
                char c1 = rid[4];
                char c2 = rid[5];
                int n1 = Gbl.GetN60(c1);
                int n2 = Gbl.GetN60(c2);
                int len3600 = n1 * 60 + n2;
                return Get文件长度(len3600);
            }

            /// <summary>
            /// RID -> 文件长度
            /// </summary>
            private int Get文件长度(int len3600)
            {
                // Works in four continuous segments. Below 100 the length is linear, up to 值100.
                // From 100 to 3099 it is quadratic, up to 值3100. From 3100 to 3589 it is quadratic
                // from 值3100. From 3590 it adds 20% of 值3590 per code. For example, Png图标 code
                // 1147 gives 2000 + 1047 + (int)6942.6 = 9989.
                if (len3600 < PhotoWidth)
                    return len3600 * 因子100;
                else if (len3600 < 3100)
                {
                    len3600 = len3600 - PhotoWidth;
                    return 值100 + len3600 + (int)(len3600 * len3600 * 因子3100 / 2);
                }
                else if (len3600 < 3590)
                {
                    len3600 = len3600 - 3100;
                    return 值3100 + (int)(len3600 * len3600 * (1 + 因子3100 * 3000));
                }
                else
                {
                    len3600 = len3600 - 3590;
                    return (int)(值3590 * (1f + len3600 * 0.2f));
                }
            }

            /// <summary>
            /// 文件长度 -> RID
            /// </summary>
            protected int Make文件长度(int len)
            {
                // Inverts the segments of Get文件长度 with integer truncation, so lengths round-trip
                // only approximately. For example, Png图标 length 10000 gives code 1147, which reads
                // back as 9989 (−0.11%).
                if (len < 值100)
                    return len / 因子100;
                else if (len < 值3100)
                {
                    if (因子3100 == 0)
                        return len - PhotoWidth + 值100;
                    // Solves x + 因子3100·x²/2 = xLen for x ≥ 0. Because delta = 6000·√(1 +
                    // 2·因子3100·xLen), the expression (delta − 6000)/(6000·因子3100) equals (√(1 +
                    // 2·f·xLen) − 1)/f. For example, len = 值100 gives xLen 0 and code 100.
                    double xLen = len - 值100;
                    double delta = Math.Sqrt(36000000 + 24000 * xLen * 因子3100 * 3000);
                    var result = (int)((delta - 6000) / (2 * 因子3100 * 3000) + 100);
                    return result;
                }
                else if (len < 值3590)
                {
                    if (因子3100 == 0)
                        return (int)Math.Sqrt(len - 值3100) + 3100;
                    // Takes the square root of the excess over 值3100 scaled by 因子3100·3000; len =
                    // 值3100 gives code 3100.
                    double xLen = len - 值3100;
                    var result = (int)Math.Sqrt(xLen / 因子3100 / 3000) + 3100;
                    return result;
                } // 大文件，不需求很精确
                else
                {
                    // Inverts the top branch of Get文件长度. For example, len = 2·值3590 gives 5 + 3590
                    // = 3595. The cap of 3599 keeps both RID length values within 0..59.
                    float a = len - 值3590;
                    int rid = (int)(a / (0.2f * 值3590)) + 3590;
                    return Math.Min(3599, rid);
                }
            }

            private string GetCRC123(byte[] source)
            {
                // Reduces the unsigned hash modulo 216000 and splits it into three values of
                // 0..59. For example, 7384 gives 7384/3600 = 2, then (184)/60 = 3, then 7384 % 60
                // = 4.
                int all = (int)((uint)GetCRC123_Core(source) % (3600 * 60));
                int hour = all % 3600;
                int min = all % 60;
                return Gbl.SetN60(all / 3600).ToString() + Gbl.SetN60(hour / 60) + Gbl.SetN60(min);
            }
            private int GetCRC123_Core(byte[] source)
            {
                // Hashes at most the first 2,000,000 bytes. Each batch reads total bytes, and step
                // grows to 3, 7, 15 and so on after each batch, so the front of the data is
                // sampled densely. For example, 50000 bytes reads indexes 0..19999 at step 1, then
                // 10000 bytes from 20000 at step 3, ending at index 50000.
                int hash = 0;
                int len = Math.Min(2000000, source.Length);
                int total = ((len > 500000) ? 10000 : 20000); // 开头计算密度大些，减少对结尾几字节的依赖
                int step = 1;
                int scan = 0;
                while (true)
                {
                    for (int i = 0; i < total; i++)
                    {
                        hash = 31 * hash + source[scan];  // 尽量选择非2的幂数的因子。如果hash运算符改为^，那么这个数最好为2^(n+1)-1; x 2^n - 1;
                        scan += step;
                        if (scan >= len)
                            return hash;
                    }
                    step = 2 * step + 1; //step = 2 ^ (n + 1) - 1;
                }
            }
        }
        /// <summary>
        /// A rule for string content: the length code counts characters rather than bytes, and the
        /// hash comes from string.GetHashCode instead of the sampled byte hash.
        /// </summary>
        public class RidTextRule : RidRule
        {

            public RidTextRule(string prefix, ResType type, int lower, int upper)
                : base(prefix, type, lower, upper)
            {
            }

            private string GetCRC123(string source)
            {
                // Uses the same modulo-216000 split into three 0..59 values as the byte version.
                int all = (int)((uint)source.GetHashCode() % (3600 * 60));
                int hour = all % 3600;
                int min = all % 60;
                return Gbl.SetN60(all / 3600).ToString() + Gbl.SetN60(hour / 60) + Gbl.SetN60(min);
            }

            override public string GetRID(string content)
            {
                int len3600 = Make文件长度(content.Length);
                string crcResult = GetCRC123(content);
                return Prefix + crcResult + Gbl.SetN60(len3600 / 60) + Gbl.SetN60(len3600 % 60);
            }
        }

        /// <summary>
        /// Yields the same rule objects in table order, typed as TypeInfo.
        /// </summary>
        static public IEnumerable<TypeInfo> TypeList
        {
            get
            {
                foreach (RidRule rr in RidRule.TypeList) yield return rr;
            }
        }

        /// <summary>
        ///  数据资源
        /// </summary>
        public static bool Is未定义数据(string rid)
        {
            return rid.EndsWith("00000");
        }

        /// <summary>
        /// "Txt文本 字符串 Xml文本 Csx代码文本 Sgf文本 资源块";
        /// </summary>
        public static bool Is文本(string rid)
        {
            // The text prefixes '1'..'8' all sort below 'A', so any text rule matches here.
            return rid[0] < 'A';
        }

        /// <summary>
        /// "围棋 象棋 四国象棋 国标象棋 国际象棋 跳棋 六子棋 黑白棋文本";
        /// </summary>
        public static bool Is棋谱(string rid)
        {
            return rid[0] >= '4' && rid[0] <= '8';
        }
        /// <summary>
        /// "Xml文本";
        /// </summary>
        public static bool IsXml(string rid)
        {
            return rid[0] == '2';
        }

        /// <summary>
        /// "Png图标 Png图像 Bmp图像 Jpg图像 Tif图像 Gif图像";
        /// </summary>
        public static bool Is图像(string rid)
        {
            // Of the defined prefixes, this covers A, B, D, E, F and G, and excludes H (Pnx).
            return rid[0] >= 'A' && rid[0] < 'H';
        }
        /// <summary>
        /// "Pnx混合图像";
        /// </summary>
        public static bool IsPnx(string rid)
        {
            return rid[0] == 'H';
        }

        /// <summary>
        /// "Wav声音 Wma声音 Mp3声音"
        /// </summary>
        public static bool Is声音(string rid)
        {
            // Of the defined prefixes, 'I'..'N' covers J, K and L.
            return rid[0] > 'H' && rid[0] <= 'N';
        }
        /// <summary>
        /// "Wmv视频 Avi视频 Mpx视频"
        /// </summary>
        public static bool Is视频(string rid)
        {
            // Of the defined prefixes, 'P'..'R' covers only P.
            return rid[0] > 'O' && rid[0] <= 'R';
        }

        /// <summary>
        /// "其他资源");
        /// </summary>
        public static bool Is其他(string rid)
        {
            return rid[0] == 'Z';
        }

        public static bool Is文本内容(string resText)
        {
            // Classifies raw resource text by its first character: '(' for Sgf, '<' or '&' for
            // Xml.
            return resText[0].In('(', '<', '&');
        }
        public static bool IsXml资源(string resText)
        {
            return resText[0].In('<', '&');
        }
        public static bool IsSgf资源(string resText)
        {
            return resText[0] == '(';
        }

        #region 转换函数

        /// <summary>
        /// 文本转二进制数据
        /// </summary>
        public static byte[] Text2Bytes(string content)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "ab" becomes 4 bytes. Bytes2Text and
            // the mixed-image XML use the same encoding.
            return System.Text.Encoding.Unicode.GetBytes(content);
        }

        /// <summary>
        /// 二进制数据转文本
        /// </summary>
        public static string Bytes2Text(byte[] content)
        {
            return System.Text.Encoding.Unicode.GetString(content);
        }
        public static string MakeRID(ResType type, byte[] content)
        {
            // Single throws when the type has no rule or has more than one.
            var rr = RidRule.TypeList.Single(r => r.Type == type);
            return rr.GetRID(content);
        }
        public static string MakeRID(ResType type, string content)
        {
            var rr = RidRule.TypeList.Single(r => r.Type == type);
            return rr.GetRID(content);
        }

        public static int GetLength(string rid)
        {
            try
            {
                // The RID must start with a known prefix; otherwise Single throws and the
                // exception is rethrown.
                return RidRule.TypeList.Single(r => rid.StartsWith(r.Prefix)).GetLength(rid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResType GetType(string rid)
        {
            // Only the first character of the RID is compared against the prefixes.
            return TypeList.Single(r => r.Prefix == rid.Substring(0, 1)).Type;
        }

        public static string Get字母前缀(ResType type)
        {
            return TypeList.Single(r => r.Type == type).Prefix;
        }

        public static ResType GetTypeFromFileExt(string path)
        {
            // Takes the last three characters without checking for a dot, so "a.PNG" yields "PNG",
            // which is compared case-insensitively.
            string ext = path.Substring(path.Length - 3);
            if (string.Equals(ext, "png", StringComparison.CurrentCultureIgnoreCase)) // 与GetFileExt不一样，要保证后续一定存储为Png格式 
            {
                // PNG files of 50000 bytes or less are classed as icons (prefix A), and larger
                // ones as images (prefix B).
                if (new FileInfo(path).Length <= 50000)
                    return ResType.Png图标;
                return ResType.Png图像;
            }
            if (string.Equals(ext, "sgf", StringComparison.CurrentCultureIgnoreCase))
            {//sgf棋谱用特殊处理：根据开头APP[和GM[两个标记
                string content = File.ReadAllText(path);
                // A GM[ or GaMe[ tag decides the type: 1 gives 围棋, 7 gives 象棋, 90 gives 故事, and
                // any other value throws. Without a tag, DzData.项目 decides.
                if (content.Contains("GM[") || content.Contains("GaMe["))
                {
                    if (content.Contains("GM[1]") || content.Contains("GaMe[1]")) return ResType.Sgf围棋文本;
                    if (content.Contains("GM[7]") || content.Contains("GaMe[7]")) return ResType.Sgf象棋文本;
                    if (content.Contains("GM[90]")) return ResType.Sgf故事文本;
                    throw Gbl.Exception("不可识别的Sgf文件内容！");
                }
                switch (DzData.项目)
                {
                    case "围棋": return ResType.Sgf围棋文本;
                    case "象棋": return ResType.Sgf象棋文本;
                    case "国象": return ResType.Sgf国象文本;
                    default: throw Gbl.Exception();
                }
            }
            // Returns the first ResType, in enum order, whose name starts with the extension; for
            // example, "jpg" matches Jpg图像.
            foreach (ResType rt in Enum.GetValues(typeof(ResType)))
            {
                if (rt.ToString().StartsWith(ext, StringComparison.CurrentCultureIgnoreCase))
                    return rt;
            }
            return ResType.Res其他资源;
        }

        public static string GetFileExt(string rid)
        {
            if (rid == null)
                return null;
            // Maps by prefix character. 'M' yields "mpx" although the table has no M rule, and any
            // unlisted character yields "Z".
            char first = rid[0];
            switch (first)
            {
                case '1': return "txt";
                case '2': return "xml";
                case '3': return "csx";
                case '4': case '5': case '6': case '7': case '8': return "sgf";
                case 'A': case 'B': return "png";
                case 'D': return "bmp";
                case 'E': return "jpg";
                case 'F': return "tif";
                case 'G': return "gif";
                case 'H': return "pnx";
                case 'J': return "wav";
                case 'K': return "wma";
                case 'L': return "mp3";
                case 'M': return "mpx";
                case 'P': return "wmv";
                case 'S': return "swf";
                case 'T': return "xnb";
                case 'U': return "dll";
                case 'V': return "exe";
                default: return "Z";
            }

        }

        /// <summary>
        /// 获取保存本类文件的本地路径前缀（不含RootDir根目录部分）
        /// </summary>
        public static string Get项目资源路径前缀(ResType type)
        {
            // Returns the subfolder name under RootDir, and several types share a folder. A type
            // not listed here throws.
            switch (type)
            {
                case ResType.Txt字符串: return "Misc";
                case ResType.Xml文本: return "Xml";
                case ResType.Sgf围棋文本: return "Sgf";
                case ResType.Sgf象棋文本: return "Sgf";
                case ResType.Sgf国象文本: return "Sgf";
                case ResType.Sgf国跳文本: return "Sgf";
                case ResType.Sgf故事文本: return "Sgf";
                case ResType.Csx代码文本: return "Csx";
                case ResType.Png图标: return "Pic";
                case ResType.Png图像: return "Pic";
                case ResType.Bmp图像: return "Pic";
                case ResType.Jpg图像: return "Pic";
                case ResType.Tif图像: return "Pic";
                case ResType.Gif图像: return "Pic";
                case ResType.Pnx混合图像: return "Pnx";
                case ResType.Wav声音: return "Snd";
                case ResType.Wma声音: return "Snd";
                case ResType.Mp3声音: return "Snd";
                case ResType.Wmv视频: return "Misc";
                case ResType.Swf动画: return "Misc";
                case ResType.Xnb资源: return "Misc";
                case ResType.Dll资源: return "Misc";
                case ResType.Exe资源: return "Misc";
                case ResType.Res其他资源: return "Misc";
                default: throw Gbl.Exception((string)null);
            }
        }

        /// <summary>
        /// 分析棋谱字符串中的资源引用
        /// </summary>
        /// <param name="sgfText"></param>
        /// <returns></returns>
        public static List<ResKey> GetSgf嵌入的资源(string sgfText)
        {
            var list = new List<ResKey>();
            if (string.IsNullOrEmpty(sgfText))
                return list;

            // The first alternative matches "[@Rk:" and lazily captures up to and including the
            // first ',', '|' or ']'. The second matches "SND" followed by optional whitespace and
            // a bracketed value. Singleline lets '.' cross newlines.
            var ms = Regex.Matches(sgfText, @"(?<Key>\[@Rk:)(?<Values>.*?[,|\]])|(?<Key>SND)(?<Values>\s*\[.*?\])", RegexOptions.Singleline);
            foreach (Match m in ms)
            {
                string key = m.Groups["Key"].Value;
                string valueTxt = m.Groups["Values"].Value;
                // "[@Rk:xyz]" captures "xyz]", and dropping the last character gives "xyz".
                // "SND[abc]" captures "[abc]", and dropping the first and last characters gives
                // "abc".
                var rk = (ResKey)(key == "SND" ? valueTxt.Substring(1, valueTxt.Length - 2) : valueTxt.Substring(0, valueTxt.Length - 1));
                // Skips a key when an earlier one has the same non-null Name and Prefix, or the
                // same non-null RID.
                if (!list.Exists(r => (r.Name != null && r.Name == rk.Name && r.Prefix == rk.Prefix) || (rk.RID != null && r.RID == rk.RID)))
                    list.Add(rk);
            }

            return list;
        }

        /// <summary>
        /// 分析Xml字符串中的资源引用
        /// </summary>
        /// <param name="prefix">唯一标识资源的无顺序Attribute属性前缀。方法默认为”r“前缀。例如：sourse, rectUp, rectDown</param>
        /// <param name="xmlText"></param>
        /// <returns></returns>
        public static List<ResKey> GetXml嵌入的资源(string xmlText, string prefix = "r")
        {
            var list = new List<ResKey>();
            // Matches attributes whose name begins with prefix after whitespace; for example, with
            // "r", ` rectUp="x"` captures "x".
            foreach (Match m in Regex.Matches(xmlText, @"\s+" + prefix + @"\w*\s*=\s*""(?<Val>[^""]+)"))
            {
                string svalue = m.Groups["Val"].Value;
                // Deduplication relies on ResKey's own equality.
                if (!list.Contains((ResKey)svalue))
                    list.Add((ResKey)svalue);
            }
            return list;
        }
        #endregion

        #region 资源混合文件的构建与解析
        //资源混合文件的主要用途是配合Image精灵控件的使用
        public static int 混合图像DefaultHead = 0x4757545C;
        /// <summary>
        /// The two header values differ so that each Parse method rejects the other kind of buffer.
        /// </summary>
        public static int 混合声音DefaultHead = 0x4757575C;


        /// <summary>
        /// 构造混合图像Buffer
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] Make混合图像Buffer(string path)
        {
            string path1 = path + ".png";
            string path2 = path + ".xml";
            byte[] bPng = File.ReadAllBytes(path1);
            string sbXml = File.ReadAllText(path2);
            return Make混合图像Buffer(bPng, sbXml);
        }
        /// <summary>
        /// 构造混合图像Buffer
        /// </summary>
        /// <param name="pngContent"></param>
        /// <param name="xmlContent"></param>
        /// <returns></returns>
        public static byte[] Make混合图像Buffer(byte[] pngContent, string xmlContent)
        {
            byte[] xmlBuf = System.Text.Encoding.Unicode.GetBytes(xmlContent);
            // The layout is: header (4 bytes), XML byte length (4 bytes), UTF-16 XML, then PNG
            // bytes. For example, XML "ab" gives 12 bytes plus the PNG length. A null PNG leaves
            // only the header and XML.
            int bufLen = 8 + xmlBuf.Length + (pngContent == null ? 0 : pngContent.Length);
            byte[] totalBuf = new byte[bufLen];
            Gbl.Int2Bytes(混合图像DefaultHead, totalBuf, 0);
            Gbl.Int2Bytes(xmlBuf.Length, totalBuf, 4);
            xmlBuf.CopyTo(totalBuf, 8);
            if (pngContent != null)
                pngContent.CopyTo(totalBuf, 8 + xmlBuf.Length);
            return totalBuf;
        }
        /// <summary>
        /// 解析混合图像Buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="xmlContent"></param>
        /// <param name="png"></param>
        /// <returns></returns>
        public static bool Parse混合图像Buffer(byte[] buf, out string xmlContent, out Image png)
        {
            byte[] pngBuf;
            if (!Parse混合图像Buffer(buf, out xmlContent, out pngBuf))
            { png = null; return false; }
            // The XML is split off first, and only the remaining bytes are turned into an Image by
            // BmpHelper.
            png = BmpHelper.Bytes2Bitmap(pngBuf);
            return true;
        }
        /// <summary>
        /// 解析混合图像Buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="xmlContent"></param>
        /// <param name="png"></param>
        /// <returns></returns>
        public static bool Parse混合图像Buffer(byte[] buf, out string xmlContent, out byte[] png)
        {
            // Everything after the XML block is treated as PNG. A buffer made with a null PNG
            // therefore yields an empty array here.
            if (Gbl.Bytes2Int(buf) != 混合图像DefaultHead)
            { xmlContent = null; png = null; return false; }
            int xmlLen = Gbl.Bytes2Int(buf, 4);
            xmlContent = System.Text.Encoding.Unicode.GetString(buf, 8, xmlLen);
            int pngLen = buf.Length - xmlLen - 8;
            png = new byte[pngLen];
            Array.Copy(buf, 8 + xmlLen, png, 0, pngLen);
            return true;
        }

        /// <summary>
        /// 构造混合声音Buffer
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] Make混合声音Buffer(string path)
        {
            string path1 = path + ".xsb";
            string path2 = path + ".xwb";
            byte[] bXsb = File.ReadAllBytes(path1);
            byte[] bXwb = File.ReadAllBytes(path2);
            // Uses the same 8-byte layout as the mixed image, with the xsb length in the second
            // slot and the xwb bytes after it.
            byte[] totalBuf = new byte[8 + bXsb.Length + bXwb.Length];
            Gbl.Int2Bytes(混合声音DefaultHead, totalBuf, 0);
            Gbl.Int2Bytes(bXsb.Length, totalBuf, 4);
            bXsb.CopyTo(totalBuf, 8);
            bXwb.CopyTo(totalBuf, 8 + bXsb.Length);
            return totalBuf;
        }
        /// <summary>
        /// 解析混合声音Buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="xsbContent"></param>
        /// <param name="xwbContent"></param>
        /// <returns></returns>
        public static bool Parse混合声音Buffer(byte[] buf, out byte[] xsbContent, out byte[] xwbContent)
        {
            if (Gbl.Bytes2Int(buf) != 混合声音DefaultHead)
            { xsbContent = null; xwbContent = null; return false; }
            // The stored length splits the data into xsb bytes and the xwb remainder.
            int xmlLen = Gbl.Bytes2Int(buf, 4);
            xsbContent = new byte[xmlLen];
            Array.Copy(buf, 8, xsbContent, 0, xmlLen);
            int pngLen = buf.Length - xmlLen - 8;
            xwbContent = new byte[pngLen];
            Array.Copy(buf, 8 + xmlLen, xwbContent, 0, pngLen);
            return true;
        }
        #endregion

        #region 同步项目资源目录到AppData

        static internal void 校验项目资源()
        {
        }

        static internal void 复制项目下AppData文件夹的资源到实际的AppData位置(string localDir/*AppData下面的位置*/)
        {
            //复制资源
            string sourceDir = RootDir;
            // A null localDir means the top-level call on RootDir itself; recursive calls pass a
            // path relative to RootDir.
            if (localDir != null)
                sourceDir = Path.Combine(sourceDir, localDir);
            if (!Directory.Exists(sourceDir)) return;

            if (localDir != null)
            {
                // A target folder is created only for subfolders; the top-level call creates none
                // here.
                string targetDir = Path.Combine(AppData.ProductPath, localDir);
                if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
            }

            string 警告说明 = null;
            foreach (string filePath in Directory.GetFiles(sourceDir))//处理文件
            {
                // Removing RootDir plus a backslash leaves the path relative to AppData, which
                // GetProductPath maps to the product location.
                string didPath = filePath.Replace(RootDir + @"\", "");
                string targetPath = AppData.GetProductPath(didPath);

                if (!File.Exists(targetPath))
                    File.Copy(filePath, targetPath, true);
                else
                {//智能源文件对比
                    // Uses a 10-second window. If the source is 15 s newer, it is copied over the
                    // target. If the target is 15 s newer, a warning is added. Within ±10 s,
                    // nothing happens.
                    var diff = File.GetLastWriteTime(filePath) - File.GetLastWriteTime(targetPath);
                    if (diff.TotalSeconds > 10) //弱比较
                        File.Copy(filePath, targetPath, true);
                    else if (diff.TotalSeconds < (-10))
                        警告说明 += "警告！AppData 中文件 " + targetPath + " 比项目位置的文件新。" + Environment.NewLine;
                }
            }
            // Warnings are shown once per folder level, before its subfolders are processed.
            if (警告说明 != null)
                Gbl.Show(警告说明);
            foreach (string subDir in Directory.GetDirectories(sourceDir))//递归处理子目录
            {
                string didPath = subDir.Replace(RootDir + @"\", "");
                复制项目下AppData文件夹的资源到实际的AppData位置(didPath);
            }
        }
        #endregion

        public static string GetXmlElementName(ResType type)
        {
            // Uses the first three characters of the enum name; for example, Png图像 gives "Png" and
            // Sgf围棋文本 gives "Sgf".
            return type.ToString().Substring(0, 3);
        }
        public static string GetXmlElementName(string rid)
        {
            return GetXmlElementName(GetType(rid));
        }

        public static bool Is需要压缩(string rid)
        {
            char first = rid[0];
            // True for the text prefixes, for D through J (D, E, F, G, H, J) and for T onwards (T,
            // U, V, Z). False for A, B, K, L, P and S.
            return first < 'A' || first >= 'D' && first <= 'J' || first >= 'T';
        }

        #region 旧版本的补充函数

        public static Res8.Type ToResType8(string oldid)
        {
            // Maps only the listed first characters to Res8.Type; any other character throws.
            switch (oldid[0])
            {
                case '2': return Res8.Type.Xml配置;
                case '4': return Res8.Type.Sgf围棋;
                case '8': return Res8.Type.Sgf故事;
                case 'A': case 'B': return Res8.Type.Png图像;
                case 'D': return Res8.Type.Bmp图像;
                case 'G': return Res8.Type.Gif图像;
                case 'H': return Res8.Type.Pnx图像;
                case 'L': return Res8.Type.Mp3声音;
                case 'P': return Res8.Type.Wmv视频;
                case 'U': return Res8.Type.Dll资源;
            }
            throw Gbl.Exception();
        }

        #endregion
    }
}
