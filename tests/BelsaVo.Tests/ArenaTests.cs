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
        static T 运行程序<T>(Func<Driver, T> run)
        {
            StartTests.Install();
            安装引擎();
            var bin = Path.GetDirectoryName(typeof(ArenaTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn.Arena", null, new AppDomainSetup { ApplicationBase = bin });
            return run((Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName));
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

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            static T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(f); }
            static T Until<T>(Func<T> get) where T : class { return StartTests.Until(() => Ui(get)); }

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

            static void Close()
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
                var so = Ui(() => new WdData(null) { MessageUI = new ConsoleDisplayBox() });
                Thread.Sleep(200);      // the socket's query worker starts first
                Ui(() =>
                {
                    so.On对弈请求指定玩家_邀请你对弈 += rv =>
                    {
                        invitation = "邀请:" + rv.邀请方丹朱号 + "," + rv.邀请方姓名 + "," + rv.所属棋院;
                        so.Query对弈请求指定玩家_拒绝对局(rv.赛事ID, rv.邀请方丹朱号, null);
                    };
                    so.ConnectCore(() => so.Query对弈登录(other, null), null);
                    return 0;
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
