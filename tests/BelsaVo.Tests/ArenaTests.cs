using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using BelsaVo.Wq.Wd;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
using BelsaVo.Xna.Wn.MainPage;
using Xunit;
using Dy = BelsaVo.Xna.Wn.Dy;
using GameForm = BelsaVo.Xna.Wn.GameForm;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Online play from the lobby (网络竞技场) through the program's own classes, run from its Main in an
    /// AppDomain of its own as StartTests does, against the in-process stand-in. The user has paid days
    /// (Store.Set充值有效日期), so the expiry notice does not cover the lobby.
    /// </summary>
    public class ArenaTests
    {
        internal static string 注册(string name)
        {
            var a = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                "姓名", name, "性别", "男", "省份", "广东省", "地区", "广州市", "所属棋院", "201", "密码", "123456"));
            StandIn.Server.Store.Set充值有效日期(a.DzID, DateTime.Today.AddDays(30));
            lock (StandIn.Server.Store) a.礼包.SetBool("Is已领取新手礼包", true);
            return a.DzID;
        }

        /// <summary>start.sh's engine step: the stand-in engine as Global.BelsaVo7M, without older copies.</summary>
        internal static void 安装引擎()
        {
            var common8 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelsaVo", "Common8");
            foreach (var f in Directory.GetFiles(common8, "U0000001_*.dll")) File.Delete(f);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ArenaTests).Assembly.Location), "libBelsaVo7M.so"),
                Path.Combine(common8, "U0000001.dll"), true);
        }

        /// <summary>The program in an AppDomain of its own.</summary>
        internal static T 运行程序<T>(Func<Driver, T> run) { return 运行程序<Driver, T>(run); }

        /// <summary>The program in an AppDomain of its own, driven by a driver of the caller's.</summary>
        internal static T 运行程序<D, T>(Func<D, T> run) where D : MarshalByRefObject
        {
            StartTests.Install();
            安装引擎();
            var bin = Path.GetDirectoryName(typeof(ArenaTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn.Arena", null, new AppDomainSetup { ApplicationBase = bin });
            return run((D)domain.CreateInstanceFromAndUnwrap(typeof(D).Assembly.Location, typeof(D).FullName));
        }

        [Fact]
        public void Unrated_player_opens_the_arena_plays_the_computer_and_resigning_costs_rating()
        {
            var dzid = 注册("竞技");
            var result = 运行程序(d => d.PlayTheComputer(typeof(GameForm).Assembly.Location, dzid, "123456"));
            Assert.Equal("在线:" + dzid + ";对手:10001;电脑已应;结束:90", result);
            var a = StandIn.Server.Store.Find(dzid);
            Assert.Equal(90, a.等级分);
            Assert.Equal(1, a.败局数);
        }

        [Fact]
        public void Invited_player_refuses_and_the_inviter_is_back_in_the_hall()
        {
            var a = 注册("邀请方");
            var b = 注册("被邀请");
            var result = 运行程序(d => d.InviteAndBeRefused(typeof(GameForm).Assembly.Location, a, "123456", b));
            Assert.Equal("邀请:" + a + ",邀请方,丹朱棋战队;正在邀请,已登录", result);
        }

        [Fact]
        public void Versus_match_round_forfeited_by_the_absent_opponent_then_paired_to_the_game_page_and_played_to_the_next_round()
        {
            var a = 注册("对抗");
            var b = 注册("对手");
            // The stand-in's versus match, announced at the program's login (to Wd as well): round 1 in 20 s, rounds 2 and 3
            // 20 s apart; 4 s for the forfeit.
            StandIn.Server.Store.Set对抗赛轮次(DateTime.Now.AddSeconds(20), 20, 4);
            var result = 运行程序(d => d.PlayTheVersusMatch(typeof(GameForm).Assembly.Location, a, "123456", b));
            Assert.Equal("倒计时:已报名_少于15分钟;弃权:对手在规定时间内未进入对局，作弃权，您已获胜。;第2轮:已签到_对手未签到;对局:黑白对弈中;已就绪_正在开始对弈,对弈中_不允许报名"
                + ";第3轮:3,已报名_少于15分钟,已签到_对手未签到;对局:对弈中", result);
        }

        [Fact]
        public void Watching_a_live_game_shows_its_moves_and_leaving_ends_the_watch()
        {
            var a = 注册("观众");
            var b = 注册("黑方");
            var w = 注册("白方");
            var result = 运行程序(d => d.WatchAGame(typeof(GameForm).Assembly.Location, a, "123456", b, w));
            Assert.Equal("观众:dd,pp;观看,已登录;离开后:dd,pp", result);
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            internal static T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(f); }
            internal static T Until<T>(Func<T> get) where T : class { return StartTests.Until(() => Ui(get)); }

            /// <summary>网络竞技场 → "not rated, test now?" → No: rating 100, then the arena's hall; the row of the player.</summary>
            internal static GsListView.ListItem OpenArena(BelsaVo.Xna.Wn.MainPage.Layout lobby, string dzid)
            {
                Ui(() => { var b = (建筑)lobby["建筑"]; b.Button_Click(b.z网络竞技场); return 0; });
                var ask = Until(() => GameForm.Screen.Items.OfType<YesNoDialog>().FirstOrDefault());
                Ui(() => { ask["按钮N"].OnClick(); return 0; });
                return Until(() => Dy.Jjc == null || !Dy.Jjc.Is正在显示在线列表 ? null
                    : ((GsListView)Dy.Jjc.z赛事内容.z内容列表["在线列表"]["内容列表"]).ListItems
                        .FirstOrDefault(i => ((PkElm)i.Tag).Attr("TerminalID") == dzid));
            }

            internal static void Close()
            {
                Ui(() =>
                {
                    WnData.So.Close(); User.LogOut(); Wq.Wd.Dy.Logout();
                    GameFormBase.Screen = null;
                    Gbl.MainForm.Close();
                    StartTests.ReleaseSingleInstance();
                    return 0;
                });
            }

            /// <summary>在线 → 邀请 the other player's row; the points match's states until the refusal comes back. The
            /// other player is the library's own WdData client, logged in to play beside the program, who refuses.</summary>
            public string InviteAndBeRefused(string exe, string dzid, string password, string other)
            {
                var lobby = StartTests.LogIn(exe, dzid, password);
                string invitation = null;
                var so = 对弈登录(other, x => x.On对弈请求指定玩家_邀请你对弈 += rv =>
                {
                    invitation = "邀请:" + rv.邀请方丹朱号 + "," + rv.邀请方姓名 + "," + rv.所属棋院;
                    x.Query对弈请求指定玩家_拒绝对局(rv.赛事ID, rv.邀请方丹朱号, null);
                });
                OpenArena(lobby, dzid);
                var row = Until(() => ((GsListView)Dy.Jjc.z赛事内容.z内容列表["在线列表"]["内容列表"]).ListItems
                    .FirstOrDefault(i => ((PkElm)i.Tag).Attr("TerminalID") == other));
                var match = Ui(() => Wq.Wd.Dy.Matches.OfType<Match积分赛>().First());
                var states = new System.Collections.Generic.List<string>();
                Ui(() => { match.StateChanged += m => states.Add(m.Status.ToString()); row.Selected = true; return 0; });
                Ui(() => { Dy.Jjc.z赛事内容.z内容列表["在线列表"]["在线"]["邀请"].OnClick(); return 0; });
                var result = Until(() => states.Count >= 2 ? invitation + ";" + string.Join(",", states) : null);
                Ui(() => { so.Close(); return 0; });
                Close();
                return result;
            }

            /// <summary>A second player beside the program: the library's own WdData client, logged in to play.</summary>
            static WdData 对弈登录(string dzid, Action<WdData> events)
            {
                var so = Ui(() => new WdData(null) { MessageUI = new ConsoleDisplayBox() });
                Thread.Sleep(200);      // the socket's query worker starts first
                Ui(() => { events(so); so.ConnectCore(() => so.Query对弈登录(dzid, null), null); return 0; });
                return so;
            }

            /// <summary>The stand-in's 对抗赛 counts down to round 1 and checks the program in; the other player stays away and
            /// the forfeit notice comes. Round 2: the other player checks in too, both get ready, the game page opens; the
            /// game ends and round 3 pairs them again.</summary>
            public string PlayTheVersusMatch(string exe, string dzid, string password, string other)
            {
                var lobby = StartTests.LogIn(exe, dzid, password);
                var so = 对弈登录(other, x =>
                {
                    x.On创建对局 += rv => x.Query我方已准备(rv.赛事ID, null);
                    x.On对手已就绪 += rv => x.Query我方已就绪(rv.赛事ID, null);
                });
                OpenArena(lobby, dzid);
                var match = Until(() => Wq.Wd.Dy.Matches.OfType<Match对抗赛>().FirstOrDefault());
                var 倒计时 = Until(() => match.Status == MatchState.已报名_少于15分钟 ? "倒计时:" + match.Status : null);
                var states = new System.Collections.Generic.List<string>();
                Ui(() => { match.StateChanged += m => states.Add(m.Status.ToString()); return 0; });

                var notice = Until(() => GameForm.Screen.Items.OfType<GsDialog>().FirstOrDefault(d => d.Name == "MessageDialog" && !d.IsDisposed));
                var 弃权 = "弃权:" + Ui(() => notice["文本"].Text);
                Ui(() => { notice["确定"].OnClick(); states.Clear(); return 0; });
                var 第2轮 = Until(() => states.Contains("已签到_对手未签到") ? "第2轮:已签到_对手未签到" : null);

                Ui(() => { so.Query签到(match.ID, null); return 0; });
                var page = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished
                    && l.Og != null && l.Og.Status == OgState.对弈中 ? l : null);
                var 对局 = Ui(() => "对局:" + (page.Og.黑方用户.DzID == dzid || page.Og.白方用户.DzID == dzid ? "黑白" : "?") + page.Og.Status);
                var 结果 = Until(() => match.Status == MatchState.对弈中_不允许报名 ? string.Join(",", states.SkipWhile(x => x != "已就绪_正在开始对弈")) : null);

                // Round 2 played to its end (the other player resigns), the program staying on: the stand-in tells both
                // players of the match with its next round, the program counts down to it and checks in, and the two are paired.
                int 轮次 = 0;
                Ui(() => { so.On比赛内容 += rv => 轮次 = rv.开赛轮次; so.Query认输(page.Og.编号, null); return 0; });
                var next = Until(() => Wq.Wd.Dy.Matches.OfType<Match对抗赛>().FirstOrDefault(m => m != match && m.Status == MatchState.已报名_少于15分钟));
                Until(() => next.Status == MatchState.已签到_对手未签到 ? next : null);
                var 第3轮 = "第3轮:" + 轮次 + ",已报名_少于15分钟,已签到_对手未签到";
                Ui(() => { so.Query签到(next.ID, null); return 0; });
                var page3 = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished
                    && l.Og != null && l.Og != page.Og && l.Og.Status == OgState.对弈中 ? l : null);
                var 对局3 = Ui(() => "对局:" + page3.Og.Status);
                Ui(() => { so.Close(); return 0; });
                Close();
                return 倒计时 + ";" + 弃权 + ";" + 第2轮 + ";" + 对局 + ";" + 结果 + ";" + 第3轮 + ";" + 对局3;
            }

            /// <summary>Two WdData clients play a points-match game; the program watches it from the hall's 在线 list (观看):
            /// the moves so far and the next one on the page; leaving (退出) takes it off the watchers, as the stand-in's
            /// player list tells the black player, and a later move no longer reaches the page.</summary>
            public string WatchAGame(string exe, string dzid, string password, string black, string white)
            {
                var lobby = StartTests.LogIn(exe, dzid, password);
                string 对局号 = null;
                var 状态 = new System.Collections.Generic.List<string>();
                var 用时 = ProcessingTimeData.From时限信息("20,30/3").FullMessage;
                Action<WdData> 准备 = x => x.On创建对局 += rv =>
                {
                    对局号 = rv.对局.编号;
                    x.Query我方已准备(rv.赛事ID, r => x.Query我方已就绪(rv.赛事ID, null));
                };
                var b = 对弈登录(black, x =>
                {
                    准备(x);
                    x.On玩家列表改变 += rv =>
                    {
                        foreach (var p in ((System.Collections.Generic.IEnumerable<PkElm>)rv.更改记录).Where(p => p.Attr("丹朱号") == dzid && (状态.Count == 0 || 状态.Last() != p.Attr("状态"))))
                            状态.Add(p.Attr("状态"));
                    };
                });
                var w = 对弈登录(white, 准备);
                Ui(() => { b.Query报名(1, "201", r => w.Query报名(1, "201", null)); return 0; });
                Until(() => 对局号);
                Ui(() => { b.Query走子(对局号, "dd", 用时, false, null); b.Query玩家列表(SyncDataType.获取, null); return 0; });

                var row = OpenArena(lobby, black);
                Until(() => ((PkElm)row.Tag).Attr("状态") == "对弈中" ? row : null);
                Ui(() => { row.Selected = true; Dy.Jjc.刷新在线按钮状态(); return 0; });
                Ui(() => { Dy.Jjc.z赛事内容.z内容列表["在线列表"]["在线"]["观看"].OnClick(); return 0; });
                var page = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished && l.Is观众
                    && l.Og.Game.Board[XY.Parse("dd")] == Wq.ST.黑 ? l : null);
                Ui(() => { w.Query走子(对局号, "pp", 用时, false, null); return 0; });
                Func<string> 棋盘 = () => string.Join(",", page.Og.Game.Board.Cast<XY>().Where(xy => page.Og.Game.Board[xy] != Wq.ST.空).Select(xy => xy.ToString()));
                var 观众 = Until(() => Ui(棋盘) == "dd,pp" ? "观众:dd,pp" : null);

                Ui(() => { page["退出"].OnClick(); return 0; });
                var 观看 = Until(() => 状态.SkipWhile(x => x != "观看").Skip(1).Any() ? string.Join(",", 状态.SkipWhile(x => x != "观看")) : null);
                Ui(() => { b.Query走子(对局号, "dp", 用时, false, null); return 0; });
                Thread.Sleep(1000);
                var 离开后 = "离开后:" + Ui(棋盘);
                Ui(() => { b.Close(); w.Close(); return 0; });
                Close();
                return 观众 + ";" + 观看 + ";" + 离开后;
            }

            public string PlayTheComputer(string exe, string dzid, string password)
            {
                var lobby = StartTests.LogIn(exe, dzid, password);
                var 在线 = ((PkElm)OpenArena(lobby, dzid).Tag).Attr("TerminalID");

                // 积分赛 → 快速报名; alone, the computer player comes (the search timer does this at NPC出现时间).
                var match = Until(() => Wq.Wd.Dy.Matches.OfType<Match积分赛>().FirstOrDefault());
                Ui(() => { Dy.Jjc.z赛事列表.ListItems.First(i => i.Tag == match).Selected = true; return 0; });
                Ui(() => { Dy.Jjc.z赛事内容.z内容列表["积分赛内容"]["参赛"]["快速报名"].OnClick(); return 0; });
                Until(() => match.Status == MatchState.已签到_对手未签到 ? match : null);
                Ui(() => { NpcPlayer.启动NPC玩家匹配当前请求(); return 0; });
                var page = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished
                    && l.Og != null && l.Og.Status == OgState.对弈中 ? l : null);
                var 对手 = Ui(() => page.Og.白方用户.DzID);

                // A move on the board; the computer answers through the stand-in.
                Until(() => page.Og.Game.Status == Wq.GameState.Playing_Black ? page : null);
                Ui(() => { ((DuiYiBoard)page["棋盘"]).DuiYiBoard_ClickOnPoint(new XY(4, 4)); return 0; });
                var 已应 = Until(() => page.Og.Game.Board.Cast<XY>().Any(xy => page.Og.Game.Board[xy] == Wq.ST.白) ? "电脑已应" : null);

                // Resigning ends the game on the page; the rating change reaches the player's data.
                Ui(() => { page.Run认输(); return 0; });
                var 结束 = Until(() => page.Og.Game.IsFinished && WnData.Player.等级分 != 100 ? "结束:" + WnData.Player.等级分 : null);

                Close();
                return "在线:" + 在线 + ";对手:" + 对手.Substring(0, 5) + ";" + 已应 + ";" + 结束;
            }
        }
    }
}
