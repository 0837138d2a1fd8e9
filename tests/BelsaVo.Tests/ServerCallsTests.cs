/*
 * Drives the library's client classes (WdData, SrData, WpData, SuData, SdData) against the shared
 * in-process game server. Each test nests its calls in callbacks, so every query starts only after
 * the previous answer has arrived. The innermost callback closes the client and passes a value to
 * done, and Run hands that value back for the assertions. Accounts come from
 * GameServerTests.Register. The server's Store is shared by every test and is touched directly
 * only inside lock (Server.Store).
 */
using System;
using System.Linq;
using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The library's server calls that no page sends (records, competitions and sign-up, course authoring, messages,
    /// resources and questions), through its own client classes against the in-process stand-in.
    /// </summary>
    public class ServerCallsTests
    {
        /// <summary>
        /// Every client in these tests talks to this one server object. Its Store is read or seeded
        /// directly only inside lock (Server.Store).
        /// </summary>
        static readonly GameServer.Server Server = StandIn.Server;
        /// <summary>
        /// Delegates to GameServerTests.Run. start receives a done callback, and the value a test
        /// passes to done becomes the result that is asserted on.
        /// </summary>
        static T Run<T>(Action<Action<T>> start) { return GameServerTests.Run(start); }
        /// <summary>
        /// The factory is handed to GameServerTests.New so the client is built there; the
        /// constraint limits it to ClientSocket types.
        /// </summary>
        static T New<T>(Func<T> make) where T : ClientSocket { return GameServerTests.New(make); }

        [Fact]
        public void Game_record_library_keeps_added_records_and_their_notes()
        {
            // The returned 丹朱号 is the login name for 对弈登录 and the owner of the record added below.
            var dzid = GameServerTests.Register("record1");
            // Order matters: log in, add the SGF, change the note using the ID returned by the
            // add, then list 10 records from offset 0. An error yields null, which fails at rv.总数量
            // instead of waiting.
            var rv = Run<WdData.Pk获取我的棋谱>(done =>
            {
                var wd = New(() => new WdData(null));
                wd.Query对弈登录(dzid, _ =>
                    wd.Query添加棋谱("(;GM[1]SZ[9]PB[小黑]PW[小白];B[cc];W[gg])", null, "第一盘", added =>
                        wd.Query修改棋谱备注信息(added.ID, "复盘用", __ =>
                            wd.Query获取我的棋谱(10, 0, list => { wd.Close(); done(list); }, err => done(null)))));
            });
            Assert.Equal(1, rv.总数量);
            // Single also fails if the fresh account somehow holds more than the one added record.
            var record = rv.我的棋谱.GetEnumerable().Single();
            Assert.Equal("复盘用", record.备注);
            // The name is parsed from the stored SGF: PB[小黑] becomes Game.Info.Black.Name.
            Assert.Equal("小黑", record.Game.Info.Black.Name);
        }

        [Fact]
        public void Competition_added_by_a_club_takes_sign_ups()
        {
            var dzid = GameServerTests.Register("signup1");
            // Builds the Match packet from name/value pairs. 棋院号 201 is the club that must list
            // this competition as held.
            var match = PkElm.FromCommand("Match", "Name", "春季赛", "Type", "积分赛", "棋院号", "201");
            var held = Run<WdData.Pk获取举办赛事信息>(done =>
            {
                var wd = New(() => new WdData(null));
                wd.Query添加比赛(match, _ => wd.Query获取举办赛事信息("201", rv => { wd.Close(); done(rv); }));
            });
            Assert.Contains(held.赛事列表.Children, m => m.Attr("Name") == "春季赛");

            var signed = Run<SrData.Pk获取报名明细>(done =>
            {
                var sr = New(() => new SrData(null));
                // Signs up in 少儿组, then moves to 少年组. The detail query asks for 少年组, so finding
                // dzid there shows the change was stored.
                sr.Query比赛报名("春季赛", dzid, "少儿组", _ =>
                    sr.Query修改报名信息("春季赛", dzid, "少年组", __ =>
                        sr.Query获取报名明细("春季赛", "201", "少年组", rv => { sr.Close(); done(rv); })), err => done(null));
            });
            Assert.Contains(signed.报名明细.Children, x => x.Attr("丹朱号") == dzid);
            var again = Run<string>(done =>
            {
                var sr = New(() => new SrData(null));
                // A second sign-up by the same 丹朱号 must take the error path; its text is what gets
                // compared.
                sr.Query比赛报名("春季赛", dzid, "少儿组", _ => done("成功"), err => { sr.Close(); done(err); });
            });
            Assert.Equal("比赛报名失败，已经报名", again);

            // Another club's newer competition: each club's sign-up information names its own.
            var info = Run<string>(done =>
            {
                var wd = New(() => new WdData(null));
                var sr = New(() => new SrData(null));
                // Club 202 adds its competition after 201's. Each club must still get its own name
                // and count: "春季赛" with 1 sign-up and "秋季赛" with 0 give "春季赛1|秋季赛0".
                wd.Query添加比赛(PkElm.FromCommand("Match", "Name", "秋季赛", "Type", "积分赛", "棋院号", "202"), _ =>
                    sr.Query获取报名信息("201", mine => sr.Query获取报名信息("202", other =>
                    {
                        wd.Close(); sr.Close();
                        done(mine.比赛名称 + mine.报名人数.Attr("i总数") + "|" + other.比赛名称 + other.报名人数.Attr("i总数"));
                    })));
            });
            Assert.Equal("春季赛1|秋季赛0", info);
        }

        [Fact]
        public void Licence_purchase_and_cards_are_refused_and_sms_is_only_logged()
        {
            var errors = Run<string>(done =>
            {
                var sr = New(() => new SrData(null));
                // Each call is issued only from the previous call's error callback. Any success
                // ends the run with a marker word (激活, 回执, 卡, 绑定), so the failed assertion names
                // the call that was accepted. The SMS call finally joins the four error texts.
                sr.Query注册产品("Wn", "123456789012345678901234", "M", "N", "1.0", "Linux", "127.0.0.1", "", "", "", "201", "测试", _ => done("激活"), e1 =>
                    sr.Query购买产品("receipt", _ => done("回执"), e2 =>
                        sr.Query验证充值卡卡号("123456789012345", "201", _ => done("卡"), e3 =>
                            sr.Query充值卡绑定丹朱号("123456789012345", "2000001", _ => done("绑定"), e4 =>
                                sr.Query发送短信("13800000000", "明天上课", _ => { sr.Close(); done(e1 + "|" + e2 + "|" + e3 + "|" + e4); })))));
            });
            Assert.Equal("注册产品失败，激活码无效|购买产品失败，收据无效|验证充值卡卡号失败，充值卡卡号不存在|充值卡绑定丹朱号失败，充值卡卡号不存在", errors);
            // The SMS is expected in Store.短信 with its text under 内容.
            lock (Server.Store) Assert.Contains(Server.Store.短信, m => m.Attr("内容") == "明天上课");
        }

        /// <summary>Registers a teacher of club 201 through SrData; returns its 丹朱号.</summary>
        static string RegisterTeacher(string name)
        {
            // The account is made a teacher of club 201 (IsTeacher T). Clone turns the packet into
            // the Pk用户信息 that 注册新账号 takes.
            var info = PkElm.CreateAsEmpty("TeacherInfo");
            info.SetAttrs(new[] { "所属棋院", "201", "姓名", name, "IsTeacher", "T", "密码", "teach1" });
            return Run<string>(done =>
            {
                var sr = New(() => new SrData(null));
                // On failure the returned string starts with "失败:", so later lookups by that id
                // find nothing.
                sr.Query注册新账号(info.Clone<SrData.Pk用户信息>(), rv => { sr.Close(); done(rv.用户信息.丹朱号); }, err => done("失败:" + err));
            });
        }

        [Fact]
        public void Course_authoring_keeps_courses_and_their_courseware()
        {
            var teacher = RegisterTeacher("王老师");
            // Seeds a finished game with PB[王老师]. The course list names it after both players,
            // "王老师和小白的对局", under 我的对局.
            lock (Server.Store) Server.Store.对局棋谱.Add("(;GM[1]SZ[9]PB[王老师]PW[小白]RE[B+R];B[ee])");
            var rv = Run<WpData.Pk获取课程列表>(done =>
            {
                var wp = New(() => new WpData(null));
                // One handler serves every step's error callback, so any failure ends the run with
                // null.
                Action<string> fail = err => done(null);
                // The first courseware is uploaded under the teacher's own id with no course, so
                // it lands in 我的围棋文档. Then a club course is made, courseware is added to it, and
                // the course is renamed. The list must show the new name both on the course and in
                // the courseware's 所属课程.
                wp.Query添加课件(teacher, new ResUploadText(Res8.Type.Sgf围棋, "(;GM[1]SZ[9]C[讲义])"), "我的讲义", "课件", null, 0, null, _ =>
                    wp.Query新建课程(false, null, "201", "入门课", "入门", "围棋入门", __ =>
                        wp.Query添加课件("201", new ResUploadText(Res8.Type.Sgf围棋, "(;GM[1]SZ[9];B[ee])"), "第一课", "课件", "入门课", 0, null, ___ =>
                            wp.Query修改课程名称("201", "入门课", "基础课", ____ =>
                                wp.Query获取课程列表(false, null, list => { wp.Close(); done(list); }, fail), fail), fail), fail), fail);
            });
            Assert.Contains(rv.我的围棋文档, w => w.名称 == "我的讲义");
            Assert.Equal("王老师和小白的对局", rv.我的对局.Single().名称);
            var course = rv.棋院课程.Single().课程List.Single(c => c.名称 == "基础课");
            Assert.Equal("第一课", course.课件List.Single().名称);
            Assert.Equal("基础课", course.课件List.Single().所属课程);
        }

        [Fact]
        public void Uploaded_resources_are_served_and_no_longer_asked_for()
        {
            const string sgf = "(;GM[1]SZ[9]C[上传的课件])";
            // The Rid is computed locally from type and text. It is the same id the upload sends,
            // so the later check and fetch refer to the stored resource.
            var rid = new ResUploadText(Res8.Type.Sgf围棋, sgf).Id;
            var got = Run<string>(done =>
            {
                var su = New(() => new SuData(null));
                // After the upload, the check is asked about the known rid and the unknown
                // D9999999. Only D9999999 should come back as still needed, giving "D9999999|"
                // followed by the text fetched by rid.
                su.Query上传文本资源(rid, sgf, _ =>
                    su.Query校验需上传的资源(rid + ",D9999999", need =>
                        su.Query获取资源(rid, rv => { su.Close(); done(string.Join(",", need.资源列表.Children.Select(x => x.Attr("Rid"))) + "|" + rv.文本内容); })));
            });
            Assert.Equal("D9999999|" + sgf, got);
        }

        [Fact]
        public void Feedback_question_answered_moves_from_submitted_to_answered()
        {
            var lists = Run<string>(done =>
            {
                var su = New(() => new SuData(null));
                // The question is submitted by 小明, read back from his submitted list, and answered
                // by its 问题ID. The answered list (false) then carries the 解答内容.
                su.Query问题反馈("反馈测试", null, "首页", "棋子点不下去", "小明", _ =>
                    su.Query获取已提交问题列表("反馈测试", "小明", null, mine =>
                        su.Query解答问题(mine.问题列表.Children.Single().Int("问题ID"), "已解决", "请双击棋盘", "客服", __ =>
                            su.Query获取问题列表("反馈测试", null, false, answered =>
                                su.Query获取问题数("反馈测试", null, "小明", n =>
                                {
                                    su.Close();
                                    // 已提交 and 所有问题 are appended one after the other as text, so
                                    // counts 0 and 1 yield "01". Once answered, the question is no
                                    // longer counted as submitted.
                                    done(mine.问题列表.Children.Single().Attr("问题文本") + "|" + answered.问题列表.Children.Single().Attr("解答内容") + "|" + n.已提交 + n.所有问题);
                                })))));
            });
            Assert.Equal("棋子点不下去|请双击棋盘|01", lists);
        }

        [Fact]
        public void Published_message_reaches_the_receiver_and_its_count()
        {
            var from = GameServerTests.Register("msg111");
            var to = GameServerTests.Register("msg222");
            var got = Run<string>(done =>
            {
                // The receiver listens before it logs in and before the sender publishes, so both
                // pushed messages reach On新信息.
                var receiver = New(() => new SdData(null));
                // Counts the pushes; the checks start only on the second, whose m is 放假通知.
                int n = 0;
                // Two messages; the first is read, and 未阅读 then lists the other one.
                receiver.On新信息 += m =>
                {
                    if (++n == 2) receiver.Query获取信息(SdData.查看方式State.未阅读, all =>
                    {
                        // The 查看信息成功 handler is attached before Send已查看信息 so its reply cannot be
                        // missed.
                        receiver.On查看信息成功 += read => receiver.Query获取信息(SdData.查看方式State.未阅读, unread =>
                        {
                            receiver.Close();
                            done(m.标题 + "|" + m.内容 + "|" + all.信息列表.Children.Count() + "|" + read.未阅读数量 + "|" + string.Join(",", unread.信息列表.Children.Select(x => x.Attr("标题"))));
                        });
                        // Marks the first unread message as read. The expected result shows this
                        // is 上课通知, leaving 未阅读数量 1 and only 放假通知 unread.
                        receiver.Send已查看信息(all.信息列表.Children.First().Int("信息ID"));
                    });
                };
                receiver.Query账户登录(to, "msg222", _ =>
                {
                    var sender = New(() => new SdData(null));
                    var list = PkElm.CreateAsEmpty("l接收列表");
                    // The recipient list holds one 用户 element naming the receiver. It is converted
                    // to a PkList for each publish.
                    list.Import(PkElm.FromCommand("用户", "丹朱号", to));
                    sender.Query账户登录(from, "msg111", __ =>
                        sender.Query发布新信息(from, "Wn", "上课通知", "周六上午上课", false, SdData.发送用户类型State.指定用户, list.Convert<PkList>(), ___ =>
                            sender.Query发布新信息(from, "Wn", "放假通知", "周日休息", false, SdData.发送用户类型State.指定用户, list.Convert<PkList>(), ____ => sender.Close())));
                });
            });
            Assert.Equal("放假通知|周日休息|2|1|放假通知", got);
        }

        [Fact]
        public void Answer_statistics_count_a_students_answers_and_mistakes()
        {
            var dzid = GameServerTests.Register("answer1");
            var rv = Run<string>(done =>
            {
                var wp = New(() => new WpData(null));
                // Two answers to question 3 of D2000001 by the same student: the first carries the
                // answer text "cc,dd", the second null. The statistics then read 2 answers and 1
                // mistake, and the error list holds "cc,dd".
                wp.Query提交答题结果(dzid, -10, "D2000001", 3, "cc,dd", _ =>
                    wp.Query提交答题结果(dzid, -10, "D2000001", 3, null, __ =>
                        wp.Query获取所有学生答题结果("201", all =>
                            wp.Query获取答题结果(dzid, "D2000001", "3", wrong =>
                            {
                                wp.Close();
                                var me = all.学生列表.Children.Single(x => x.Attr("丹朱号") == dzid);
                                done(me.Int("i答题次数") + "/" + me.Int("i错误次数") + "|" + wrong.错误列表.Children.Single().Attr("内容"));
                            }))));
            });
            Assert.Equal("2/1|cc,dd", rv);
        }
    }
}
