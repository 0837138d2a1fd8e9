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
            var seen = Run<AccountsDriver>(d => d.Run(typeof(GameForm).Assembly.Location, dzid));
            Assert.Equal(dzid + "(小红)|654321|True", seen);
            Assert.False(Directory.Exists(Path.Combine(Company, "Users", "2999999")));
            Assert.False(Directory.Exists(Path.Combine(Company, "Wn", "2999999")));
            Assert.True(File.Exists(Path.Combine(Company, "Users", dzid, "Profile.xml")));
            Assert.False(File.Exists(Path.Combine(Company, "Users", dzid, "PwCheck.xml")));
        }

        static void Local(string dzid, string name, string password)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Company, "Users", dzid)).FullName;
            File.WriteAllText(Path.Combine(dir, "Profile.xml"), PkElm.FromCommand("StudentInfo", "丹朱号", dzid, "姓名", name).OuterXml);
            if (password != null)
                File.WriteAllText(Path.Combine(dir, "PwCheck.xml"), PkElm.FromCommand("PwCheck", "密码", Crypto2.EncryptToBase64(dzid, password)).OuterXml);
        }

        /// <summary>A driver in a new AppDomain where the program is the entry assembly.</summary>
        static string Run<T>(Func<T, string> run) where T : MarshalByRefObject
        {
            var bin = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            try { return run((T)domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName)); }
            // The program's single-instance mutex goes with its domain, so the next test can start it again.
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Runs Main on an STA thread and waits for the visible login window.</summary>
        internal static LoginForm Start(string exe)
        {
            var ui = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return StartTests.Until(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible));
        }

        internal static T On<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }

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
                var accounts = ((BelsaVo.Wf.Sp.PnxPanel)login.Controls.Find("mainPanel", true)[0]).TopCanvas["帐号"] as BelsaVo.Wf.Sp.Canvas;
                // 删除帐号 on the other account, answered Yes.
                login.BeginInvoke(new Action(() => { cbo.Text = "2999999(小刚)"; accounts["删除帐号"].OnClick(); }));
                var box = StartTests.Until(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != login && f.Modal && f.Visible && !(f is LoginForm)));
                box.Invoke(new Action(() => box.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "Yes").PerformClick()));
                var seen = On(login, () =>
                {
                    var items = string.Join(",", cbo.Items.Cast<string>().Where(i => i.StartsWith(dzid) || i.StartsWith("2999999")));
                    cbo.Text = dzid + "(小红)";
                    var rv = items + "|" + pw.Text + "|" + remember.Checked;
                    remember.Checked = false;
                    ((System.Windows.Forms.Button)login.AcceptButton).PerformClick();
                    return rv;
                });
                StartTests.Until(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished && !login.Visible ? l : null);
                Quit();
                return seen;
            }
        }
    }
}
