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
    /// The program's start path: the data of 002_BelsaVoXnaWn/AppData installed as start.sh does, the program run
    /// from its own Main (single-instance check, splash, GameForm, login window) in an AppDomain of its own, where
    /// it is the entry assembly that AppData and the layouts' Type lookup name their folders and types after, and a
    /// user registered on the stand-in logged in from the login window by Enter (its accept button). Needs the host
    /// names of stubs/GameServer/hosts.sh, csharp (mono-devel) and MONO_IOMAP=all (test.runsettings), as start.sh.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Registered_unpaid_user_logs_in_and_reaches_the_lobby_with_the_expiry_notice()
        {
            var dzid = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                "姓名", "小明", "性别", "男", "省份", "广东省", "地区", "广州市", "密码", "123456")).DzID;
            Install();
            var bin = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
            Assert.True(driver.LogInToLobby(typeof(GameForm).Assembly.Location, dzid, "123456"));
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            public bool LogInToLobby(string exe, string dzid, string password)
            {
                var lobby = LogIn(exe, dzid, password);

                // Then the game is left as the login window's Cancel leaves it.
                var r = (bool)Gbl.MainForm.Invoke(new Func<bool>(() =>
                {
                    bool notice = lobby.Items.Any(s => s is 到期Dialog);
                    WnData.So.Close(); User.LogOut(); Dy.Logout();
                    BelsaVo.Xna.GameFormBase.Screen = null;
                    Gbl.MainForm.Close();
                    ReleaseSingleInstance();
                    return notice;
                }));
                return r;
            }
        }

        /// <summary>What the program's process exit does: frees its single-instance mutex, so that a program started
        /// later in this test process (in another AppDomain; the mutex is process-wide) may run.</summary>
        internal static void ReleaseSingleInstance()
        {
            var f = typeof(ProgramStarter).GetField("GlobalMutex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            ((Mutex)f.GetValue(null)).Close();
        }

        /// <summary>Runs Main on an STA thread of this AppDomain, logs the user in from the login window by Enter (its
        /// accept button) and waits for the lobby; null when the lobby went on to a dropped game's page at once.</summary>
        internal static BelsaVo.Xna.Wn.MainPage.Layout LogIn(string exe, string dzid, string password)
        {
            var login = LoginWindowTests.Start(exe);
            login.Invoke(new Action(() =>
            {
                login.Controls.Find("cbo丹朱号", true)[0].Text = dzid;
                login.Controls.Find("tb密码", true)[0].Text = password;
                ((Button)login.AcceptButton).PerformClick();
            }));
            // The login runs inside the main form's OnLoad, and until OnLoad ends Mono's Invoke on the main form runs on
            // the calling thread: the callers' Invoke waits for InvokeRequired.
            return Until(() => !Gbl.MainForm.InvokeRequired ? null
                : GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished && !login.Visible ? l
                : GameForm.Screen is BelsaVo.Xna.Wn.InternetDuiYi.Layout ? (object)GameForm.Screen : null) as BelsaVo.Xna.Wn.MainPage.Layout;
        }

        internal static T Until<T>(Func<T> get) where T : class
        {
            var sw = Stopwatch.StartNew();
            for (T v = null; sw.Elapsed.TotalSeconds < 60; Thread.Sleep(100))
            {
                try { v = get(); } catch (InvalidOperationException) { } // a form list changing on the UI thread
                if (v != null) return v;
            }
            throw new TimeoutException(typeof(T).Name);
        }

        /// <summary>A mouse event of the main form (OnMouseMove, OnMouseDown, OnMouseUp, OnMouseClick) at the middle of the
        /// sprite, dx further right, as the form hands it to the program's Cursor; on the UI thread.</summary>
        internal static void Mouse(string onEvent, BelsaVo.Xna.Sprite sp, float dx = 0)
        {
            var r = BelsaVo.Xna.Scrn.GetBounds(sp);
            typeof(Control).GetMethod(onEvent, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Gbl.MainForm,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)(r.X + r.Width / 2 + dx), (int)(r.Y + r.Height / 2), 0) });
        }

        /// <summary>Where AppData puts the program's folders under Mono: /usr/share/BelsaVo/Wn and its Common8 beside it.</summary>
        /// <remarks>A library test gives its own process's AppData.ProductPath and Common8Path instead.</remarks>
        internal static void Install(string productPath = null, string common8Path = null, [CallerFilePath] string here = null)
        {
            var root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
            var company = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelsaVo");
            var psi = new ProcessStartInfo("csharp", "-r:\"" + typeof(AppData).Assembly.Location + "\" -r:System.Drawing \""
                + Path.Combine(root, "002_BelsaVoXnaWn", "InstallAppData.csx") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["APPDATA_SRC"] = Path.Combine(root, "002_BelsaVoXnaWn", "AppData");
            psi.EnvironmentVariables["PRODUCT_PATH"] = productPath ?? Path.Combine(company, "Wn");
            psi.EnvironmentVariables["COMMON8_PATH"] = common8Path ?? Path.Combine(company, "Common8");
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
