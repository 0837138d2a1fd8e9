using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The stand-in game server (stubs/GameServer) started in process on the real ports, spoken to through the
    /// program's own socket classes on a UI thread. Needs the host names of stubs/GameServer/hosts.sh.
    /// </summary>
    public class GameServerTests
    {
        /// <summary>The library's main thread and form, which its sockets post their callbacks to.</summary>
        class Ui : Gbl
        {
            static Form form;
            static Thread thread;
            public static Form Form
            {
                get
                {
                    // Another test's GameForm (Gbl.Initialise) may have taken the main form over since.
                    if (form != null) { MainForm = form; MainThread = thread; return form; }
                    // On first use, a background STA thread creates a hidden form and forces its
                    // window. It records itself and the form as Gbl's main thread and form, then
                    // runs a message loop with no form of its own. That loop keeps serving
                    // BeginInvoke calls, and being a background thread it does not hold the
                    // process open.
                    var ready = new ManualResetEvent(false);
                    var t = new Thread(() =>
                    {
                        var f = new Form { ShowInTaskbar = false };
                        var h = f.Handle;
                        MainThread = thread = Thread.CurrentThread;
                        MainForm = f;
                        form = f;
                        ready.Set();
                        Application.Run();
                    }) { IsBackground = true };
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start();
                    // The caller waits until the form exists, because Run posts to it straight
                    // away.
                    ready.WaitOne();
                    return form;
                }
            }
        }

        static readonly GameServer.Server Server = StandIn.Server;

        /// <summary>Runs start on the UI thread and waits for it to report a value.</summary>
        internal static T Run<T>(Action<Action<T>> start)
        {
            var done = new ManualResetEvent(false);
            T result = default(T);
            // The value is stored before the event is set, so the test thread reads it only after
            // the wait returns.
            Ui.Form.BeginInvoke(new Action(() => start(v => { result = v; done.Set(); })));
            // After 30 seconds without a reply, the test fails with this message instead of
            // hanging.
            Assert.True(done.WaitOne(30000), "no answer from the stand-in");
            return result;
        }

        internal static T New<T>(Func<T> make) where T : ClientSocket
        {
            var so = make();
            // Socket messages go to a console display box, not to a page.
            so.MessageUI = new ConsoleDisplayBox();
            // The socket's query worker fills its request slots on its own thread; a query sent before it ran
            // is refused as 网络繁忙.
            Thread.Sleep(200);
            return so;
        }

        /// <summary>Registers an account through SrData as NewUserForm does; returns its 丹朱号.</summary>
        internal static string Register(string password)
        {
            var info = PkElm.CreateAsEmpty("StudentInfo");
            // SetAttrs takes the attributes as name, value pairs.
            info.SetAttrs(new[] { "所属棋院", "201", "姓名", "测试", "省份", "广东省", "地区", "广州市", "性别", "男", "密码", password });
            return Run<string>(done =>
            {
                var sr = New(() => new SrData(null));
                // On success the socket is closed and the new 丹朱号 is returned. A failure comes
                // back as 失败: plus the error, in the place of the id.
                sr.Query注册新账号(info.Clone<SrData.Pk用户信息>(), rv => { sr.Close(); done(rv.用户信息.丹朱号); }, err => done("失败:" + err));
            });
        }

        [Fact]
        public void Update_check_answers_no_update()
        {
            var type = Run<string>(done =>
            {
                var su = New(() => new SuData(null));
                su.Query更新检测("Wn", "1.0.0.0", rv => { su.Close(); done(rv.Type); }, err => done("失败:" + err));
            });
            Assert.Equal("没有文件", type);
        }

        [Fact]
        public void Reply_ends_the_busy_cursor_of_the_page_that_asked()
        {
            var idle = Run<bool>(done =>
            {
                var page = new BelsaVo.Wf.PageService(Ui.Form, null);
                var su = New(() => new SuData(page));
                // The cursor is read inside the reply callback, so it shows whether handling the
                // reply has already reset the page's busy cursor.
                su.Query更新检测("Wn", "1.0.0.0", rv => { su.Close(); done(page.Cursor.IsDefault); }, err => done(false));
            });
            Assert.True(idle);
        }

        [Fact]
        public void Registered_account_logs_in_and_into_play()
        {
            var dzid = Register("secret1");
            Assert.True(dzid.Length > 6, dzid);

            var user = Run<HumanUserInfo>(done =>
            {
                var sd = New(() => new SdData(null));
                // UserBase.CreateInstance turns the reply's 用户信息 into a user object. For an
                // account registered as StudentInfo, it must come back as StudentInfo with the
                // registered name and 棋院.
                sd.Query账户登录(dzid, "secret1", rv => done((HumanUserInfo)UserBase.CreateInstance(rv.用户信息)), err => done(null));
            });
            Assert.IsType<StudentInfo>(user);
            Assert.Equal(dzid, user.丹朱号);
            Assert.Equal("测试", user.Name);
            Assert.Equal("201", user.所属棋院.丹朱号);

            var play = Run<string>(done =>
            {
                var wd = New(() => new WdData(null));
                wd.Query对弈登录(dzid, rv => { wd.Close(); done("成功" + rv.Type); }, err => done("失败:" + err));
            });
            // "成功" + rv.Type equals "成功" only when Type is null or empty, so the play login must
            // carry no type.
            Assert.Equal("成功", play);
        }

        [Fact]
        public void Player_data_is_unpaid_until_the_store_says_otherwise()
        {
            var dzid = Register("secret3");
            Func<BelsaVo.Xna.Wn.PlayerData> load = () => Run<BelsaVo.Xna.Wn.PlayerData>(done =>
            {
                var wn = New(() => new BelsaVo.Xna.Wn.WnData(null));
                wn.Query玩家登录时获取数据(dzid, rv => { wn.Close(); done(rv.玩家数据); }, err => done(null));
            });
            var player = load();
            // A new account has no paid date, so 剩余天数 is -1 and the account counts as expired.
            // Once the store sets a date 30 days from today, a fresh load reads 30.
            Assert.Equal(-1, player.剩余天数);
            Assert.True(player.Is已过期);

            Server.Store.Set充值有效日期(dzid, DateTime.Today.AddDays(30));
            Assert.Equal(30, load().剩余天数);
        }

        [Fact]
        public void Wrong_password_is_refused()
        {
            var dzid = Register("secret2");
            var error = Run<string>(done =>
            {
                var sd = New(() => new SdData(null));
                sd.Query账户登录(dzid, "wrong!", rv => done(null), err => done(err));
            });
            Assert.Equal("账户登录失败，密码错误", error);
        }

        [Fact]
        public void Packet_followed_by_the_start_of_the_next_header_waits_for_the_rest()
        {
            // Two 错误反馈 packets are built only to get two complete byte buffers to split.
            var first = TransferPacket.错误反馈("第一").ToBuffer();
            var second = TransferPacket.错误反馈("第二").ToBuffer();
            // One receive brings the first packet and two bytes of the second.
            var data = first.Concat(second.Take(2)).ToArray();
            Assert.Equal("c错误反馈(第一)", TransferPacket.FromBuffer(ref data).ToString());
            // FromBuffer takes one packet off the front of data and keeps the rest. With only two
            // header bytes left, it reports Is数据长度不足 and keeps exactly those bytes. Once the rest
            // is appended, the second packet parses, and data becomes null when nothing is left.
            Assert.True(TransferPacket.FromBuffer(ref data).Is数据长度不足);
            data = data.Concat(second.Skip(2)).ToArray();
            Assert.Equal("c错误反馈(第二)", TransferPacket.FromBuffer(ref data).ToString());
            Assert.Null(data);
        }
    }
}
