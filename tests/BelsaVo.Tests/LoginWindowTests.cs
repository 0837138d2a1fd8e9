using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Jobs of the login window and of the start, run from the program's own Main in an AppDomain of its own as
    /// StartTests does, against the in-process stand-in.
    /// </summary>
    public class LoginWindowTests
    {
        static readonly string Company = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelsaVo");

        [Fact]
        public void Local_accounts_are_listed_with_the_remembered_password_deleted_and_forgotten_when_unticked()
        {
            var dzid = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                "姓名", "小红", "性别", "女", "省份", "广东省", "地区", "广州市", "密码", "654321")).DzID;
            StartTests.Install();
            // As an earlier login on this machine left them: one account with its password remembered, one to delete.
            Local(dzid, "小红", "654321");
            Local("2999999", "小刚", null);
            Directory.CreateDirectory(Path.Combine(Company, "Wn", "2999999"));
            var seen = Run<AccountsDriver, string>(d => d.Run(typeof(GameForm).Assembly.Location, dzid));
            Assert.Equal(dzid + "(小红)|654321|True", seen);
            Assert.False(Directory.Exists(Path.Combine(Company, "Users", "2999999")));
            Assert.False(Directory.Exists(Path.Combine(Company, "Wn", "2999999")));
            Assert.True(File.Exists(Path.Combine(Company, "Users", dzid, "Profile.xml")));
            Assert.False(File.Exists(Path.Combine(Company, "Users", dzid, "PwCheck.xml")));
        }

        [Fact]
        public void Top_up_card_login_refuses_a_malformed_code_in_the_window_and_an_unsold_card_from_the_server()
        {
            Assert.NotNull(StandIn.Server);
            StartTests.Install();
            Assert.Equal("True|False|登录失败！充值卡密码错误|True", Run<CardDriver, string>(d => d.Run(typeof(GameForm).Assembly.Location)));
        }

        [Fact]
        public void An_unhandled_exception_in_the_lobby_is_reported_to_the_server_and_closes_the_program()
        {
            var feedback = StandIn.Server.Store.Feedback;
            var dzid = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                "姓名", "小东", "性别", "男", "省份", "广东省", "地区", "广州市", "密码", "123456")).DzID;
            StartTests.Install();
            Assert.True(Run<CrashDriver, bool>(d => d.Run(typeof(GameForm).Assembly.Location, dzid)));
            lock (StandIn.Server.Store)
                Assert.Contains(feedback, q => q.Attr("问题文本").StartsWith("崩溃测试") && q.Attr("提交人") == "系统");
        }

        [Fact]
        public void A_forced_update_package_is_downloaded_started_and_the_program_exits()
        {
            var marker = Path.Combine(Path.GetTempPath(), "BelsaVo.Tests.update");
            File.Delete(marker);
            var dir = Directory.CreateDirectory(GameServer.Su.UpdateDir(StandIn.Server.Store)).FullName;
            var package = Path.Combine(dir, "Wn-9.0.0.0-强制.exe");
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = package },
                "class Setup { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + marker + "\", string.Join(\" \", a)); } }");
            Assert.Empty(built.Errors);
            StartTests.Install();
            try
            {
                // The program as its own process: it ends itself with Environment.Exit.
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + typeof(GameForm).Assembly.Location + "\"") { UseShellExecute = false }))
                {
                    Assert.True(p.WaitForExit(60000));
                    Assert.Equal(0, p.ExitCode);
                }
                // The package runs on after the program has gone.
                Assert.Equal("Background", StartTests.Until(() => File.Exists(marker) ? File.ReadAllText(marker) : null));
            }
            finally { File.Delete(package); }
        }

        [Fact]
        public void A_new_user_uploads_a_cropped_photo_of_their_own_that_the_server_keeps_with_the_profile()
        {
            var store = StandIn.Server.Store;
            var photo = Path.Combine(Path.GetTempPath(), "BelsaVo.Tests.photo.png");
            using (var b = new System.Drawing.Bitmap(300, 400))
            {
                using (var g = System.Drawing.Graphics.FromImage(b)) g.Clear(System.Drawing.Color.Orange);
                b.Save(photo, System.Drawing.Imaging.ImageFormat.Png);
            }
            StartTests.Install();
            var dzid = Run<PhotoDriver, string>(d => d.Run(typeof(GameForm).Assembly.Location, photo));
            lock (store)
            {
                var key = store.Find(dzid).Info.Attr("r照片");
                Assert.True(store.Uploads.ContainsKey(key));
                using (var kept = new System.Drawing.Bitmap(new MemoryStream(store.Uploads[key])))
                {
                    Assert.Equal(new System.Drawing.Size(100, 150), kept.Size);
                    Assert.Equal(System.Drawing.Color.Orange.ToArgb(), kept.GetPixel(50, 75).ToArgb());
                }
            }
        }

        [Fact]
        public void Dropped_connections_in_the_lobby_bring_the_network_window_whose_retry_reconnects_and_the_match_service_logs_in_again()
        {
            var dzid = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                "姓名", "小南", "性别", "男", "省份", "广东省", "地区", "广州市", "密码", "123456")).DzID;
            StartTests.Install();
            Assert.Equal("OK|已登录", Run<DropDriver, string>(d =>
            {
                d.LogIn(typeof(GameForm).Assembly.Location, dzid);
                // The stand-in closes every connection and listens again at once, with what it knows.
                StandIn.Server.Dispose();
                GameServer.Server.Start(null, StandIn.Server.Store);
                return d.Retry();
            }));
        }

        [Fact]
        public void A_dropped_match_connection_on_the_game_page_brings_the_message_to_log_in_again_and_not_the_lobby_relogin()
        {
            var dzid = ArenaTests.注册("对弈断线");
            StartTests.Install();
            ArenaTests.安装引擎();
            Assert.Equal("网络连接已断开，请重新登录程序！|logged out", Run<DropDriver, string>(d =>
            {
                d.PlayTheComputer(typeof(GameForm).Assembly.Location, dzid);
                StandIn.Server.Dispose();
                GameServer.Server.Start(null, StandIn.Server.Store);
                return d.GamePageMessage();
            }));
        }

        static void Local(string dzid, string name, string password)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Company, "Users", dzid)).FullName;
            File.WriteAllText(Path.Combine(dir, "Profile.xml"), PkElm.FromCommand("StudentInfo", "丹朱号", dzid, "姓名", name).OuterXml);
            if (password != null)
                File.WriteAllText(Path.Combine(dir, "PwCheck.xml"), PkElm.FromCommand("PwCheck", "密码", Crypto2.EncryptToBase64(dzid, password)).OuterXml);
        }

        /// <summary>A driver in a new AppDomain where the program is the entry assembly.</summary>
        static R Run<T, R>(Func<T, R> run) where T : MarshalByRefObject
        {
            var bin = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            try { return run((T)domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName)); }
            // The program's single-instance mutex goes with its domain, so the next test can start it again.
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Runs Main on an STA thread and waits for the visible login window. A form is Visible while its
        /// window is still being created, and until then Mono's Invoke runs a call on the calling thread (InvokeRequired
        /// is false): the tests wait for InvokeRequired too, so that each call reaches the form's own thread.</summary>
        internal static LoginForm Start(string exe)
        {
            var ui = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return StartTests.Until(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
        }

        internal static T On<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }

        /// <summary>Clicks a button of the message box the program shows (Mono's MessageBox is a modal form).</summary>
        internal static void Answer(string button)
        {
            var box = StartTests.Until(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.InvokeRequired && f.Modal && f.Visible && !(f is LoginForm)));
            box.Invoke(new Action(() => box.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == button).PerformClick()));
        }

        static BelsaVo.Wf.Sp.Canvas Sprites(LoginForm login)
        {
            return ((BelsaVo.Wf.Sp.PnxPanel)login.Controls.Find("mainPanel", true)[0]).TopCanvas;
        }

        /// <summary>Leaves the game as the login window's Cancel leaves it.</summary>
        internal static void Quit()
        {
            Gbl.MainForm.Invoke(new Action(() =>
            {
                WnData.So.Close(); User.LogOut(); Dy.Logout();
                BelsaVo.Xna.GameFormBase.Screen = null;
                Gbl.MainForm.Close();
            }));
        }

        public class AccountsDriver : MarshalByRefObject
        {
            public string Run(string exe, string dzid)
            {
                var login = Start(exe);
                var cbo = (ComboBox)login.Controls.Find("cbo丹朱号", true)[0];
                var pw = login.Controls.Find("tb密码", true)[0];
                var remember = (CheckBox)login.Controls.Find("cb记住密码", true)[0];
                var accounts = (BelsaVo.Wf.Sp.Canvas)Sprites(login)["帐号"];
                // 删除帐号 on the other account, answered Yes.
                login.BeginInvoke(new Action(() => { cbo.Text = "2999999(小刚)"; accounts["删除帐号"].OnClick(); }));
                Answer("Yes");
                StartTests.Until(() => On(login, () => cbo.Items.Contains("2999999(小刚)") ? null : cbo));
                var seen = On(login, () =>
                {
                    var items = string.Join(",", cbo.Items.Cast<string>().Where(i => i.StartsWith(dzid) || i.StartsWith("2999999")));
                    cbo.Text = dzid + "(小红)";
                    var rv = items + "|" + pw.Text + "|" + remember.Checked;
                    remember.Checked = false;
                    ((System.Windows.Forms.Button)login.AcceptButton).PerformClick();
                    return rv;
                });
                StartTests.Until(() => Gbl.MainForm.InvokeRequired && GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished && !login.Visible ? l : null);
                Quit();
                return seen;
            }
        }

        public class CrashDriver : MarshalByRefObject
        {
            /// <summary>Whether the program closed after the report.</summary>
            public bool Run(string exe, string dzid)
            {
                StartTests.LogIn(exe, dzid, "123456");
                var ui = (Thread)Gbl.MainForm.Invoke(new Func<Thread>(() => Thread.CurrentThread));
                // As the runtime hands a background thread's exception to the handler Main attached.
                new Thread(() =>
                {
                    try { throw new InvalidOperationException("崩溃测试"); }
                    catch (Exception e) { ProgramStarter.CurrentDomain_UnhandledException(AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(e, true)); }
                }) { IsBackground = true }.Start();
                return ui.Join(TimeSpan.FromSeconds(30));
            }
        }

        /// <summary>Registers through NewUserForm, then 更换形象 → 装入我的照片 (the file dialog given the picture) → EditPhotoForm 确定.</summary>
        public class PhotoDriver : MarshalByRefObject
        {
            public string Run(string exe, string photo)
            {
                var login = Start(exe);
                login.BeginInvoke(new Action(() => ((BelsaVo.Wf.Sp.Canvas)Sprites(login)["帐号"])["注册帐号"].OnClick()));
                var form = StartTests.Until(() => Application.OpenForms.OfType<BelsaVo.Wf.NewUserForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                Func<string, Control> c = n => form.Controls.Find(n, true)[0];
                // A click that comes while the form is still being shown is lost: clicked again until the next page shows.
                StartTests.Until(() => On(form, () =>
                {
                    ((RadioButton)c("rb启蒙阶段")).Checked = true;
                    if (!c("tb姓名").Visible) ((IButtonControl)c("btn下一步_欢迎页面")).PerformClick();
                    return c("tb姓名").Visible ? form : null;
                }));
                form.Invoke(new Action(() =>
                {
                    c("tb姓名").Text = "小芳";
                    ((RadioButton)c("rb女")).Checked = true;
                    c("tb密码").Text = c("tb密码确认").Text = "123456";
                    ((IButtonControl)c("btn下一步_其他资料")).PerformClick();
                    c("tb联系电话").Text = "13800138000";
                }));
                // The region and its clubs come from the server.
                StartTests.Until(() => On(form, () => c("cb所属棋院").Text != "" ? form : null));
                form.Invoke(new Action(() => ((IButtonControl)c("btn立即申请")).PerformClick()));
                var user = StartTests.Until(() => form.新注册的用户数据);
                form.BeginInvoke(new Action(() => ((IButtonControl)c("btn更换头像")).PerformClick()));
                var select = StartTests.Until(() => Application.OpenForms.OfType<BelsaVo.Wf.SelectPhotoForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                select.BeginInvoke(new Action(() => ((IButtonControl)select.Controls.Find("btn装入我的照片", true)[0]).PerformClick()));
                // Mono's OpenFileDialog is a form of its own: its file name box and Open button.
                var dialog = StartTests.Until(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.InvokeRequired && f.Visible && f.GetType().Name.Contains("Dialog") && All(f).OfType<ComboBox>().Any()));
                dialog.Invoke(new Action(() =>
                {
                    All(dialog).OfType<ComboBox>().First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = photo;
                    All(dialog).OfType<System.Windows.Forms.Button>().First(b => b.Text == "Open").PerformClick();
                }));
                var edit = StartTests.Until(() => Application.OpenForms.OfType<BelsaVo.Wf.EditPhotoForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                edit.Invoke(new Action(() => ((IButtonControl)edit.Controls.Find("btn确定", true)[0]).PerformClick()));
                StartTests.Until(() => On(form, () => c("tbMsg").Text.Contains("形像成功") && ((PictureBox)c("pb头像")).Image != null ? form : null));
                form.BeginInvoke(new Action(() => ((IButtonControl)c("btn完成")).PerformClick()));
                StartTests.Until(() => On(login, () => login.Controls.Find("cbo丹朱号", true)[0].Text.StartsWith(user.丹朱号) ? login : null));
                login.Invoke(new Action(login.Close));
                return user.丹朱号;
            }

            static System.Collections.Generic.IEnumerable<Control> All(Control c)
            {
                foreach (Control x in c.Controls)
                {
                    yield return x;
                    foreach (var y in All(x)) yield return y;
                }
            }
        }

        public class DropDriver : MarshalByRefObject
        {
            public void LogIn(string exe, string dzid)
            {
                StartTests.LogIn(exe, dzid, "123456");
            }

            /// <summary>The arena's points match, signed up alone, against the computer player: until the game page plays.</summary>
            public void PlayTheComputer(string exe, string dzid)
            {
                var lobby = StartTests.LogIn(exe, dzid, "123456");
                ArenaTests.Driver.OpenArena(lobby, dzid);
                var match = StartTests.Until(() => BelsaVo.Wq.Wd.Dy.Matches.OfType<BelsaVo.Wq.Wd.Match积分赛>().FirstOrDefault());
                On(Gbl.MainForm, () => Dy.Jjc.z赛事列表.ListItems.First(i => i.Tag == match).Selected = true);
                // Signed up, cancelled and signed up again as 取消报名 and 快速报名 do (back in 已登录, the lobby's handler for a
                // drop is attached again).
                foreach (var cancel in new[] { false, true, false })
                {
                    On(Gbl.MainForm, () => { if (cancel) match.Run取消对弈(); else match.Run报名(); return 0; });
                    StartTests.Until(() => match.Status == (cancel ? BelsaVo.Wq.Wd.MatchState.已登录 : BelsaVo.Wq.Wd.MatchState.已签到_对手未签到) ? match : null);
                }
                On(Gbl.MainForm, () => { BelsaVo.Wq.Wd.NpcPlayer.启动NPC玩家匹配当前请求(); return 0; });
                StartTests.Until(() => On(Gbl.MainForm, () => GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout l && l.InitializeFinished
                    && l.Og != null && l.Og.Status == BelsaVo.Wq.Wd.OgState.对弈中 ? l : null));
            }

            /// <summary>The game page's message once both connections dropped (its OK is Application.Restart, not pressed),
            /// and whether the match service stayed logged out (the lobby's handler did not log in again); the network
            /// window that came with it is retried away.</summary>
            public string GamePageMessage()
            {
                var msg = StartTests.Until(() => On(Gbl.MainForm, () => GameForm.Screen.Items.OfType<BelsaVo.Xna.GsDialog>()
                    .FirstOrDefault(g => g.Name == "MessageDialog" && !g.IsDisposed && g["文本"].Text.Contains("网络连接已断开"))));
                var text = On(Gbl.MainForm, () => msg["文本"].Text);
                var net = StartTests.Until(() => Application.OpenForms.OfType<BelsaVo.Wf.NetAccidentForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                net.Invoke(new Action(() => ((IButtonControl)net.Controls.Find("btn重试", true)[0]).PerformClick()));
                StartTests.Until(() => net.Visible ? null : net);
                Thread.Sleep(2000);
                var seen = text.Substring(text.LastIndexOf('\n') + 1) + "|" + (Dy.So.Is已连接 ? "logged in again" : "logged out");
                Quit();
                return seen;
            }

            /// <summary>重试 on the network window; how it closed, and the match service's state after.</summary>
            public string Retry()
            {
                var net = StartTests.Until(() => Application.OpenForms.OfType<BelsaVo.Wf.NetAccidentForm>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                net.Invoke(new Action(() => ((IButtonControl)net.Controls.Find("btn重试", true)[0]).PerformClick()));
                StartTests.Until(() => net.Visible ? null : net);
                // Still logged in once the dropped socket's last receive has come back.
                Thread.Sleep(2000);
                var seen = net.DialogResult + "|" + Dy.So.Status;
                Quit();
                return seen;
            }
        }

        public class CardDriver : MarshalByRefObject
        {
            /// <summary>Whether the client's box came for a code failing CheckCode15, whether the server's answer was in
            /// the message box then, the message box's last line for a well-formed code, whether the window stayed.</summary>
            public string Run(string exe)
            {
                var login = Start(exe);
                var msg = (TextBoxBase)login.Controls.Find("tbMsg", true)[0];
                var card = login.Controls.Find("tb充值卡1", true)[0];
                // Pasted whole into the first box, the code is split into the three; its groups sum to 457.
                login.BeginInvoke(new Action(() =>
                {
                    Sprites(login)["充值卡登录"].OnClick();
                    card.Text = "100100100100057";
                    ((System.Windows.Forms.Button)login.AcceptButton).PerformClick();
                }));
                Answer("OK");
                var seen = "True|" + On(login, () => msg.Text.Contains("登录失败"));
                // 456: well formed; the stand-in has sold no card.
                On(login, () =>
                {
                    foreach (var n in new[] { "tb充值卡1", "tb充值卡2", "tb充值卡3" }) login.Controls.Find(n, true)[0].Text = "";
                    card.Text = "100100100100056";
                    ((System.Windows.Forms.Button)login.AcceptButton).PerformClick();
                    return 0;
                });
                var last = StartTests.Until(() => On(login, () => msg.Lines.LastOrDefault(l => l.StartsWith("登录失败"))));
                seen += "|" + last + "|" + On(login, () => login.Visible);
                login.Invoke(new Action(login.Close));
                return seen;
            }
        }
    }
}
