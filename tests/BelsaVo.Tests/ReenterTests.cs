using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelsaVo.Wq.Wd;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
using Xunit;
using Dy = BelsaVo.Xna.Wn.Dy;
using GameForm = BelsaVo.Xna.Wn.GameForm;
using Ui = BelsaVo.Tests.ArenaTests.Driver;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Re-entering a dropped game and the computer playing for a dropped opponent, through the program run
    /// from its Main in an AppDomain of its own as ArenaTests runs it. The other player, and the dropped player before
    /// the program logs him in again, are the library's own WdData clients on the test's UI thread.
    /// </summary>
    public class ReenterTests
    {
        /// <summary>A player on the library's WdData client, signed up for the points match; keeps what the stand-in
        /// pushes to him and gets ready as soon as a game is made.</summary>
        class 棋手
        {
            public readonly WdData So;
            public string 对局号;
            readonly List<string> 收到 = new List<string>();

            public 棋手(string dzid, bool 报名 = true)
            {
                So = GameServerTests.Run<WdData>(done =>
                {
                    var so = GameServerTests.New(() => new WdData(null));
                    so.On创建对局 += rv =>
                    {
                        对局号 = rv.AttrObj("o对局").Attr("编号");
                        so.Query我方已准备(rv.赛事ID, null);
                        so.Query我方已就绪(rv.赛事ID, null);
                    };
                    so.On开始对局 += rv => 记("开始对局");
                    so.On对手已断线 += rv => 记("对手已断线");
                    so.On对手已重新进入对局 += rv => 记("对手已重新进入对局");
                    so.On对手请求接管对局 += rv => 记("请求接管:" + rv.对手丹朱号);
                    so.On接管对局信息 += rv => { 对局号 = rv.AttrObj("o对局").Attr("编号"); so.Query同意重新进入对局(对局号, r => 记("重新进入")); };
                    so.On对手已走子 += rv => 记("走子:" + rv.Attr("位置"));
                    so.ConnectCore(() => so.Query对弈登录(dzid, rv => { if (报名) so.Query报名(1, "201", r => done(so)); else done(so); }, err => done(null)), null);
                });
            }

            void 记(string s) { lock (收到) 收到.Add(s); }
            public void 等(string s) { StartTests.Until(() => { lock (收到) return 收到.Contains(s) ? this : null; }); }
            public void 走(string xy) { GameServerTests.Run<int>(done => So.Query走子(对局号, xy, null, false, r => done(0))); }
            public void Run(Action<WdData> a) { GameServerTests.Run<int>(done => { a(So); done(0); }); }
        }

        /// <summary>Two players paired in the points match (the first signed up takes black at equal ratings), two
        /// moves played, then the black player's program ends: his connection closes mid-game.</summary>
        static 棋手 断线(string 黑方, string 白方)
        {
            var 黑 = new 棋手(黑方);
            var 白 = new 棋手(白方);
            白.等("开始对局");
            黑.走("dd");
            白.走("pp");
            黑.Run(so => so.Close());
            白.等("对手已断线");
            return 白;
        }

        [Fact]
        public void Dropped_player_logs_in_again_and_the_lobby_reenters_the_game_at_its_position()
        {
            string a = ArenaTests.注册("断线方"), b = ArenaTests.注册("对手方");
            var 白 = 断线(a, b);
            var result = ArenaTests.运行程序<Driver, string>(d => d.Reenter(typeof(GameForm).Assembly.Location, a, "123456"));
            白.等("对手已重新进入对局");
            白.等("走子:qd");
            Assert.Equal("对局:" + 白.对局号 + ";黑1白1;对弈中", result);
        }

        [Fact]
        public void Game_the_computer_took_over_is_only_announced_at_login_and_comes_back_when_the_opponent_agrees()
        {
            string a = ArenaTests.注册("被接管方"), b = ArenaTests.注册("接管方");
            var 白 = 断线(a, b);
            GameServerTests.Run<int>(done => 白.So.Query对手断线电脑接管(白.对局号, r => done(0)));
            白.走("dp");     // the computer's move for the dropped black player
            var result = ArenaTests.运行程序<Driver, string>(d =>
            {
                var 大厅 = d.LogInToTheLobby(typeof(GameForm).Assembly.Location, a, "123456");
                白.等("请求接管:" + a);
                GameServerTests.Run<int>(done => 白.So.Query同意对手接管对局(白.对局号, a, r => done(0)));
                return 大厅 + ";" + d.Reentered();
            });
            白.等("对手已重新进入对局");
            Assert.Equal("大厅:请求接管;对局:" + 白.对局号 + ";黑2白1;对弈中", result);
        }

        [Fact]
        public void Opponent_drops_the_computer_plays_for_him_and_hands_the_game_back_when_he_returns()
        {
            string a = ArenaTests.注册("留下方"), b = ArenaTests.注册("掉线方");
            var result = ArenaTests.运行程序<Driver, string>(d =>
            {
                d.SignUp(typeof(GameForm).Assembly.Location, a, "123456");
                var 黑 = new 棋手(b);          // paired with the program's player, black at the lower rating
                黑.等("开始对局");
                d.InPlay();
                黑.Run(so => so.Close());
                var 接管 = d.ComputerTakesOver();
                var 回来 = new 棋手(b, false);  // his login again asks for the game back
                回来.等("重新进入");
                return 接管 + ";" + d.HandedBack();
            });
            Assert.Equal("电脑接管:电脑对玩家,黑1;交还:网络对玩家", result);
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            /// <summary>The game page in play again: its number, stones, state.</summary>
            static string 对局(BelsaVo.Xna.Wn.InternetDuiYi.Layout page)
            {
                return Ui.Ui(() => "对局:" + page.Og.编号 + ";黑" + page.Og.Game.Board.Cast<XY>().Count(xy => page.Og.Game.Board[xy] == Wq.ST.黑)
                    + "白" + page.Og.Game.Board.Cast<XY>().Count(xy => page.Og.Game.Board[xy] == Wq.ST.白) + ";" + page.Og.Status);
            }

            static BelsaVo.Xna.Wn.InternetDuiYi.Layout 对弈界面()
            {
                return Ui.Until(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished
                    && l.Og != null && l.Og.Status == OgState.对弈中 ? l : null);
            }

            public string Reenter(string exe, string dzid, string password)
            {
                StartTests.LogIn(exe, dzid, password);
                var page = 对弈界面();
                var r = 对局(page);
                // Black to move on the page; the move reaches the opponent.
                Ui.Until(() => page.Og.Game.Status == Wq.GameState.Playing_Black ? page : null);
                Ui.Ui(() => { ((DuiYiBoard)page["棋盘"]).DuiYiBoard_ClickOnPoint(new XY(17, 4)); return 0; });
                Ui.Close();
                return r;
            }

            /// <summary>The lobby stays with its prompt while the takeover is asked for.</summary>
            public string LogInToTheLobby(string exe, string dzid, string password)
            {
                var lobby = StartTests.LogIn(exe, dzid, password);
                return Ui.Ui(() => "大厅:" + (lobby != null && GameForm.Screen == lobby && Dy.Is重新接管对局 && !Dy.Has断线对局 ? "请求接管" : "?"));
            }

            /// <summary>网络竞技场 → 积分赛 → 快速报名: signed up, waiting for an opponent.</summary>
            public void SignUp(string exe, string dzid, string password)
            {
                Ui.OpenArena(StartTests.LogIn(exe, dzid, password), dzid);
                var match = Ui.Until(() => Wq.Wd.Dy.Matches.OfType<Match积分赛>().FirstOrDefault());
                Ui.Ui(() => { Dy.Jjc.z赛事列表.ListItems.First(i => i.Tag == match).Selected = true; return 0; });
                Ui.Ui(() => { Dy.Jjc.z赛事内容.z内容列表["积分赛内容"]["参赛"]["快速报名"].OnClick(); return 0; });
                Ui.Until(() => match.Status == MatchState.已签到_对手未签到 ? match : null);
            }

            public void InPlay() { 对弈界面(); }

            /// <summary>The opponent has dropped: the page counts down (cut short here); at its end 接受 lets the
            /// computer play for him (Query对手断线电脑接管), and it moves for him.</summary>
            public string ComputerTakesOver()
            {
                var page = (BelsaVo.Xna.Wn.InternetDuiYi.Layout)GameForm.Screen;
                Ui.Until(() => page.Og.Status == OgState.对弈中_对手已断线 ? page : null);
                Ui.Ui(() => { page.GetType().GetField("_对手断线计数", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, 1); return 0; });
                var dlg = Ui.Until(() => page["断线对话框"]);
                Ui.Ui(() => { dlg["接受"].OnClick(); return 0; });
                Ui.Until(() => page.Og.Status == OgState.对弈中_电脑接管 && page.Og.Game.Board.Cast<XY>().Any(xy => page.Og.Game.Board[xy] == Wq.ST.黑) ? page : null);
                return "电脑接管:" + Ui.Ui(() => page.Og.Game.Info.PlayerSetting + "," + 对局(page).Split(';')[1].Substring(0, 2));
            }

            /// <summary>The opponent's request to take over is granted (Run同意对手接管对局); his seat is the network's again.</summary>
            public string HandedBack()
            {
                var page = (BelsaVo.Xna.Wn.InternetDuiYi.Layout)GameForm.Screen;
                Ui.Until(() => page.Og.Status == OgState.对弈中 && page.Gpm.Black == page.Gpm.NetPlayer ? page : null);
                var r = "交还:" + Ui.Ui(() => page.Og.Game.Info.PlayerSetting.ToString());
                Ui.Close();
                return r;
            }

            public string Reentered()
            {
                var r = 对局(对弈界面());
                Ui.Close();
                return r;
            }
        }
    }
}
