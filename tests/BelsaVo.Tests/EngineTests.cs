/*
 * Drives the two computer players and the edit managers over small 9×9 games given as SGF text,
 * and checks the moves, captures, boards and territory they report. Tests that use TorraNia first
 * call 登记引擎, which writes the resource index and copies the engine library to the path that index
 * resolves to. The Gs6L and problem-editor tests skip that step. Each UI test creates a Form,
 * forces its window through Handle and makes it Gbl.MainForm before any engine or manager is
 * built. Engine answers come back through callbacks, so the tests poll a captured variable while
 * pumping messages with Application.DoEvents for up to 60 seconds.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using Xunit;

namespace BelsaVo.Tests
{
    public class EngineTests
    {
        // 黑 ee 被白 de、fe、ed 围住，只剩 ef 一口气；轮白走。
        const string Sgf = "(;GM[1]SZ[9];B[ee];W[de];B[cc];W[fe];B[gg];W[ed];B[cg])";

        /// <summary>
        /// TorraNia finds its engine as the resource Global.BelsaVo7M: the index GblRes.xml in the product
        /// folder gives its RID, the file is Common8\&lt;RID&gt;.dll. The stand-in libBelsaVo7M.so
        /// (stubs/engine, GNU Go over GTP) is put at that path; stubs/win32 LoadLibrary loads an ELF ".dll" as it is.
        /// </summary>
        static void 登记引擎()
        {
            string dir = Path.GetDirectoryName(typeof(EngineTests).Assembly.Location);
            // The index maps the name Global.BelsaVo7M to RID U0000001. InitializeDocuments must
            // run after this file is written, so that ResElm.GetPath below resolves the name from
            // the new index.
            File.WriteAllText(AppData.GetProductPath("GblRes.xml"),
                "<GblRes><Part Prefix=\"Global\"><Res Name=\"BelsaVo7M\" RID=\"U0000001\" /></Part></GblRes>");
            GblRes.InitializeDocuments();
            // Overwrite is on because several tests call this, and the file may already be there
            // from an earlier test.
            File.Copy(Path.Combine(dir, "libBelsaVo7M.so"), ResElm.GetPath("Global.BelsaVo7M"), true);
        }

        [Fact]
        public void Computer_player_captures_the_stone_in_atari_and_reads_the_territory()
        {
            登记引擎();
            using (var form = new Form())
            {
                // Reading Handle creates the form's window before the form becomes Gbl.MainForm.
                // The value itself is never used.
                var handle = form.Handle;
                Gbl.MainForm = form;

                var game = SgfHelper.ParseGame<Game>(Sgf);
                game.Info.PlayerSetting = PlayerSettingType.玩家对电脑;
                game.Info.White.Rank = Rank.From(1);
                game.MoveToEnd();

                var engine = new TorraNia();
                try
                {
                    // PlayManager: Initialize gives the game to the engine, then the computer side thinks.
                    engine.SetGame(game);
                    // The game is moved to its last node again after SetGame. The last move is
                    // black's cg, so white must be next.
                    game.MoveToEnd();
                    Assert.Equal(ColorType.白, game.NextColor);
                    engine.Color = ColorType.白;

                    Move result = null;
                    // ThinkNext answers through the callback. The loop below waits by pumping
                    // messages for at most 60 seconds, and Assert.NotNull fails the test on
                    // timeout.
                    engine.ThinkNext(ColorType.白, (p, m) => result = m);
                    var sw = Stopwatch.StartNew();
                    while (result == null && sw.ElapsedMilliseconds < 60000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }

                    Assert.NotNull(result);
                    Assert.Equal(ST.白, result.St);
                    Assert.True(game.CanPlay(result.Xy, ColorType.白));
                    // SGF letters count from 1, so ef is XY(5, 6). That is the last liberty of
                    // black ee at XY(5, 5), which must be the only prisoner.
                    Assert.Equal(new XY(5, 6), result.Xy);
                    Assert.Equal(new[] { new XY(5, 5) }, result.Prisoners.ToArray());

                    // PlayManager.Player_ThinkingResult: the move goes into the record; the engine has it already.
                    game.AddStandardNode(result.Xy);
                    Assert.Equal(ST.空, game.Board[5, 5]);
                    var engineBoard = engine.TestGetBoard();
                    foreach (XY xy in game.Board)
                        Assert.Equal(game.Board[xy], engineBoard[xy]);

                    // In these asserts 1 marks a black point and 2 a white one. The black stone cc
                    // at XY(3, 3) reads 1. White's new stone at XY(5, 6), and the emptied point
                    // XY(5, 5) that white now surrounds, both read 2.
                    var terr = engine.CalcTerritoryDirect();
                    Assert.Equal(9, terr.Size);
                    foreach (XY xy in terr)
                        Assert.InRange(terr[xy], 0, 2);
                    Assert.Equal(2, terr[5, 6]);
                    Assert.Equal(1, terr[3, 3]);
                    Assert.Equal(2, terr[5, 5]);

                    // The marks from Territory.CalcTerritory must include the captured point XY(5,
                    // 5).
                    var ti = engine.Territory.CalcTerritory();
                    Assert.Contains(ti, mark => mark.Xy == new XY(5, 5));
                }
                finally
                {
                    engine.Dispose();
                }
            }
        }
    

        [Fact]
        public void Second_computer_player_plays_undoes_hints_and_reads_the_territory()
        {
            using (var form = new Form())
            {
                var handle = form.Handle;
                Gbl.MainForm = form;

                var game = SgfHelper.ParseGame<Game>(Sgf);
                game.MoveToEnd();
                // This test skips 登记引擎 and gives Gs6L the game and a level directly.
                var engine = new Gs6L();
                engine.SetGame(game);
                engine.SetLevel(Rank.From(-10));
                // XY(5, 5) holds black ee, so white may not play there. XY(5, 6) is that stone's
                // empty last liberty.
                Assert.False(engine.CanPlay(new XY(5, 5), ColorType.白));
                Assert.True(engine.CanPlay(new XY(5, 6), ColorType.白));

                Move hint = null;
                // HintNext answers through a callback, as ThinkNext does, and Until waits for it.
                engine.HintNext(ColorType.白, (p, m) => hint = m);
                Until(() => hint != null);
                Assert.Equal(new XY(5, 6), hint.Xy);

                // White takes the stone in atari; undone, the stone stands again.
                var take = new Move(new XY(5, 6), ST.白);
                // PlayMoveAndMakePrisoner fills take.Prisoners with the captured stone. The same
                // Move object is then passed to UndoMove, which puts the stone back.
                engine.PlayMoveAndMakePrisoner(take);
                Assert.Equal(new[] { new XY(5, 5) }, take.Prisoners.ToArray());
                Assert.True(engine.CanPlay(new XY(5, 5), ColorType.白));
                engine.UndoMove(take);
                Assert.False(engine.CanPlay(new XY(5, 5), ColorType.白));

                BoardData<int> terr = null;
                // The result arrives as an object that the test casts to BoardData<int>. After the
                // undo, ee stands again, so black cc at XY(3, 3) reads 1 and white de at XY(4, 5)
                // reads 2.
                engine.CalcTerritory(o => terr = (BoardData<int>)o);
                Until(() => terr != null);
                Assert.Equal(1, terr[3, 3]);
                Assert.Equal(2, terr[4, 5]);
                engine.Dispose();
            }
        }

        [Fact]
        public void Computer_player_going_back_over_setup_stones_takes_them_off_its_board()
        {
            登记引擎();
            using (var form = new Form())
            {
                var handle = form.Handle;
                Gbl.MainForm = form;

                // The record is black ee, then a setup node adding black cc, then white dd. Two
                // MovePrev calls leave only ee, so XY(3, 3) must be empty again.
                var game = SgfHelper.ParseGame<Game>("(;GM[1]SZ[9];B[ee];AB[cc];W[dd])");
                game.MoveToEnd();
                var engine = new TorraNia();
                try
                {
                    // SetGame is called at the last node. The engine's board must then follow the
                    // game's own navigation back over the setup node.
                    engine.SetGame(game);
                    game.MovePrev();
                    game.MovePrev();
                    Assert.Equal(ST.空, game.Board[3, 3]);
                    var engineBoard = engine.TestGetBoard();
                    foreach (XY xy in game.Board)
                        Assert.Equal(game.Board[xy], engineBoard[xy]);
                }
                finally
                {
                    engine.Dispose();
                }
            }
        }

        [Fact]
        public void Edit_and_analysis_managers_edit_a_game_only_at_its_last_move()
        {
            登记引擎();
            using (var form = new Form())
            using (var msg = new BelsaVo.Wf.MsgTextBox())
            {
                var handle = form.Handle;
                Gbl.MainForm = form;
                // The page gets the MsgTextBox as its MessageUI, so the refusal text can be read
                // back from msg.Text.
                var page = new BelsaVo.Wf.PageService(form, null) { MessageUI = msg };

                var game = SgfHelper.ParseGame<Game>(Sgf);
                game.MoveToEnd();
                var em = new EditManager(page);
                em.Initialize(game);
                Assert.Equal(GameState.Edit, game.Status);
                Assert.True(em.CanEdit);
                // At the last move, editing works: a pass is added and the game is marked
                // Modified. OnEditDeleteLast then removes the pass, which leaves black cg, XY(3,
                // 7), as the current move.
                em.OnEditPass();
                Assert.True(game.Current.Move.Xy == XY.Pass && em.Modified);
                em.OnEditDeleteLast();
                Assert.Equal(new XY(3, 7), game.Current.Move.Xy);

                // Before the last move nothing changes, and the page says why.
                game.MovePrev();
                // One step back, the current move is white ed, XY(5, 4). OnEditPass leaves it
                // unchanged and only shows the message.
                em.OnEditPass();
                Assert.Equal(new XY(5, 4), game.Current.Move.Xy);
                Assert.Equal(SW.如需修改棋谱_请先显示至最后面, msg.Text);

                var analysis = SgfHelper.ParseGame<Game>(Sgf);
                analysis.MoveToEnd();
                var am = new BelsaVo.Wq.Wp.AnalyseManager(page);
                am.Initialize(analysis);
                Assert.Equal(GameState.Edit, analysis.Status);
                // The analysis engine's board must already hold black ee at XY(5, 5) after
                // Initialize.
                Assert.Equal(ST.黑, am.ComputerAI.TestGetBoard()[5, 5]);
                page.Dispose();
            }
        }

        [Fact]
        public void Problem_edit_manager_steps_through_a_problem_and_adds_moves_at_its_end()
        {
            // The collection holds two problems. The first has the setup stone cc and three moves
            // ending at white ee, XY(5, 5).
            var em = new BelsaVo.Wq.Wp.EditManager("(;GM[1]SZ[9]PTYPE[死活]AB[cc];W[dd];B[de];W[ee])(;GM[1]SZ[9]PTYPE[吃子]AB[ee])");
            Assert.Equal(2, em.Count);
            em.Game = em[0];
            em.OnGotoEnd();
            Assert.Equal(new XY(5, 5), em.Game.Current.Move.Xy);
            em.OnGotoBegin();
            Assert.True(em.Game.InBeginPosition);
            // One step in, the game is not at its end, so CanEdit is false. OnGotoNext10 then
            // reaches the last move, since only two moves are left, and editing is allowed again.
            em.OnGotoNext();
            Assert.False(em.CanEdit);
            em.OnGotoNext10();
            Assert.True(em.CanEdit);
            em.OnEditPass();
            Assert.True(em.Game.Current.Move.Xy == XY.Pass && em.Modified);
        }

        /// <summary>
        /// Polls done every 10 ms while pumping this thread's messages, for at most 60 seconds. The
        /// final assert fails the test if done never became true.
        /// </summary>
        static void Until(System.Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 60000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }
    }
}
