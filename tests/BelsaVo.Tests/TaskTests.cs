using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The lobby's task buildings (我的日常任务, 网上课堂) run from the program's own Main as StartTests does, for a
    /// student with paid days on the stand-in.
    /// </summary>
    public class TaskTests
    {
        static GameServer.Store Store { get { return StandIn.Server.Store; } }

        static GameServer.Account Student(string name)
        {
            var a = Store.Register(PkElm.FromCommand("StudentInfo", "所属棋院", "201", "姓名", name, "性别", "女",
                "省份", "广东省", "地区", "广州市", "密码", "123456", "Is已评测", "T", "i等级分", "100"));
            Store.Set充值有效日期(a.DzID, DateTime.Today.AddDays(30));
            return a;
        }

        /// <summary>Runs the program in an AppDomain of its own (not unloaded: a domain made after an unload trips Mono).</summary>
        static string Run(Func<Driver, string> run)
        {
            StartTests.Install();
            var bin = System.IO.Path.GetDirectoryName(typeof(TaskTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            return run((Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName));
        }

        [Fact]
        public void Daily_tasks_are_listed_submitted_and_then_all_done()
        {
            var a = Student("小华");
            var seen = Run(d => d.DailyTasks(typeof(GameForm).Assembly.Location, a.DzID, "123456"));
            Assert.Equal("5|题目闯关(0/1),棋力评测(0/1),围棋找不同(0/1),围棋保卫战(0/1),网络对弈(0/1)|0|"
                + "太棒了，你已完成今天的所有日常任务！你还可以进行其他练习继续提高棋力并获得奖励哦。", seen);
            lock (Store) Assert.All(a.日常任务, t => Assert.NotNull(t["l结果"]));
        }

        [Fact]
        public void Homework_published_to_a_class_is_fetched_and_submitted()
        {
            var a = Student("小刚");
            string school;
            lock (Store)
            {
                school = GameServer.School.Sr(Store, null, PkElm.FromCommand("q注册棋院账号", "名称", "月亮围棋", "简称", "月亮", "密码", "moon1")).AttrObj("o棋院信息").Attr("丹朱号");
                a.Info.SetAttr("所属棋院", school);
                GameServer.School.Sr(Store, null, PkElm.FromCommand("q添加班级", "分校", school, "名称", "二班"));
                GameServer.School.Sr(Store, null, PkElm.FromCommand("n修改学生所属班级", "丹朱号", a.DzID, "班级", "二班"));
                var pk = PkElm.FromCommand("n发布任务", "棋院号", school, "类型", "题目", "学生列表", "二班");
                pk.SetPacket("o内容", PkElm.FromCommand("Info", "Page", "Problem:Homework", "标题", "吃子作业", "r内容", "DbhpLb3X", "Prize", "金币:20"));
                GameServer.School.发布任务(Store, pk);
            }
            var seen = Run(d => d.Homework(typeof(GameForm).Assembly.Location, a.DzID, "123456"));
            Assert.Equal("1|吃子作业|DbhpLb3X|True", seen);
            lock (Store)
            {
                Assert.Empty(a.学校任务);
                Assert.Contains(Store.已完成学校任务, t => t.Attr("丹朱号") == a.DzID && t["l结果"] != null);
            }
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            BelsaVo.Xna.Wn.MainPage.Layout lobby;

            T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(f); }

            void LogIn(string exe, string dzid, string password)
            {
                lobby = StartTests.LogIn(exe, dzid, password);
                // The new-user gift's message is put aside; the buildings answer once the wait cursor is gone.
                StartTests.Until(() => Ui(() => lobby.Page.Cursor.IsWait ? null : ""));
                Ui(() => { DialogService.DisposeCurrent(); return 0; });
            }

            void Quit()
            {
                Ui(() => { WnData.So.Close(); User.LogOut(); Dy.Logout(); Xna.GameFormBase.Screen = null; Gbl.MainForm.Close(); return 0; });
                StartTests.ReleaseSingleInstance();
            }

            /// <summary>The badge, the dialog's rows, the content 开始任务 downloads and whether it arrived; then the page's submit empties the list.</summary>
            public string Homework(string exe, string dzid, string password)
            {
                LogIn(exe, dzid, password);
                // The daily tasks' badge comes first, the school tasks' second.
                var badge = Ui(() => lobby.Items.OfType<任务数字>().Last().CurrentFrame + 1);
                Ui(() => { lobby.z建筑.Button_Click(lobby.z建筑.z网上课堂); return 0; });
                var rows = StartTests.Until(() => Ui(() =>
                {
                    var d = lobby.Items.OfType<OnlineClassDialog>().FirstOrDefault();
                    var names = d == null ? new string[0] : d.z列表框.ListItems.Select(i => i["任务名称"].Text).ToArray();
                    return names.Length == 0 ? null : string.Join(",", names);
                }));
                // 开始任务 fetches the task's content through SuData before its page starts.
                var task = Ui(() => WnData.Player.学校任务.Single());
                var rid = Ui(() => task.r内容.RID);
                bool fetched = false;
                Ui(() => { DownloadResList.StartDownload(lobby.Page, task.r内容, _ => fetched = true, null); return 0; });
                StartTests.Until(() => fetched ? "" : null);
                var exists = Ui(() => Res8.IsExists(rid));
                // The Homework page ends with Run提交学校任务.
                Ui(() => { task.保存任务完成结果("3/3"); WnData.Player.Run提交学校任务(task, null); return 0; });
                StartTests.Until(() => Ui(() => WnData.Player.学校任务.Count == 0 ? "" : null));
                Quit();
                return badge + "|" + rows + "|" + rid + "|" + exists;
            }

            /// <summary>The badge, the dialog's rows, the open count after each task's page submitted it, the message then.</summary>
            public string DailyTasks(string exe, string dzid, string password)
            {
                LogIn(exe, dzid, password);
                var badge = Ui(() => lobby.Items.OfType<任务数字>().First().CurrentFrame + 1);
                Ui(() => { lobby.z建筑.Button_Click(lobby.z建筑.z我的日常任务); return 0; });
                var rows = StartTests.Until(() => Ui(() =>
                {
                    var d = lobby.Items.OfType<TaskDialog>().FirstOrDefault();
                    var names = d == null ? new string[0] : d.z列表框.ListItems.Select(i => i["任务名称"].Text).ToArray();
                    return names.Length == 0 ? null : string.Join(",", names);
                }));

                // Each task's page ends with Run提交日常任务; the reply replaces the player's task list.
                foreach (var id in Ui(() => WnData.Player.日常任务.Select(t => t.ID).ToArray()))
                {
                    var list = Ui(() => { WnData.Player.Run提交日常任务(WnData.Player.日常任务.First(t => t.ID == id), null); return WnData.Player.日常任务; });
                    StartTests.Until(() => Ui(() => WnData.Player.日常任务 != list ? "" : null));
                }
                var open = Ui(() => WnData.Player.日常任务.未完成日常任务数量);

                Ui(() => { lobby.z建筑.Button_Click(lobby.z建筑.z我的日常任务); return 0; });
                var msg = Ui(() => lobby.Items.OfType<Xna.GsDialog>().Last()["文本"].Text);
                Quit();
                return badge + "|" + rows + "|" + open + "|" + msg;
            }
        }
    }
}
