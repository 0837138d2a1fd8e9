/*
 * Builds and reads 8-character resource IDs (RIDs) and manages the resource files they name. A RID
 * is a one-letter type prefix, then five base-60 digits from a hash of the content, then two
 * base-60 digits that encode the content length on a piecewise scale. RidRule holds the scale for
 * each type and does the hashing. The static TypeList, filled in the static constructor, is how
 * the other members go from a type or a first letter to its rule. The remaining helpers map RIDs
 * to extensions, paths and type tests, write resources into Common8, mirror the project's AppData
 * tree into the product location, extract resource references from SGF and XML text, and pack or
 * unpack a PNG plus XML pair in one buffer with a header.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System;
using System.Text;





namespace BelsaVo
{
    /// <summary>
    /// Res8  即  Resource 8，是标识指针指向的“资源”信息总控类。
    /// <para>Res8类、Rid实例以及资源文件三者，合并为一个整体，称为“记录体”。</para>
    /// <para>记录体的实体位置，都在AppData/Common8目录下，各自的文件后缀名为xml, csx, sgf, png等。</para>
    /// <para>记录体的引用，都是8个字符的RID；记录体的类型由第一个字母指定。</para>
    /// </summary>
    public static class Res8
    {
        /// <summary>
        /// One rule per supported type, filled once by the static constructor. Lookups use Single,
        /// so each Type and each prefix must appear exactly once.
        /// </summary>
        public static List<RidRule> TypeList { get; private set; }

        /// <summary>
        /// Maps a content length onto a code from 0 to 3599 and back. The scale has nine segments,
        /// each with a step (因子) and a starting length (基值), so small files are encoded finely and
        /// large files coarsely.
        /// </summary>
        public class RidRule : TypeInfo
        {
            /// <summary>
            /// 因子N is the length step for the codes just below N, from the previous boundary up to
            /// N-1. 基值N is the length that code N stands for. For example, 因子3000 covers codes
            /// 0..2999 and 基值3000 is the length at code 3000.
            /// </summary>
            public int 因子3000, 基值3000;
            public int 因子3100, 基值3100;
            public int 因子3200, 基值3200;
            public int 因子3300, 基值3300;
            public int 因子3400, 基值3400;
            public int 因子3500, 基值3500;
            public int 因子3550, 基值3550;
            public int 因子3590, 基值3590;
            public int 因子3599, 基值3599;

            /// <summary>
            /// val3000 is the length the first 3000 codes should cover. It is floored to a multiple
            /// of 3000, and every later step is a fixed multiple of the first step.
            /// </summary>
            public RidRule(string prefix, Type type, int val3000)
            {
                this.Type = type;
                this.Prefix = prefix;

                // Worked for prefix A (6000): 因子3000=2, 基值3000=6000, 基值3100=7000, 基值3200=9000,
                // 基值3300=14000, 基值3400=24000, 基值3500=44000, 基值3550=94000, 基值3590=294000,
                // 基值3599=654000.
                因子3000 = val3000 / 3000;
                基值3000 = 因子3000 * 3000;
                因子3100 = 因子3000 * 5;
                // PhotoWidth is 100, the number of codes in each segment from 3000 up to 3500, so
                // each base adds one full segment.
                基值3100 = 基值3000 + 因子3100*PhotoWidth;
                因子3200 = 因子3000 * 10;
                基值3200 = 基值3100 + 因子3200*PhotoWidth;
                因子3300 = 因子3000 * 25;
                基值3300 = 基值3200 + 因子3300*PhotoWidth;
                因子3400 = 因子3000 * 50;
                基值3400 = 基值3300 + 因子3400*PhotoWidth;
                因子3500 = 因子3000 * PhotoWidth;
                基值3500 = 基值3400 + 因子3500*PhotoWidth;
                // The last three segments cover 50, 40 and 9 codes, hence the literal multipliers.
                因子3550 = 因子3000 * 500;
                基值3550 = 基值3500 + 因子3550*50;
                因子3590 = 因子3000 * 2500;
                基值3590 = 基值3550 + 因子3590*40;
                因子3599 = 因子3000 * 20000;
                基值3599 = 基值3590 + 因子3599*9;
            }

            /// <summary>
            /// Decodes characters 6 and 7 as two base-60 digits into a code from 0 to 3599. It
            /// returns the smallest length that encodes to that code, the start of its bucket, not
            /// the exact length. For prefix A, code 3050 gives 6000 + 10*50 = 6500.
            /// </summary>
            public int GetLength(string rid)
            {
                char ch1 = rid[6];
                char ch2 = rid[7];
                int a = Gbl.GetN60(ch1) * 60 + Gbl.GetN60(ch2);

                if (a < 3000)
                {
                    return 因子3000 * a;
                }
                else if (a < 3100)
                {
                    return 基值3000 + 因子3100 * (a - 3000);
                }
                else if (a < 3200)
                {
                    return 基值3100 + 因子3200 * (a - 3100);
                }
                else if (a < 3300)
                {
                    return 基值3200 + 因子3300 * (a - 3200);
                }
                else if (a < 3400)
                {
                    return 基值3300 + 因子3400 * (a - 3300);                    
                }
                else if (a < 3500)
                {
                    return 基值3400 + 因子3500 * (a - 3400);
                }
                else if (a < 3550)
                {
                    return 基值3500 + 因子3550 * (a - 3500);
                }
                else if (a < 3590)
                {
                    return 基值3550 + 因子3590 * (a - 3550);
                }
                else if (a < 3599)
                {
                    return 基值3590 + 因子3599 * (a - 3590);
                }
                else
                {
                    // Code 3599 and anything above it stand for 基值3599 and longer.
                    return 基值3599;
                }
            }

            /// <summary>
            /// Concatenates the prefix, five hash digits and two length digits. A null content
            /// gives null rather than a RID.
            /// </summary>
            public string GetRID(byte[] content)
            {
                if (content == null) return null;

                int 文件长度3600 = Make文件长度3600(content.Length);

                return Prefix + GetCRC12345(content) + Gbl.SetN60(文件长度3600 / 60) + Gbl.SetN60(文件长度3600 % 60);
            }

            /// <summary>
            /// Here the length counted is the number of characters, not bytes.
            /// </summary>
            public string GetRID(string content)
            {
                if (content == null) return null;

                int 文件长度3600 = Make文件长度3600(content.Length);

                return Prefix + GetCRC12345(content) + Gbl.SetN60(文件长度3600 / 60) + Gbl.SetN60(文件长度3600 % 60);
            }

            //把文件的长度，根据该类型在定义中所占的尚能编码的范围，用3600来折算，对应为[0,3599]之间的数。
            private int Make文件长度3600(int len)
            {
                // Inverse of GetLength: finds the segment holding len and divides the offset by
                // that segment's step, flooring. For prefix A, len 6505 gives 3000 + 505/10 =
                // 3050, which GetLength turns back into 6500. Any length of 基值3599 or more becomes
                // 3599.
                if (len < 基值3000)
                {
                    return len / 因子3000;
                }
                else if (len < 基值3100)
                {
                    return 3000 + (len - 基值3000) / 因子3100;
                }
                else if (len < 基值3200)
                {
                    return 3100 + (len - 基值3100) / 因子3200;
                }
                else if (len < 基值3300)
                {
                    return 3200 + (len - 基值3200) / 因子3300;
                }
                else if (len < 基值3400)
                {
                    return 3300 + (len - 基值3300) / 因子3400;
                }
                else if (len < 基值3500)
                {
                    return 3400 + (len - 基值3400) / 因子3500;
                }
                else if (len < 基值3550)
                {
                    return 3500 + (len - 基值3500) / 因子3550;
                }
                else if (len < 基值3590)
                {
                    return 3550 + (len - 基值3550) / 因子3590;
                }
                else if (len < 基值3599)
                {
                    return 3590 + (len - 基值3590) / 因子3599;
                }
                else
                {
                    return 3599;
                }
            }
            
            
            private string GetCRC12345(string source)
            {
                // Reduces the hash to 0..60^5-1, since 777600000 = 60^5. The uint cast keeps a
                // negative hash from producing a negative remainder. The lines below peel off five
                // base-60 digits, most significant first, using 60^4, 60^3, 60^2 and 60.
                int n = (int)((uint)(source.GetHashCode()) % 777600000);

                int n1 = n / 12960000;
                n %= 12960000;

                int n2 = n / 216000;
                n %= 216000;

                int n3 = n / 3600;
                n %= 3600;

                int n4 = n / 60;
                int n5 = n % 60;

                return Gbl.SetN60(n1).ToString() + Gbl.SetN60(n2) + Gbl.SetN60(n3) + Gbl.SetN60(n4) + Gbl.SetN60(n5);
            }

            //根据资源内容，获取资源本质特征，用于生成RID字符串的开头5个字符
            private string GetCRC12345(byte[] source)
            {
                // Same five-digit split as the string overload, applied to the sampled byte hash.
                int n = GetCRC12345_Core(source);

                int n1 = (int)((uint)n % 777600000);

                int n2 = n1 / 12960000;
                n1 %= 12960000;

                int n3 = n1 / 216000;
                n1 %= 216000;

                int n4 = n1 / 3600;
                n1 %= 3600;

                int n5 = n1 / 60;
                int n6 = n1 % 60;

                return Gbl.SetN60(n2).ToString() + Gbl.SetN60(n3) + Gbl.SetN60(n4) + Gbl.SetN60(n5) + Gbl.SetN60(n6);
            }

            //由byte[]类型资源计算获得的数据，与 由string 类型资源计算获得的数据，是不一样的！
            private int GetCRC12345_Core(byte[] source)
            {
                // Rolling hash n = 31*n + byte, with int wraparound. Empty input hashes to 0. Only
                // the first 2,000,000 bytes are read, so later bytes affect the RID only through
                // the length digits.
                int n = 0;
                int length = Math.Min(2000000, source.Length);                
                if (length == 0) return n;

                // The first run reads jump consecutive bytes. Each later run reads jump bytes with
                // a stride of 3, 7, 15 and so on (inc = 2*inc+1). Inputs over 500000 bytes use
                // shorter runs, so the stride grows sooner. Example: 30000 bytes are all read up
                // to 20000, then every third byte, about 3334 more, until p passes the end.
                int jump = (length > 500000) ? 10000 : 20000;
                int inc = 1;
                int p = 0;

                for (; ; )
                {
                    for (int i = 0; i < jump; ++i)
                    {
                        n = 31 * n + source[p];
                        p += inc;
                        if (p >= length) return n;
                    }
                    inc = inc * 2 + 1;
                }
            }
        }

        /// <summary>
        /// Pairs a Type with its one-letter RID prefix; RidRule adds the length scale.
        /// </summary>
        public class TypeInfo
        {
            public Type Type;
            public string Prefix;
        }

        /// <summary>
        /// The number after the letter in each member comment is the val3000 passed to RidRule in
        /// the static constructor.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 内部字母
            /// </summary>
            未定义 = 0,
            /// <summary>
            /// ('A', Xml配置, 6000), Xml文件
            /// </summary>
            Xml配置 = 1,
            /// <summary>
            /// ('B', Csx代码, 3000), 纯代码
            /// </summary>
            Csx代码 = 2,
            /// <summary>
            /// ('D', Sgf围棋, 3000), 
            /// </summary>
            Sgf围棋 = 3,
            /// <summary>
            /// ('E', Sgf象棋, 3000), 
            /// </summary>
            Sgf象棋 = 4,
            /// <summary>
            /// ('F', Sgf国象, 3000), 
            /// </summary>
            Sgf国象 = 5,
            /// <summary>
            /// ('I', Sgf故事, 3000), 
            /// </summary>
            Sgf故事 = 6,
            /// <summary>
            /// ('K', Png图像, 60000), 
            /// </summary>
            Png图像 = 7,
            /// <summary>
            /// ('M', Bmp图像, 120000), 
            /// </summary>
            Bmp图像 = 8,
            /// <summary>
            /// ('O', Gif图像, 120000), 
            /// </summary>
            Gif图像 = 9,
            /// <summary>
            /// ('P', Pnx图像, 120000), 
            /// </summary>
            Pnx图像 = 10,
            /// <summary>
            /// ('Q', Wav声音, 120000), 
            /// </summary>
            Wav声音 = 11,
            /// <summary>
            /// ('R', Wma声音, 30000), 
            /// </summary>
            Wma声音 = 12,
            /// <summary>
            /// ('S', Mp3声音, 30000), 
            /// </summary>
            Mp3声音 = 13,
            /// <summary>
            /// ('T', Swf动画, 60000), 
            /// </summary>
            Swf动画 = 14,
            /// <summary>
            /// ('U', Dll资源, 120000), 
            /// </summary>
            Dll资源 = 15,
            /// <summary>
            /// ('Y', Wmv视频, 3000000), 
            /// </summary>
            Wmv视频 = 16,
        }

        public const int FigureCount = 6;
        public const int PhotoWidth  = 100;
        public const int PhotoHeight = 150;
        public const int FaceWidth = 53;
        public const int FaceHeight = 51;

        

        
        /// <summary>
        /// Project-side AppData tree that the copy routine mirrors into the product location.
        /// </summary>
        static string RootDir = Path.Combine(Application.StartupPath, "AppData");

        /// <summary>
        /// Written into the first four bytes of a mixed-image buffer and compared on parsing to
        /// recognise the format.
        /// </summary>
        public static int 混合图像DefaultHead = 1196905564;

        /// <summary>
        /// Prefixes skip C, G, H, J, L, N, V, W, X and Z. A RID starting with one of them has no
        /// rule, so GetType, GetLength and GetFileExt fail on it.
        /// </summary>
        static Res8()
        {
            TypeList = new List<RidRule>
            {
                new RidRule("A", Type.Xml配置, 6000),
                new RidRule("B", Type.Csx代码, 3000),
                new RidRule("D", Type.Sgf围棋, 3000),
                new RidRule("E", Type.Sgf象棋, 3000),
                new RidRule("F", Type.Sgf国象, 3000),
                new RidRule("I", Type.Sgf故事, 3000),
                new RidRule("K", Type.Png图像, 60000),
                new RidRule("M", Type.Bmp图像, 120000),
                new RidRule("O", Type.Gif图像, 120000),
                new RidRule("P", Type.Pnx图像, 120000),
                new RidRule("Q", Type.Wav声音, 120000),
                new RidRule("R", Type.Wma声音, 30000),
                new RidRule("S", Type.Mp3声音, 30000),
                new RidRule("T", Type.Swf动画, 60000),
                new RidRule("U", Type.Dll资源, 120000),
                new RidRule("Y", Type.Wmv视频, 3000000),
            };
        }
        
        /// <summary>
        /// A null RID yields null. A first letter outside the table throws via Gbl.Exception. The
        /// four SGF prefixes share one extension.
        /// </summary>
        public static string GetFileExt(string rid)
        {
            if (rid == null) return null;

            char ch1 = rid[0];

            switch (ch1)
            {
                case 'A': return "xml";
                case 'B': return "csx";

                case 'D': return "sgf";
                case 'E': return "sgf";
                case 'F': return "sgf";
                case 'I': return "sgf";

                case 'K': return "png";
                case 'M': return "bmp";
                case 'O': return "gif";
                case 'P': return "pnx";
                case 'Q': return "wav";
                case 'R': return "wma";
                case 'S': return "mp3";
                case 'T': return "swf";
                case 'U': return "dll";
                case 'Y': return "wmv";
                default: throw Gbl.Exception();
            }
        }

        /// <summary>
        /// True for prefixes A to J, which covers the XML, CSX and SGF types. Like the other tests
        /// here it indexes rid[0] directly, so null or empty input throws.
        /// </summary>
        public static bool Is文本(string rid)
        {
            return (rid[0] < 'K');
        }

        public static bool IsXml(string rid)
        {
            return rid[0] == 'A';
        }

        public static bool IsSgf(string rid)
        {
            // The range D to J includes G, H and J, which have no rule.
            return rid[0] >= 'D' && rid[0] <= 'J';
        }

        public static bool Is图像(string rid)
        {
            // K to O covers the PNG, BMP and GIF prefixes. P is excluded and has its own test.
            return rid[0] >= 'K' && rid[0] < 'P';
        }

        public static bool IsPnx(string rid)
        {
            return rid[0] == 'P';
        }

        public static bool Is声音(string rid)
        {
            // Q, R and S: the WAV, WMA and MP3 prefixes.
            return rid[0] >= 'Q' && rid[0] <= 'S';
        }

        public static bool Is视频(string rid)
        {
            return rid[0] == 'Y';
        }

        public static bool Is需要压缩(string rid)
        {
            // Tests the first letter against M, N, O, P, Q and U. SaveFileToAppData uses this to
            // decide whether the buffer goes through Gbl.UnZip before writing.
            return (rid[0]).In('M', 'N', 'O', 'P', 'Q', 'U');
        }

        //此时不用再考虑（string rid）参数
        public static bool IsXml文本(string resText)
        {
            // Looks only at the first character; an empty string throws.
            return resText[0].In('<', '&');
        }
        
        //此时不用再考虑（string rid）参数
        public static bool IsSgf文本(string resText)
        {
            return resText[0].In('(');
        }

        public static bool Is内容文本(string resText)
        {
            // Accepts exactly what IsXml文本 or IsSgf文本 accept.
            return resText[0].In('(', '<', '&');
        }

        public static bool Is允许的客户资源类型(Type type) 
        {
            // Values 0 to 8 run from 未定义 to Bmp图像, so the allowed set is those types plus Mp3声音.
            return (int)type <= 8  ||  type == Type.Mp3声音;
        }



        


        //根据资源内容，获取资源本质特征，形成最终的RID字符串
        public static string MakeRID(Type type, byte[] content)
        {
            // Single throws when the type has no rule, for example 未定义.
            var rule = TypeList.Single(r => r.Type == type);
            return rule.GetRID(content);
        }

        //根据资源内容，获取资源本质特征，形成最终的RID字符串
        public static string MakeRID(Type type, string content)
        {
            var rule = TypeList.Single(r => r.Type == type);
            return rule.GetRID(content);
        }

        public static Type GetType(string rid)
        {
            // Matches on the first character only. An empty rid makes Substring throw.
            return TypeList.Single(r => r.Prefix == rid.Substring(0, 1)).Type;
        }

        public static string Get字母前缀(Type type) 
        {
            return TypeList.Single(r => r.Type == type).Prefix;
        }

        public static Type GetTypeFromFileExt(string path)
        {
            // The type comes from the last three characters of the path. Paths shorter than three
            // characters throw.
            string ext = path.Substring(path.Length - 3);

            if (string.Equals(ext, "sgf", StringComparison.CurrentCultureIgnoreCase))
            {
                // SGF files are read to tell the game apart. A GM value of 1, 3, 7 or 90 picks the
                // type; a GM or GaMe tag with none of these throws.
                string txt = File.ReadAllText(path);
                if (txt.Contains("GM[") || txt.Contains("GaMe["))
                {                    
                    if (txt.Contains("GM[1]")) return Type.Sgf围棋;
                    if (txt.Contains("GM[3]")) return Type.Sgf国象;
                    if (txt.Contains("GM[7]")) return Type.Sgf象棋;
                    if (txt.Contains("GM[90]")) return Type.Sgf故事;

                    throw Gbl.Exception("不可识别的Sgf文件内容！");
                }
                
                // With no game tag, the current project setting picks the type. Any other project
                // throws.
                switch (DzData.项目)
                {
                    case "围棋": return Type.Sgf围棋;
                    case "象棋": return Type.Sgf象棋;
                    case "国象": return Type.Sgf国象;
                }
                throw Gbl.Exception();
            }

            // Other extensions pick the first enum member, in declaration order, whose name starts
            // with the extension ignoring case. For example "png" gives Png图像 and "csx" gives
            // Csx代码. No match throws.
            foreach (var type in Enum.GetValues(typeof(Type)))
            {
                if (type.ToString().StartsWith(ext, StringComparison.CurrentCultureIgnoreCase))
                    return (Type)type;
            }

            throw Gbl.Exception("不可识别的资源后缀：" + path);
        }

        public static string GetPath(string rid)
        {
            // The file is the RID plus its type extension, inside the Common8 directory.
            return AppData.GetCommon8Path(rid + "." + GetFileExt(rid));
        }

        public static int GetLength(string rid)
        {
            try
            {
                // Picks the rule whose prefix starts the RID and decodes its length digits.
                // Exceptions from Single or the decoding reach the caller.
                return TypeList.Single(r => rid.StartsWith(r.Prefix)).GetLength(rid);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        //!!SetTextToResFile!!
        public static bool SaveTextToAppData(string rid, string txt)
        {
            // GetPath runs outside the try, so an unknown prefix still throws. Write errors are
            // shown to the user and reported as false instead of thrown.
            string path = GetPath(rid);
            
            try
            {
                File.WriteAllText(path, txt);
                return true;
            }
            catch (Exception err)
            {
                Gbl.ShowExceptionMsg(err);
                return false;
            }
        }

        //!!SetFileToResFile!!
        public static bool SaveFileToAppData(string rid, byte[] buffer)
        {
            string path = GetPath(rid);

            try
            {
                // For the types listed in Is需要压缩, the file holds the output of Gbl.UnZip rather
                // than the bytes passed in.
                if (Is需要压缩(rid))
                    File.WriteAllBytes(path, Gbl.UnZip(buffer));
                else
                    File.WriteAllBytes(path, buffer);
            }
            catch (Exception err)
            {
                Gbl.ShowExceptionMsg(err);
                return false;
            }

            return true;
        }


        #region 检测项目资源
        internal static void 校验项目资源()
        {
        }

        //把项目下AppData目录的内容复制到实际AppData所在的目录
        internal static void 复制项目下AppData文件夹的资源到实际的AppData位置(string localDir)
        {
            // Recursive. The first call passes null for the AppData root itself, and each
            // subdirectory gets its own call with its path relative to RootDir.
            string fromDir = RootDir;
            if (localDir != null) fromDir = Path.Combine(RootDir, localDir);

            if (!Directory.Exists(fromDir)) return;

            string toDir;
            if (localDir != null)
            {
                // Subdirectories are created under the product path before files are copied into
                // them; the root level is not created here.
                toDir = Path.Combine(AppData.ProductPath, localDir);

                if (!Directory.Exists(toDir))
                {
                    Directory.CreateDirectory(toDir);
                }
            }
            
            string msg = null;

            var files = Directory.GetFiles(fromDir);
            foreach (var file in files)
            {
                // Stripping RootDir and the separator gives the path relative to AppData, which
                // GetProductPath maps to the same place under the product directory.
                var name = file.Replace(RootDir + "\\", "");
                var target = AppData.GetProductPath(name);

                if (!File.Exists(target))
                    File.Copy(file, target, true); //文件不存在应立即复制过去
                else
                {
                    // Write times within 10 seconds of each other count as equal, so neither a
                    // copy nor a warning happens. Only a target newer by more than 10 seconds is
                    // reported.
                    TimeSpan secs = File.GetLastWriteTime(file) - File.GetLastWriteTime(target);
                    if (secs.TotalSeconds > 10)
                    {
                        File.Copy(file, target, true); //项目位置的文件比AppData中的新，应立即覆盖过去
                    }
                    else if (secs.TotalSeconds < -10)
                    {
                        msg += "警告！AppData 中文件 " + target + " 比项目位置的文件新。" + Environment.NewLine;
                    }
                }
            }

            // Warnings for this directory level are shown together in one message, before any
            // subdirectory is visited.
            if (msg != null) Gbl.Show(msg);
            
            var dirs = Directory.GetDirectories(fromDir);
            foreach (var dir in dirs)
            {
                // name holds the full relative path, such as a\b, so the recursive call combines
                // it with RootDir again rather than with fromDir.
                var name = dir.Replace(RootDir + "\\", "");
                复制项目下AppData文件夹的资源到实际的AppData位置(name);
            }
        }
        
        #endregion
        
        public static string GetXmlElementName(Type type)
        {
            string name = type.ToString();
            // First three characters of the enum name, for example Png图像 gives "Png" and Xml配置
            // gives "Xml".
            return name.Substring(0, 3);
        }

        public static string GetXmlElementName(string rid)
        {
            return GetXmlElementName(GetType(rid));
        }

        public static bool IsExists(string rid)
        {
            string file = rid + "." + GetFileExt(rid);
            // Searches Common8 with the exact file name as the pattern, then keeps only results
            // ending in that name under a case-sensitive comparison.
            var files = Directory.GetFiles(AppData.Common8Path, file);
            return files.Any(f => f.EndsWith(file, StringComparison.CurrentCulture));
        }

        #region 资源索引，帮助抓住 Sgf 或 Xml 中被引用的各类资源
        //从 Sgf 字符串内容中，提取所包含的全部资源名，即GetSgf嵌入的资源
        public static List<ResKey> GetSgf嵌入的资源(string sgfText)
        {
            List<ResKey> res = new List<ResKey>();

            if (string.IsNullOrEmpty(sgfText)) return res;

            // First alternative: "[@Rk:" followed by the shortest run up to and including a ',',
            // '|' or ']'. Second: "SND", optional whitespace, then the shortest bracketed value.
            // Singleline lets '.' cross line breaks.
            var reg = @"(?<Key>\[@Rk:)(?<Values>.*?[,|\]])|(?<Key>SND)(?<Values>\s*\[.*?\])";            

            var matchs = Regex.Matches(sgfText, reg, RegexOptions.Singleline);

            foreach (Match match in matchs)
            {
                var key = match.Groups["Key"].Value;
                var values = match.Groups["Values"].Value;

                // Example: "[@Rk:abc,..." captures "abc," and yields "abc". For SND, the first and
                // last characters of the captured value are removed.
                var rk = (ResKey)((key == "SND") ?
                        values.Substring(1, values.Length - 2) : //去掉开头的 [ 以及结尾的 ]
                        values.Substring(0, values.Length - 1)); //去掉结尾的 , 或 ]

                // A key is skipped when an earlier key has the same non-null Name and the same
                // Prefix, or when its RID is non-null and already present. The order of first
                // appearance is kept.
                if (!res.Exists(r => (r.Name != null && r.Name == rk.Name && r.Prefix == rk.Prefix)  ||  (rk.RID != null && r.RID == rk.RID)))
                    res.Add(rk);
            }

            return res;
        }

        //从Xml字符串中提取被嵌入的资源名称的列表
        public static List<ResKey> GetXml嵌入的资源(string xmlText, string prefix = "r")
        {
            List<ResKey> res = new List<ResKey>();

            // Captures values of attributes whose name begins with prefix; with "r", both r="x"
            // and rid="x" match. prefix goes into the pattern as is, so any regex characters in it
            // act as syntax.
            var reg = @"\s+" + prefix + @"\w*\s*=\s*""(?<Val>[^""]+)";
            
            var matchs = Regex.Matches(xmlText, reg);

            foreach (Match match in matchs)
            {
                var val = match.Groups["Val"].Value;
                // Duplicates are filtered with Contains, which relies on ResKey equality.
                if (!res.Contains((ResKey)val))
                {
                    res.Add((ResKey)val);
                }
            }

            return res;
        }
        #endregion

        #region 混合图像构造器
        //所谓 混合图像，是指 PNG 与 XML 合并而成的记录体
        public static byte[] Make混合图像Buffer(string path)
        {
            // Expects the PNG and the XML as sibling files sharing path as their base name.
            string pngPath = path + ".png";
            string xmlPath = path + ".xml";

            var png = File.ReadAllBytes(pngPath);
            var xml = File.ReadAllText(xmlPath);

            return Make混合图像Buffer(png, xml);
        }

        //所谓 混合图像，是指 PNG 与 XML 合并而成的记录体
        /// <summary>
        /// 混合图像编码。
        /// </summary>
        /// <param name="pngContent">png图象原始数据</param>
        /// <param name="xmlContent">xml配置信息</param>
        /// <returns>合并后的二进制数据</returns>
        public static byte[] Make混合图像Buffer(byte[] pngContent, string xmlContent)
        {
            // Layout: bytes 0..3 hold the head, 4..7 the XML byte count, then the XML as UTF-16
            // little-endian, then the PNG bytes. Example: XML "<a/>" is 8 bytes, so with a
            // 100-byte PNG the buffer is 116 bytes and the PNG starts at offset 16.
            byte[] xmlBuf = Encoding.Unicode.GetBytes(xmlContent);

            // A null PNG leaves only the header and the XML in the buffer.
            int len = 8 + xmlBuf.Length + ((pngContent == null) ? 0 : pngContent.Length);
            byte[] buffer = new byte[len];

            Gbl.Int2Bytes(混合图像DefaultHead, buffer, 0);
            Gbl.Int2Bytes(xmlBuf.Length, buffer, 4);
            xmlBuf.CopyTo(buffer, 8);
            if (pngContent != null)
            {
                pngContent.CopyTo(buffer, 8 + xmlBuf.Length);
            }
            return buffer;
        }

        //混合图像译码
        public static bool Parse混合图像Buffer(byte[] buf, out string xmlContent, out Image png)
        {
            byte[] binPng;

            if (!Parse混合图像Buffer(buf, out xmlContent, out binPng))
            {
                png = null;
                return false;
            }

            // The extracted PNG bytes are turned into an Image by BmpHelper.
            png = BmpHelper.Bytes2Bitmap(binPng);
            return true;
        }

        //混合图像译码
        public static bool Parse混合图像Buffer(byte[] buf, out string xmlContent, out byte[] png)
        {
            // A buffer without the head value returns false, with both outputs null.
            if (Gbl.Bytes2Int(buf) != 混合图像DefaultHead)
            {
                xmlContent = null;
                png = null;
                return false;
            }

            int len = Gbl.Bytes2Int(buf, 4);

            // Decodes exactly the stored byte count as UTF-16, the same encoding used when
            // building.
            xmlContent = Encoding.Unicode.GetString(buf, 8, len);

            // Everything after the XML is taken as the PNG. With no PNG stored, this gives an
            // empty array.
            int pngLen = buf.Length - len - 8;

            png = new byte[pngLen];

            Array.Copy(buf, 8 + len, png, 0, pngLen);
            
            return true;
        }

        #endregion
    }

    
}
