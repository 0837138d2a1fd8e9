using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using BelsaVo.Xna.Wn;
using BelsaVo.Xna.Wn.GamePage;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The mini-games of the lobby (欢乐操场 → 找不同, 警卫室 → 打地鼠): the program runs from its own Main as in StartTests,
    /// a student with paid days (set by the test, behind the expiry notice) logs in, the building is clicked, and the
    /// game is played through its buttons and its board's click handler on the UI thread, against the stand-in's
    /// coins and daily tasks.
    /// </summary>
    public class MiniGameTests
    {
        [Fact]
        public void Spot_the_difference_refuses_a_player_without_coins_then_charges_plays_levels_and_submits_the_daily_task()
        {
            var r = Run("SpotTheDifference");
            Assert.Equal("refused:0|1|1|wrong:1|found|2|timeout|您获得了以下奖励|lobby", r.Item1);
            // 100 given − 20 entry fee + 10 for the daily task 围棋找不同 + 20 for ending on level 2 (Stage02).
            Assert.Equal(110, r.Item2.金币);
            Assert.NotNull(r.Item2.日常任务.Single(t => t.AttrObj("o内容").Attr("Name") == "围棋找不同")["l结果"]);
        }

        [Fact]
        public void Spot_the_difference_ignores_a_click_while_the_found_level_waits_for_the_next()
        {
            Assert.Equal("2", Run("ClickDuringWait").Item1);
        }

        [Fact]
        public void Go_defence_charges_the_fee_counts_hits_and_misses_ends_when_lives_run_out_and_submits_the_daily_task()
        {
            var r = Run("GoDefence");
            Assert.Equal("1|counted|5|fail|您获得了以下奖励|lobby", r.Item1);
            // 100 given − 20 entry fee + 10 for the daily task 围棋保卫战 + 10 for ending on level 1 (Stage01).
            Assert.Equal(100, r.Item2.金币);
            Assert.NotNull(r.Item2.日常任务.Single(t => t.AttrObj("o内容").Attr("Name") == "围棋保卫战")["l结果"]);
        }

        static Tuple<string, GameServer.Account> Run(string steps)
        {
            GameServer.Account a;
            lock (StandIn.Server.Store)
            {
                a = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                    "姓名", "小刚", "性别", "男", "省份", "广东省", "地区", "广州市", "密码", "123456"));
                if (steps == "GoDefence") a.金币 = 100;
                // The new-user gift (coins) is not what these games are about: taken already.
                a.礼包 = PkElm.FromCommand("Gift", "Is已领取新手礼包", "T");
            }
            StandIn.Server.Store.Set充值有效日期(a.DzID, DateTime.Today.AddDays(30));
            StartTests.Install();
            var bin = Path.GetDirectoryName(typeof(MiniGameTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            try
            {
                var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
                return Tuple.Create(driver.Run(typeof(GameForm).Assembly.Location, a.DzID, steps, new Coins { Account = a }), a);
            }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Gives the account coins on the stand-in, from the test's AppDomain.</summary>
        public class Coins : MarshalByRefObject
        {
            public GameServer.Account Account;
            public void Give(int n) { lock (StandIn.Server.Store) Account.金币 += n; }
            public int 金币 { get { lock (StandIn.Server.Store) return Account.金币; } }
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            Coins coins;

            public string Run(string exe, string dzid, string steps, Coins coins)
            {
                this.coins = coins;
                StartTests.LogIn(exe, dzid, "123456");
                Lobby();
                try { return (string)GetType().GetMethod(steps).Invoke(this, null); }
                finally
                {
                    Ui(() =>
                    {
                        WnData.So.Close(); User.LogOut(); Dy.Logout();
                        Xna.GameFormBase.Screen = null;
                        Gbl.MainForm.Close();
                        return null;
                    });
                }
            }

            public string SpotTheDifference()
            {
                var g = Enter<找不同>("欢乐操场");
                // No coins: the stand-in refuses the entry fee (the socket's message goes to the page's message line,
                // where a later line may cover it); no level starts and nothing is taken.
                Start(g.z开始);
                Thread.Sleep(3000);
                if (coins.金币 != 0 || Ui(() => State(g, "_游戏状态") == GameState.游戏中)) throw new InvalidOperationException("fee not refused");
                var s = "refused:" + Ui(() => g.z关卡.Text);
                Ui(() => { g.z退出.OnClick(); return null; });
                coins.Give(100);
                Lobby();
                g = Enter<找不同>("欢乐操场");
                Start(g.z开始);
                Until(() => Ui(() => g.z关卡.Text == "1" && State(g, "_游戏状态") == GameState.游戏中) ? "" : null);
                s += "|" + Ui(() => g.z关卡.Text + "|" + g.z不同.Text);
                // The boards differ at one point, as many points as the difficulty sets.
                var diff = (XY)Ui(() => g.zBoard1.Board.Cast<XY>().First(xy => g.zBoard1[xy] != g.zBoard2[xy]));
                var same = (XY)Ui(() => g.zBoard1.Board.Cast<XY>().First(xy => g.zBoard1[xy] == g.zBoard2[xy]));
                // A wrong click costs the player (difficulty / 2 + speed) = 1 second.
                s += "|wrong:" + Ui(() =>
                {
                    var before = (int)Field(g, "_剩余时间");
                    Click(g, same);
                    return before - (int)Field(g, "_剩余时间");
                });
                Ui(() => { Click(g, diff); return null; });
                s += "|" + (Ui(() => g.zBoard1[diff] == g.zBoard2[diff] && g.z不同.Text == "0") ? "found" : "missed");
                Until(() => Ui(() => g.z关卡.Text == "2" && State(g, "_游戏状态") == GameState.游戏中) ? "" : null);
                s += "|" + Ui(() => g.z关卡.Text);
                // Time running out ends the game: one second left.
                Ui(() => { SetField(g, "_剩余时间", 1); return null; });
                Until(() => Ui(() => State(g, "_游戏状态") == GameState.游戏失败) ? "" : null);
                s += "|timeout";
                return s + Prizes();
            }

            public string ClickDuringWait()
            {
                coins.Give(100);
                var g = Enter<找不同>("欢乐操场");
                Start(g.z开始);
                Until(() => Ui(() => g.z关卡.Text == "1" && State(g, "_游戏状态") == GameState.游戏中) ? "" : null);
                // The last difference found, then a second click in the second before the next level: the level is
                // completed once, so the next one is 2.
                var diff = (XY)Ui(() => g.zBoard1.Board.Cast<XY>().First(xy => g.zBoard1[xy] != g.zBoard2[xy]));
                Ui(() => { Click(g, diff); Click(g, diff); return null; });
                Until(() => Ui(() => g.z关卡.Text != "1" && State(g, "_游戏状态") == GameState.游戏中) ? "" : null);
                Thread.Sleep(2000);
                return Ui(() => g.z关卡.Text);
            }

            public string GoDefence()
            {
                var g = Enter<打地鼠>("警卫室");
                Start(g.z开始);
                Until(() => Ui(() => State(g, "游戏状态") == GameState.游戏中) ? "" : null);
                var s = Ui(() => g.z关卡.Text);
                // An animal comes up on the board; clicking it counts as a hit (a pest) or a miss (a friend).
                var xy = (XY)Until(() => Ui(() => ((NameObjectCollection<XY>)Field(g, "xyList")).Cast<object>().FirstOrDefault()));
                Ui(() => { Click(g, xy); return null; });
                s += "|" + (Ui(() => g.z命中.Text + g.z失误.Text) is var c && (c == "10" || c == "01") ? "counted" : "not counted");
                s += "|" + Ui(() => g.z生命值.Items.Count(i => i.Visible));
                // One life left after two misses and two escapes: the next miss or escape ends the game. Pests are hit
                // for points, friends are let go, the rest escape.
                Ui(() => { SetField(g, "_生命值", 1); g.z失误.Text = "2"; g.z逃跑.Text = "2"; g.z得分.Text = "20"; return null; });
                Until(() => Ui(() =>
                {
                    if (State(g, "游戏状态") == GameState.游戏失败) return "";
                    var xys = (NameObjectCollection<XY>)Field(g, "xyList");
                    foreach (string name in xys.AllKeys)
                        if (name.Split(':')[0].StartsWith("小") || name.StartsWith("犀牛")) Click(g, xys[name]);
                    return null;
                }));
                s += "|fail";
                return s + Prizes();
            }

            /// <summary>The failure effect, then the prize message, whose 确定 takes the prize; 退出 goes back to the lobby.</summary>
            string Prizes()
            {
                var dlg = Until(() => Ui(() => GameForm.Screen.Items.OfType<Xna.GsDialog>().FirstOrDefault(d => d["文本"] != null && (d["文本"].Text ?? "").StartsWith("您获得"))));
                var s = "|" + Ui(() => dlg["文本"].Text.Substring(0, 8));
                Ui(() => { dlg["确定"].OnClick(); return null; });
                // The prize taken, the game is set up again for another round.
                var game = Ui(() => GameForm.Screen.Items.Single(i => i is 找不同 || i is 打地鼠));
                Until(() => Ui(() => game["开始"].Visible) ? "" : null);
                Ui(() => { ((Xna.Button)game["退出"]).OnClick(); return null; });
                Lobby();
                return s + "|lobby";
            }

            static GameState State(object game, string name) { return ((StateMechine<GameState>)Field(game, name)).Value; }

            static T Enter<T>(string building) where T : Xna.Sprite
            {
                var lobby = Lobby();
                Ui(() => { lobby.z建筑.Button_Click(building == "欢乐操场" ? lobby.z建筑.z欢乐操场 : lobby.z建筑.z警卫室); return null; });
                return Until(() => Ui(() => GameForm.Screen is var p && p.GetType().Name == "GamesPage" && p.InitializeFinished ? p.Items.OfType<T>().FirstOrDefault() : null));
            }

            /// <summary>开始, then 是 on the question that names the fee.</summary>
            static void Start(Xna.Button start)
            {
                Ui(() => { start.OnClick(); return null; });
                // The question that names the fee (the stand-in's versus match may ask something too).
                var yes = Until(() => Ui(() => GameForm.Screen.Items.OfType<Xna.YesNoDialog>().FirstOrDefault(d => (d["文本"].Text ?? "").Contains("扣除"))));
                Ui(() => { yes["按钮Y"].OnClick(); return null; });
            }

            static BelsaVo.Xna.Wn.MainPage.Layout Lobby()
            {
                return StartTests.Until(() => Ui(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null));
            }

            static void Click(Xna.Sprite game, XY xy)
            {
                game.GetType().GetMethod("GameBoard_ClickOnPoint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new object[] { xy });
            }

            static object Field(object o, string name)
            {
                var f = o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            }

            static void SetField(object o, string name, object value)
            {
                o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
            }

            static T Until<T>(Func<T> get) where T : class { return StartTests.Until(get); }

            static T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(new Func<object>(() => f())); }

            static object Ui(Func<object> f) { return Gbl.MainForm.Invoke(f); }
        }
    }
}
