/*
 * Runs library code in-process on inputs made inside each test, checking the output against values
 * worked out from those inputs. The inputs include byte bundles, packets, XML match data, SGF
 * boards, an AVI header and simulated clicks. Several tests write to the temp folder or to
 * AppData. Some set process-wide statics such as Gbl.MainForm and ControlInvoker.Service, so their
 * outcome depends on shared state. UI tests reach protected or private members through reflection
 * to feed input and read state.
 */
using System.IO;
using System.Reflection;
using System.Threading;
using BelsaVo.VideoPlayer;

using System.Windows.Forms;
using System.Linq;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using BelsaVo.Wq.Wp;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>Library tools that no page of the program opens, each run once on input made here.</summary>
    public class LibraryToolsTests
    {
        [Fact]
        public void Sound_bundle_is_built_from_the_xsb_and_xwb_files_and_parsed_back()
        {
            // Make混合声音Buffer is given this base name and reads the .xsb and .xwb files beside it.
            var path = Path.Combine(Path.GetTempPath(), "声音包测试");
            File.WriteAllBytes(path + ".xsb", new byte[] { 1, 2, 3 });
            File.WriteAllBytes(path + ".xwb", new byte[] { 9, 8, 7, 6, 5 });

            var buf = Res.Make混合声音Buffer(path);
            // Parsing splits the single buffer back into the two arrays, byte for byte as written.
            Assert.True(Res.Parse混合声音Buffer(buf, out var xsb, out var xwb));
            Assert.Equal(new byte[] { 1, 2, 3 }, xsb);
            Assert.Equal(new byte[] { 9, 8, 7, 6, 5 }, xwb);

            // An image bundle is not a sound bundle.
            Assert.False(Res.Parse混合声音Buffer(Res.Make混合图像Buffer(new byte[] { 1 }, "<x/>"), out xsb, out xwb));
        }
    
        [Fact]
        public void Byte_resource_of_a_zipped_kind_comes_back_from_its_packet_as_it_was()
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes("BM bitmap bytes of our own");
            var pk = PkElm.CreateAsEmpty("资源");
            // The empty packet receives the bytes as the Bmp图像 kind; a fresh ResUploadByte then
            // reads them back.
            new ResUploadByte(Res8.Type.Bmp图像, bytes).SetToPacket(pk);

            var back = new ResUploadByte();
            back.GetFromPacket(pk);
            Assert.Equal(bytes, back.字节内容);
            Assert.True(back.校验ID);
        }

        [Fact]
        public void Pair_collection_finds_a_stored_pair_by_its_values()
        {
            var c = new NameObjectCollection2<string, int>();
            c.Add("甲", "黑", 1);
            // Contains matches both values of a pair, so the same first value with another second
            // value is not found.
            Assert.True(c.Contains("黑", 1));
            Assert.False(c.Contains("黑", 2));
        }

        [Fact]
        public void Face_key_names_the_state_asked_for()
        {
            // The number is written with two digits, so 1 becomes 01, between the prefix and the
            // state.
            Assert.Equal("PlayerLogo.男脸部01正常", SysRK.男脸部(1, "正常").ToString());
            Assert.Equal("PlayerLogo.女脸部02正常", SysRK.女脸部(2, "正常").ToString());
        }

        [Fact]
        public void Birthday_of_this_year_leaves_the_birthday_control_as_it_was()
        {
            using (var b = new BelsaVo.Wf.BirthdayControl())
            {
                // The year list ends at last year.
                b.Value = new System.DateTime(System.DateTime.Today.Year, 3, 5);
                // A year outside the list leaves the control at its default, new DateTime().
                Assert.Equal(new System.DateTime(), b.Value);
                b.Value = new System.DateTime(2015, 3, 5);
                Assert.Equal(new System.DateTime(2015, 3, 5), b.Value);
            }
        }

        [Fact]
        public void Tournament_rounds_pair_across_the_teams_then_by_points_without_a_rematch()
        {
            var match = MatchElm.FromXml("<Match><Rounds 总轮数=\"2\" /><TeamA><M 姓名=\"甲1\" /><M 姓名=\"甲2\" /></TeamA>"
                + "<TeamB><M 姓名=\"乙1\" /><M 姓名=\"乙2\" /></TeamB></Match>");
            // 甲1 and 乙2 win the first round.
            var result = ResultElm.FromXml("<Results><R 轮次=\"1\" Black=\"甲1\" White=\"乙1\" Result=\"B+R\" />"
                + "<R 轮次=\"1\" Black=\"乙2\" White=\"甲2\" Result=\"B+3.5\" /></Results>");
            // Pairings are written into the match element, where Pairs reads them back.
            var rm = new RoundManager(match, result);

            rm.Run创建新轮次(1);
            Assert.True(rm.Run自动编排(1));
            // Round 1 pairs each TeamA member with the TeamB member in the same place.
            Assert.Equal(new[] { "甲1:乙1", "甲2:乙2" }, Pairs(match, 1));

            // The second round pairs the winners and never repeats a game.
            Assert.True(rm.Is上一轮比赛已结束(2));
            rm.Run创建新轮次(2);
            Assert.True(rm.Run自动编排(2));
            // The winners 甲1 and 乙2 meet, and so do the losers. 甲1:乙1 and 甲2:乙2 would repeat round
            // 1.
            Assert.Equal(new[] { "甲1:乙2", "甲2:乙1" }, Pairs(match, 2));
            var rounds = match["Rounds"].ToArray();
            // The number in the first two characters of round 2's 时间 is one more than round 1's.
            Assert.Equal(int.Parse(rounds[0].Attr("时间").Substring(0, 2)) + 1, int.Parse(rounds[1].Attr("时间").Substring(0, 2)));
            // 乙2 won as Black by 3.5. With 甲2 named first, the state is 左负右胜.
            Assert.Equal(ResultElm.对局结果State.左负右胜, rm.GetResult(1, "甲2", "乙2"));
        }

        [Fact]
        public void Komi_editor_shows_the_komi_as_the_rule_counts_it()
        {
            using (var komi = new KomiEditor())
            {
                // Under the editor's initial rule the komi is shown in stones: 7.5 halved is 3.75.
                komi.Value = 7.5f;
                Assert.Equal("3又四分之三子", komi.Text);
                komi.Rule = RuleType.日本;
                komi.Value = -6.5f;
                Assert.Equal("倒贴6.5目", komi.Text);
            }
        }

        [Fact]
        public void Life_and_death_search_area_is_found_from_the_board_and_kept_in_the_game_info()
        {
            // White's corner eye shape (aa, ba empty) walled in by black: black to kill.
            var game = SgfHelper.ParseGame<BelsaVo.Wq.Wp.Game>("(;GM[1]SZ[9]PTYPE[死活]AW[ab][bb][cb][ca]AB[ac][bc][cc][dc][db][da])");
            var sm = JtSearchingManager.CreateFromGameBoard(game.Board, JtType.黑先净杀);
            // The searched points are the eye's two empty points, aa and ba, read as (1,1) and
            // (2,1).
            Assert.Equal(new[] { new XY(1, 1), new XY(2, 1) }, sm.Searched.OrderBy(p => p.x).ToArray());
            Assert.True(sm.InSearchingArea(new XY(1, 1), ST.黑));
            Assert.False(sm.InSearchingArea(new XY(8, 8), ST.黑));
            Assert.False(sm.AllowKo(ColorType.黑));

            // SaveTo writes the settings into game.Info, from which CreateFromGameInfo rebuilds an
            // equal manager.
            sm.SaveTo(game.Info);
            var again = JtSearchingManager.CreateFromGameInfo(game);
            Assert.Equal(JtType.黑先净杀, again.ResultType);
            Assert.Equal(sm.BlackList, again.BlackList);

            // An empty board holds no problem.
            Assert.Null(JtSearchingManager.CreateFromGameBoard(SgfHelper.ParseGame<BelsaVo.Wq.Wp.Game>("(;GM[1]SZ[9]PTYPE[死活])").Board, JtType.黑先净杀));
        }

        [Fact]
        public void A_form_is_opened_by_its_menu_name_or_an_alias_of_it()
        {
            // The menu is read from General.xml on the product path; this one holds a single
            // entry, 练习.
            File.WriteAllText(AppData.GetProductPath("General.xml"), "<General><菜单窗体 Name=\"练习\" /></General>");
            var tests = typeof(LibraryToolsTests).Assembly.Location;
            // Types are looked up in the test assembly, named by its path without the last four
            // characters, followed by the namespace.
            ControlInvoker.Service = new ReflectService<Control>(tests.Substring(0, tests.Length - 4) + ":BelsaVo.Tests");

            // 菜单窗体 sets DialogResult.OK when shown, and StartMenu returns that result.
            Assert.Equal(DialogResult.OK, BelsaVo.Wf.Form.StartMenu("练习"));
            Assert.Equal("练习", 菜单窗体.打开的菜单);
            // With 复习:练习 the entry 练习 is found, but the page is named 复习.
            Assert.Equal(DialogResult.OK, BelsaVo.Wf.Form.StartMenu("复习:练习"));
            Assert.Equal("复习", 菜单窗体.打开的菜单);
        }

        [Fact]
        public void Video_player_plays_a_clip_loops_at_its_end_and_pauses()
        {
            // A clip of ten 100 ms frames of 64x48: the AVI main header, which is what the DirectShow stand-in reads.
            var avi = new byte[88];
            System.Text.Encoding.ASCII.GetBytes("RIFF\0\0\0\0AVI LIST\0\0\0\0hdrlavih").CopyTo(avi, 0);
            foreach (var (at, v) in new[] { (28, 56), (32, 100000), (48, 10), (64, 64), (68, 48) })
                System.BitConverter.GetBytes(v).CopyTo(avi, at);
            var clip = Path.Combine(Path.GetTempPath(), "片头.avi");
            File.WriteAllBytes(clip, avi);
            using (var form = new Form())
            {
                // Reading Handle creates the window, so the player's events can be posted to the
                // form.
                var handle = form.Handle;
                Gbl.MainForm = form;
                var player = new VideoPlayerX(clip);
                player.Play();
                // The private seeking interface lets the test follow the playing position.
                var seek = (IMediaSeeking)typeof(VideoPlayerX).GetField("mediaSeek", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
                seek.GetDuration(out var length);
                // 10 frames of 100 ms make 1 s, which in IMediaSeeking's 100 ns units is
                // 10,000,000.
                Assert.Equal(10000000, length);
                // 1.2 s is past the 1 s clip, so the position has reached its end.
                Thread.Sleep(1200);
                seek.GetCurrentPosition(out var pos);
                Assert.Equal(length, pos);

                // The completion event, posted to the main form, reaches the player through the form's messages: the clip
                // starts again from the beginning.
                for (int n = 0; n < 100 && pos == length; n++, Thread.Sleep(20))
                {
                    Application.DoEvents();
                    seek.GetCurrentPosition(out pos);
                }
                Assert.InRange(pos, 0, length / 2);
                player.Pause();
                seek.GetCurrentPosition(out var paused);
                // Over 200 ms a paused clip must not move.
                Thread.Sleep(200);
                seek.GetCurrentPosition(out pos);
                Assert.Equal(paused, pos);
                player.Close();

                // A file that isn't there is not played.
                var missing = new VideoPlayerX(clip + ".没有");
                missing.Play();
                // For a missing file mediaCtrl is never created.
                Assert.Null(typeof(VideoPlayerX).GetField("mediaCtrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(missing));
            }
        }

        [Fact]
        public void Board_editor_places_a_stone_and_a_text_mark_typed_in_the_input_form()
        {
            // The layouts of 002_BelsaVoXnaWn/AppData where this process's resources are looked up, the engine as start.sh puts it.
            StartTests.Install(AppData.ProductPath, AppData.Common8Path);
            GblRes.InitializeDocuments();
            // The native library beside the test assembly is copied, overwriting, to the path the
            // Global.BelsaVo7M resource names.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(LibraryToolsTests).Assembly.Location), "libBelsaVo7M.so"), ResElm.GetPath("Global.BelsaVo7M"), true);
            using (var form = new BelsaVo.Wf.Form { ClientSize = new System.Drawing.Size(450, 450) })
            {
                var panel = new WqBoardPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                Gbl.Initialise(form, form.Page);
                var game = SgfHelper.ParseGame<BelsaVo.Wq.Wd.Game>("(;GM[1]SZ[9])");
                var em = new BelsaVo.Wq.Wd.EditManager(form.Page);
                em.AddItem(panel.Bd);
                em.Initialize(game);

                // A click on the panel: the 500 px board is fitted to the 450 px panel, so point (8, 8) lies at 360, 360.
                var click = new MouseEventArgs(MouseButtons.Left, 1, 360, 360, 0);
                // The protected handlers are called directly, the move before the click, in the
                // order a real pointer sends them.
                foreach (var on in new[] { "OnMouseMove", "OnMouseClick" })
                    typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { click });
                // The default edit mode puts a ST.黑 stone on the clicked point.
                Assert.Equal(ST.黑, game.Board[8, 8]);

                // A text mark: the input form asks for it as the board enters that mode, the next click puts it on the board.
                new Thread(() =>
                {
                    // Polls for up to 30 s (300 × 100 ms). The form belongs to the UI thread, so
                    // it is filled and accepted through BeginInvoke.
                    for (int n = 0; n < 300; n++, Thread.Sleep(100))
                    {
                        var input = 打开的窗体<BelsaVo.Wf.InputMessageForm>();
                        if (input == null) continue;
                        input.BeginInvoke(new System.Action(() => { input.tb文本.Text = "活"; input.AcceptButton.PerformClick(); }));
                        return;
                    }
                }) { IsBackground = true }.Start();
                game.Status = GameState.Edit_Mark_Text;
                panel.Bd.OnClick_默认处理方式(new XY(5, 5));
                // The mark is stored as LB: followed by the typed text.
                Assert.Equal("LB:活", game.Current.Marks[new XY(5, 5)]);
            }
        }

        static T 打开的窗体<T>() where T : Form
        {
            // InvokeRequired keeps only forms of another thread. OpenForms can change during
            // enumeration and throw; null then makes the caller poll again.
            try { return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.InvokeRequired && f.Visible); }
            catch (System.InvalidOperationException) { return null; }
        }

        static string[] Pairs(MatchElm match, int 轮次) =>
            match["Rounds"].FindChild(r => r.Int("轮次") == 轮次).Select(p => p.Attr("Player1") + ":" + p.Attr("Player2")).ToArray();
    }

    /// <summary>The form that the menu entry of StartMenu's test names; it closes as soon as it shows.</summary>
    public class 菜单窗体 : BelsaVo.Wf.Form
    {
        /// <summary>
        /// Static, so the test reads it after the form has closed.
        /// </summary>
        public static string 打开的菜单;
        /// <summary>
        /// Setting DialogResult on a modal form closes it, so the form ends as soon as it shows.
        /// </summary>
        public 菜单窗体() { Shown += (a, b) => { 打开的菜单 = Page.Name; DialogResult = DialogResult.OK; }; }
    }
}
