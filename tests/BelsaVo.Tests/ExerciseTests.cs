using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using GameFormBase = BelsaVo.Xna.GameFormBase;
using Sprite = BelsaVo.Xna.Sprite;
using IClick = BelsaVo.Xna.IClick;
using ProblemYesNoDialog = BelsaVo.Xna.ProblemYesNoDialog;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Stage exercises (习题过关室), the rank test (自我评测室) and reporting a faulty problem, run from the lobby of the
    /// program started by its own Main (as StartTests does), on the problems of 002_BelsaVoXnaWn/AppData, against the
    /// in-process stand-in.
    /// </summary>
    public class ExerciseTests : IClassFixture<ExerciseTests.Program>
    {
        /// <summary>One rated, paid player (new-user gift taken, so the lobby opens with no notice in front of the
        /// buildings), logged in once in the program started in an AppDomain of its own; each test starts in the lobby.</summary>
        public class Program : IDisposable
        {
            public readonly GameServer.Account A;
            public readonly Driver Driver;

            public Program() : this("i等级分", "2600", "Is已评测", "T") { }

            /// <summary>A player of the given rating attributes (none: an unrated player).</summary>
            internal Program(params string[] 评测)
            {
                var info = PkElm.FromCommand("StudentInfo", new[] { "姓名", "小红", "性别", "女", "省份", "广东省", "地区", "广州市", "密码", "123456" }.Concat(评测).ToArray());
                lock (StandIn.Server.Store)
                {
                    A = StandIn.Server.Store.Register(info);
                    A.礼包 = PkElm.FromCommand("Gift", "Is已领取新手礼包", "T");
                }
                StandIn.Server.Store.Set充值有效日期(A.DzID, DateTime.Today.AddDays(30));
                StartTests.Install();
                ArenaTests.安装引擎();
                var bin = Path.GetDirectoryName(typeof(ExerciseTests).Assembly.Location);
                var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
                Driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
                Driver.LogIn(typeof(GameForm).Assembly.Location, A.DzID, "123456");
            }

            public void Dispose() { Driver.Close(); }
        }

        readonly GameServer.Account a;
        readonly Driver driver;

        public ExerciseTests(Program program)
        {
            a = program.A;
            driver = program.Driver;
            driver.ToLobby();
        }

        [Fact]
        public void Stage_answers_are_submitted_the_stars_kept_and_the_next_stage_opens()
        {
            Assert.Equal("locked:通关 吃子-01", driver.OpenStage("题目死活"));
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            Assert.Equal(3, driver.Dots());
            driver.Play("ef");                 // capture: right
            driver.Play("aa");                 // capture: wrong
            driver.Answer(true);               // yes/no: right
            Assert.Equal("题目死活:True", driver.Submit("题目死活"));
            lock (StandIn.Server.Store)
            {
                Assert.Equal("A0A", a.系统任务.Children.Single(e => e.NodeName == "题目吃子").Attr("结果"));
                Assert.Equal(10, a.金币);
                Assert.Contains(StandIn.Server.Store.Answers, q => q.Attr("丹朱号") == a.DzID && q.Attr("i位置") == "1" && q.Attr("内容") == "aa");
            }
        }

        [Fact]
        public void Stage_submission_refused_by_the_server_leaves_the_exit_open()
        {
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            driver.Play("ef");
            driver.Play("aa");
            driver.Answer(true);
            // The stand-in refuses the submission: no such account for the moment.
            lock (StandIn.Server.Store) StandIn.Server.Store.Accounts.Remove(a.DzID);
            try { driver.SubmitOnly(); }
            finally { lock (StandIn.Server.Store) StandIn.Server.Store.Accounts.Add(a.DzID, a); }
            Assert.Equal("还没提交答卷，是否确认退出？", driver.Exit());
        }

        [Fact]
        public void Marker_unlocked_while_the_map_is_open_opens_the_stage_box()
        {
            Assert.Equal("locked:通关 吃子-01", driver.OpenStage("题目死活"));
            Assert.Equal("box", driver.UnlockAndClick("题目吃子", "题目死活"));
        }

        [Fact]
        public void Choice_question_shows_its_options_on_the_buttons()
        {
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            Assert.Equal("打吃|长|虎", driver.ShowQuestion("黑棋怎样走？\r\nA.打吃\r\nB.长\r\nC.虎"));
        }

        [Fact]
        public void Wrong_answer_redone_is_answered_right_and_the_page_goes_on()
        {
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            driver.Play("aa", false);          // capture: wrong
            Assert.Equal("A:1", driver.Redo("ef"));
        }

        [Fact]
        public void Rank_test_of_a_rated_player_moves_the_rating_kept_by_the_server()
        {
            int before;
            lock (StandIn.Server.Store) before = a.等级分;
            Assert.Equal(before + 50, driver.RankTest(true));
            lock (StandIn.Server.Store) Assert.Equal(before + 50, a.等级分);
        }

        [Fact]
        public void Faulty_problem_report_reaches_the_server_only_when_a_reason_is_chosen()
        {
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            driver.Play("aa", false);
            Assert.Equal(0, driver.Report(null));
            lock (StandIn.Server.Store) Assert.DoesNotContain(StandIn.Server.Store.ErrorReports, q => q.Attr("题目Rid") == "D1500001");
            Assert.Equal(0, driver.Report("按钮B"));
            lock (StandIn.Server.Store)
            {
                var r = StandIn.Server.Store.ErrorReports.Single(q => q.Attr("题目Rid") == "D1500001");
                Assert.Equal("0:aa", r.Attr("答题结果"));
                Assert.Equal("我下的变化应该是正确的。", r.Attr("反馈意见"));
            }
        }

        [Fact]
        public void Exercise_left_for_a_match_resumes_at_the_saved_problem()
        {
            Assert.Equal("open", driver.OpenStage("题目吃子"));
            driver.Play("ef");
            Assert.Equal("1:A,", driver.LeaveForMatchAndResume());
        }

        [Fact]
        public void Exercise_left_for_a_points_match_game_resumes_after_the_game()
        {
            GameServer.Account b;
            lock (StandIn.Server.Store) b = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo", "姓名", "小刚", "性别", "男", "密码", "123456"));
            Assert.Equal("1:A,", driver.PairedMidExerciseAndResume(b.DzID));
            lock (StandIn.Server.Store) Assert.Equal(1, b.败局数);
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            static T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(f); }
            static void Ui(Action f) { Gbl.MainForm.Invoke(f); }
            static T Page<T>() where T : WnPageBase
            {
                try { return StartTests.Until(() => GameForm.Screen is T p && p.InitializeFinished ? p : null); }
                catch (TimeoutException) { throw new TimeoutException(State()); }
            }

            static string State()
            {
                string s = "Screen=" + GameForm.Screen + " forms:";
                foreach (Form f in Application.OpenForms) s += " [" + f.GetType().Name + ":" + f.Text + ":" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)) + "]";
                s += " items:" + Ui(() => string.Join(",", GameForm.Screen.Items.Select(i => i.Name + (i.Visible ? "" : "-"))));
                return s;
            }

            Thread ui;
            public void LogIn(string exe, string dzid, string password)
            {
                StartTests.LogIn(exe, dzid, password);
                ui = (Thread)Gbl.MainForm.Invoke(new Func<Thread>(() => Thread.CurrentThread));
            }

            /// <summary>Back to the lobby from whatever page a test left.</summary>
            public void ToLobby()
            {
                if (!(GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout)) Ui(() => PageStarter.Start(PageType.Menu, null));
                Page<BelsaVo.Xna.Wn.MainPage.Layout>();
            }

            /// <summary>Lobby building 习题过关室, then the marker of a task line on the chapter map: "locked:" and the
            /// stage its tip asks for when it is the locked picture (no click), else its first stage is started from the stage box.</summary>
            public string OpenStage(string line)
            {
                if (!(GameForm.Screen is BelsaVo.Xna.Wn.StagePage.Layout))
                {
                    var lobby = Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                    Ui(() => ((BelsaVo.Xna.Wn.MainPage.建筑)lobby["建筑"]).z习题过关室.OnClick());
                }
                var stage = Page<BelsaVo.Xna.Wn.StagePage.Layout>();
                var marker = Ui(() => Find(stage, line + "1"));
                if (!(marker is IClick))
                {
                    // The locked picture answers the mouse with its tip, which names the stage still to be passed.
                    Ui(() => StartTests.Mouse("OnMouseMove", marker));
                    return StartTests.Until(() => Ui(() => BelsaVo.Xna.Tips.Current.Visible ? "locked:" + BelsaVo.Xna.Tips.Current["任务.题目"].Text : null));
                }
                return Ui(() =>
                {
                    marker.OnClick();
                    var box = stage.z关卡信息框;
                    var first = box.Items.First(s => s.Name == "关卡信息");
                    first["花.正常"].OnClick();
                    return "open";
                });
            }

            /// <summary>On the chapter map, the first stage of a line done as a card bought there leaves it
            /// (PlayerData.Run购买卡片 raises DependDataChanged and the map refreshes its markers), then the next line's
            /// marker clicked: "box" when the stage box opens on the map.</summary>
            public string UnlockAndClick(string done, string line)
            {
                var stage = Page<BelsaVo.Xna.Wn.StagePage.Layout>();
                return Ui(() =>
                {
                    WnData.SysTaskInfoRoot.Child(done).Children.First().SetAttr("结果", "A");
                    WnData.Player.DependDataChanged(new NameList(""), null);
                    Find(stage, line + "1").OnClick();
                    return stage.z关卡信息框.Visible ? "box" : "no box";
                });
            }

            /// <summary>A choice question on the problem page (ProblemBase.ShowQuestion, as 选择题方案 asks it): the
            /// texts of its buttons.</summary>
            public string ShowQuestion(string question)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                return Ui(() =>
                {
                    page.ShowQuestion(question);
                    var dlg = page.Items.OfType<ProblemOptionDialog>().Single();
                    var texts = string.Join("|", new[] { "按钮A", "按钮B", "按钮C" }.Select(b => dlg[b].Text));
                    dlg.Dispose();
                    return texts;
                });
            }

            static Sprite Find(Sprite s, string name)
            {
                if (s.Name == name && s.Visible) return s;
                foreach (var c in s.Items)
                {
                    var r = Find(c, name);
                    if (r != null) return r;
                }
                return null;
            }

            /// <summary>Plays a move on the current problem and goes on once its result is in.</summary>
            public void Play(string xy, bool next = true)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                BelsaVo.Wq.Wp.Game game;
                try { game = StartTests.Until(() => Ui(() => page.Solution != null && page.Pm.Game.AnswerFlags == null && page.z工具栏.Y >= 800 + page.z工具栏.Height ? page.Pm.Game : null)); }
                catch (TimeoutException) { throw new TimeoutException(State() + Ui(() => " sol=" + page.Solution + " game=" + page.Pm.Game + " pos=" + page.Pm.CurrentPos)); }
                Ui(() => page.Solution.Click(XY.Parse(xy)));
                if (next) Next(page, game);
                else Shown(page, game);
            }

            /// <summary>重做 on the toolbar of a wrong answer, then the move on the problem put back, through the board's
            /// own gate (Board_ClickOnPoint: none on a finished game): the problem's answer flags and the page's problem after it.</summary>
            public string Redo(string xy)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                var game = Ui(() => page.Pm.Game);
                Ui(() => page.z工具栏.z重做.OnClick());
                StartTests.Until(() => Ui(() => page.z工具栏.Y >= 800 + page.z工具栏.Height ? "hidden" : null));
                Ui(() => { if (!page.GoGame.IsFinished) page.Solution.Click(XY.Parse(xy)); });
                StartTests.Until(() => Ui(() => game.AnswerFlags == "A" ? "A" : null));
                Next(page, game);
                return game.AnswerFlags + ":" + StartTests.Until(() => Ui(() => page.Pm.Game != game ? page.Pm.CurrentPos.ToString() : null));
            }

            /// <summary>Answers the yes/no dialog of the current problem.</summary>
            public void Answer(bool yes)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                var game = StartTests.Until(() => Ui(() => page.Pm.Game.AnswerFlags == null && page.z工具栏.Y >= 800 + page.z工具栏.Height ? page.Pm.Game : null));
                var dlg = StartTests.Until(() => Ui(() => page.Items.OfType<ProblemYesNoDialog>().FirstOrDefault()));
                Ui(() => dlg[yes ? "按钮Y" : "按钮N"].OnClick());
                Next(page, game);
            }

            static void Next(BelsaVo.Xna.Wn.Wp.Layout page, BelsaVo.Wq.Wp.Game game)
            {
                Shown(page, game);
                Ui(() => { if (page.Pm.HasNextGame) page.z工具栏.z下一题.OnClick(); });
            }

            /// <summary>Lobby building 自我评测室, 20 answers (all right or all wrong), back to the lobby: the player's rating.</summary>
            public int RankTest(bool well)
            {
                var lobby = Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                Ui(() => ((BelsaVo.Xna.Wn.MainPage.建筑)lobby["建筑"]).z自我评测室.OnClick());
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                for (int i = 0; i < 20; i++)
                {
                    var game = StartTests.Until(() => Ui(() => page.Solution != null && page.Pm.Game != null && page.Pm.Game.AnswerFlags == null
                        && page.Policy.Answers.Count == i ? page.Pm.Game : null));
                    if (Ui(() => page.Solution is BelsaVo.Wq.Wp.ExeciseSolutionBase.判断题方案))
                    {
                        var dlg = StartTests.Until(() => Ui(() => page.Items.OfType<ProblemYesNoDialog>().FirstOrDefault()));
                        Ui(() => dlg[(game.Info.ProblemResult == "Y") == well ? "按钮Y" : "按钮N"].OnClick());
                    }
                    else
                        Ui(() => page.Solution.Click(well ? game.Current.Nexts.First(BelsaVo.Wq.Wp.ExeciseSolutionBase.Base使用落子指示答案.IsCorrectMove).Xy : XY.Parse("aa")));
                }
                Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                return Ui(() => WnData.Player.等级分);
            }

            /// <summary>报错 on the toolbar, then a reason button of the feedback dialog (null: its 关闭); the dialogs left open.</summary>
            public int Report(string reason)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                Ui(() => page.z工具栏.z报错.OnClick());
                var dlg = StartTests.Until(() => Ui(() => page.Items.OfType<BelsaVo.Xna.FeedbackDialog>().FirstOrDefault()));
                Ui(() => dlg[reason == null ? "关闭" : "答错." + reason].OnClick());
                StartTests.Until(() => Ui(() => dlg.IsDisposed ? "closed" : null));
                return Ui(() => page.Items.OfType<BelsaVo.Xna.FeedbackDialog>().Count());
            }

            /// <summary>What a match starting on the problem page does before its game page (Dy.Match_启动对弈界面: the
            /// exercise cached), the lobby after the game, then 习题过关室 again: the resumed page's problem and answers.</summary>
            public string LeaveForMatchAndResume()
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                Ui(() => { ProblemData.缓存数据(); PageStarter.Start(PageType.Menu, null); });
                var lobby = Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                Ui(() => ((BelsaVo.Xna.Wn.MainPage.建筑)lobby["建筑"]).z习题过关室.OnClick());
                var resumed = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                return Ui(() => resumed.Pm.CurrentPos + ":" + string.Join(",", resumed.Pm.Take(2).Select(g => g.AnswerFlags)));
            }

            /// <summary>The progress dots shown on the problem page.</summary>
            public int Dots()
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                return Ui(() => page["圆点"].Items.Count(d => d.Visible));
            }

            /// <summary>网络竞技场 → 积分赛 → 快速报名, the arena shrunk to its icon; 习题过关室, the first stage, one answer;
            /// then another player (the library's own WdData client) signs up, the stand-in pairs them and the match
            /// opens the game page (Dy.Match_启动对弈界面); the other player resigns, the child
            /// leaves the finished game for the lobby and clicks 习题过关室 again: the resumed page's problem and answers.</summary>
            public string PairedMidExerciseAndResume(string other)
            {
                var lobby = Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                Ui(() => { var b = (BelsaVo.Xna.Wn.MainPage.建筑)lobby["建筑"]; b.Button_Click(b.z网络竞技场); });
                var match = StartTests.Until(() => Ui(() => Dy.Jjc == null ? null : BelsaVo.Wq.Wd.Dy.Matches.OfType<BelsaVo.Wq.Wd.Match积分赛>().FirstOrDefault()));
                Ui(() => Dy.Jjc.z赛事列表.ListItems.First(i => i.Tag == match).Selected = true);
                Ui(() => Dy.Jjc.z赛事内容.z内容列表["积分赛内容"]["参赛"]["快速报名"].OnClick());
                StartTests.Until(() => Ui(() => match.Status == BelsaVo.Wq.Wd.MatchState.已签到_对手未签到 ? match : null));
                Ui(() => Dy.Jjc.z窗口状态["缩小"].OnClick());
                StartTests.Until(() => Ui(() => Dy.Jjc == null ? "icon" : null));
                if (OpenStage("题目吃子") != "open") return "locked";
                Play("ef");

                var so = Ui(() => new WdData(null) { MessageUI = new ConsoleDisplayBox() });
                Thread.Sleep(200);      // the socket's query worker starts first
                Ui(() =>
                {
                    so.On创建对局 += rv => so.Query我方已准备(match.ID, null);
                    so.ConnectCore(() => so.Query对弈登录(other, rv => so.Query报名(match.ID, null, null)), null);
                });
                var game = StartTests.Until(() => Ui(() => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished && l.Og != null ? l : null));
                Ui(() => so.Query我方已就绪(match.ID, null));
                StartTests.Until(() => Ui(() => game.Og.Status == BelsaVo.Wq.Wd.OgState.对弈中 ? game : null));
                Ui(() => so.Query认输(game.Og.编号, null));
                StartTests.Until(() => Ui(() => game.Og.Game.IsFinished && game.z退出.Enabled ? game : null));   // after the win's prizes
                Ui(() => { game.z退出.OnClick(); so.Close(); });
                lobby = Page<BelsaVo.Xna.Wn.MainPage.Layout>();
                Ui(() => ((BelsaVo.Xna.Wn.MainPage.建筑)lobby["建筑"]).z习题过关室.OnClick());
                var resumed = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                return Ui(() => resumed.Pm.CurrentPos + ":" + string.Join(",", resumed.Pm.Take(2).Select(g => g.AnswerFlags)));
            }

            /// <summary>The answer is in once the toolbar has slid all the way up (its countdown to the next problem then
            /// runs) and the result dialogs are gone.</summary>
            static void Shown(BelsaVo.Xna.Wn.Wp.Layout page, BelsaVo.Wq.Wp.Game game)
            {
                try
                {
                    StartTests.Until(() => Ui(() => game.AnswerFlags != null && page.z工具栏.Y <= 800 - page.z工具栏.Height - 10
                        && !page.Items.Any(i => i is BelsaVo.Xna.ProblemResultDialog) ? "shown" : null));
                    Thread.Sleep(300);
                }
                catch (TimeoutException) { throw new TimeoutException(State() + Ui(() => " flags=" + game.AnswerFlags + " y=" + page.z工具栏.Y + " t=" + BelsaVo.Xna.ActionManagement.TotalGameSeconds)); }
            }

            /// <summary>提交 on the problem page; back on the stage page, whether the first stage of a line is open.</summary>
            public string Submit(string line)
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                Shown(page, Ui(() => page.Pm.Game));
                Ui(() => page.z工具栏.z提交.OnClick());
                Page<BelsaVo.Xna.Wn.StagePage.Layout>();
                return Ui(() => line + ":" + WnData.SysTaskInfoRoot.Child(line).Children.First().Is允许);
            }

            /// <summary>提交 on the problem page, and time for the server's answer.</summary>
            public void SubmitOnly()
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                Shown(page, Ui(() => page.Pm.Game));
                Ui(() => page.z工具栏.z提交.OnClick());
                Thread.Sleep(3000);
            }

            /// <summary>退出 on the problem page: the question it asks, answered yes.</summary>
            public string Exit()
            {
                var page = Page<BelsaVo.Xna.Wn.Wp.Layout>();
                Ui(() => page.z题目框.z退出.OnClick());
                var dlg = StartTests.Until(() => Ui(() => GameForm.Screen.Items.OfType<BelsaVo.Xna.YesNoDialog>().FirstOrDefault()));
                var text = Ui(() => dlg["文本"].Text);
                Ui(() => dlg["按钮Y"].OnClick());
                return text;
            }

            public void Close()
            {
                Ui(() =>
                {
                    WnData.So.Close(); User.LogOut(); Dy.Logout();
                    GameFormBase.Screen = null;
                    Gbl.MainForm.Close();
                });
                StartTests.ReleaseSingleInstance();
                // The program's Main ends (its message loop gone) before the next test makes forms.
                ui.Join(10000);
            }
        }
    }
}
