/*
 * Runs the GUI program end to end for one school task. Run registers a fresh student in
 * StandIn.Server.Store with exactly one task of the given type and installs the program data. It
 * then loads Driver into a new AppDomain and calls one of Driver's step methods by name. Every
 * step waits for its page with Until, works the page only through Ui, which marshals each call
 * onto the program's UI thread, and builds a pipe-joined trace of what the page shows. The test
 * compares that trace with a literal, so reordering any readout inside a step changes the expected
 * string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Lessons and game records opened from a school task (课件 / 复盘): the program runs from its own Main as in
    /// StartTests, a user with one school task on the stand-in logs in, the task is started through PageStarter as
    /// the school-task dialog starts it, and the page is driven through its own buttons on the UI thread.
    /// </summary>
    public class LessonTests
    {
        [Fact]
        public void Sgf_game_from_a_task_browses_its_moves_shows_its_information_and_exits_to_the_lobby()
        {
            // The arguments are the page name, the resource key placed in the task's r内容, the
            // school task type and the Driver method that drives the page.
            var r = Run("SgfPlay", "D1700001", "复盘", "SgfGame");
            // The segments read: title, then the root, next, next, back, the tip check and the
            // last move. The slider offset is the track width over 25 moves, truncated to an int:
            // move 1 gives 11, move 2 gives 22 and move 25 gives 280.
            Assert.Equal("小明对小红 九路对局|0:0/25,0,一盘九路棋的对局。|1:1/25,11,黑棋占天元。|2:2/25,22,|1:1/25,11,黑棋占天元。|tip on the move|25:25/25,280,终局。|lobby", r);
        }

        [Fact]
        public void Course_lesson_from_a_task_plays_its_comments_and_is_submitted_as_watched_at_its_end()
        {
            var r = Run("Course", "D1700002", "课件", "Course");
            Assert.Equal("第一课 吃子|同学们好，今天学习怎样吃掉一颗棋子。|暂停|这是一颗黑子。|已观看|lobby", r);
            // The store is read under the same lock that Run takes while it writes the account.
            lock (StandIn.Server.Store)
                Assert.Equal("已观看", Task("Course")["l结果"].FirstChild.Attr("结果"));
        }

        [Fact]
        public void Commented_replay_from_a_task_shows_the_game_plays_its_comments_and_is_submitted_as_watched()
        {
            var r = Run("MpxPlay", "D1700003", "复盘", "Replay");
            Assert.Equal("小明对小红 复盘讲解|小明|黑胜3.5目|我们来复盘这盘九路棋。|黑棋第一手占天元，很好。|已观看|lobby", r);
            lock (StandIn.Server.Store)
                Assert.Equal("已观看", Task("MpxPlay")["l结果"].FirstChild.Attr("结果"));
        }

        [Fact]
        public void Stories_show_their_pictures_and_comments_and_a_story_task_is_submitted_as_watched_at_its_end()
        {
            // No resource key is given. Task("History") still finds this task because it matches
            // on the start of the Page string.
            var r = Run("History:History.历史01", null, "故事", "Stories");
            // The History story gives its title, its first text with 1 picture, its next text with
            // 2 pictures, the watched mark and the lobby. The Tao story then gives its title frame
            // 0, its text and 1 picture. The Tactics story gives its text and 1 picture.
            Assert.Equal("尧造围棋|很久很久以前，尧帝发明了围棋。|1|他用围棋教儿子丹朱学会思考。|2|已观看|lobby"
                + "|0|下棋之前，先向对手问好。|1|lobby|兵书上说：声东击西。|1|lobby", r);
            lock (StandIn.Server.Store)
                Assert.Equal("已观看", Task("History")["l结果"].FirstChild.Attr("结果"));
        }

        /// <summary>The school task a test gave for this page, as the stand-in keeps it.</summary>
        static PkElm Task(string page)
        {
            // Pending tasks of every account come first, followed by the completed list. Taking
            // the last match means a task that was moved to the completed list when it was
            // submitted is the one returned.
            return StandIn.Server.Store.Accounts.Values.SelectMany(a => a.学校任务).Concat(StandIn.Server.Store.已完成学校任务).Last(t => t.AttrObj("o内容").Attr("Page").StartsWith(page));
        }

        static string Run(string page, string rk, string 类型, string steps)
        {
            // The account's number is the only value carried out of the lock into the program's
            // domain.
            string dzid;
            lock (StandIn.Server.Store)
            {
                // A new student is registered on every run, so each test's account holds exactly
                // one task. Driver.Run depends on this when it calls Single().
                var a = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                    "姓名", "小华", "性别", "女", "省份", "广东省", "地区", "广州市", "密码", "123456"));
                dzid = a.DzID;
                var task = PkElm.FromCommand("SchoolTask", "ID", "1", "类型", 类型);
                var info = PkElm.FromCommand("Info", "Name", "第一课", "标题", "看" + page, "Page", page, "Prize", "金币:20");
                // Story tasks pass a null key and carry no r内容 attribute at all.
                if (rk != null) info.SetAttr("r内容", rk);
                task.SetPacket("o内容", info);
                a.学校任务.Add(task);
            }
            // Installation happens before the program's domain starts, so the program finds its
            // data and the engine library when it starts.
            Install();
            var bin = Path.GetDirectoryName(typeof(LessonTests).Assembly.Location);
            // A separate domain based in the test output folder gives every run fresh statics for
            // the program.
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            try
            {
                // Driver derives from MarshalByRefObject, so this is a proxy, and its methods
                // execute inside the new domain.
                var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
                // The password has to match the one given to Register above.
                return driver.Run(typeof(GameForm).Assembly.Location, dzid, "123456", steps);
            }
            // The program's single-instance mutex goes with its domain, so the next test can start it again.
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            public string Run(string exe, string dzid, string password, string steps)
            {
                // Everything below reads WnData.Player, so logging in must finish first.
                StartTests.LogIn(exe, dzid, password);
                try
                {
                    // Single throws unless login loaded exactly the one task given in Run.
                    var task = (SchoolTask)Ui(() => WnData.Player.学校任务.Single());
                    // The task is marked as in progress before it starts. The step methods treat
                    // this field turning null as the sign that the task was submitted as watched.
                    Ui(() => { WnData.Player.正在进行的学校任务 = task; PageStarter.Start(task); return null; });
                    // steps names one of the public parameterless methods below. Its string result
                    // is marshalled back to the test domain.
                    return (string)GetType().GetMethod(steps).Invoke(this, null);
                }
                finally
                {
                    // Teardown runs on the UI thread even after a failed step. It closes
                    // WnData.So, logs out of User and Dy, clears the screen and closes the main
                    // form so that the domain can unload.
                    Ui(() =>
                    {
                        WnData.So.Close(); User.LogOut(); Dy.Logout();
                        BelsaVo.Xna.GameFormBase.Screen = null;
                        Gbl.MainForm.Close();
                        return null;
                    });
                }
            }

            public string SgfGame()
            {
                // The page counts only once its layout reports that initialization has finished,
                // so its controls exist before they are read.
                var p = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.SgfPlayPage.Layout l && l.InitializeFinished ? l : null);
                var bar = p.z导航栏;
                // The move counter, the slider's place on its track and the move's comment, as the page shows them.
                Func<object> shown = () => p.Game.Current.Number + ":" + bar.z当前手数.Text + "/" + bar.z总手数.Text + ","
                    + (int)(bar.z滑块.X - bar.z进度条.X) + "," + p.z对局信息栏.z讲解内容.Text;
                // Each click and its readout happen inside one Invoke, so nothing else runs on the
                // UI thread between them.
                var s = (string)Ui(() => p.z对局信息栏.z标题.Text + "|" + shown());
                s += "|" + Ui(() => { bar.z下一手.OnClick(); return shown(); });
                s += "|" + Ui(() => { bar.z下一手.OnClick(); return shown(); });
                s += "|" + Ui(() => { bar.z前一手.OnClick(); return shown(); });
                // The slider pressed with the mouse shows its tip, dragged on and let go the board is on a later move,
                // and the tip over it names that move.
                Ui(() => { StartTests.Mouse("OnMouseMove", bar.z滑块); StartTests.Mouse("OnMouseDown", bar.z滑块); return null; });
                // The tip appears asynchronously after the press, so the test polls for it before
                // dragging.
                Until(() => Ui(() => BelsaVo.Xna.Tips.Current.Visible ? "" : null));
                // The move passes an offset argument of 100 to StartTests.Mouse, and the release
                // then settles the slider.
                Ui(() => { StartTests.Mouse("OnMouseMove", bar.z滑块, 100); StartTests.Mouse("OnMouseUp", bar.z滑块); return null; });
                Ui(() => { StartTests.Mouse("OnMouseMove", bar.z滑块); return null; });
                // This passes only when the board has moved past move 1 and the visible tip's
                // title is the current move number.
                s += "|" + Until(() => Ui(() => p.Game.Current.Number > 1 && BelsaVo.Xna.Tips.Current.Visible
                    && BelsaVo.Xna.Tips.Current["标题"].Text == p.Game.Current.Number.ToString() ? "tip on the move" : null));
                // Jumping to the end should show the last move with the slider at the end of its
                // track.
                s += "|" + Ui(() => { p.Bm.OnGotoEnd(); return shown(); });
                Ui(() => { p.z退出.OnClick(); return null; });
                // Exit is confirmed by waiting for the lobby layout to finish initializing.
                Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null);
                return s + "|lobby";
            }

            public string Course()
            {
                // The course page exposes its CourseManager as Cm. Its game starts at the root
                // node.
                var p = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.课件播放Page.Course c && c.InitializeFinished ? c : null);
                var bar = p.z导航栏;
                var s = (string)Ui(() => p.z课程标题文本.Text + "|" + p.z讲解内容.Text);
                // After the play button is clicked, the status of the play-state group is read
                // back as text.
                s += "|" + Ui(() => { bar["播放状态.播放"].OnClick(); return bar["播放状态"].Status; });
                // The comment is read only after playback has left the root node, which is the
                // next comment in the lesson.
                s += "|" + Until(() => (string)Ui(() => p.Cm.Game.Current != p.Cm.Game.Root ? p.z讲解内容.Text : null));
                // The slider dragged near the end (the bar pauses while it is held): the lesson plays out and its task is submitted.
                Ui(() => { p.Cm.Pause(); p.Cm.CurrentPosition = p.Cm.Duration - 2; p.Cm.Resume(); return null; });
                // Reaching the end submits the task, and that clears the player's task in
                // progress.
                s += "|" + Until(() => (string)Ui(() => WnData.Player.正在进行的学校任务 == null ? "已观看" : null));
                Ui(() => { p.z退出按钮.OnClick(); return null; });
                Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null);
                return s + "|lobby";
            }

            public string Replay()
            {
                var p = Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MpxPlayPage.Layout l && l.InitializeFinished ? l : null);
                // Cm is a non-public instance field on this layout, so reflection is used to reach
                // it. Renaming the field breaks this test.
                var cm = (BelsaVo.Wq.CourseManager)typeof(BelsaVo.Xna.Wn.MpxPlayPage.Layout).GetField("Cm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p);
                var info = p.z对局信息栏;
                var s = (string)Ui(() => info.z标题.Text + "|" + info.z黑方.Text + "|" + info.z结果.Text + "|" + info.z讲解内容.Text);
                Ui(() => { p.z导航栏["播放状态.播放"].OnClick(); return null; });
                // Playback is started by the navigation bar's play button, and the test then waits
                // for the first move's comment.
                s += "|" + Until(() => (string)Ui(() => cm.Game.Current != cm.Game.Root ? info.z讲解内容.Text : null));
                // The same seek as in Course: pause, jump to two units before the duration,
                // resume.
                Ui(() => { cm.Pause(); cm.CurrentPosition = cm.Duration - 2; cm.Resume(); return null; });
                s += "|" + Until(() => (string)Ui(() => WnData.Player.正在进行的学校任务 == null ? "已观看" : null));
                Ui(() => { p.z退出.OnClick(); return null; });
                Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null);
                return s + "|lobby";
            }

            /// <summary>The History story from its task, played to its end; then a Tao and a Tactics story opened by page type.</summary>
            public string Stories()
            {
                // The same page class serves every story, so Story waits for the named layout
                // inside it.
                var p = Story("历史故事");
                var bg = (BelsaVo.Xna.Canvas)p["历史故事"];
                // sm is a non-public field of 课件播放Page holding the StoryManager, read through
                // reflection.
                var sm = (StoryManager)typeof(BelsaVo.Xna.Wn.课件播放Page.课件播放Page).GetField("sm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p);
                // Pictures are counted as the canvas items tagged with PicBoardData.
                Func<object> pics = () => bg.Items.Count(x => x.Tag is PicBoardData);
                var s = (string)Ui(() => bg["标题"].Text + "|" + bg["文本内容"].Text + "|" + pics());
                // The page carries exactly one StoryPlayerBar, and its play button starts the
                // story.
                Ui(() => { p.Items.OfType<BelsaVo.Xna.StoryPlayerBar>().Single()["播放状态.播放"].OnClick(); return null; });
                s += "|" + Until(() => (string)Ui(() => sm.Game.Current != sm.Game.Root ? bg["文本内容"].Text + "|" + pics() : null));
                Ui(() => { sm.Pause(); sm.CurrentPosition = sm.Duration - 2; sm.Resume(); return null; });
                s += "|" + Until(() => (string)Ui(() => WnData.Player.正在进行的学校任务 == null ? "已观看" : null));
                // Exit clicks the canvas's own exit button and adds "|lobby" once the lobby is up.
                s += Exit(bg);

                // These two stories are opened by page type with no school task, so no submission
                // is awaited for them.
                Ui(() => { PageStarter.Start(PageType.Tao, "Tao.棋道01"); return null; });
                bg = (BelsaVo.Xna.Canvas)Story("棋道故事")["棋道故事"];
                // The Tao title is read by CurrentFrame rather than by text.
                s += "|" + Ui(() => bg["棋道标题"].CurrentFrame + "|" + bg["文本内容"].Text + "|" + bg.Items.Count(x => x.Tag is PicBoardData)) + Exit(bg);

                Ui(() => { PageStarter.Start(PageType.Tactics, "Tactics.兵法01"); return null; });
                bg = (BelsaVo.Xna.Canvas)Story("兵书故事")["兵书故事"];
                return s + "|" + Ui(() => bg["文本内容"].Text + "|" + bg.Items.Count(x => x.Tag is PicBoardData)) + Exit(bg);
            }

            static BelsaVo.Xna.Wn.课件播放Page.课件播放Page Story(string layout)
            {
                // Requiring the named layout keeps a story page still showing an earlier story
                // from matching.
                return Until(() => GameForm.Screen is BelsaVo.Xna.Wn.课件播放Page.课件播放Page c && c.InitializeFinished && c[layout] != null ? c : null);
            }

            static string Exit(BelsaVo.Xna.Canvas bg)
            {
                Ui(() => { bg["退出按钮"].OnClick(); return null; });
                Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null);
                return "|lobby";
            }

            /// <summary>
            /// Control.Invoke blocks until f has run on the UI thread and returns its result.
            /// </summary>
            static object Ui(Func<object> f) { return Gbl.MainForm.Invoke(f); }
        }

        /// <summary>
        /// Polls every 100 ms for up to 60 seconds. null means not ready yet, and a timeout throws
        /// with the type's name.
        /// </summary>
        static T Until<T>(Func<T> get) where T : class
        {
            var sw = Stopwatch.StartNew();
            for (T v = null; sw.Elapsed.TotalSeconds < 60; Thread.Sleep(100))
            {
                // An exception thrown mid-change is treated like null, and polling goes on.
                try { v = get(); } catch (InvalidOperationException) { } // a form list changing on the UI thread
                if (v != null) return v;
            }
            throw new TimeoutException(typeof(T).Name);
        }

        /// <summary>The program's data installed as start.sh installs it, the Go engine stand-in where the index puts it.</summary>
        static void Install([CallerFilePath] string here = null)
        {
            // The repository root sits two folders above the folder of this source file, which the
            // compiler supplies through CallerFilePath.
            var root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
            var company = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelsaVo");
            // The data is installed by running InstallAppData.csx under the csharp tool, which
            // references the library holding AppData and System.Drawing.
            var psi = new ProcessStartInfo("csharp", "-r:\"" + typeof(AppData).Assembly.Location + "\" -r:System.Drawing \""
                + Path.Combine(root, "002_BelsaVoXnaWn", "InstallAppData.csx") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["APPDATA_SRC"] = Path.Combine(root, "002_BelsaVoXnaWn", "AppData");
            psi.EnvironmentVariables["PRODUCT_PATH"] = Path.Combine(company, "Wn");
            psi.EnvironmentVariables["COMMON8_PATH"] = Path.Combine(company, "Common8");
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                // A non-zero exit code fails the test before the program starts.
                Assert.Equal(0, p.ExitCode);
            }
            // The engine library is copied into Common8 under the file name the program loads,
            // overwriting any earlier copy.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(LessonTests).Assembly.Location), "libBelsaVo7M.so"),
                Path.Combine(company, "Common8", "U0000001.dll"), true);
        }
    }
}
