/*
 * Static helper class used across the program. At startup it records the main form, main thread
 * and window title, and it then provides screen-saver and beep calls, network probes, message
 * routing, hex, byte and GZip conversion, random picks, delayed callbacks and natural string
 * ordering. Initialise must run first because it sets MainForm, MainThread and RunTime, which the
 * title manager, exit events, dialog owner lookup and Break all read. Prompt, PromptOK and Error
 * use the current page's MessageUI when there is one, write to the console once the page is
 * disposed, and otherwise show a message box. Callbacks queued by Sleep跨越页面 sit in a static list
 * that only Update empties, measured against game time.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Text;

#endregion

namespace BelsaVo
{
    public class Gbl
    {
        #region Windows 操作

        /// <summary>
        /// Action code for SystemParametersInfo that switches the screen saver on or off. The new
        /// state goes in uParam (1 for on, 0 for off), and a flags argument of 0 leaves the user
        /// profile unchanged.
        /// </summary>
        private const uint SPI_SETSCREENSAVEACTIVE = 0x0011;

        [DllImport("User32", EntryPoint = "SystemParametersInfo")]
        static extern bool SystemParametersInfo(uint uAction, uint uParam, StringBuilder lpvParam, uint init);

        [DllImport("kernel32.dll", EntryPoint = "Beep")]
        public static extern bool Beep(int nFrequency, int nDuration);

        [DllImport("winmm.dll", EntryPoint = "PlaySound")]
        public static extern long PlaySound(string lpszName, long hModule, long dwFlags);

        /// <summary>
        /// 启用屏幕保护
        /// </summary>
        public static void 启用屏保()
        {
            StringBuilder sb = new StringBuilder(100);
            SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 0x00000001, sb, 0);
        }

        /// <summary>
        /// 关闭屏幕保护
        /// </summary>
        public static void 关闭屏保()
        {
            StringBuilder sb = new StringBuilder(100);
            SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 0x00000000, sb, 0);
        }

        public static void Beep()
        {
            // Plays a fixed 800 Hz tone for 250 ms through the kernel32 Beep declared above, and
            // blocks the calling thread for the length of the tone.
            Beep(800, 250);
        }

        #endregion

        #region 系统信息..............................................

        /// <summary>
        /// 是否为“安装程序”
        /// </summary>
        public static bool IsSetupProgram
        {
            get
            {
                // Uses ProcessName, so a name with a debugging-host suffix is checked without that
                // suffix. The match is case-sensitive: MySetup and AppUpgrade count, mysetup does
                // not.
                return ProcessName.EndsWith("Setup") || ProcessName.EndsWith("Upgrade");
            }
        }

        /// <summary>
        /// 是否为window Vista 或更高版本操作系统
        /// </summary>
        public static bool IsVistaOperatingSystem
        {
            get
            {
                // Major version 6 or higher counts, so every later Windows release also returns
                // true.
                return System.Environment.OSVersion.Version.Major >= 6;
            }
        }


        /// <summary>
        /// 丹朱的产品标题
        /// </summary>
        public static string Title
        {
            get
            {
                return title;
            }
        }

        /// <summary>
        /// 产品序号(为安装时制作数据而有用)
        /// </summary>
        [BelsaVoConfig]
        public static string ProductKey { get; set; }

        [BelsaVoConfig]
        public static string DefaultNamespace;

        /// <summary>
        /// 产品名称
        /// </summary>
        public static string ProductName
        {
            get
            {
                return Application.ProductName;
            }
        }

        /// <summary>
        /// 产品版本
        /// </summary>
        public static string ProductVersion
        {
            get
            {
                string s = Application.ProductVersion;
                return s.Substring(0, s.LastIndexOf("."));   // 去掉回环版本号
            }
        }

        /// <summary>
        /// 程序进程的名称
        /// </summary>
        public static string ProcessName
        {
            get
            {
                string procName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                // A process running under a debugging host ends in .vshost. Those 7 characters are
                // cut, so App.vshost reports App, and IsSetupProgram sees the real name.
                if (!procName.EndsWith(".vshost")) return procName;
                return procName.Substring(0, procName.Length - 7);
            }
        }

        /// <summary>
        /// Window title without the version. SetDefaultFormTitle sets it, Initialise overwrites it
        /// with the assembly title, and MainTitle joins it with ProductVersion.
        /// </summary>
        protected static string titleWithoutVersion;
        static ExtraTitleManager TitleManager;

        public static string MainTitle { get { return titleWithoutVersion + " V" + ProductVersion; } }
        public static string MessageBoxTitle { get { return ProductName + " V" + ProductVersion; } }

        public static void SetDefaultFormTitle(string text)
        {
            // Only stores the text. The form caption is set from MainTitle inside Initialise, so a
            // call after Initialise leaves the visible caption unchanged, and a call before it is
            // overwritten when the assembly has a title attribute.
            titleWithoutVersion = text;
        }


        /// <summary>
        /// 主线程
        /// </summary>
        public static Thread MainThread { get; protected internal set; }

        /// <summary>
        /// 当前线程是否为主线程
        /// </summary>

        [DebuggerNonUserCode]
        public static bool Is在主线程中运行 { get { return MainThread == Thread.CurrentThread; } }

        /// <summary>
        /// 程序是否已初始化运行
        /// </summary>
        public static bool RunTime = false;

        /// <summary>
        ///  外网是否正常连接上
        /// </summary>
        public static bool Is外网连接 = false;

        /// <summary>
        ///  丹朱意动系统的标题
        ///  
        /// </summary>
        internal static string title = "欢迎";

        public static bool SoundOff = false;

        public static bool 缺少播放组件Warning = true;

        public static readonly DateTime QianQiPrintDate = new DateTime(1989, 12, 31);



        public static void Assert在主线程中运行()
        {
        }
        #endregion

        #region 窗口

        /// <summary>
        /// True when the config has no FirstTime entry at the moment Initialise runs. It is
        /// assigned only there.
        /// </summary>
        public static bool FirstTimeRunning { get; private set; }

        public static Xna.PageService MainPage
        {
            get
            {
                // Returns null until a game screen exists. Prompt, PromptOK and Error treat null
                // as "no page" and take their fallback path.
                return Xna.GameFormBase.Screen == null ? null : Xna.GameFormBase.Screen.PageService;
            }
        }

        public static Form MainForm { get; set; }

        /// <summary>
        /// Call once on the UI thread before the members that depend on it. It sets RunTime,
        /// MainForm and MainThread, which the main-thread check, RegisterExitEvent,
        /// AddExtraTitleTexts, FindModulForm and Break rely on.
        /// </summary>
        public static void Initialise(Form mainForm, PageServiceBase mainPage)
        {
            RunTime = true;
            MainForm = mainForm;
            MainThread = Thread.CurrentThread;
            FirstTimeRunning = AppData.Config["FirstTime"] == null;

            #region 窗口初始化

            try
            {
                Type T = mainForm.GetType();
                Assembly assemblyToCheck;
                // For a form whose type name contains WindowsGameForm, the title attribute is read
                // from the running executable, loaded by its file path. For any other form it is
                // read from the assembly that defines the form type.
                if (T.ToString().Contains("WindowsGameForm"))
                {
                    assemblyToCheck = Assembly.LoadFrom(Process.GetCurrentProcess().MainModule.FileName);
                }
                else
                {
                    assemblyToCheck = Assembly.GetAssembly(T);
                }

                var taAttributes = assemblyToCheck.GetCustomAttributes(
                    typeof(AssemblyTitleAttribute), true) as AssemblyTitleAttribute[];
                // Without an AssemblyTitle attribute, the earlier titleWithoutVersion is kept, for
                // example one set through SetDefaultFormTitle.
                if (taAttributes.Length > 0)
                {
                    titleWithoutVersion = taAttributes[0].Title;
                }

                mainForm.Text = MainTitle;
            }
            catch (Exception e)
            {
                // A failure while setting the title is reported through Error and startup
                // continues. MainForm is already assigned, so a fallback message box has an owner.
                ShowExceptionMsg(e);
            }
            #endregion

            // The resource check runs only on the first launch, as decided by FirstTimeRunning
            // above.
            if (FirstTimeRunning) Res8.校验项目资源();

            #region 决定是否显示文摘型的标题字符串
            // Internal test builds get a Version entry in the title through the title manager.
            if (DzProduct.Is内部测试版)
            {
                string s = SV.内部测试版本;
                AddExtraTitleTexts("Version", s);
            }
            #endregion
        }


        /// <summary>
        /// Sends one ping with a 100 ms timeout. An exception, such as an unresolvable host, leaves
        /// reply null, which makes both the result and Is外网连接 false. Success here means Send
        /// returned a reply object. The elapsed ticks are written to the console either way.
        /// </summary>
        public static bool Initialize_检测网络状态(string url)
        {
            Ping p = new Ping();
            int t = Environment.TickCount;
            PingReply reply = null;
            try
            {
                reply = p.Send(url, 100);
            }
            catch { }
            Console.WriteLine("检测网络时间(" + url + ")：" + (Environment.TickCount - t) + (reply == null ? " =>失败" : ""));
            return Is外网连接 = (reply != null);
        }

        /// <summary>
        /// Returns null when the product server answers. Otherwise it pings a well-known public
        /// host to tell a server outage apart from a missing internet connection, and returns the
        /// matching message. Each probe overwrites Is外网连接, so after a failed first probe the flag
        /// holds the public host's result.
        /// </summary>
        public static string Initialize_确认丹朱网络状态()
        {
            if (Initialize_检测网络状态("server03.example")) return null;
            if (Initialize_检测网络状态("www.qq.com")) return "很抱歉！你的电脑目前无法连接到丹朱网络，请稍后再重新尝试，谢谢！";
            return "你的电脑目前无法连接到互联网，请检查网络状态后再重试！";
        }

        /// <summary>
        /// Needs MainForm from Initialise. Each call adds another FormClosed handler; handlers run
        /// in the order they were added after the form closes, and Call skips a null callback.
        /// </summary>
        public static void RegisterExitEvent(Action callback)
        {
            MainForm.FormClosed += (a, b) =>
            {
                Call(callback);
            };
        }

        public static void AddExtraTitleTexts(string key, string msg)
        {
            // The first call creates the manager for the MainForm of that moment. Later keys go to
            // the same manager even if MainForm is replaced.
            if (TitleManager == null)
                TitleManager = new ExtraTitleManager(MainForm);
            TitleManager.Add(key, msg);
        }


        /// <summary>
        /// Calls to this method are dropped from builds without DEBUG, and their arguments are not
        /// evaluated.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugAddExtraTitleTexts(string key, string msg)
        {
            AddExtraTitleTexts(key, msg);
        }
        #endregion

        #region 文本行制式相关
        /// <summary>
        /// Each call returns a new StringFormat that the caller owns and should dispose. NoWrap
        /// keeps the text on one line.
        /// </summary>
        public static StringFormat GetStringFormat(StringAlignment hor, StringAlignment line)
        {
            StringFormat f = new StringFormat();
            f.Alignment = hor;
            f.LineAlignment = line;
            f.FormatFlags = StringFormatFlags.NoWrap;
            return f;
        }

        public static StringFormat CenterStringFormat
        {
            get
            {
                StringFormat f = GetStringFormat(StringAlignment.Center, StringAlignment.Center);
                f.FormatFlags = StringFormatFlags.NoWrap;
                return f;
            }
        }
        #endregion

        #region Data..................................................

        /// <summary>
        /// 得出byte 的16进制字符串，如00~ff
        /// </summary>
        public static string GetHexText(byte by)
        {
            // Splits the byte into high and low nibbles and maps 10 to 15 onto upper-case letters.
            // For 171, t1 = 10 and t2 = 11, giving "AB"; 5 gives "05".
            byte t1 = (byte)(by / 16);
            byte t2 = (byte)(by % 16);
            return new string(new char[] { (char)(t1 < 10 ? '0' + t1 : 'A' + (t1 - 10)), (char)(t2 < 10 ? '0' + t2 : 'A' + (t2 - 10)) });
        }


        public static string GetHexText(byte[] buf)
        {
            // Appends two characters per byte with no separator. {1, 255} gives "01FF", and an
            // empty array gives an empty string.
            string code = "";
            foreach (byte by in buf)
            {
                code += GetHexText(by);
            }
            return code;
        }


        public static void Swap<T>(ref T data1, ref T data2)
        {
            T buff = data1;
            data1 = data2;
            data2 = buff;
        }

        /// <summary>
        /// Linear search over the non-generic Array, calling Equals on each element. Returns the
        /// first matching index or -1. Every element checked must be non-null, because Equals is
        /// called on the element.
        /// </summary>
        public static int IndexOf<T>(Array list, T item)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list.GetValue(i).Equals(item)) return i;
            }
            return -1;
        }

        public static void Remove<T>(ref T[] list, T item)
        {
            // The new length is the old length minus the number of equal elements, so every
            // occurrence is removed: {1, 2, 1, 3} without 1 becomes {2, 3}. The caller's variable
            // is pointed at the new array.
            T[] newList = new T[list.Length - list.Count(t => t.Equals(item))];
            int ptr = 0;
            foreach (T t in list)
            {
                if (!t.Equals(item) && ptr < newList.Length) newList[ptr++] = t;
            }
            list = newList;
        }

        public static void RemoveAt<T>(ref T[] list, int index)
        {
            // index must lie inside a non-empty array. The other elements are copied in order into
            // an array one element shorter.
            T[] newList = new T[list.Length - 1];
            int ptr = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (i != index) newList[ptr++] = list[i];
            }
            list = newList;
        }


        /// <summary>
        /// Adds xy only when it is absent. Returns true after adding, or false for a duplicate and
        /// leaves the list unchanged.
        /// </summary>
        public static bool Or<T>(List<T> list, T xy)
        {
            if (list.IndexOf(xy) >= 0) return false;
            list.Add(xy);
            return true;
        }

        #endregion

        #region 文件操作...............................................
        /// <summary>
        /// 获取指定文件的最后写入时间
        /// </summary>
        public static DateTime GetFileLastWriteTime(string path)
        {
            FileInfo fi = new FileInfo(path);
            return fi.LastWriteTime;
        }

        /// <summary>
        /// The thresholds are 10 &lt;&lt; 10 = 10240 bytes and 10 &lt;&lt; 20 = 10485760 bytes, and
        /// the divisors are 1024 and 1024 &lt;&lt; 10 = 1048576. So 5000 shows "5000 bytes", 20480
        /// shows "20.00 KB" and 31457280 shows "30.00 MB".
        /// </summary>
        public static string Get容量显示信息(int sizeInByte)
        {
            if (sizeInByte < 10 << 10)
                return sizeInByte + " bytes";
            else if (sizeInByte < 10 << 20)
            {
                float fKB = (float)((double)sizeInByte / (1 << 10));
                return fKB.ToString("#.00") + " KB";
            }
            else
            {
                float fMB = (float)((double)sizeInByte / (1024 << 10));
                return fMB.ToString("#.00") + " MB";
            }

        }
        #endregion

        #region Random..............................................

        /// <summary>
        /// A single generator, seeded from the tick count when the class is first used, shared by
        /// every Random1 and Rand overload.
        /// </summary>
        static Random Random = new Random(Environment.TickCount);

        public static T Random1<T>(T[] list)
        {
            // An empty array makes Next(0) return 0, so list[0] throws. The IList overload below
            // returns default instead.
            return list[Random.Next(list.Length)];
        }

        public static T Random1<T>(IList<T> list)
        {
            return list.Count == 0 ? default(T) : list[Random.Next(list.Count)];
        }

        public static int Rand(int max)
        {
            return Random.Next(max);
        }

        /// <summary>
        /// max is exclusive, so Rand(1, 6) returns 1 to 5.
        /// </summary>
        public static int Rand(int min, int max)
        {
            return Random.Next(min, max);
        }

        public static float Rand(float from, float to)
        {
            // Works in hundredths. Rand(0.5f, 1.5f) calls Rand(50, 150) and divides by 100, giving
            // 0.50 to 1.49 in steps of 0.01. The int casts cut off any digits past the second
            // decimal of the bounds.
            return (float)((double)Rand((int)(from * 100), (int)(to * 100)) / 100);
        }
        #endregion
        #region 类型获取..................................
        public static string GetTypeName(object instanceObject)
        {
            return GetTypeName(instanceObject.GetType());
        }

        public static string GetTypeName(Type type)
        {
            // Keeps the text after the last '.' or '+', so the nested type App.Outer+Inner gives
            // Inner.
            string[] words = type.ToString().Split(new char[] { '.', '+' });
            return words[words.Length - 1];
        }
        #endregion

        #region sleep时机控制..................................

        /// <summary>
        /// 触发一个定时回调
        /// </summary>
        /// <param name="ms">毫秒</param>
        public static void Sleep(int ms, Action callback)
        {
            // Hands the delay to the current game screen, which must exist at call time.
            Xna.GameFormBase.Screen.Sleep(ms, callback);
        }

        /// <summary>
        /// A pending callback, with its due time stored as absolute game seconds to compare against
        /// ActionManagement.TotalGameSeconds.
        /// </summary>
        class SleepData
        {
            public float ObjGameSeconds;
            public Action Callback;
        }

        static List<SleepData> SleepList = new List<SleepData>();

        /// <summary>
        /// Queued callbacks fire only while something calls this method repeatedly. It loops over a
        /// copy, so a callback can queue a new sleep, which is checked on a later call. Each due
        /// entry is removed before its callback runs.
        /// </summary>
        public static void Update()
        {
            foreach (SleepData ele in SleepList.ToArray())
            {
                if (Xna.ActionManagement.TotalGameSeconds >= ele.ObjGameSeconds)
                {
                    SleepList.Remove(ele);
                    Call(ele.Callback);
                }
            }
        }
        #endregion
        /// <summary>
        /// 可以跨越页面的Sleep
        /// </summary>
        /// <param name="ms">毫秒</param>
        /// <param name="callback"></param>
        public static void Sleep跨越页面(int ms, Action callback)
        {
            // Stores an absolute due time. 1500 ms queued at 10 game seconds gives 11.5, and the
            // callback runs on the first Update at or after that point. Game time drives the
            // delay, not wall-clock time.
            SleepList.Add(new SleepData()
            {
                ObjGameSeconds = (float)ms / 1000 + Xna.ActionManagement.TotalGameSeconds,
                Callback = callback
            });
        }

        /// <returns>成功</returns>
        public static bool ConnectUrl(string url)
        {
            try
            {
                // Starts IEXPLORE.EXE with the URL as its argument. Any failure to start, such as
                // the program not being found, returns false.
                Process.Start("IEXPLORE.EXE", url);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 判定某个字符是否为中文字符
        /// </summary>
        public static bool IsChineseLetter(string input, int index)
        {
            // Null or empty input returns false; otherwise index must point inside the string.
            // Only U+4E00 to U+9FFF, the main CJK Unified Ideographs block, counts, so ideographs
            // outside it return false.
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            int code = 0;
            int chfrom = Convert.ToInt32("4e00", 16);
            int chend = Convert.ToInt32("9fff", 16);

            code = char.ConvertToUtf32(input, index);

            if (code >= chfrom && code <= chend)
            {
                return true;
            }


            return false;
        }

        public static void AddMsgSeperateComma(ref string source, string msg)
        {
            // A null source takes msg unchanged. Any other source, even an empty string, gets a
            // comma before msg, so null, then "a", then "b" builds "a,b".
            source = source == null ? msg : source + "," + msg;
        }

        public static void AddMsgSeperateCR(ref string source, string msg)
        {
            // Same rule as above, with CRLF as the separator.
            source = source == null ? msg : source + "\r\n" + msg;
        }


        public static bool IsCR(char c)
        {
            return c == '\r' || c == '\n';
        }

        /// <summary>
        /// ptr must be a valid index. A lone \r, a lone \n, or either half of \r\n counts.
        /// </summary>
        public static bool IsCR(string input, int ptr)
        {
            return input[ptr] == '\r' || input[ptr] == '\n';
        }

        /// <summary>
        /// Each entry is split at its first colon, so "size:10:20" gives key size and value
        /// "10:20". Every entry must contain a colon, because IndexOf returning -1 makes Substring
        /// throw.
        /// </summary>
        public static NameObjectCollection<string> CreateCollection(params string[] list)
        {
            NameObjectCollection<string> result = new NameObjectCollection<string>();
            foreach (string p in list)
            {
                int xPointPos = p.IndexOf(':');
                result.Add(p.Substring(0, xPointPos), p.Substring(xPointPos + 1));
            }
            return result;
        }

        #region 字节相关操作.........................................

        public static byte[] Int2Bytes(int n)
        {
            byte[] bts = new byte[4];
            Int2Bytes(n, bts, 0);
            return bts;
        }

        /// <summary>
        /// Writes big-endian into buf at offset to offset + 3, so 0x01020304 gives 1, 2, 3, 4.
        /// Casting to uint first handles negatives: -1 gives four 255s.
        /// </summary>
        public static void Int2Bytes(int n, byte[] buf, int offset)
        {
            uint a = (uint)n;
            buf[offset + 3] = (byte)(a % 256);
            a /= 256;
            buf[offset + 2] = (byte)(a % 256);
            a /= 256;
            buf[offset + 1] = (byte)(a % 256);
            a /= 256;
            buf[offset + 0] = (byte)(a);
        }

        public static int Bytes2Int(byte[] bytes4)
        {
            return Bytes2Int(bytes4, 0);
        }

        /// <summary>
        /// Reverses Int2Bytes with big-endian weights. In the default unchecked context the first
        /// term wraps, so 255, 255, 255, 255 rebuilds -1 and every int round-trips.
        /// </summary>
        public static int Bytes2Int(byte[] bytes4, int startPos)
        {
            return bytes4[startPos + 0] * 256 * 256 * 256 +
                bytes4[startPos + 1] * 256 * 256 +
                bytes4[startPos + 2] * 256 +
                bytes4[startPos + 3];
        }
        #endregion

        public static void WriteErrorMsg(string path, string msg)
        {
            // A null path falls back to a fixed default file. Each entry starts on a new line with
            // the local date and time in brackets.
            if (path == null) path = @"D:\ErrorLog.txt";
            // A failed append, such as one while another writer holds the file, is retried every 1
            // ms until it succeeds; a missing folder or denied access gives up instead.
            while (true)
                try
                {
                    File.AppendAllText(path, "\r\n[" + DateTime.Now.ToString() + "]" + msg);
                    break;
                }
                catch (DirectoryNotFoundException)
                {
                    break;
                }
                catch (UnauthorizedAccessException)
                {
                    break;
                }
                catch
                {
                    Thread.Sleep(1); //防止同时对文件的写引起问题
                }
        }

        public static string NullOrPrefix(string txt, string prefix)
        {
            // null stays null, so optional text can be prefixed without a separate check. Any
            // other value, including an empty string, gets the prefix.
            return txt == null ? null : prefix + txt;
        }

        public static string NullOrAdd(string txt, string addVal)
        {
            return txt == null ? null : txt + addVal;
        }

        public static bool Is直辖市(string province)
        {
            // Needs a non-null name. True only for a three-character name whose last character is
            // the one named in the trailing comment.
            return province.Length == 3 && province[2] == 24066; //市
        }

        /// <summary>
        /// Counts upper-case 'A' characters; every other character is ignored.
        /// </summary>
        public static int Get答题正确数(string result)
        {
            int rightCount = 0;
            foreach (char c in result)
            {
                if (c == 'A') rightCount++;
            }
            return rightCount;
        }


        public static string MakeEllipsis(string source, int maxChar)
        {
            // A longer source is cut to maxChar - 3 characters plus "...", so the output is
            // exactly maxChar long: 15 characters with maxChar 10 give 7 characters and the dots.
            // For such input maxChar must be at least 3, or Substring throws.
            if (source.Length <= maxChar) return source;
            return source.Substring(0, maxChar - 3) + "...";
        }

        #region 压缩与解压缩
        /// <summary>
        /// Produces GZip data. zipStream must be closed before ToArray so the final block and the
        /// GZip trailer reach zipMs. MemoryStream.ToArray still works after that stream is closed.
        /// </summary>
        public static byte[] Zip(byte[] orgBuffer)
        {
            MemoryStream zipMs = new MemoryStream();

            MemoryStream orgMs = new MemoryStream(orgBuffer);
            GZipStream zipStream = new GZipStream(zipMs, CompressionMode.Compress);
            orgMs.CopyTo(zipStream);

            orgMs.Close(); zipStream.Close();

            return zipMs.ToArray();
        }

        public static byte[] Zip(string str)
        {
            // Encodes as UTF-16 little-endian, so the result must be read back with UnZipToStr,
            // which uses the same encoding.
            return Zip(Encoding.Unicode.GetBytes(str));
        }

        /// <summary>
        /// The input must be valid GZip data, or reading throws. The whole decompressed stream is
        /// copied into unzipMs.
        /// </summary>
        public static byte[] UnZip(byte[] orgBuffer)
        {
            MemoryStream unzipMs = new MemoryStream();

            MemoryStream orgMs = new MemoryStream(orgBuffer);
            GZipStream zipStream = new GZipStream(orgMs, CompressionMode.Decompress);
            zipStream.CopyTo(unzipMs);

            orgMs.Close(); zipStream.Close();

            return unzipMs.ToArray();
        }

        public static string UnZipToStr(byte[] orgBuffer)
        {
            return Encoding.Unicode.GetString(UnZip(orgBuffer));
        }
        #endregion

        #region 对话框操作与Asserts........

        [Conditional("DEBUG")]
        public static void Debug(string msg)
        {
            // Prints only when there is no live page.
            if (MainPage == null || MainPage.IsDisposed) Console.WriteLine(msg);
        }

        [Conditional("DEBUG")]
        public static void InvokeDebug(string msg)
        {
            Invoker.Wait(() =>
            {
            }
            );
        }

        [DebuggerNonUserCode]
        public static void Prompt(string msg)
        {
            // Routing order: a disposed page logs to the console; a page with a MessageUI shows
            // the text in-game; no page, or a page without MessageUI, falls back to a message box
            // through Show.
            if (MainPage != null)
            {
                if (MainPage.IsDisposed)
                {
                    Console.WriteLine("Prompt:" + msg);
                    return;
                }
                if (MainPage.MessageUI != null)
                {
                    MainPage.MessageUI.Display(msg);
                    return;
                }
            }
            Show(msg);
        }

        /// <summary>
        /// 弹出提示信息。
        /// </summary>
        public static void Show(string msg)
        {
            // The box is owned by the newest modal dialog on this thread when there is one, and
            // takes MessageBoxTitle as its caption.
            var form = FindModulForm();
            MessageBox.Show(form, msg, MessageBoxTitle);
        }

        /// <summary>
        /// Scans Application.OpenForms from last to first and returns the first modal form, other
        /// than MainForm, that needs no Invoke (it belongs to the calling thread). Otherwise it
        /// returns MainForm, which is null before Initialise.
        /// </summary>
        private static Form FindModulForm()
        {
            FormCollection formList = Application.OpenForms;
            for (int n = formList.Count - 1; n >= 0; n--)
            {
                var tmpFrom = formList[n];
                if (tmpFrom != MainForm && tmpFrom.Modal)
                {
                    if (!tmpFrom.InvokeRequired) return tmpFrom;
                }
            }
            return MainForm;
        }

        public static void InvokePrompt(string msg)
        {
            Invoker.Wait(Prompt, msg);
        }


        [DebuggerNonUserCode]
        public static void PromptOK(string lastMsg)
        {
            // Unlike Prompt, a disposed page drops the message silently, and no page or no
            // MessageUI writes the text followed by OK to the console instead of opening a box.
            if (MainPage != null)
            {
                if (MainPage.IsDisposed) return;
                if (MainPage.MessageUI != null)
                {
                    MainPage.PromptOK(lastMsg);
                    return;
                }
            }
            Console.WriteLine(lastMsg + "OK");
        }

        [DebuggerNonUserCode]
        public static void Error(string msg)
        {
            // Same routing as Prompt, but the last fallback is a message box owned by MainForm
            // with no caption.
            if (MainPage != null)
            {
                if (MainPage.IsDisposed)
                {
                    Console.WriteLine("Error:" + msg);
                    return;
                }
                if (MainPage.MessageUI != null)
                {
                    MainPage.Error(msg);
                    return;
                }
            }
            MessageBox.Show(MainForm, msg);
        }

        public static void InvokeError(string msg)
        {
            Invoker.Wait(Error, msg);
        }


        [Conditional("DEBUG")]
        [DebuggerNonUserCode]
        public static void Assert(bool b)
        {
        }


        [Conditional("DEBUG")]
        [DebuggerNonUserCode]
        public static void Assert(bool b, string msg)
        {
        }

        [DebuggerNonUserCode]
        [Conditional("DEBUG")]
        public static void Break()
        {
            // Reports only before Initialise sets RunTime; after that it returns at once.
            if (RunTime) return;
            Console.WriteLine("Error: Gbl.Break");
        }

        [DebuggerNonUserCode]
        [Conditional("DEBUG")]
        public static void Break(string msg)
        {
            if (RunTime) return;
            Console.WriteLine("Error: " + msg);
        }

        [DebuggerNonUserCode]
        public static void Verify(bool b)
        {
        }

        [DebuggerNonUserCode]
        public static void ShowExceptionMsg(Exception e)
        {
            // Sends the message text and stack trace through Error, so it follows Error's routing
            // to page, console or message box.
            string msg = GetExceptionMsg(e);
            Error(msg + "\r\n" + e.StackTrace);
        }

        public static string GetStackMessage()
        {
            string stackMsg = null;
            // Skipping one frame leaves out GetStackMessage itself, so the text starts at its
            // caller. Passing true asks for file and line details, which appear when debug symbols
            // are present.
            StackTrace st = new StackTrace(1, true);    //当前堆栈信息
            StackFrame[] sf = st.GetFrames();       //获取所有的堆栈信息
            foreach (StackFrame s in sf)
            {
                stackMsg += s.ToString();
            }
            return stackMsg;
        }

        public static string GetExceptionMsg(Exception e)
        {
            // Only the first inner exception is used. With one, its message and trace follow the
            // outer message; without one, the outer trace follows.
            return e.Message + "\r\n" +
                (e.InnerException == null ? e.StackTrace :
                (e.InnerException.Message + "\r\n\r\n" +
                e.InnerException.StackTrace));
        }
        #endregion

        #region Exceptions................................
        [DebuggerStepThrough]
        public static Exception Exception(string msg)
        {
            // Returns the exception rather than throwing it, so callers write throw
            // Gbl.Exception(text). A null message uses the generic message from the parameterless
            // overload.
            return msg == null ? Exception() : new Exception(msg);
        }


        [DebuggerStepThrough]
        public static Exception Exception()
        {
            return new Exception("系统错误");
        }

        #endregion
        #region 调用.........................................................

        [DebuggerStepThrough]
        public static void Call(Action cb)
        {
            // A null callback is skipped instead of throwing.
            if (cb != null) cb();
        }

        [DebuggerStepThrough]
        public static void Call<T>(Action<T> cb, T t)
        {
            if (cb != null) cb(t);
        }

        [DebuggerStepThrough]
        public static void Call<T1, T2>(Action<T1, T2> cb, T1 t1, T2 t2)
        {
            if (cb != null) cb(t1, t2);
        }

        [DebuggerStepThrough]
        public static void ConditionCall(bool condition, Action<Action> method, Action cb)
        {
            // When condition is true, method receives cb and decides when, or whether, to run it;
            // otherwise cb runs at once.
            if (condition)
            {
                method(cb);
                return;
            }
            Call(cb);
        }
        #endregion
        #region Split...............................................

        public static string[] SplitLine(string text)
        {
            // Splits only on \r\n, so a lone \n stays inside a line. Empty lines are dropped, so
            // "a\r\n\r\nb" gives two entries.
            return text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string GetCharactor(ref string speakingText)
        {
            // The colon form is tried first: "Tom:Hi" returns Tom and leaves "Hi", and a colon at
            // position 0 doesn't count. The bracket form "[Tom]Hi" applies only when no colon
            // appears after position 0; "[Tom]Hi:x" returns "[Tom]Hi". Text matching neither form
            // returns null and is left unchanged.
            int pos = speakingText.IndexOf(':');
            string character;
            if (pos > 0)
            {
                character = speakingText.Substring(0, pos);
                speakingText = speakingText.Substring(pos + 1);
                return character;
            }

            if (speakingText.StartsWith("["))
            {
                pos = speakingText.IndexOf(']');
                if (pos >= 0)
                {
                    character = speakingText.Substring(1, pos - 1);
                    speakingText = speakingText.Substring(pos + 1);
                    return character;
                }
            }
            return null;
        }

        #endregion

        public static bool Is具有时间数据(DateTime dt)
        {
            // Milliseconds are ignored, and a value at exactly midnight counts as date-only.
            return dt.Second != 0 || dt.Minute != 0 || dt.Hour != 0;
        }

        public static bool Is时间字段(string columnName)
        {
            // Case-sensitive substring test: StartTime matches, starttime does not.
            return columnName.Contains("时间") || columnName.Contains("Time");
        }

        public static int Round(float val)
        {
            // Math.Round rounds halves to even by default, so 2.5f gives 2 and 3.5f gives 4.
            return (int)Math.Round(val, 0);
        }

        #region 与文件名字相关
        public static string ChangeTo合法文件名称(string fileName)
        {
            string realName = fileName;
            // null gets a placeholder name. Each of the nine characters listed below becomes '_';
            // every other character passes through unchanged.
            if (realName == null) return "未命名";

            string illegal = "\\/:*?\"<>|";
            foreach (char c in illegal)
            {
                realName = realName.Replace(c, '_');
            }
            return realName;
        }


        #endregion


        #region n-60 进制编码算法相关
        public static char SetN60(int n60)
        {
            // 0 to 9 map to '0' to '9', 10 to 34 to 'A' to 'Y', and 35 to 59 to 'a' to 'y', so 35
            // gives 'a' and 59 gives 'y'. 'Z' and 'z' are never produced, and values outside 0 to
            // 59 are not checked.
            return (char)(n60 < 10 ? '0' + n60 : n60 < 35 ? 'A' + (n60 - 10) : 'a' + (n60 - 35));
        }
        public static int GetN60(char c)
        {
            // Inverse of SetN60: 'Y' gives 10 + 24 = 34 and 'a' gives 35. Characters outside the
            // three ranges return out-of-range numbers instead of throwing.
            return c <= '9' ? c - '0' : c <= 'Z' ? 10 + (c - 'A') : 35 + (c - 'a');
        }

        #endregion

        #region Windows 7 的文件夹排序算法
        /// <summary>
        /// Natural ordering. Equal characters advance, digit runs compare by numeric value, and
        /// otherwise the first differing character decides by code value. For "file9" against
        /// "file10", '9' and '1' are both digits; the runs "9" and "10" differ in trimmed length,
        /// so file9 sorts first. When one string is a prefix of the other, the shorter one sorts
        /// first.
        /// </summary>
        public static int Win7StringComparer(string s1, string s2)
        {
            int c1 = 0, c2 = 0;
            for (; c1 < s1.Length && c2 < s2.Length; )
            {
                char chr1 = s1[c1];
                char chr2 = s2[c2];
                if (chr1 == chr2)
                {
                    if (char.IsDigit(chr1))
                    {
                        // Both runs start at the shared digit. When they are numerically equal,
                        // each index skips its own run, and the two runs can differ in length, as
                        // with "007" and "07".
                        int cc1 = 1, cc2 = 1;
                        for (; c1 + cc1 < s1.Length && char.IsDigit(s1[c1 + cc1]); cc1++) ;
                        for (; (c2 + cc2) < s2.Length && char.IsDigit(s2[c2 + cc2]); cc2++) ;

                        int cmp = CompareDigitRuns(s1.Substring(c1, cc1), s2.Substring(c2, cc2));
                        if (cmp != 0) return cmp;
                        c1 += cc1; c2 += cc2;
                        continue;
                    }
                }
                else
                {
                    if (char.IsDigit(chr1) && char.IsDigit(chr2))
                    {
                        int cc1 = 1, cc2 = 1;
                        for (; c1 + cc1 < s1.Length && char.IsDigit(s1[c1 + cc1]); cc1++) ;
                        for (; (c2 + cc2) < s2.Length && char.IsDigit(s2[c2 + cc2]); cc2++) ;

                        int cmp = CompareDigitRuns(s1.Substring(c1, cc1), s2.Substring(c2, cc2));
                        if (cmp != 0) return cmp;
                        // Runs of equal value but with different leading zeros, such as "01" and
                        // "1", fall back to comparing their first digits, so "a01" sorts before
                        // "a1".
                        return chr1.CompareTo(chr2);
                    }
                    else return chr1.CompareTo(chr2);
                }
                c1++; c2++;
            }
            return (s1.Length - c1).CompareTo(s2.Length - c2);
        }

        private static int CompareDigitRuns(string d1, string d2)
        {
            // Leading zeros are trimmed; then the longer run is larger, and runs of equal length
            // compare ordinally. This matches numeric order for digit strings of any length
            // without overflow.
            d1 = d1.TrimStart('0');
            d2 = d2.TrimStart('0');
            if (d1.Length != d2.Length) return d1.Length.CompareTo(d2.Length);
            return string.CompareOrdinal(d1, d2);
        }

        #endregion

        #region 确保名称不重复

        /// <summary>
        /// Leaves name unchanged when no item's predicate value equals it. Otherwise a trailing
        /// "(n)" is stripped and numbers from 2 upward are tried: with Doc and Doc(2) present,
        /// "Doc(2)" becomes "Doc(3)". The suffix is stripped only when text precedes the '(' and n
        /// parses as an int, and list is enumerated again for every attempt.
        /// </summary>
        public static void 确保名称不重复<T>(ref string name, IEnumerable<T> list, Func<T, string> predicate)
        {
            string str = name;
            if (!list.Any(t => predicate(t) == str)) return;

            const int StartOrder = 2;
            int nStyle, n2;
            if (str.EndsWith(")"))
            {
                nStyle = str.LastIndexOf('(');
                if (nStyle > 0)
                {
                    if (int.TryParse(str.Substring(nStyle + 1, str.Length - nStyle - 2), out n2))
                        str = str.Substring(0, nStyle);
                }
            }
            string test;
            int nOrder = StartOrder;
            while (true)
            {
                test = str + "(" + nOrder + ")";
                if (!list.Any(t => predicate(t) == test))
                {
                    name = test;
                    return;
                }
                nOrder++;
            }
        }
        #endregion

    }
}
