/*
 * Holds the logged-in user's state in static members: the user record, group-based permission
 * flags, the current term code and a lazily opened per-user config. Login stores the returned user
 * record, caches it to AppData and records the user id as Current, and LogOut clears that state.
 * 初始化Sd信息事件 must run first, because it creates So, which login, message counting and logout all
 * use. Incoming messages are split into system and client events. Other members write packets to
 * per-user XML files for offline use and keep a remembered password encrypted through Crypto2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace BelsaVo
{
    public class User
    {
        #region --基础信息--
        public static GsListBase<string> All套账学期 = new GsListBase<string>(); // 取值：年度A（比如 "18A"），年度是年尾数字，A,B,C,D代表寒(A)、春(B)、暑(C)、秋(D)，16A,17A，等等，这是学年，所以用的年尾数字，不用年前数字
        public static string BranchCode;
        public static string BranchName;
        public static string Code
        {
            // Null when not logged in, since DzID reads Info.
            get { return DzID; }
        }
        public static string Group { get; set; }
        public static bool Is管理员
        {
            get
            {
                // 系统管理员组 also counts here, so Is系统管理员 implies Is管理员.
                return Group == "管理员组" || Group == "系统管理员组";
            }
        }
        public static bool Is系统管理员
        {
            get
            {
                return Group == "系统管理员组";
            }
        }
        public static ResKey r棋院图标 { get; set; }

        public static bool Is题目管理员
        {
            get { return Is系统管理员 || Code.In("530799", "999691", "905146"); }
        }
        public static bool Is允许操作最近赛事
        {
            get { return Is系统管理员 || Code.In("530799"); }
        }

        static PkElm config;
        public static PkElm Config
        {
            get
            {
                // Opened once and cached. LogOut sets config back to null, so the next read
                // reopens it under the new user's id.
                if (config == null) config = AppData.OpenOrCreate(DzID + @"\Config");
                return config;
            }
        }
        public static SdData So { get; private set; }
        public static bool Is已登录
        {
            get { return Info != null; }
        }
        public static bool Is离线登录;

        public static string CurrentTermText => GetTermDisplayText(All套账学期.Current);
        public static string CurrentTermCode => All套账学期.Current;

        /// <summary>
        /// Expects at least three characters: two year digits, then a term letter. "25A" gives
        /// "2024-25寒假班", because the winter class spans the year before. "25B", "25C" and "25D"
        /// give 2025年 followed by 春季班, 暑假班 or 秋季班, and any other third letter throws.
        /// </summary>
        public static string GetTermDisplayText(string termCode)
        {
            var yearPart = termCode.Substring(0, 2); // 如 "25"
            var yearInt = "20" + yearPart + "年"; // 如 "2025年"
            switch (termCode[2])
            {
                case 'A': return "20" + (int.Parse(yearPart) - 1) + "-" + yearPart + "寒假班"; // 寒假班
                case 'B': return yearInt + "春季班"; // 春季班
                case 'C': return yearInt + "暑假班"; // 暑假班
                case 'D': return yearInt + "秋季班"; // 秋季班
                default: throw Gbl.Exception();
            }
        }
        #endregion

        #region UserInfo相关
        public static HumanUserInfo Info { get; set; }
        public static string Name
        {
            get { return Info != null ? Info.Name : null; }
        }
        public static string DzID
        {
            get { return Info != null ? Info.丹朱号 : null; }
        }
        #endregion

        #region 信息系统相关
        // 记录所有首页消息
        static List<PkElm> MessageList = new List<PkElm>();

        // 未阅读信息数
        static int _未阅读信息数 = 0;
        public static int 未阅读信息数
        {
            get { return _未阅读信息数; }
            private set
            {
                // Skipping equal values keeps MsgCountChanged from firing when nothing changed;
                // when both counts change in one update, the event fires once for each.
                if (_未阅读信息数 == value) return;
                _未阅读信息数 = value;
                Gbl.Call(MsgCountChanged);
            }
        }
        // 已阅读信息数
        static int _已阅读信息数 = 0;
        public static int 已阅读信息数
        {
            get { return _已阅读信息数; }
            private set
            {
                if (_已阅读信息数 == value) return;
                _已阅读信息数 = value;
                Gbl.Call(MsgCountChanged);
            }
        }
        public static void 初始化Sd信息事件()
        {
            // Must run before Login, InitializeMsgCount or LogOut, which all use So; calling it
            // again replaces So, and the handlers are attached to the new object only.
            So = new SdData(null);
            So.On新信息 += new Action<SdData.Pk新信息>(So_On新信息);
            So.On查看信息成功 += new Action<SdData.Pk查看信息成功>(So_On查看信息成功);

            Gbl.RegisterExitEvent(() =>
            {
                So.Close();
            });
        }
        static void So_On查看信息成功(SdData.Pk查看信息成功 rv)
        {
            未阅读信息数 = rv.未阅读数量;
            已阅读信息数 = rv.已阅读数量;
        }

        // 初始化时取得信息数量
        public static void InitializeMsgCount(Action callback)
        {
            // Both counts are set before the callback runs, so the callback can read them.
            So.Query获取信息数量(rv =>
            {
                未阅读信息数 = rv.未阅读数量;
                已阅读信息数 = rv.已阅读数量;

                Gbl.Call(callback);
            }, null);
        }

        // 下层收到新的信息时，转发消息
        static void So_On新信息(SdData.Pk新信息 rv)
        {
            // System messages go only to SystemMessageReceived and leave the unread count alone;
            // every other message adds one unread and is then forwarded to ClientMessageReceived.
            if (rv.Is系统信息)
            {
                // 分发至系统信息监听者
                Gbl.Call(SystemMessageReceived, rv);
                return;
            }
            未阅读信息数++;

            // 分发至客户端监听者
            Gbl.Call(ClientMessageReceived, rv);
        }

        // 系统信息推送（所有系统登录用户都会收到）
        public static event Action<SdData.Pk新信息> SystemMessageReceived;
        // 客户端信息推送（用户登录时的客户端会收到，其他客户端不会收到）
        public static event Action<SdData.Pk新信息> ClientMessageReceived;
        // 信息数量变化（用户登录时的客户端会收到，其他客户端不会收到）
        public static event Action MsgCountChanged;
        /// <summary>
        /// The events are static, so they keep both handlers referenced after the component is
        /// gone; removing them on Disposed stops calls into disposed components.
        /// </summary>
        public static void RegisterPacketReceived(IComponent c, Action<SdData.Pk新信息> method1, Action method2)
        {
            ClientMessageReceived += method1;
            MsgCountChanged += method2;
            c.Disposed += (a, b) =>
            {
                ClientMessageReceived -= method1;
                MsgCountChanged -= method2;
            };
        }
        #endregion

        #region 登录系统
        public static void Login(string dzidOrEmail, string pw, Action callbackIfSuccess, Action<string> callbackIfFail = null)
        {
            So.Query账户登录(dzidOrEmail, pw, rv =>
            {
                // Info is set before the success callback, so Is已登录, Name and DzID already show
                // the new user when the callback runs.
                var o = rv.AttrObj("o用户信息");
                Info = (HumanUserInfo)UserBase.CreateInstance(o);
                UserInfo.PacketToAppData(o); // 登录成功的情况保存用户信息到AppData，方便下次登录
                AppData.SetConfigValue("Current", Info.丹朱号);
                Gbl.Call(callbackIfSuccess);
            }, errorMsg =>
            {
                So.Close();
                if (callbackIfFail == null)
                    So.Error(errorMsg);
                else
                    callbackIfFail(errorMsg);
            });
        }

        /// <summary> ERP 用户使用 Email 和密码登录 </summary>
        public static void Login_ERP(string dzidOrEmail, string pw, Action callbackIfSuccess, Action<string> callbackIfFail = null)
        {
            // Unlike Login, success only invokes the callback: Info is not set, so Is已登录 and DzID
            // do not show this login.
            So.Query账户登录(dzidOrEmail, pw, rv =>
            {
                Gbl.Call(callbackIfSuccess);
            }, errorMsg =>
            {
                So.Close();
                if (callbackIfFail == null)
                    So.Error(errorMsg);
                else
                    callbackIfFail(errorMsg);
            });
        }

        public static void LogOut()
        {
            // Only a logged-in state is cleared, but So is closed in either case.
            if (Info != null)
            {
                Info = null;
                config = null;
                MessageList.Clear();
            }
            So.Close();
        }
        #endregion

        #region 离线登录
        #region 保存文件
        // 将客户端收到的符合格式的信息转换成 UTF8 格式，并保存在目录 AppData/丹朱号 中
        public static bool SaveToAppData(PkElm rv)
        {
            // A null rv returns false, but only IOException from the write is caught; errors from
            // creating the directory reach the caller.
            if (rv == null) return false; // 判空


            string targetPath = AppData.GetProductPath(DzID + "\\" + rv.NodeName) + ".xml";
            string targetDir = Path.GetDirectoryName(targetPath);
            if (!Directory.Exists(targetDir))
                Directory.CreateDirectory(targetDir);

            try
            {
                File.WriteAllText(targetPath, rv.OuterXml); // 保存至AppData
                Console.WriteLine("已保存 " + targetPath + " 文件");
                return true;
            }
            catch (IOException e)
            {
                Gbl.ShowExceptionMsg(e);
                return false;
            }
        }

        // 将客户端收到的符合格式的信息转换成 UTF8 格式，并保存在目录 AppData/丹朱号 中
        public static void SaveToAppData(PkElm rv, string attrName)
        {
            // The file is named after attrName, not the node. When rv lacks that attribute, the
            // old file is deleted so stale offline data is not loaded later. A null rv throws
            // here.
            string targetPath = AppData.GetProductPath(DzID + "\\" + attrName) + ".xml";
            var attr = rv.AttrObj(attrName);
            if (attr == null)
            {
                if (File.Exists(targetPath)) File.Delete(targetPath); // 没有指定信息时，删除指定文件
                return;
            }

            string targetDir = Path.GetDirectoryName(targetPath);
            if (!Directory.Exists(targetDir))
                Directory.CreateDirectory(targetDir);

            try
            {
                File.WriteAllText(targetPath, attr.OuterXml); // 保存至AppData
                Console.WriteLine("已保存 " + targetPath + " 文件");
            }
            catch (IOException e)
            {
                Gbl.ShowExceptionMsg(e);
            }
        }
        #endregion

        #region 记住密码
        public static string 获取记住的密码(string dzid)
        {
            // dzid must be the same id that 保存密码状态 used, because it forms both the file path and
            // the IV string; a different id finds no file or does not recover the saved text.
            var file = AppData.LoadFile(@"Users\" + dzid + @"\PwCheck");
            if (file == null) return null;
            return Crypto2.DecryptFromBase64(dzid, file.Attr("密码"));
        }

        public static void 保存密码状态(string pw)
        {
            var file = PkElm.CreateAsEmpty("PwCheck");
            // Needs Info to be set, which means a completed Login.
            file.Doc.AppPath = @"Users\" + Info.丹朱号 + @"\PwCheck";
            file.SetAttr("密码", Crypto2.EncryptToBase64(Info.丹朱号, pw));
            AppData.SaveFile(file);
        }

        public static void 清除密码状态()
        {
            // Also needs Info; when the file is missing there is nothing to delete.
            if (!File.Exists(AppData.CompanyPath + @"\Users\" + Info.丹朱号 + @"\PwCheck.xml")) return;
            File.Delete(AppData.CompanyPath + @"\Users\" + Info.丹朱号 + @"\PwCheck.xml");
        }
        #endregion
        #endregion
    }
}
