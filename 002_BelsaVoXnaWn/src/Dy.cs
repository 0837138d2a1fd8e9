/*
 * Dy plugs handlers into the hooks of its base Dy class when Initialize runs, and adds further
 * handlers to each match as it is added. Each match's state changes, timer ticks and invitations
 * are turned into Icon提示信息 and Dlg提示信息 text, icon visibility changes and page starts. Only one
 * So.AccidentClosed handler is attached at a time: the Run处理普通界面断线 and Run处理对弈界面断线 pair swaps
 * between the normal-page and in-game versions. Shared static state includes Jjc, Icon, the
 * Is正在接受邀请 guard, NPC出现时间 and 用户准备观看的对局, and ToggleIcon switches between Jjc and Icon. 任务数字 is a
 * separate sprite that shows a count capped at 9.
 */
using System;
using System.Drawing;
using System.Linq;
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using BelsaVo.Xna.Wn.MainPage;
using static BelsaVo.WdData;
namespace BelsaVo.Xna.Wn
{
    public class Dy : BelsaVo.Wq.Wd.Dy
    {
        /// <summary>
        /// When non-null, icon changes and dialog text go to this dialog instead of the floating
        /// icon, so every handler checks it for null first.
        /// </summary>
        public static JJCDialog Jjc;
        const float IconWidth = 165;
        /// <summary>
        /// Starts at the top-right corner with a 5-pixel margin, leaving room for an icon IconWidth
        /// wide.
        /// </summary>
        static PointF iconV2 = new PointF(Scrn.Right - IconWidth - 5, 5);
        public static DyMessageIcon Icon;
        /// <summary>
        /// Sets all hooks first, then attaches the normal-page disconnect handler, so the app
        /// starts in normal-page disconnect mode.
        /// </summary>
        [BelsaVoConfig]
        public static void Initialize()
        {
            OnAddMatch积分赛 = OnAddMatch积分赛Core;
            OnAddMatch对抗赛 = OnAddMatch对抗赛Core;
            OnAllowIconChanged = OnAllowIconChangedCore;
            OnIcon提示信息Changed = OnIcon提示信息ChangedCore;
            OnDlg提示信息Changed = OnDlg提示信息ChangedCore;
            On启动对弈界面 = Match_启动对弈界面;
            Run处理普通界面断线();
        }
        /// <summary>
        /// Both handlers are removed before one is added, and removing an unattached handler does
        /// nothing in C#, so repeated calls never stack subscriptions.
        /// </summary>
        public static void Run处理普通界面断线()
        {
            So.AccidentClosed -= So_AccidentClosed对弈界面;
            So.AccidentClosed -= So_AccidentClosed普通界面;
            So.AccidentClosed += So_AccidentClosed普通界面;
        }
        /// <summary>
        /// Recovers by logging out and back in with the same DzID; once login completes, an open
        /// dialog rebuilds its match content.
        /// </summary>
        static void So_AccidentClosed普通界面(string erroMsg)
        {
            Logout();
            Login(User.DzID, () =>
            {
                if (Jjc != null)
                {
                    Jjc.创建赛事内容();
                }
            });
        }
        public static void Run处理对弈界面断线()
        {
            So.AccidentClosed -= So_AccidentClosed普通界面;
            So.AccidentClosed -= So_AccidentClosed对弈界面;
            So.AccidentClosed += So_AccidentClosed对弈界面;
        }
        /// <summary>
        /// An in-game disconnect is not recovered in place: the message is shown and the
        /// application restarts when the dialog is closed.
        /// </summary>
        static void So_AccidentClosed对弈界面(string erroMsg)
        {
            DialogService.Show(erroMsg + "\r\n网络连接已断开，请重新登录程序！", System.Windows.Forms.Application.Restart);
        }
        public static OlGame 用户准备观看的对局 { get; private set; }
        /// <summary>
        /// True only between Run观看对局 storing the game and the spectate page finishing its start.
        /// </summary>
        public static bool Is观看对局 { get { return 用户准备观看的对局 != null; } }
        /// <summary>
        /// With the dialog open it makes all the decisions; otherwise a DyMessageIcon is created
        /// only when AllowIcon is set, no icon exists and a screen exists. The new instance is not
        /// assigned here.
        /// </summary>
        static void OnAllowIconChangedCore()
        {
            if (Jjc != null)
            {
                Jjc.OnAllowIconChanged();
                return;
            }
            if (AllowIcon)
            {
                if (Icon == null)
                {
                    if (GameForm.Screen != null)
                    {
                        new DyMessageIcon();
                    }
                }
            }
            else
            {
                if (Icon != null)
                {
                    Icon.Dispose();
                }
            }
        }
        static void OnIcon提示信息ChangedCore()
        {
            if (Icon != null)
            {
                Icon.简要信息 = Icon提示信息;
            }
        }
        static void OnDlg提示信息ChangedCore()
        {
            if (Jjc != null)
            {
                Jjc.Display(Dlg提示信息);
            }
        }
        /// <summary>
        /// The getter pulls X back to Scrn.Right - 170 when the stored X is at or past that bound,
        /// e.g. Scrn.Right 800 and stored X 700 gives (630, Y); Y is kept as stored.
        /// </summary>
        public static PointF IconV2
        {
            get { return iconV2.X < Scrn.Right - IconWidth - 5 ? iconV2 : new PointF(Scrn.Right - IconWidth - 5, iconV2.Y); }
            set { iconV2 = value; }
        }
        /// <summary>
        /// Shrinks and slides the dialog onto the icon position over 0.7 s, then disposes it and
        /// creates the icon; the other way, it opens a dialog; having neither is treated as an
        /// error.
        /// </summary>
        public static void ToggleIcon()
        {
            if (Jjc != null)
            {
                float dt = 0.7f;
                // The factor makes the dialog end at icon width, e.g. a 660-wide dialog scales to
                // 165/660 = 0.25.
                Jjc.ScaleTo(IconWidth / Jjc.Width, dt, null);
                Jjc.MoveTo(IconV2, dt, () =>
                {
                    Jjc.Dispose();
                    new DyMessageIcon();
                });
            }
            else
            {
                if (Icon != null)
                {
                    new JJCDialog();
                }
                else
                {
                    throw Gbl.Exception();
                }
            }
        }
        /// <summary>
        /// Maps each match state to AllowIcon, the two text hints and the disconnect mode; states
        /// not listed leave everything unchanged.
        /// </summary>
        static void OnMatchStateChangedCore(MatchBase m)
        {
            switch (m.Status)
            {
                case MatchState.已登录:
                    {
                        m.AllowIcon = false;
                        Dlg提示信息 = Jjc != null && Jjc.Is正在显示在线列表 ? "点击“观看”或“邀请”按钮，进行观看对局或邀请对手。" : "点击“快速报名”按钮，立即从当前已报名的选手中匹配开始新的对局。";
                        Run处理普通界面断线();
                        if (Jjc != null)
                        {
                            Jjc.刷新在线按钮状态();
                        }
                        break;
                    }
                case MatchState.正在报名:
                    {
                        m.AllowIcon = true;
                        // The elapsed-seconds handler compares against this value to start an NPC
                        // opponent, and fewer online players give an earlier window. The cast
                        // requires this state to come from a Match积分赛.
                        NPC出现时间 = ((Match积分赛)m).在线人数 <= 10 ? Gbl.Rand(15, 30) : Gbl.Rand(30, 60);
                        Dlg提示信息 = "正在报名参加......请稍候。";
                        break;
                    }
                case MatchState.正在邀请:
                    {
                        Dlg提示信息 = "正在邀请其他玩家......请稍候。";
                        m.AllowIcon = false;
                        Icon提示信息 = "正在邀请\r\n其他玩家";
                        if (Jjc != null)
                        {
                            Jjc.刷新在线按钮状态();
                        }
                        break;
                    }
                case MatchState.已报名_少于15分钟:
                    {
                        m.AllowIcon = true;
                        Icon提示信息 = "即将开赛\r\n正在签到";
                        Dlg提示信息 = "即将开赛,正在签到......请稍候。";
                        break;
                    }
                case MatchState.已报名_多于15分钟:
                    {
                        m.AllowIcon = false;
                        Dlg提示信息 = "你已报名参加这项赛事。目前比赛未开始，请在开始时间之前登录本系统即可自动开始比赛。";
                        break;
                    }
                case MatchState.正在签到:
                    {
                        // Starting a sign-in cancels any 积分赛 registration still pending, so the
                        // user is not queued in two matches.
                        var m1 = Matches.Find(mm => mm is Match积分赛) as Match积分赛;
                        if (m1 != null)
                        {
                            if (m1.Is已报名)
                            {
                                m1.Run取消对弈();
                            }
                        }
                        m.AllowIcon = true;
                        break;
                    }
                case MatchState.已签到_对手未签到:
                    {
                        Icon提示信息 = "已经签到\r\n等待对手...";
                        m.AllowIcon = true;
                        if (m is Match积分赛)
                        {
                            Dlg提示信息 = "报名成功。正在查找水平匹配的对手......";
                        }
                        else
                        {
                            Dlg提示信息 = "已经签到。正在等待对手进入，如对手2分钟未进入则判对手弃权......";
                        }
                        // Refreshes icon visibility right after AllowIcon is set, so it matches
                        // the new waiting state.
                        OnAllowIconChangedCore();
                        break;
                    }
                case MatchState.已签到_对手已弃权:
                    {
                        Dlg提示信息 = "对手在规定时间内未进入对局，作弃权，您已获胜。";
                        Icon提示信息 = "对手已弃权";
                        // The reset to 已登录 is deferred until the user closes the win notice.
                        var action = new Action(() =>
                        {
                            m.AllowIcon = false;
                            m.Status = MatchState.已登录;
                        });
                        DialogService.Show("对手在规定时间内未进入对局，作弃权，您已获胜。", action);
                        break;
                    }
                case MatchState.已签到_双方未准备:
                    {
                        Icon提示信息 = "已找到匹配\r\n的对手...";
                        Dlg提示信息 = "已找到匹配的对手，请准备好，即将进入对局。";
                        break;
                    }
                case MatchState.已准备_对手未准备:
                    {
                        Icon提示信息 = "正在等待对\r\n手进入对局";
                        Dlg提示信息 = "正在等待对手进入对局。";
                        break;
                    }
                case MatchState.对弈中_不允许报名:
                case MatchState.对弈中_允许报名:
                    {
                        // Once a game is in progress, a dropped connection must restart the app
                        // rather than log in again.
                        Run处理对弈界面断线();
                        m.AllowIcon = false;
                        break;
                    }
                case MatchState.已销毁:
                    {
                        // Unsubscribes first so a destroyed match stops driving the UI, then
                        // clears both hints.
                        m.AllowIcon = false;
                        Remove外部事件(m);
                        Icon提示信息 = null;
                        Dlg提示信息 = null;
                        break;
                    }
            }
        }
        /// <summary>
        /// Must stay in step with Remove外部事件, which detaches these same five handlers.
        /// </summary>
        static void OnAddMatch积分赛Core(Match积分赛 m)
        {
            m.StateChanged += OnMatchStateChangedCore;
            m.实际用时Changed += Match_实际用时Changed;
            m.提示用户准备进入对局 += Match_提示用户准备进入对局;
            m.启动对弈界面 += Match_启动对弈界面;
            m.对弈请求指定玩家_邀请你对弈 += 对弈请求指定玩家_邀请你对弈;
        }
        /// <summary>
        /// Set while an invitation dialog or its server reply is pending; each reply and error path
        /// clears it.
        /// </summary>
        static bool Is正在接受邀请 = false;
        /// <summary>
        /// Rejects at once if another invitation is in progress or any match is busy, i.e. in a
        /// state other than 已登录 or 已报名_多于15分钟; otherwise it asks the user in a timed dialog.
        /// </summary>
        private static void 对弈请求指定玩家_邀请你对弈(Pk对弈请求指定玩家_邀请你对弈 rv)
        {
            if (Is正在接受邀请 || Matches.Any(m => m.Status != MatchState.已登录 && m.Status != MatchState.已报名_多于15分钟))
            {
                So.Query对弈请求指定玩家_拒绝对局(rv.赛事ID, rv.邀请方丹朱号, null);
                return;
            }
            Is正在接受邀请 = true;
            JJCDialog.TimerDialog.Show(
                 rv.邀请方姓名 + "(" + rv.所属棋院 + ")邀请你进行对弈。\r\n对弈方式：" + rv.对弈方式 + "\r\n是否接受邀请？",
                 b =>
                 {
                     if (b)
                     {
                         var match = Matches.Find(m => m.ID == rv.赛事ID);
                         // Marks the match as registering before the server replies; both the
                         // "gone" reply and the error callback revert it to 已登录.
                         match.Status = MatchState.正在报名;
                         So.Query对弈请求指定玩家_同意对局(rv.赛事ID, rv.邀请方丹朱号, rv.对弈方式, pk =>
                         {
                             Is正在接受邀请 = false;
                             if (pk.Type == "不允许邀请" || pk.Type == "对方已离开")
                             {
                                 DialogService.Show("对方已离开，无法与对方建立对局", null);
                                 match.Status = MatchState.已登录;
                                 return;
                             }
                             // Any other reply puts the match into waiting-for-opponent, which
                             // turns the icon on through the state handler.
                             match.Status = MatchState.已签到_对手未签到;
                         }, strError =>
                         {
                             Is正在接受邀请 = false;
                             match.Status = MatchState.已登录;
                         });
                     }
                     else
                     {
                         So.Query对弈请求指定玩家_拒绝对局(rv.赛事ID, rv.邀请方丹朱号, rv1 =>
                         {
                             Is正在接受邀请 = false;
                         }, str =>
                         {
                             Is正在接受邀请 = false;
                         });
                     }
                 });
        }
        /// <summary>
        /// Leaving the Problem page caches its data before the game page starts.
        /// </summary>
        static void Match_启动对弈界面(MatchBase m, Action callback)
        {
            var ps = new PageStarter(PageType.InternetDuiYi, "DuiYi");
            if (GameForm.Screen.PageStarter.页面 == PageType.Problem)
            {
                ProblemData.缓存数据();
            }
            ps.Start(callback);
        }
        static void Match_提示用户准备进入对局(MatchBase m, Action callback)
        {
            提示对局倒计时(5, callback);
        }
        /// <summary>
        /// Counts down one step per second by rescheduling itself through Gbl.Sleep跨越页面. Starting
        /// at 5, it shows 5, 4, 3, 2, 1 and then runs callback. The dialog text carries the current
        /// number after a slash.
        /// </summary>
        static void 提示对局倒计时(int 倒计时, Action callback)
        {
            if (倒计时 > 0)
            {
                Icon提示信息 = 倒计时.ToString() + "秒";
                Dlg提示信息 = "正在倒计时，{0}秒后进入对局，请做好准备。/" + 倒计时;
                Gbl.Sleep跨越页面(1000, () =>
                {
                    倒计时--;
                    提示对局倒计时(倒计时, callback);
                });
            }
            else
            {
                Dlg提示信息 = "正在进入对局，请等待。";
                Gbl.Call(callback);
            }
        }
        /// <summary>
        /// Works in two server steps: the first fetches the game and holds it in 用户准备观看的对局 while
        /// the page starts; the second, run after the page is up, fetches the current SGF and
        /// catches up moves made meanwhile.
        /// </summary>
        public static void Run观看对局(string 对局号)
        {
            So.Query观看对局(对局号, rv1 =>
            {
                if (rv1.Type == "没有找到对局")
                {
                    Gbl.Show("对局已经结束，无法观看！");
                    return;
                }
                var og = rv1.对局;
                og.设置网络对局PlayerType(0);
                用户准备观看的对局 = og;
                var ps = new PageStarter(PageType.InternetDuiYi, "DuiYi");
                ps.Start(() =>
                {
                    用户准备观看的对局 = null;
                    So.Query开始观看对局(对局号, rv2 =>
                    {
                        if (rv2.Type == "没有找到对局")
                        {
                            Gbl.Show("对局已经结束，无法观看！");
                            GameForm.Screen.RunEndScreen(0.2f);
                            return;
                        }
                        var g = SgfHelper.ParseGame<Game>(rv2.Sgf);
                        // Trace with og at 3 nodes and g at 5: g advances 4 times, then the loop
                        // runs for i = 3 and 4, appending g's current move each time and stepping
                        // g on while it has a next node.
                        var 对局手数 = og.Game.NodeCount;
                        og.Game.MoveToEnd();
                        if (对局手数 != g.NodeCount)
                        {
                            g.MoveToBegin();
                            for (int i = 0; i <= 对局手数; i++)
                            {
                                g.MoveNext();
                            }
                            for (int i = 对局手数; i < g.NodeCount; i++)
                            {
                                og.Game.在正常对局流程之后添加标准着手(g.Current.Xy);
                                og.Game.MoveToEnd();
                                if (g.HasNext)
                                    g.MoveNext();
                            }
                        }
                        // Play resumes only after the catch-up, so the next move goes onto the
                        // latest position.
                        og.Status = OgState.对弈中;
                        og.Np.Gpm.准备下一手();
                    });
                });
            });
        }
        /// <summary>
        /// i is the seconds spent searching; the dialog shows them only from 5 on, while the icon
        /// updates every tick. The NPC starts on exact equality, so it fires once provided every
        /// second is reported.
        /// </summary>
        static void Match_实际用时Changed(Match积分赛 m, int i)
        {
            if (i >= 5)
            {
                Dlg提示信息 = "正在查找对手...... {0} 秒/" + i;
            }
            Icon提示信息 = "查找中...\r\n  " + i + " 秒";
            if (i == NPC出现时间)
            {
                NpcPlayer.启动NPC玩家匹配当前请求();
            }
        }
        static void OnAddMatch对抗赛Core(Match对抗赛 m)
        {
            m.StateChanged += OnMatchStateChangedCore;
            m.提示用户准备进入对局 += Match_提示用户准备进入对局;
            m.启动对弈界面 += Match_启动对弈界面;
            m.倒计时Changed += Match_倒计时Changed;
            m.对手弃权计时Changed += Match_对手弃权计时Changed;
        }
        /// <summary>
        /// Default wait before an NPC is matched; replaced each time a match enters 正在报名.
        /// </summary>
        private static int NPC出现时间 = 15;
        /// <summary>
        /// i is shown as minutes and seconds, e.g. 125 gives "02分05秒"; whole hours are not shown.
        /// </summary>
        static void Match_对手弃权计时Changed(int i)
        {
            var ts = TimeSpan.FromSeconds(i);
            string str = ts.Minutes.ToString("00") + "分" + ts.Seconds.ToString("00") + "秒";
            Icon提示信息 = "等待对手\r\n" + str;
            Dlg提示信息 = "正在等待对手进入，如对手5分钟未进入则判对手弃权......{0}/" + str;
        }

        /// <summary>
        /// second is the time left before the next round. At 60 s or less, any 积分赛 game in progress
        /// is resigned for the user's colour, checked again on every tick.
        /// </summary>
        static void Match_倒计时Changed(int second)
        {

            var ts = TimeSpan.FromSeconds(second);
            if (ts.TotalMinutes <= 1)
            {
                var g = OlGames.Find(gg => gg.Match is Match积分赛 && gg.Status.IsBelong("对弈中"));
                if (g != null)
                {
                    DialogService.Show("您参加的赛事即将开始，当前对局将强制认输！", null);
                    g.Np.Run我方认输(g.黑方用户.DzID == User.DzID ? ColorType.Black : ColorType.White);
                }
            }
            // Text updates only in the window from just over 0.5 s to under 15 minutes, e.g. 600
            // gives "10分00秒".
            if (ts.TotalMinutes < 15 && ts.TotalSeconds > 0.5)
            {
                string str = ts.Minutes.ToString("00") + "分" + ts.Seconds.ToString("00") + "秒";
                Icon提示信息 = "开赛倒计时\r\n " + str;
                Dlg提示信息 = "离下一轮开赛的时间还剩：{0}/" + str;
            }
        }
        /// <summary>
        /// The shared events are always removed; the type checks add the events that only 积分赛 or
        /// 对抗赛 expose.
        /// </summary>
        static void Remove外部事件(MatchBase m)
        {
            m.StateChanged -= OnMatchStateChangedCore;
            m.提示用户准备进入对局 -= Match_提示用户准备进入对局;
            m.启动对弈界面 -= Match_启动对弈界面;
            if (m is Match积分赛)
            {
                ((Match积分赛)m).实际用时Changed -= Match_实际用时Changed;
                ((Match积分赛)m).对弈请求指定玩家_邀请你对弈 -= 对弈请求指定玩家_邀请你对弈;
            }
            else if (m is Match对抗赛)
            {
                ((Match对抗赛)m).倒计时Changed -= Match_倒计时Changed;
                ((Match对抗赛)m).对手弃权计时Changed -= Match_对手弃权计时Changed;
            }
        }
    }
    /// <summary>
    /// Sprite placed beside another sprite, showing a number frame from the "Misc.任务数字" element.
    /// </summary>
    public class 任务数字 : Sprite
    {
        public 任务数字(Sprite sp, int num)
        {
            Construct(GameForm.Screen, GetElm("Misc.任务数字"));
            // Frames are zero-based, so num 3 shows frame 2, and any num above 9 shows frame 8.
            CurrentFrame = 任务数量(num) - 1;
            Scale = 0.35F;
            // Places it to the right of sp, one quarter of its own width past sp's right edge and
            // one quarter of its height below sp's top.
            V2 = new PointF(sp.X + sp.Width + Width / 4, sp.Y + Height / 4);
        }
        public int 任务数量(int num)
        {
            if (num > 9)
            {
                return 9;
            }
            else
            {
                return num;
            }
        }
    }
}
