/*
 * Runs Go exercise problems by choosing one nested solution class per game and driving it through
 * Init, Click and DisplayAnswer. Create方案 picks the class from the game's stated solution name,
 * from a name inferred from its result and marks, from RegistedSolution, or from a nested type
 * found by name, and falls back to 默认方案. Create rewinds the game, attaches the ISolution host and
 * calls Init; Click then judges each board click and DisplayAnswer shows the answer. Each scheme
 * reports bad problem data through On题目错误 and ends through On做题完毕, which records the result in the
 * game's AnswerManager and speaks feedback before calling the host back. MarkManager is shared by
 * the mark-based schemes, and CheckValid runs Init with no host so that problem errors land in a
 * static field instead of being spoken.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo.Wq.Wp
{
    /// <summary>
    /// Base of every exercise scheme. Subclasses implement Init, Click and DisplayAnswer, and they
    /// rely on Game being set before Init runs, because Node and Board both read through it.
    /// </summary>
    public abstract class ExeciseSolutionBase
    {
        /// <summary>
        /// 标记点的状态
        /// </summary>
        public enum 标记点State
        {
            都位于空位上 = 0,
            空位和棋子上都有 = 1,
            /// <summary>
            /// The members are ordered so that a comparison such as &gt;= 都位于棋子上 selects both stone
            /// states (2 and 3) at once. MarkManager.OnClick and Base使用标记指示答案 depend on this order.
            /// </summary>
            都位于棋子上 = 2,
            都位于棋串上 = 3
        }

        /// <summary>
        /// Turns the correct and wrong marks on one node into two hidden answer lists and
        /// classifies where those points sit. It may relabel the points with random letters, and it
        /// judges clicks. The owning scheme forwards clicks to OnClick and learns the outcome
        /// through its own On做题完毕.
        /// </summary>
        public class MarkManager
        {
            /// <summary>
            /// The owning scheme. It supplies the Board, speaks through its Solution and receives
            /// the success or failure.
            /// </summary>
            private ExeciseSolutionBase Problem;
            /// <summary>
            /// The node whose marks are read and then rewritten. Feedback marks such as GLAD and
            /// STAR are also added here.
            /// </summary>
            private GameNode Node;

            /// <summary>
            /// 标记状态
            /// </summary>
            public 标记点State 标记状态;

            /// <summary>
            /// 错误标记的所有位置
            /// </summary>
            public List<XY> 错误位置;

            /// <summary>
            /// 正确标记的所有位置
            /// </summary>
            public List<XY> 正确位置;

            private Board Board
            {
                get { return Problem.Board; }
            }

            /// <summary>
            /// All the work happens in the constructor, so the node's marks change as soon as a
            /// MarkManager is built. Build it only after any checks that need to see the original
            /// marks.
            /// </summary>
            public MarkManager(ExeciseSolutionBase problem, GameNode node)
            {
                Problem = problem;
                Node = node;
                创建正确位置和错误位置();
            }

            /// <summary>
            /// Sorts the node's marks into the two lists, removes them from the board, computes
            /// 标记状态, and then adds letter labels if wrong marks exist.
            /// </summary>
            private void 创建正确位置和错误位置()
            {
                正确位置 = new List<XY>();
                错误位置 = new List<XY>();

                // Marks that are neither correct nor wrong stay on the node untouched.
                foreach (MarkItem mark in Node.Marks)
                {
                    if (mark.Is错误标记)
                    {
                        错误位置.Add(mark.Xy);
                    }
                    else if (mark.Is正确标记)
                    {
                        正确位置.Add(mark.Xy);
                    }
                }

                // Both answer lists are removed from the node so the player cannot see which
                // points are right. Union visits a point listed in both lists only once.
                foreach (XY xy in 正确位置.Union(错误位置))
                {
                    Node.RemoveMark(xy, false);
                }

                // The state must be computed after the lists are built and before the labels are
                // chosen, because the labelling style depends on it.
                根据位置信息创建标记状态();

                // Letters are added only when there are wrong positions to mix with the correct
                // ones. With no wrong marks, the answer points are left bare.
                if (错误位置.Count > 0)
                {
                    if (标记状态 == 标记点State.都位于棋串上)
                    {
                        随机顺序按棋串创建字母标记();
                    }
                    else
                    {
                        随机顺序创建字母标记();
                    }
                }
            }

            /// <summary>
            /// Gives each marked point its own letter in random order, so a letter says nothing
            /// about correctness. For example, three correct and two wrong points receive the
            /// letters A to E shuffled among them.
            /// </summary>
            private void 随机顺序创建字母标记()
            {
                // One slot per marked point. Each point is placed into a randomly chosen slot that
                // is still unfilled.
                XY[] list = new XY[正确位置.Count + 错误位置.Count];
                foreach (XY xy in 正确位置.Union(错误位置))
                {
                    int i;
                    // Keeps drawing random indices until it hits a slot whose entry still reports
                    // IsPass; that is how an unfilled slot is recognised here.
                    do
                    {
                        i = Gbl.Rand(list.Length);
                    } while (!list[i].IsPass);
                    list[i] = xy;
                }
                // Letters follow slot order, so slot 0 gets A, slot 1 gets B, and so on.
                char letter = 'A';
                foreach (var xy in list)
                {
                    Node.AddLabel(xy, letter.ToString());
                    letter++;
                }
            }

            /// <summary>
            /// Used when every mark covers whole strings. Each distinct string gets one letter,
            /// shared by all its stones, and the strings are drawn in random order. For example, a
            /// three-stone string drawn second shows B on all three stones.
            /// </summary>
            private void 随机顺序按棋串创建字母标记()
            {
                List<Strn> list = new List<Strn>();
                foreach (XY xy in 正确位置.Union(错误位置))
                {
                    // A point whose string is already in the list is skipped, so marks on several
                    // stones of one string produce a single entry.
                    bool bb = false;
                    foreach (Strn strn in list)
                    {
                        if (strn.Contains(xy))
                        {
                            bb = true;
                            break;
                        }
                    }
                    if (!bb)
                    {
                        list.Add(Board.CreateStrn(xy));
                    }
                }
                char letter = 'A';
                while (list.Count > 0)
                {
                    // Drawing a random remaining string and removing it after labelling yields a
                    // random permutation. The letters still rise A, B, C in drawing order.
                    int i = Gbl.Rand(list.Count);
                    foreach (XY xy in list[i])
                    {
                        Node.AddLabel(xy, letter.ToString());
                    }
                    letter++;
                    list.RemoveAt(i);
                }
            }

            /// <summary>
            /// The checks run in a fixed order: all points empty first, then any point without a
            /// stone (a mix), then whole strings, and only otherwise plain stones. With no marks at
            /// all, All is true on the empty sequence, so the state becomes 都位于空位上.
            /// </summary>
            private void 根据位置信息创建标记状态()
            {
                if (正确位置.Union(错误位置).All(xy => Board[xy].IsEmpty))
                {
                    标记状态 = 标记点State.都位于空位上;
                    return;
                }
                if (!正确位置.Union(错误位置).All(xy => Board[xy].IsStone))
                {
                    标记状态 = 标记点State.空位和棋子上都有;
                    return;
                }
                if (所有标记都位于棋串上())
                {
                    标记状态 = 标记点State.都位于棋串上;
                    return;
                }
                标记状态 = 标记点State.都位于棋子上;
            }

            /// <summary>
            /// Returns true only when each correct mark's string lies entirely inside the correct
            /// list and each wrong mark's string lies entirely inside the wrong list. For example,
            /// marking two stones of a three-stone string returns false.
            /// </summary>
            private bool 所有标记都位于棋串上()
            {
                foreach (XY xy in 正确位置)
                {
                    Strn s = Board.CreateStrn(xy);
                    foreach (XY xy2 in s)
                    {
                        if (!正确位置.Contains(xy2))
                        {
                            return false;
                        }
                    }
                }
                foreach (XY xy in 错误位置)
                {
                    Strn s = Board.CreateStrn(xy);
                    foreach (XY xy2 in s)
                    {
                        if (!错误位置.Contains(xy2))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Handles one click in the marking phase. A correct point gets feedback and counts
            /// toward completion. A wrong point, or any non-correct point when no wrong marks
            /// exist, ends the exercise as failed with a FORBID mark. Any other point only prompts
            /// the player.
            /// </summary>
            public void OnClick(XY xy)
            {
                if (正确位置.Contains(xy))
                {
                    // Stone states confirm with GLAD; empty or mixed states confirm with STAR.
                    if (标记状态 >= 标记点State.都位于棋子上)
                    {
                        // A point that is already confirmed is ignored, so it cannot count twice.
                        if (Node.Marks.Contains("GLAD", xy))
                        {
                            return;
                        }
                        if (标记状态 == 标记点State.都位于棋串上)
                        {
                            // In string mode the whole string is confirmed at once. An existing
                            // mark on a stone is removed first so that GLAD can take its place.
                            foreach (XY xy2 in Board.CreateStrn(xy))
                            {
                                if (Node.Marks.Contains(xy2))
                                {
                                    Node.RemoveMark(xy2, false);
                                }
                                Node.AddMark("GLAD", xy2);
                            }
                        }
                        else
                        {
                            Node.AddMark("GLAD", xy);
                        }
                        Problem.Solution.Speak(SpeakVerb.StoneSound, null, null);

                        // Completion compares the GLAD marks with the number of correct points. In
                        // string mode both counts are in stones, because the correct list already
                        // holds every stone of each correct string. For example, correct strings
                        // of 2 and 3 stones need 5 GLAD marks, which two clicks produce.
                        if (Node.Marks["GLAD"].Count() == 正确位置.Count)
                        {
                            Problem.On做题完毕(true);
                        }
                    }
                    else
                    {
                        if (Node.Marks.Contains("STAR", xy))
                        {
                            return;
                        }
                        Node.AddMark("STAR", xy);
                        Problem.Solution.Speak(SpeakVerb.StoneSound, null, null);
                        // The count covers every STAR mark on the node and must equal the number
                        // of correct points.
                        if (Node.Marks["STAR"].Count() == 正确位置.Count)
                        {
                            Problem.On做题完毕(true);
                        }
                    }
                }
                else if (错误位置.Count == 0 || 错误位置.Contains(xy))
                {
                    // Reached for a wrong point, or for any non-correct point when the problem
                    // defines no wrong marks. A mark under the click is cleared so the FORBID mark
                    // can show.
                    if (Node.Marks.Contains(xy))
                    {
                        Node.RemoveMark(xy, false);
                    }
                    Problem.On做题失败显示FORBID(xy);
                }
                else
                {
                    // Clicks on points that are neither correct nor wrong are not failures. The
                    // hint depends on whether the marks sit on empty points or on stones.
                    Problem.Speak(标记状态 < 标记点State.都位于棋子上 ? SW.请点击标记的位置 : SW.请点击标记的棋子);
                }
            }
        }

        /// <summary>
        /// The host that speaks, shows dialogs and receives the final result. It is null while
        /// CheckValid runs, and several methods test for that before speaking.
        /// </summary>
        public ISolution Solution;
        /// <summary>
        /// The problem being solved. Create or CheckValid sets it before Init, and Node and Board
        /// read through it.
        /// </summary>
        protected Game Game;
        /// <summary>
        /// The text spoken when the answer is shown. Create replaces it with the game's
        /// ProblemResultText when that is non-empty, and some schemes replace only the default with
        /// a more specific sentence in Init.
        /// </summary>
        public string 正解文字 = 默认的正解文字;

        /// <summary>
        /// Holds the message from On题目错误 when no host is attached. It is shared by all instances,
        /// and each CheckValid call resets it.
        /// </summary>
        private static string CheckValid错误信息;

        /// <summary>
        /// 初始化
        /// </summary>
        public abstract void Init();


        /// <summary>
        /// 模拟点击
        /// </summary>
        /// <param name="xy">在棋盘中的位置</param>
        public abstract void Click(XY xy);

        /// <summary>
        /// 显示答案
        /// </summary>
        public abstract void DisplayAnswer();

		/// <summary>
		/// Extra scheme types, looked up by name in Create方案 after the built-in names. Each type
		/// must derive from ExeciseSolutionBase and be creatable by Activator.CreateInstance with
		/// no arguments.
		/// </summary>
		public static NameObjectCollection<Type> RegistedSolution = new NameObjectCollection<Type>();
        /// <summary>
        /// Adds a setup stone to a node and applies its captures. Empty setups go straight through
        /// AddSetup. Otherwise the stone is played on the board so surrounded stones are removed,
        /// and change notifications are raised for the point and for each captured point.
        /// </summary>
        private static void AddSetupConsidePrisoner(GameNode node, XY xy, ST st)
        {
            if (st == ST.空)
            {
                node.AddSetup(xy, st);
                return;
            }
            // AddCore records the setup without the AddSetup path, because the move below makes
            // the board change.
            node.Setups.AddCore(new SetupMove(xy, st));
            var move = new Move(xy, st);
            node.Game.Board.PlayMoveAndMakePrisoner(move);
            // The placed point's notification is raised only when the node is the current one.
            if (node.IsCurrent)
            {
                node.Game.RaiseCurrentPropertyChanged(CurrentPropertyChangedType.Setup, xy);
            }
            if (move.HasPrisoner)
            {
                foreach (XY xy2 in move.Prisoners)
                {
                    // Marks on captured points are dropped so that none is left on a point that is
                    // now empty.
                    if (node.Marks.Contains(xy2))
                    {
                        node.RemoveMark(xy2, false);
                    }
                    node.Game.RaiseCurrentPropertyChanged(CurrentPropertyChangedType.Setup, xy2);
                }
            }
        }
        /// <summary>
        /// 默认的正解文字
        /// </summary>
        public static string 默认的正解文字 = SW.这是正确的着法;

        /// <summary>
        /// Always the game's current node, so it follows MoveNext and MoveToBegin. Code that moves
        /// the game sees a different Node afterwards.
        /// </summary>
        protected GameNode Node
        {
            get { return Game.Current; }
        }

        protected Board Board
        {
            get { return Game.Board; }
        }

        /// <summary>
        /// 电脑自动应招
        /// </summary>
        public bool 电脑自动应招 = true;

        /// <summary>
        /// Chooses the reply to play from the current node and throws when there is none. With
        /// 电脑自动应招 on, only children that pass IsCorrectMove are candidates, and if none pass, any
        /// child may be returned. With it off, any child is a candidate.
        /// </summary>
        public GameNode 随机返回下一个应手()
        {
            if (!Game.Current.HasNext)
            {
                throw Gbl.Exception("不存在下一个应手");
            }
            if (电脑自动应招)
            {
                List<GameNode> list = new List<GameNode>();
                foreach (GameNode xx in Game.Current.Nexts)
                {
                    if (Base使用落子指示答案.IsCorrectMove(xx))
                    {
                        list.Add(xx);
                    }
                }
                if (list.Count > 0)
                {
                    return Gbl.Random1(list);
                }
            }
            return Gbl.Random1(Game.Current.Nexts);
        }

        /// <summary>
        /// Accepts exactly one character from A to M. Null, empty, lower-case and longer strings
        /// fail.
        /// </summary>
        private static bool Is选择字母A至M(string txt)
        {
            if (txt == null || txt.Length != 1)
            {
                return false;
            }
            return txt[0] >= 'A' && txt[0] <= 'M';
        }

        /// <summary>
        /// Label keys are read after their first three characters, so a key such as LB:A gives A.
        /// Returns true only when both A and B appear among the root's labels.
        /// </summary>
        private static bool 至少有A和B字母选择标记(RootNode root)
        {
            bool bA = false;
            bool bB = false;
            string s;
            foreach (MarkItem mark in root.Marks.Labels)
            {
                s = mark.Key.Substring(3);
                if (s == "A")
                {
                    bA = true;
                    continue;
                }
                if (s == "B")
                {
                    bB = true;
                    continue;
                }
            }
            if (bA) { return bB; }
            return false;
        }

        /// <summary>
        /// Infers a scheme name when the game states none; null means none fits. Y or N picks a
        /// yes/no scheme. A single letter from A to M picks a letter scheme by checking labels,
        /// then correct-line comments, then the current comment. Any other result picks a mark
        /// scheme based on where the correct marks sit.
        /// </summary>
        public static string 自动推断解决方案的名称(GameInfo info)
        {
            string result = info.ProblemResult;
            switch (result)
            {
                // Example: result Y with no moves after the start gives 判断题; with moves it gives
                // 落子后判断题.
                case "Y":
                case "N":
                    if (!info.Game.HasNext)
                    {
                        return "判断题";
                    }
                    else
                    {
                        return "落子后判断题";
                    }
                default:
                    if (Is选择字母A至M(result))
                    {
                        // Labels A and B on the root mean the letters are on the board, so the
                        // answer is chosen by clicking.
                        if (至少有A和B字母选择标记(info.Game.RootNode))
                        {
                            return "落子选择";
                        }
                        // For games that are not 知识题, the last move of every correct line must
                        // carry a valid choice comment. All is also true when there is no correct
                        // line at all.
                        if (!info.Game.Is知识题)
                        {
                            if (Base使用落子指示答案.Enum所有正解的最后一手(info.Game.Root).All(n =>
                            选择题方案.CheckComment(n.Comment, info.ProblemResult) == null))
                            {
                                return "落子后选择题";
                            }
                        }
                        // Otherwise, the current comment alone must form a valid choice question.
                        if (选择题方案.CheckComment(info.Game.Current.Comment, result) == null)
                        {
                            return "选择题";
                        }
                    }
                    else if (info.Game.HasNext)
                    {
                        // With following nodes and no letter result, a non-standard next node that
                        // carries correct marks holds the answer.
                        if (info.Game.Current.Next.Marks.Contains正确标记 && !info.Game.Current.Next.IsStandard)
                        {
                            return "使用后续标记指示答案";
                        }
                    }
                    else
                    {
                        // With no following nodes, the root must carry both correct and wrong
                        // marks.
                        if (info.Game.Root.Marks.Contains正确标记 && info.Game.Root.Marks.Contains错误标记)
                        {
                            return "使用标记指示答案";
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Validates SGF text by parsing its first game and running the chosen scheme's Init with
        /// no host attached. Returns the last message passed to On题目错误, or null when Init reported
        /// nothing.
        /// </summary>
        public static string CheckValid(string sgf)
        {
            var game = SgfHelper.ParseFirstGame(ref sgf);
            // Cleared before Init so that a message left by an earlier call is not returned.
            CheckValid错误信息 = null;
            var bkz = Create方案(game.Info);
            bkz.Game = game;
            bkz.Init();
            return CheckValid错误信息;
        }
        
        /// <summary>
        /// Builds a scheme for a game that is ready to play. The game is rewound, the host and game
        /// are attached, the custom answer text is applied, and Init runs last because it reads
        /// Game and may speak through Solution.
        /// </summary>
        public static ExeciseSolutionBase Create(ISolution sol, Game game)
        {
            var solution = Create方案(game.Info);
            game.MoveToBegin();
            solution.Solution = sol;
            solution.Game = game;
            if (!string.IsNullOrEmpty(game.Info.ProblemResultText))
            {
                solution.正解文字 = game.Info.ProblemResultText;
            }
            solution.Init();

            return solution;
        }

        /// <summary>
        /// Resolution order: the game's ProblemSolution, then an inferred name, then the built-in
        /// names, then RegistedSolution, then a nested type of ExeciseSolutionBase with that name.
        /// An unknown name falls back to 默认方案.
        /// </summary>
        private static ExeciseSolutionBase Create方案(GameInfo info)
        {
            string sln = info.ProblemSolution;
            if (sln == null)
            {
                sln = 自动推断解决方案的名称(info);
            }
            // Neither stated nor inferable, so the default move scheme is used.
            if (sln == null)
            {
                return new 默认方案();
            }

            switch (sln)
            {
                case "默认":
                    return new ExeciseSolutionBase.默认方案();
                case "使用落子指示答案":
                    return new Base使用落子指示答案();

                case "使用后续标记指示答案":
                    return new Base使用后续标记指示答案();

                case "使用标记指示答案":
                    return new Base使用标记指示答案();

                case "落子选择":
                    return new 落子选择方案();

                case "选择题":
                    return new ExeciseSolutionBase.选择题方案();

                case "判断题":
                    return new 判断题方案();

                case "落子后选择题":
                    return new ExeciseSolutionBase.落子后选择题方案();

                case "落子后判断题":
                    return new ExeciseSolutionBase.落子后判断题方案();

                default:
                    //如果customized中注册过，返回customized中的实例
                    Type RegistedType = RegistedSolution[sln];
                    // A registered name takes precedence over a nested class with the same name.
                    if (RegistedType != null)
                    {
                        return (ExeciseSolutionBase)Activator.CreateInstance(RegistedType);
                    }
                    break;
            }

            //动态创建类型
            Type t = Type.GetType("BelsaVo.Wq.Wp.ExeciseSolutionBase+" + sln);
            // The + separator is how Type.GetType names nested types, so a name such as 死活
            // resolves to ExeciseSolutionBase.死活. A name that matches no type gives null and falls
            // through.
            if (t != null)
            {
                return (ExeciseSolutionBase)TypeInvoker.Reflect(t);
            }

            //如果都没有创建成功，返回默认实例
            return new ExeciseSolutionBase.默认方案();
        }

        /// <summary>
        /// Returns the current node's comment. If it has none, returns the comment of a following
        /// standard pass node that ends the line; any other shape returns null. Used to find the
        /// question text after the moves of a move-then-answer problem.
        /// </summary>
        protected string GetComment考虑下一手PASS()
        {
            if (Game.Current.Comment != null)
            {
                return Game.Current.Comment;
            }
            if (!Game.Current.HasNext || !Game.Current.Next.IsStandard)
            {
                return null;
            }
            if (!Game.Current.Next.Xy.IsPass || Game.Current.Next.HasNext)
            {
                return null;
            }
            return Game.Current.Next.Comment;
        }

        /// <summary>
        /// The host waits the given number of seconds and then calls callback. The seconds travel
        /// as text through ToString.
        /// </summary>
        protected void Sleep(float second, Action callback)
        {
            Solution.Speak(SpeakVerb.Sleep, second.ToString(), callback);
        }

        protected void Speak(string text)
        {
            Solution.Speak(SpeakVerb.Text, text, null);
        }

        protected void Speak(string text, Action callback)
        {
            Solution.Speak(SpeakVerb.Text, text, callback);
        }

        /// <summary>
        /// The sound reference and the text travel as one string joined by a comma. For example, rk
        /// "s1" with text "Hi" becomes "s1,Hi".
        /// </summary>
        protected void SpeakRk(string rk, string text, Action callback)
        {
            Solution.Speak(SpeakVerb.Rk, rk + "," + text, callback);
        }

        /// <summary>
        /// Reads the current node aloud. A node with sound uses SpeakRk with its comment; otherwise
        /// the comment is spoken if present. Does nothing without a host, so Init can run under
        /// CheckValid.
        /// </summary>
        protected virtual void SpeakComment()
        {
            if (Solution == null) { return; }

            if (Game.Current.HasSnd)
            {
                SpeakRk(Game.Current.Snd, Game.Current.Comment, null);
                return;
            }
            if (Game.Current.HasComment)
            {
                Speak(Game.Current.Comment);
            }
        }

        /// <summary>
        /// Like SpeakComment, but speaks only the first line of the comment, splitting on CRLF and
        /// dropping empty lines. When the node has no comment, it reads instead a following
        /// standard pass node that ends the line and has sound or a comment.
        /// </summary>
        protected void SpeakComment_仅第一段落()
        {
            if (Solution == null) { return; }

            string s = Game.Current.Comment;
            if (s == null)
            {
                if (Game.Current.Next.IsStandard)
                {
                    if (Game.Current.Next.Xy.IsPass && Game.Current.Next.Next == null
                        && (Game.Current.Next.Snd != null || Game.Current.Next.HasComment))
                    {
                        s = Game.Current.Next.Comment;
                        if (s != null)
                        {
                            // Example: "Q\r\n\r\nA. x" yields "Q".
                            s = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[0];
                        }
                        if (Game.Current.Next.Snd != null)
                        {
                            SpeakRk(Game.Current.Next.Snd, s, null);
                            return;
                        }
                        if (s != null)
                        {
                            Speak(s);
                            return;
                        }
                    }
                }
                return;
            }
            s = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[0];
            if (Game.Current.HasSnd)
            {
                SpeakRk(Game.Current.Snd, s, null);
                return;
            }
            if (Game.Current.HasComment)
            {
                Speak(s);
            }
        }

        /// <summary>
        /// Reports invalid problem data and finishes the game. With a host, the message is spoken
        /// through the 题目错误 verb; without one, it is stored for CheckValid to return. Callers
        /// return immediately afterwards.
        /// </summary>
        protected void On题目错误(string errorMsg)
        {
            this.Game.Status = GameState.Finished;
            if (Solution == null)
            {
                CheckValid错误信息 = errorMsg;
                return;
            }
            Solution.Speak(SpeakVerb.题目错误, errorMsg, null);
        }

        /// <summary>
        /// Ends the exercise. It marks the game finished and records the result in the
        /// AnswerManager, so the game's manager must be one. It then speaks feedback and calls the
        /// host's On做题完毕 when the speech ends. Subclasses override it to turn a first success into
        /// the start of a second phase.
        /// </summary>
        public virtual void On做题完毕(bool success)
        {
            this.Game.Status = GameState.Finished;
            AnswerManager manager = (AnswerManager)this.Game.GameManager;
            // The second argument is true only for Base使用落子指示答案 and its subclasses.
            manager.Set答题结果(success, this is Base使用落子指示答案);
            Action done = () => Solution.On做题完毕(success);
            if (success)
            {
                // On success, a comment on a non-root node replaces the generic success speech,
                // using the node's sound when present.
                if (!Game.Current.IsRoot && Game.Current.HasComment)
                {
                    if (Game.Current.HasSnd)
                    {
                        SpeakRk(Game.Current.Snd, Game.Current.Comment, done);
                    }
                    else
                    {
                        Speak(Game.Current.Comment, done);
                    }
                    return;
                }
                Solution.Speak(SpeakVerb.答题成功, null, done);
                return;
            }
            // A failure reads the node's own comment only when no illegal-move position was
            // recorded. Otherwise the failure verb receives that position's text.
            XY errorXy = manager.Get非法着手错误位置();
            if (!Game.Current.IsRoot && errorXy.IsPass && (Game.Current.HasComment || Game.Current.HasSnd))
            {
                if (Game.Current.HasSnd)
                {
                    SpeakRk(Game.Current.Snd, Game.Current.Comment, done);
                }
                else
                {
                    Speak(Game.Current.Comment, done);
                }
                return;
            }
            Solution.Speak(SpeakVerb.答题失败, errorXy.IsPass ? null : errorXy.ToString(), done);
        }

        /// <summary>
        /// The shared wrong-click path: marks the point FORBID on the current node and ends the
        /// exercise as failed.
        /// </summary>
        protected void On做题失败显示FORBID(XY xy)
        {
            Node.AddMark("FORBID", xy);
            On做题完毕(false);
        }

        /// <summary>
        /// Empty hook that subclasses may override.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Asks the board whether the stone may be played. An illegal point is spoken with the 走子非法
        /// verb, and false is returned so Click can stop.
        /// </summary>
        protected bool CheckCanPlay(XY xy, ST st)
        {
            bool canPlay = Board.CanPlay(xy, st);
            if (!canPlay)
            {
                Solution.Speak(SpeakVerb.走子非法, xy.ToString(), null);
            }
            return canPlay;
        }

        /// <summary>
        /// A host implementing ISolutionWithAnswer presents the answer stone itself. Any other host
        /// gets a black setup stone with a GLAD mark on the current node.
        /// </summary>
        protected void ShowAnswerStone(XY xy)
        {
            ISolutionWithAnswer answer = Solution as ISolutionWithAnswer;
            if (answer == null)
            {
                Game.Current.AddSetup(xy, ST.黑);
                Game.Current.AddMark("GLAD", xy);
                return;
            }
            answer.ShowAnswerStone(xy);
        }

        /// <summary>
        /// The same fallback for marks: a null mark removes the marks at the given points, and any
        /// other key adds that mark to each point.
        /// </summary>
        protected void ShowAnswerMarks(IEnumerable<XY> list, string mark)
        {
            ISolutionWithAnswer answer = Solution as ISolutionWithAnswer;
            if (answer == null)
            {
                foreach (XY xy in list)
                {
                    if (mark == null)
                    {
                        Node.RemoveMark(xy, false);
                    }
                    else
                    {
                        Node.AddMark(mark, xy);
                    }
                }
                return;
            }
            answer.ShowAnswerMarks(list, mark);
        }

        /// <summary>
        /// Descriptions of the selectable schemes. Each entry is a scheme name, a colon, then its
        /// help text, and the names match cases in Create方案.
        /// </summary>
        public static NameObjectCollection<string> 所有方案 = Gbl.CreateCollection(new string[]{

               "默认:这是丹朱题目系统默认处理题目的方式。\r\n"
              +"这种方式处理的题目需要用户输入答案着手，并且规定最后一步的走子方为正确的一方。此方案与“使用落子指示答案”同。",

                   "使用落子指示答案:这种方式处理的题目需要用户输入答案着手，"
                  +    "并且规定最后一步的走子方为正确的一方。",

                "使用标记指示答案:这种方式处理的题目在显示题目时不显示标记"
               + "内容。丹朱题目系统规定：“三角形”标记指示正确的位置，“Ｘ”或"
               + "者“禁止”标记指示错误的位置。",

                        "落子选择:此方案的后续落子方式使用A、B、C等顺"
                          +"序字母提示用户着点，“正解结果”必须登记正确答案"
                          +"着手的字母。如果用户点击了非登记的后续着点，系统"
                          +"将提示“警告文本”的内容。",

                        "判断题:这种方式处理的题目将使用问答对话框的"
                          +"方式显示题目内容，规定在“正解结果”中必须定"
                          +"义 Y 或 N 指示答案。",

                        "选择题:这种方式处理的题目将使用选择题对话框的"
                          +"方式显示题目内容，规定在“正解结果”中必须定"
                          +"义 A、B或C 指示答案。",

                        "落子后判断题:此方案分为两个部分回答问题：第一步"
                          +"落子回答，回答正确后，再使用问答对话框的方式显"
                          +"示题目内容。此方案要求在ProblemResult中必须定"
                          +"义 Y 或 N 指示答案，并且正解的最后一手必须有问"
                          +"题的文本",

                        "落子后选择题:此方案分为两个部分回答问题：第一步"
                          +"落子回答，回答正确后，再使用问答对话框的方式显"
                          +"示题目内容。此方案要求在ProblemResult中必须定"
                          +"义 A、B、C 指示答案，并且正解的最后一手必须有问"
                          +"题的文本"});

        /// <summary>
        /// The player clicks every liberty of the NORMAL-marked stones. Init collects the empty
        /// on-board orthogonal neighbours of those stones. Each accepted click adds a liberty
        /// label, and the exercise succeeds once the accepted count reaches the liberty count.
        /// </summary>
        public class 标记气位 : ExeciseSolutionBase
        {
            public List<XY> CorrectLibertyPoints;
            public List<XY> ProcessingPoints;

            public override void Init()
            {
                CorrectLibertyPoints = new List<XY>();
                ProcessingPoints = new List<XY>();
                // Without any NORMAL mark, the problem is invalid.
                if (Node.Marks["NORMAL"] == null)
                {
                    On题目错误(SW.未设定标记的黑子);
                    return;
                }
                foreach (XY xy in Node.Marks.XYList("NORMAL"))
                {
                    foreach (XY xy2 in xy.Dir4)
                    {
                        if (Board.InBoard(xy2) && Board[xy2] == ST.空)
                        {
                            Gbl.Or(CorrectLibertyPoints, xy2);
                        }
                    }
                }

                SpeakComment();
            }

            /// <summary>
            /// Stones, and empty points with no NORMAL-marked neighbour, fail the exercise. Other
            /// points go through Gbl.Or, and a false result ignores the click.
            /// </summary>
            public override void Click(XY xy)
            {
                var mk = Node.Marks.GetItem(xy);
                if (Board[xy].IsStone || Get气位(xy) == Dir.无)
                {
                    On做题失败显示FORBID(xy);
                    return;
                }
                if (!Gbl.Or(ProcessingPoints, xy))
                {
                    return;
                }
                Node.AddLabel(xy, "气");

                // For example, a group with 5 liberties needs 5 accepted clicks.
                if (ProcessingPoints.Count == CorrectLibertyPoints.Count)
                {
                    On做题完毕(true);
                }
            }

            /// <summary>
            /// Returns the directions in which a NORMAL mark sits next to the point, combined as
            /// flags; Dir.无 means none. The x &gt; 1, y &gt; 1 and &lt; Board.Size guards skip
            /// neighbours outside 1..Board.Size.
            /// </summary>
            protected Dir Get气位(XY xy)
            {
                Dir rt = Dir.无;
                if (xy.x > 1 && Node.Marks.GetKey(xy.Left) == "NORMAL")
                {
                    rt = rt | Dir.左;
                }
                if (xy.y > 1 && Node.Marks.GetKey(xy.Up) == "NORMAL")
                {
                    rt = rt | Dir.上;
                }
                if (xy.x < Board.Size && Node.Marks.GetKey(xy.Right) == "NORMAL")
                {
                    rt = rt | Dir.右;
                }
                if (xy.y < Board.Size && Node.Marks.GetKey(xy.Down) == "NORMAL")
                {
                    rt = rt | Dir.下;
                }
                return rt;
            }

            /// <summary>
            /// Shows the liberties as STAR marks and finishes after the sentence is spoken. The
            /// singular or plural sentence follows the count.
            /// </summary>
            public override void DisplayAnswer()
            {
                ShowAnswerMarks(CorrectLibertyPoints, "STAR");
                Speak(CorrectLibertyPoints.Count > 1 ? SW.这些位置是黑棋的气位 : SW.这个位置是黑棋的气位, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    }
                );
            }
        }

        /// <summary>
        /// A two-step exercise: first click every white stone with a single liberty, then click the
        /// point that captures them. Init scans all white stones with one liberty; they become
        /// RelatedStones, and their liberty becomes LibertyPoint.
        /// </summary>
        public class 标记被打吃子和吃子 : ExeciseSolutionBase
        {
            public List<XY> RelatedStones;
            public List<XY> ProcessingPoints;
            public XY LibertyPoint;

            public override void Init()
            {
                RelatedStones = new List<XY>();
                ProcessingPoints = new List<XY>();
                LibertyPoint = XY.Pass;
                foreach (XY xy in Board)
                {
                    if (Board[xy] != ST.白)
                    {
                        continue;
                    }
                    Group group = Board.CalcAirPos(xy);
                    if (group.Count == 1)
                    {
                        RelatedStones.Add(xy);
                        // LibertyPoint keeps the liberty of the last such stone in board order.
                        LibertyPoint = group[0];
                    }
                }
                // No white stone in atari means there is nothing to capture.
                if (LibertyPoint.IsPass)
                {
                    On题目错误(SW.无法识别气位点);
                    return;
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (ProcessingPoints.Contains(xy))
                {
                    return;
                }
                // The phase is implied by counts. While fewer stones are marked than were found,
                // clicks are about stones; after that, they are about the capture point.
                if (ProcessingPoints.Count < RelatedStones.Count)
                {
                    if (RelatedStones.Contains(xy))
                    {
                        Gbl.Or(ProcessingPoints, xy);
                        Game.Current.AddMark("SAD", xy);
                        if (ProcessingPoints.Count == RelatedStones.Count)
                        {
                            Speak(SW.做得好_请继续标出吃掉白棋的位置);
                        }
                        return;
                    }
                    // A point without a white stone only prompts; a white stone that is not in
                    // atari fails.
                    if (Board[xy] != ST.白)
                    {
                        Speak(SW.这个位置没有白子_请重试);
                        return;
                    }
                    On做题失败显示FORBID(xy);
                    return;
                }
                if (LibertyPoint == xy)
                {
                    // The capture is added as a standard move node and marked GLAD before success
                    // is reported.
                    Game.AddStandardNode(xy);
                    Node.AddMark("GLAD", xy);
                    On做题完毕(true);
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            /// <summary>
            /// Marks the stones, then shows the capture stone after the first sentence, then
            /// finishes after the second. The nested callbacks keep this order.
            /// </summary>
            public override void DisplayAnswer()
            {
                foreach (XY xy2 in RelatedStones)
                {
                    Game.Current.AddMark("SAD", xy2);
                }
                Speak(RelatedStones.Count > 1 ? SW.这些是被打吃的棋子 : SW.这个是被打吃的棋子, () =>
                {
                    ShowAnswerStone(LibertyPoint);
                    Speak(RelatedStones.Count > 1 ? SW.黑棋走这个位置可以吃掉这些棋子 : SW.黑棋走这个位置可以吃掉这个白子, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// The player picks the white stones that are not in the SAD-marked group. Init gathers the
        /// SAD points into a Group and targets every white stone for which that group's ByGroupNum
        /// returns 0.
        /// </summary>
        public class 标记吃子时多余的白子 : ExeciseSolutionBase
        {
            public List<XY> RelatedWhiteStones;

            public List<XY> ProcessingPoints;

            public override void Init()
            {
                ProcessingPoints = new List<XY>();
                RelatedWhiteStones = new List<XY>();
                Group whites = new Group();
                foreach (XY xy in Node.Marks.XYList("SAD"))
                {
                    whites.Add(xy);
                }
                // At least one SAD mark is required.
                if (whites.Count == 0)
                {
                    On题目错误(SW.题目必须使用大哭的标记来表示被提的黑子);
                    return;
                }
                foreach (XY xy in Board)
                {
                    if (Board[xy] == ST.白 && whites.ByGroupNum(xy) == 0)
                    {
                        RelatedWhiteStones.Add(xy);
                    }
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (ProcessingPoints.Contains(xy))
                {
                    return;
                }
                // Clicks off white stones only prompt, and repeated clicks are ignored above.
                if (Board[xy] != ST.白)
                {
                    Speak(SW.这个位置没有白子_请重试);
                    return;
                }
                if (RelatedWhiteStones.Contains(xy))
                {
                    Gbl.Or(ProcessingPoints, xy);
                    Game.Current.AddMark("NORMAL", xy);
                    if (ProcessingPoints.Count == RelatedWhiteStones.Count)
                    {
                        On做题完毕(true);
                    }
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            /// <summary>
            /// Speaks first, then adds the SAD marks at once without waiting for the speech. The
            /// game finishes when the sentence ends.
            /// </summary>
            public override void DisplayAnswer()
            {
                Speak(RelatedWhiteStones.Count > 1 ? SW.这些是吃子时多余的白子 : SW.这个是吃子时多余的白子, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    }
                );
                foreach (XY xy2 in RelatedWhiteStones)
                {
                    Game.Current.AddMark("SAD", xy2);
                }
            }
        }

        /// <summary>
        /// Two steps: mark each black stone with at most one liberty, then play the escape point.
        /// Init records those stones and their liberties.
        /// </summary>
        public class 标记被打吃棋子和逃跑位置 : ExeciseSolutionBase
        {
            public List<XY> RelatedStones;
            public List<XY> CorrectLibertyPoints;
            public List<XY> ProcessingPoints;

            public override void Init()
            {
                RelatedStones = new List<XY>();
                CorrectLibertyPoints = new List<XY>();
                ProcessingPoints = new List<XY>();
                foreach (XY xy in Board)
                {
                    if (Board[xy] != ST.黑)
                    {
                        continue;
                    }
                    Group group = Board.CalcAirPos(xy);
                    if (group.Count <= 1)
                    {
                        RelatedStones.Add(xy);
                        // The stone's liberty, group[0], is added to the candidate list.
                        Gbl.Or(CorrectLibertyPoints, group[0]);
                    }
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (ProcessingPoints.Count < RelatedStones.Count)
                {
                    if (RelatedStones.Contains(xy))
                    {
                        Gbl.Or(ProcessingPoints, xy);
                        Game.Current.AddMark("SAD", xy);
                        if (ProcessingPoints.Count == RelatedStones.Count)
                        {
                            Speak(SW.做得好_请继续标出逃跑的位置);
                        }
                        return;
                    }
                    // An empty point only prompts, while any stone not in the list fails.
                    if (Board[xy].IsEmpty)
                    {
                        Speak(SW.这里没有棋子_请重试);
                        return;
                    }
                    On做题失败显示FORBID(xy);
                    return;
                }
                else
                {
                    // Only the first collected liberty is accepted as the escape move.
                    if (CorrectLibertyPoints[0] == xy)
                    {
                        // The escape stone goes in through AddSetupConsidePrisoner so its captures
                        // are applied. The escaped stones' SAD marks are then replaced by GLAD.
                        AddSetupConsidePrisoner(Game.Current, xy, ST.黑);
                        Game.Current.AddMark("GLAD", xy);
                        foreach (XY xy2 in RelatedStones)
                        {
                            Node.RemoveMark(xy2, false);
                            Node.AddMark("GLAD", xy2);
                        }
                        On做题完毕(true);
                        return;
                    }
                    On做题失败显示FORBID(xy);
                }
            }

            /// <summary>
            /// Marks the stones, then shows the escape stone, then finishes, each step after the
            /// previous sentence.
            /// </summary>
            public override void DisplayAnswer()
            {
                foreach (XY xy2 in RelatedStones)
                {
                    Game.Current.AddMark("SAD", xy2);
                }
                Speak(RelatedStones.Count > 1 ? SW.这些是被打吃的棋子 : SW.这个是被打吃的棋子, () =>
                {
                    ShowAnswerStone(CorrectLibertyPoints[0]);
                    Speak(RelatedStones.Count > 1 ? SW.走这个位置可以逃掉这些棋子 : SW.走这个位置可以逃掉这个棋子, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// Stones of both colours in atari must be marked, then a move that captures white first
        /// must be played. Black and white stones with at most one liberty go into RelatedStones
        /// with their colour, and only the white stones' liberties are accepted as the capture
        /// point.
        /// </summary>
        public class 标记互相打吃 : ExeciseSolutionBase
        {
            /// <summary>
            /// 所有的需要标记的棋子
            /// </summary>
            public List<Move> RelatedStones;

            /// <summary>
            /// 本题的正确答案
            /// </summary>
            public List<XY> CorrectLibertyPoints;

            /// <summary>
            /// 需要在处理中的点
            /// </summary>
            public List<XY> ProcessingPoints;

            public override void Init()
            {
                RelatedStones = new List<Move>();
                CorrectLibertyPoints = new List<XY>();
                ProcessingPoints = new List<XY>();
                foreach (XY xy in Board)
                {
                    ST color = Board[xy];
                    if (color.IsEmpty)
                    {
                        continue;
                    }
                    Group group = Board.CalcAirPos(xy);
                    if (group.Count <= 1)
                    {
                        RelatedStones.Add(new Move(xy, color));
                        if (color == ST.白)
                        {
                            Gbl.Or(CorrectLibertyPoints, group[0]);
                        }
                    }
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (ProcessingPoints.Count < RelatedStones.Count)
                {
                    if (Board[xy].IsEmpty)
                    {
                        Speak(SW.这里没有棋子_请重试);
                        return;
                    }
                    // RelatedStones holds moves, so membership is checked by comparing each move's
                    // point.
                    bool flag = false;
                    foreach (Move move in RelatedStones)
                    {
                        if (move.Xy == xy)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        Gbl.Or(ProcessingPoints, xy);
                        Node.AddMark("SAD", xy);
                        if (ProcessingPoints.Count == RelatedStones.Count)
                        {
                            Speak(SW.做得好_请继续标出吃掉白棋的位置);
                        }
                        return;
                    }
                    On做题失败显示FORBID(xy);
                    return;
                }
                else
                {
                    if (CorrectLibertyPoints.Contains(xy))
                    {
                        // The capture is applied through AddSetupConsidePrisoner. Afterwards only
                        // stones that are still black switch to GLAD, since captured white points
                        // are now empty.
                        AddSetupConsidePrisoner(Game.Current, xy, ST.黑);
                        Node.AddMark("GLAD", xy);
                        foreach (Move move in RelatedStones)
                        {
                            XY xy2 = (XY)move;
                            if (Board[xy2] == ST.黑)
                            {
                                Node.RemoveMark(xy2, false);
                                Node.AddMark("GLAD", xy2);
                            }
                        }
                        On做题完毕(true);
                        return;
                    }
                    On做题失败显示FORBID(xy);
                }
            }

            public override void DisplayAnswer()
            {
                // Rewinds first so the STAR marks land on the starting node.
                Game.MoveToBegin();
                foreach (Move move in RelatedStones)
                {
                    Game.Current.AddMark("STAR", move.Xy);
                }
                Speak(SW.这是互相打吃的棋子, () =>
                {
                    ShowAnswerStone(CorrectLibertyPoints[0]);
                    Speak(SW.走这个位置可以先吃掉白子, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// The player finds every empty point where a stone of either colour would enter with a
        /// single liberty, as reported by GetEnterStoneLib. Each found point is marked STAR, and
        /// the exercise succeeds when all are found.
        /// </summary>
        public class 找出双方的虎口 : ExeciseSolutionBase
        {
            public List<XY> ProcessingPoints;
            public List<XY> CorrectPoints;

            public override void Init()
            {
                CorrectPoints = new List<XY>();
                ProcessingPoints = new List<XY>();
                foreach (XY xy in Board)
                {
                    if (Board[xy] == ST.空 && (Board.GetEnterStoneLib(xy, ST.黑) == 1 || Board.GetEnterStoneLib(xy, ST.白) == 1))
                    {
                        CorrectPoints.Add(xy);
                    }
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (Board[xy] != ST.空)
                {
                    Speak(SW.这里已经有棋子了_请重试);
                    return;
                }
                if (CorrectPoints.Contains(xy))
                {
                    // The mark is added and the total compared only when Gbl.Or returns true.
                    if (Gbl.Or(ProcessingPoints, xy))
                    {
                        Game.Current.AddMark("STAR", xy);
                        if (ProcessingPoints.Count == CorrectPoints.Count)
                        {
                            On做题完毕(true);
                        }
                    }
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            /// <summary>
            /// The speech starts first and the STAR marks are added at once. The game finishes when
            /// the speech ends.
            /// </summary>
            public override void DisplayAnswer()
            {
                Speak(CorrectPoints.Count > 1 ? SW.这些位置是虎口 : SW.这个位置是虎口, () =>
                {
                    this.Game.Status = GameState.Finished;
                });
                foreach (XY xy2 in CorrectPoints)
                {
                    Game.Current.AddMark("STAR", xy2);
                }
            }
        }

        /// <summary>
        /// Any empty on-board orthogonal neighbour of the point labelled A is a correct answer.
        /// Init requires the LB:A label and uses the first point carrying it.
        /// </summary>
        public class 形成虎口 : ExeciseSolutionBase
        {
            public List<XY> CorrectPoints;

            public override void Init()
            {
                CorrectPoints = new List<XY>();
                if (Node.Marks["LB:A"] == null)
                {
                    On题目错误(SW.未能找到A位的标记);
                    return;
                }
                XY xy = Node.Marks["LB:A"].First().Xy;
                foreach (XY xy2 in xy.Dir4)
                {
                    if (Board.InBoard(xy2) && Board[xy2] == ST.空)
                    {
                        CorrectPoints.Add(xy2);
                    }
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (!CheckCanPlay(xy, ST.黑))
                {
                    return;
                }
                if (CorrectPoints.Contains(xy))
                {
                    // The stone colour comes from the comment: if it contains 白棋, the setup is
                    // white; otherwise it is black.
                    ST sT = Game.Current.Comment.Contains("白棋") ? ST.白 : ST.黑;
                    Game.Current.AddSetup(xy, sT);
                    Node.AddMark("GLAD", xy);
                    On做题完毕(true);
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            public override void DisplayAnswer()
            {
                // More than one candidate selects the sentence about choosing between points.
                if (CorrectPoints.Count > 1)
                {
                    Speak(SW.下这两个位置之一_都可以把A位的点变成虎口, delegate
                    {
                        this.Game.Status = GameState.Finished;
                    });
                }
                else
                {
                    Speak(SW.下在这个位置上_可以把A位的点变成虎口, delegate
                    {
                        this.Game.Status = GameState.Finished;
                    });
                }
                foreach (XY xy2 in CorrectPoints)
                {
                    Game.Current.AddMark("STAR", xy2);
                }
            }
        }

        /// <summary>
        /// The player plays the black move that takes a ko. Init tries every legal black move,
        /// playing and undoing each on the board, and keeps the first one whose move reports a ko
        /// point.
        /// </summary>
        public class 提掉白方劫子 : ExeciseSolutionBase
        {
            private XY objectPoint;

            public override void Init()
            {
                foreach (XY xy in Board)
                {
                    if (Board.CanPlay(xy, ST.黑))
                    {
                        Move move = new Move(xy, ST.黑);
                        Board.PlayMoveAndMakePrisoner(move);
                        // Undoing restores the board, so the search leaves the position unchanged.
                        Board.UndoMove(move);
                        if (!move.Ko.IsPass)
                        {
                            objectPoint = xy;
                            break;
                        }
                    }
                }
                // The IsPass test is how "no ko move found" is detected.
                if (objectPoint.IsPass)
                {
                    On题目错误(SW.未能找到白方的劫子);
                    return;
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (!CheckCanPlay(xy, ST.黑))
                {
                    return;
                }
                if (xy == objectPoint)
                {
                    Move move = new Move(xy, ST.黑);
                    // The correct move is played on the board directly, without adding a game
                    // node.
                    Board.PlayMoveAndMakePrisoner(move);
                    Game.Current.AddMark("GLAD", xy);
                    On做题完毕(true);
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            public override void DisplayAnswer()
            {
                ShowAnswerStone(objectPoint);
                Speak(SW.走这里可以提掉白方的劫子, () =>
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// A yes/no question. Init needs a comment and a result of Y/是 or N/否, sets the answer text
        /// from the result and, in Browse mode, shows the comment in the host's dialog. Board
        /// clicks do nothing, and the answer comes through the dialog.
        /// </summary>
        public class 判断题方案 : ExeciseSolutionBase
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            if (Game.Current.Comment == null)
            {
                On题目错误(SW.没有指定问题的内容);
                return;
            }
            string k = Game.Info.ProblemResult;
            if (k == "Y" || k == "是")
            {
                正解文字 = SW.这题的答案是正确的;
            }
            else if (k == "N" || k == "否")
            {
                正解文字 = SW.这题的答案是错误的;
            }
            else
            {
                On题目错误(SW.问答题必须使用Y或者N定义正解结果);
                return;
            }
            SpeakComment();
            // The dialog opens only when the game's main state is Browse.
            if (this.Game.MainStatus == GameMainState.Browse)
            {
                Solution.ShowDialog(Game.Current.Comment);
            }
        }

        /// <summary>
        /// 模拟点击
        /// </summary>
        /// <param name="xy">在棋盘中的位置</param>
        public override void Click(XY xy)
        {

        }

        /// <summary>
        /// 显示答案
        /// </summary>
        public override void DisplayAnswer()
        {
            // Speaks the text chosen in Init and finishes afterwards.
            Speak(正解文字, delegate
                {
                    this.Game.Status = GameState.Finished;
                });
        }
    }

        /// <summary>
        /// Reads the current comment first, then moves to the next node and runs the yes/no Init
        /// there. The question is therefore asked about the position after that move.
        /// </summary>
        public class 判断劫 : 判断题方案
        {
            public override void Init()
            {
                if (!Game.Current.HasComment)
                {
                    On题目错误("缺少描述的文本");
                    return;
                }
                if (Game.Current.HasSnd)
                {
                    SpeakRk(Game.Current.Snd, Game.Current.Comment, ShowNextMove);
                }
                else
                {
                    Speak(Game.Current.Comment, ShowNextMove);
                }
            }

            /// <summary>
            /// Runs as the speech callback. MoveNext changes Node, so base.Init checks the next
            /// node's comment.
            /// </summary>
            private void ShowNextMove()
            {
                this.Game.MoveNext();
                base.Init();
            }

            /// <summary>
            /// Records the result with false as the second argument and speaks only the generic
            /// success or failure verb, ignoring node comments.
            /// </summary>
            public override void On做题完毕(bool success)
            {
                this.Game.Status = GameState.Finished;
                ((AnswerManager)this.Game.GameManager).Set答题结果(success, false);
                if (success)
                {
                    Solution.Speak(SpeakVerb.答题成功, null, () =>
                        Solution.On做题完毕(success));
                }
                else
                {
                    Solution.Speak(SpeakVerb.答题失败, null, () =>
                        Solution.On做题完毕(success));
                }
            }
        }

        /// <summary>
        /// The player clicks each marked point where black cannot play. A legal marked point fails,
        /// and an illegal one gets STAR. Success comes when the accepted count equals the number of
        /// marked points where CanPlay is false.
        /// </summary>
        public class 找出禁着点 : ExeciseSolutionBase
        {
            public List<XY> ProcessingPoints;

            public override void Init()
            {
                if (!Game.Current.HasMark)
                {
                    On题目错误(SW.题目需要标记判断的位置);
                    return;
                }
                ProcessingPoints = new List<XY>();

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                bool flag = false;
                // Clicks on unmarked points only prompt.
                foreach (XY xy2 in Node.Marks.XYLists)
                {
                    if (xy2 == xy)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    Speak(SW.请点击标记的位置);
                    return;
                }
                if (Board.CanPlay(xy, ST.Black))
                {
                    On做题失败显示FORBID(xy);
                    return;
                }
                Node.AddMark("STAR", xy);
                if (Gbl.Or(ProcessingPoints, xy))
                {
                    // The total is recounted from the board for each newly accepted point rather
                    // than stored in Init.
                    int num = 0;
                    foreach (XY xy2 in Node.Marks.XYLists)
                    {
                        if (!Board.CanPlay(xy2, ST.Black))
                        {
                            num++;
                        }
                    }
                    if (num == ProcessingPoints.Count)
                    {
                        On做题完毕(true);
                    }
                }
            }

            public override void DisplayAnswer()
            {
                Speak(正解文字, delegate
                {
                    this.Game.Status = GameState.Finished;
                });
                // Marks the first illegal marked point with FORBID and stops there.
                foreach (XY xy in Node.Marks.XYLists)
                {
                    if (!Board.CanPlay(xy, ST.Black))
                    {
                        Node.AddMark("FORBID", xy);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The player plays the move stored as the next standard node. Init requires that node and
        /// at least one mark. A correct click sets up a black stone, marks it GLAD and adds SAD at
        /// every point listed under 正常.
        /// </summary>
        public class 打吃方向 : ExeciseSolutionBase
        {
            public override void Init()
            {
                if (Game.Current.Next == null || !Game.Current.Next.IsStandard)
                {
                    On题目错误(SW.未指定答案着手);
                    return;
                }
                if (!Game.Current.HasMark)
                {
                    On题目错误(SW.没有找到标记的棋子);
                    return;
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (!CheckCanPlay(xy, ST.黑))
                {
                    return;
                }
                if (xy == Node.Next.Xy)
                {
                    Game.Current.AddSetup(xy, ST.黑);
                    Node.AddMark("GLAD", xy);
                    // ToArray takes a snapshot before marks are added to the same collection.
                    foreach (XY xy2 in Node.Marks.XYList("正常").ToArray())
                    {
                        Node.AddMark("SAD", xy2);
                    }
                    On做题完毕(true);
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            public override void DisplayAnswer()
            {
                ShowAnswerStone(Node.Next.Xy);
                Speak(SW.在这个位置上打吃是正确的, () =>
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// The move scheme, and the base of several others. The player's clicks must follow the
        /// game tree, the computer may answer as white, and reaching the end of a correct line
        /// succeeds.
        /// </summary>
        public class Base使用落子指示答案 : ExeciseSolutionBase
        {
            protected bool 指定了错误着手 = false;

            /// <summary>
            /// Decides recursively whether a node lies on a correct line. A node's colour is its
            /// own for standard nodes and the previous standard node's otherwise. A black node is
            /// correct unless one of its children is incorrect; a white node is correct only if
            /// some child is correct. A leaf is therefore correct only when black. Example: black
            /// A, then white B, then black leaf C makes C, B and A all correct.
            /// </summary>
            public static bool IsCorrectMove(GameNode ml)
            {
                for (int i = 0; i < ml.Nexts.Count; i++)
                {
                    if (IsCorrectMove(ml.Nexts[i]))
                    {
                        if (ml.IsStandard)
                        {
                            ST st = ml.St;
                            if (st.IsWhite) { return true; }
                        }
                        else
                        {
                            ST st = ml.PrevStandard.St;
                            if (st.IsWhite) { return true; }
                        }
                    }
                    else
                    {
                        if (ml.IsStandard)
                        {
                            ST st = ml.St;
                            if (st.IsBlack) { return false; }
                        }
                        else
                        {
                            ST st = ml.PrevStandard.St;
                            if (st.IsBlack) { return false; }
                        }
                    }
                }
                if (ml.IsStandard)
                {
                    ST st = ml.St;
                    return st.IsBlack;
                }
                else
                {
                    return ml.PrevStandard.St.IsBlack;
                }
            }

            /// <summary>
            /// Yields the last node of every correct line below parent, depth first. Incorrect
            /// branches are never entered.
            /// </summary>
            public static IEnumerable<GameNode> Enum所有正解的最后一手(GameNode parent)
            {
                foreach (GameNode n in parent.Nexts.Where(IsCorrectMove))
                {
                    if (!n.HasNext)
                    {
                        yield return n;
                    }
                    else
                    {
                        foreach (GameNode nn in Enum所有正解的最后一手(n))
                        {
                            yield return nn;
                        }
                    }
                }
            }

            /// <summary>
            /// Checks that the start has moves and, with automatic replies, at least one correct
            /// child. It then reads the problem aloud, using the ko-allowed verbs when the game
            /// allows ko.
            /// </summary>
            public override void Init()
            {
                if (Solution != null)
                {
                    // The board sequence is set from the problem level only when a host is
                    // attached.
                    this.Game.根据题目等级设置做题时的BoardSequence();
                }
                if (Game.Current.Next == null)
                {
                    On题目错误(SW.本类型的题目需要指定答案着手);
                    return;
                }

                //"无预测" 这个特性用来放置“题目要求所有着法自己判断正误”的场合
                if (Game.Info.ProblemResult == "NoResponse") { 电脑自动应招 = false; }

                // Each child is classified, and 指定了错误着手 becomes true when any child fails
                // IsCorrectMove.
                if (电脑自动应招)
                {
                    bool 正确着法存在 = false;
                    foreach (GameNode n in Game.Current.Nexts)
                    {
                        if (IsCorrectMove(n))
                        {
                            正确着法存在 = true;
                        }
                        else
                        {
                            指定了错误着手 = true;
                        }
                    }

                    if (!正确着法存在)
                    {
                        On题目错误(SW.未指定答案着手);
                        return;
                    }
                }

                if (Game.Info.Is允许打劫 && Solution != null)
                {
                    if (Game.Current.HasSnd)
                    {
                        Solution.Speak(SpeakVerb.Rk允许劫, Game.Current.Snd + "," + Game.Current.Comment, null);
                    }
                    else
                    {
                        Solution.Speak(SpeakVerb.Text允许劫, Game.Current.Comment, null);
                    }
                }
                else
                {
                    SpeakComment();
                }
            }

            /// <summary>
            /// Plays the player's click down the tree. A point with no matching variation fails,
            /// and a leaf succeeds. A trailing pass node decides the verdict. Otherwise the new
            /// node is read aloud and the host is asked to reply.
            /// </summary>
            public override void Click(XY xy)
            {
                //允许电脑落点时，黑白行棋都由解题器处理
                if (this.Game.NextColor != ColorType.黑 && 电脑自动应招)
                {
                    return;
                }
                // The stone colour follows the game's next colour, so with automatic replies off
                // the player also enters white's moves.
                if (!CheckCanPlay(xy, (ST)Game.NextColor))
                {
                    return;
                }
                int num = Game.Current.IndexOfNextVariation(xy);
                if (num < 0)
                {
                    On做题失败显示FORBID(xy);
                    return;
                }
                Game.MoveNextVariation(num);
                Solution.Speak(SpeakVerb.StoneSound, null, null);
                // Reaching a leaf means the line was followed to its end. The GLAD mark is skipped
                // for 精英阶段 levels.
                if (Game.Current.Next == null)
                {
                    Rank p = Game.Info.ProblemLevel;
                    if (!p.Is精英阶段)
                    {
                        Game.Current.AddMark("GLAD", xy);
                    }
                    On做题完毕(true);
                    return;
                }
                else if (Game.Current.Next.Xy.IsPass && Game.Current.Next.Next == null)
                {
                    // A final pass node decides the outcome. It is entered, and the answer fails
                    // with automatic replies or when the pass is white; otherwise it succeeds.
                    Game.MoveNext();
                    if (电脑自动应招 || Game.Current.St.IsWhite)
                    {
                        Rank p = Game.Info.ProblemLevel;
                        if (!p.Is精英阶段)
                        {
                            Game.Current.AddMark("SAD", xy);
                        }
                        On做题完毕(false);
                    }
                    else
                    {
                        Rank p = Game.Info.ProblemLevel;
                        if (!p.Is精英阶段)
                        {
                            Game.Current.AddMark("GLAD", xy);
                        }
                        On做题完毕(true);
                    }
                    return;
                }

                SpeakComment();

                if (电脑自动应招)
                {
                    // Asks the host to produce the computer's reply.
                    Solution.On超人应招();
                }
            }

            /// <summary>
            /// Replays a correct line from the start while speaking the answer text. count starts
            /// at 2, so the game finishes only after both the replay and the speech have called
            /// back, in either order.
            /// </summary>
            public override void DisplayAnswer()
            {
                Game.MoveToBegin();
                this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                int count = 2; // 语音包放完后需要等待 0.5秒，所以保留2个

                随机显示正解着法(() =>
                {
                    if (--count == 0) { this.Game.Status = GameState.Finished; }
                });
                Speak(正解文字, () =>
                {
                    if (--count == 0) { this.Game.Status = GameState.Finished; }
                });
            }

            /// <summary>
            /// Steps into one random correct child at a time with a 0.5 second pause between moves.
            /// Calls callback once the current node has no next.
            /// </summary>
            protected void 随机显示正解着法(Action callback)
            {
                if (Game.Current.Next == null)
                {
                    Gbl.Call(callback);
                    return;
                }
                var node = 随机返回一个正解着手();
                Game.MoveNextVariation(node);
                Sleep(0.5f, () => 随机显示正解着法(callback));
            }

            /// <summary>
            /// Without automatic replies, any child qualifies.
            /// </summary>
            private GameNode 随机返回一个正解着手()
            {
                List<GameNode> list = new List<GameNode>();
                foreach (GameNode xx in Game.Current.Nexts)
                {
                    if (!电脑自动应招 || IsCorrectMove(xx))
                    {
                        list.Add(xx);
                    }
                }
                return Gbl.Random1(list);
            }
        }

        /// <summary>
        /// The default scheme; it behaves exactly like Base使用落子指示答案.
        /// </summary>
        public class 默认方案 : Base使用落子指示答案
        {
        }

        /// <summary>
        /// A move scheme that, after a successful answer, marks with SAD each white string next to
        /// the last move that has exactly one liberty left.
        /// </summary>
        public class 双打吃 : 默认方案
        {
            public override void On做题完毕(bool success)
            {
                if (success)
                {
                    标记傍边被打吃的白子();
                }
                base.On做题完毕(success);
            }

            private void 标记傍边被打吃的白子()
            {
                Strn strn;
                XY xy = this.Game.Current.Xy;
                foreach (XY xy2 in xy.Dir4)
                {
                    if (Board[xy2] != ST.白)
                    {
                        continue;
                    }
                    strn = Board.CreateStrn(xy2);
                    // Only strings with exactly one liberty are marked. A string touching the move
                    // on two sides is marked twice.
                    if (Board.CalcAir(strn) == 1)
                    {
                        foreach (XY xy3 in strn)
                        {
                            this.Game.Current.AddMark("SAD", xy3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two steps: first click a labelled stone whose letter equals ProblemResult, then play the
        /// escape through the move scheme. Init checks the result, the labels and the next move
        /// before running the base Init.
        /// </summary>
        public class 指出可逃子和逃出点 : 默认方案
        {
            private bool 已经选择可逃棋子;

            public override void Init()
            {
                if (Game.Info.ProblemResult == null)
                {
                    On题目错误(SW.本类型的题目必须指定答案字母);
                    return;
                }
                if (Node.Marks.Labels.Count() == 0)
                {
                    On题目错误(SW.本类型的题目必须对棋子指定标记);
                    return;
                }

                //是否有符合规格
                bool b = Node.Marks.Labels.Any(i => i.Key.EndsWith(Game.Info.ProblemResult));
                // EndsWith matches the letter at the end of a label key such as LB:A.
                if (!b)
                {
                    On题目错误(SW.未找到被标记为答案的棋子);
                    return;
                }
                if (Game.Current.Next == null || !Game.Current.Next.IsStandard)
                {
                    On题目错误(SW.本类型的题目的必须指定落子答案着手);
                    return;
                }
                已经选择可逃棋子 = false;
                // base.Init runs last, so the move-scheme checks and the reading of the problem
                // happen only after these checks pass.
                base.Init();
            }

            public override void Click(XY xy)
            {
                //第一次点击，显示被标记棋子
                if (!已经选择可逃棋子)
                {
                    //点击了所有棋子，需要看看是不是有标记
                    string key = Node.Marks.GetKey(xy);
                    // A click on a point without a label only prompts.
                    if (!Mark.IsLabel标记(key))
                    {
                        Speak(SW.请点击标记的棋子);
                        return;
                    }
                    //点击的位置有标记，需要看看是不是答案
                    string mark = key.Substring(3);
                    // Label keys are compared after their first three characters.
                    if (mark == Game.Info.ProblemResult)
                    {
                        //让所有的标记变成正确的颜色，并且显示待点击
                        foreach (MarkItem item in Node.Marks.Labels.Where(lb => lb.Key.Substring(3) == Game.Info.ProblemResult).ToArray())
                        {
                            // Every label with the answer letter becomes GLAD, so all stones
                            // labelled with that letter are confirmed at once.
                            Node.RemoveMark(item.Xy, false);
                            Node.AddMark("GLAD", item.Xy);
                        }
                        Speak(SW.做得好_请继续标出逃跑的位置);
                        已经选择可逃棋子 = true;
                        return;
                    }
                    //答错了
                    On做题失败显示FORBID(xy);
                    return;
                }
                //选择逃跑的位置
                base.Click(xy);
            }

            /// <summary>
            /// Shows the answer stones with STAR, then the escape move, then finishes.
            /// </summary>
            public override void DisplayAnswer()
            {
                //有可能答对了棋子，没有选逃的位置
                foreach (MarkItem item in Node.Marks.Labels.Where(lb => lb.Key.Substring(3) == Game.Info.ProblemResult).ToArray())
                {
                    Node.RemoveMark(item.Xy, false);
                    Node.AddMark("STAR", item.Xy);
                }
                Speak(SW.这是可以逃跑的棋子, () =>
                {
                    ShowAnswerStone(Game.Current.Next.Xy);
                    Speak(SW.逃跑时应该走这个位置, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// Combines MarkManager with the move scheme: first the player clicks the important
        /// strings, then plays the escape. The switch happens in On做题完毕, where MarkManager's first
        /// success starts the move phase instead of ending the exercise.
        /// </summary>
        public class 逃重要的子和逃跑方法 : 默认方案
        {
            private bool 已选择正确的标记棋子;
            private MarkManager MarkMng;

            public override void Init()
            {
                // Building MarkManager removes the answer marks from the node and may add letter
                // labels.
                MarkMng = new MarkManager(this, Node);
                //至少需要有正确标记
                if (MarkMng.正确位置.Count == 0)
                {
                    On题目错误(SW.没有找到标记的棋子);
                    return;
                }
                // Only whole-string marking is accepted here.
                if (MarkMng.标记状态 != 标记点State.都位于棋串上)
                {
                    On题目错误("所有标记都应该设定在棋串上");
                    return;
                }
                if (Game.Current.Next == null)
                {
                    On题目错误(SW.没有找到正解的着法);
                    return;
                }
                已选择正确的标记棋子 = false;

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (!已选择正确的标记棋子)
                {
                    MarkMng.OnClick(xy);
                    return;
                }
                base.Click(xy);
            }

            public override void On做题完毕(bool success)
            {
                // Failures and the second success go to the normal ending.
                if (已选择正确的标记棋子 || !success)
                {
                    base.On做题完毕(success);
                    return;
                }
                已选择正确的标记棋子 = true;

                Speak(SW.做得好_请继续标出逃跑的位置);
            }

            /// <summary>
            /// Rewinds and shows the correct strings with GLAD, then the next move's stone, then
            /// finishes.
            /// </summary>
            public override void DisplayAnswer()
            {
                this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                Game.MoveToBegin();
                ShowAnswerMarks(MarkMng.正确位置, "GLAD");

                Speak(SW.这是重要的棋子, () =>
                {
                    ShowAnswerStone(Game.Current.Next.Xy);
                    Speak(SW.逃跑时应该走这个位置, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// Same behaviour as the move scheme.
        /// </summary>
        public class 死活 : Base使用落子指示答案
        {
        }

        /// <summary>
        /// The player clicks the points that correct marks designated. The marks come from the
        /// current node, or from the last node when the problem has moves. MarkManager judges every
        /// click.
        /// </summary>
        public class Base使用标记指示答案 : ExeciseSolutionBase
        {
            private MarkManager MarkMng;

            public override void Init()
            {
                if (Game.Current.HasNext)
                {
                    // The moves are shown and the game jumps to the last node, whose marks hold
                    // the answer. The comment is read before the jump, so it comes from the
                    // starting node.
                    this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                    SpeakComment();
                    Game.MoveToEnd();
                }
                else
                {
                    this.Game.BoardSequence = BoardSequenceType.不显示;
                    SpeakComment();
                }

                if (!Game.Current.Marks.Contains正确标记)
                {
                    On题目错误(SW.没有找到答案的标记);
                    return;
                }
                MarkMng = new MarkManager(this, Game.Current);
                // A custom answer text is kept; only the default is replaced, according to where
                // the marks sit. Mixed empty and stone marks keep the default.
                if (正解文字 == ExeciseSolutionBase.默认的正解文字)
                {
                    if (MarkMng.标记状态 >= 标记点State.都位于棋子上)
                    {
                        正解文字 = MarkMng.正确位置.Count <= 1 ? SW.这个棋子是正解 : SW.这些棋子是正解;
                        return;
                    }
                    if (MarkMng.标记状态 == 标记点State.都位于空位上)
                    {
                        正解文字 = MarkMng.正确位置.Count <= 1 ? SW.这个位置是正解 : SW.这些位置是正解;
                        return;
                    }
                }
            }

            public override void Click(XY xy)
            {
                MarkMng.OnClick(xy);
            }

            public override void DisplayAnswer()
            {
                // Stone answers are shown with NORMAL, and empty-point answers with STAR.
                ShowAnswerMarks(MarkMng.正确位置, MarkMng.标记状态 >= 标记点State.都位于棋子上 ? "NORMAL" : "STAR");
                Speak(正解文字, () =>
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// Uses the mark scheme unchanged.
        /// </summary>
        public class 找出不在三四线的错着 : Base使用标记指示答案
        {
        }

        /// <summary>
        /// Uses the mark scheme unchanged.
        /// </summary>
        public class 找出布局错着 : Base使用标记指示答案
        {
        }

        /// <summary>
        /// A mark scheme followed by a yes/no question. The player marks the eye points and is then
        /// asked in a dialog whether the black group lives. TrueEyes counts connected regions of
        /// TR-marked points, and DisplayAnswer treats 2 or more as alive.
        /// </summary>
        public class 判断眼位和死活 : Base使用标记指示答案
        {
            private List<XY> ProcessingPoints = new List<XY>();
            private int TrueEyes;
            private bool 已全部标记眼位;

            /// <summary>
            /// Counts TR regions: each point not yet reached starts a flood fill and adds one.
            /// Example: TR on three points, two of them adjacent, gives TrueEyes 2.
            /// </summary>
            private void 计算TrueEyes()
            {
                ProcessingPoints.Clear();
                this.TrueEyes = 0;
                foreach (XY xy in Node.Marks.XYList("TR"))
                {
                    if (AddToProcessingPoints(xy))
                    {
                        ++TrueEyes;
                    }
                }
            }

            /// <summary>
            /// Adds the point and then, recursively, each orthogonal neighbour that is also
            /// TR-marked. Returns false when the point was already reached, which stops the
            /// recursion.
            /// </summary>
            private bool AddToProcessingPoints(XY xy)
            {
                if (ProcessingPoints.Contains(xy))
                {
                    return false;
                }
                ProcessingPoints.Add(xy);
                foreach (XY itr in xy.Dir4)
                {
                    if (ExtendedMethods.Contains(Node.Marks.XYList("TR"), itr))
                    {
                        AddToProcessingPoints(itr);
                    }
                }
                return true;
            }

            public override void Init()
            {
                if (Node.Marks["TR"] == null)
                {
                    On题目错误("必须设置“三角形”标记指示真眼位置，“X”标记指示假眼位置。");
                    return;
                }
                if (Game.Info.ProblemResult == null)
                {
                    On题目错误("必须设置答案以指示“活”或者“死”");
                    return;
                }

                //计算所有标记为真眼的位置的总数
                计算TrueEyes();
                // TrueEyes is computed before base.Init because base.Init may build a MarkManager,
                // which removes the node's correct and wrong marks.
                base.Init();
                已全部标记眼位 = false;
            }

            /// <summary>
            /// The first success (all eyes marked) opens the question instead of ending. The final
            /// result comes later through another On做题完毕 call.
            /// </summary>
            public override void On做题完毕(bool success)
            {
                if (已全部标记眼位 || !success)
                {
                    base.On做题完毕(success);
                    return;
                }
                已全部标记眼位 = true;
                Speak("太棒了，眼位都标记出来了。", delegate
                {
                    Speak("请问，这块黑子是活棋吗？");
                    Solution.ShowDialog("请问，这块黑子是活棋吗？");
                });
                return;
            }

            /// <summary>
            /// 模拟点击
            /// </summary>
            /// <param name="xy">在棋盘中的位置</param>
            public override void Click(XY xy)
            {
                // Once the eyes are marked, board clicks are ignored while the question is open.
                if (已全部标记眼位)
                {
                    return;
                }
                base.Click(xy);
            }

            /// <summary>
            /// 显示答案
            /// </summary>
            public override void DisplayAnswer()
            {
                // ProcessingPoints holds every TR point reached in 计算TrueEyes.
                ShowAnswerMarks(ProcessingPoints, "STAR");
                Speak(ProcessingPoints.Count > 1 ? "这些位置是真眼位。" : "这个位置是真眼位。", delegate
                {
                    Speak(TrueEyes >= 2 ? "这块黑棋是活棋。" : "这块黑棋是死棋。", delegate
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// Two steps: click the strings under correct marks through MarkManager, then play the
        /// capturing move stored as the next standard node. Init requires a TR mark and requires
        /// every correct and wrong mark to sit on a stone.
        /// </summary>
        public class 吃重要的棋 : 默认方案
        {
            private bool 已经点击棋子;
            private MarkManager MarkMng;

            public override void Init()
            {
                //吃子
                if (Game.Current.Next == null || !Game.Current.Next.IsStandard)
                {
                    On题目错误(SW.题目必须指定吃子的方法);
                    return;
                }
                //标记
                if (Node.Marks["TR"] == null)
                {
                    On题目错误(SW.没有找到答案的标记);
                    return;
                }
                foreach (XY xy in Node.Marks.正确标记所有位置)
                {
                    ST st = Board[xy];
                    if (st.IsEmpty)
                    {
                        On题目错误("所有正确标记都必须位于棋子上");
                        return;
                    }
                }
                foreach (XY xy in Node.Marks.错误标记所有位置)
                {
                    ST st = Board[xy];
                    if (st.IsEmpty)
                    {
                        On题目错误("所有错误标记都必须位于棋子上");
                        return;
                    }
                }
                // MarkManager is built only after validation, because building it removes the
                // marks.
                MarkMng = new ExeciseSolutionBase.MarkManager(this, Game.Current);
                // A custom answer text is kept.
                if (正解文字 == 默认的正解文字)
                {
                    正解文字 = SW.这些棋子是正解;
                }
                已经点击棋子 = false;

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (已经点击棋子)
                {
                    base.Click(xy);
                    return;
                }
                MarkMng.OnClick(xy);
            }

            /// <summary>
            /// The first success switches to the move phase, and the move phase's result ends the
            /// exercise.
            /// </summary>
            public override void On做题完毕(bool success)
            {
                if (已经点击棋子 || !success)
                {
                    base.On做题完毕(success);
                    return;
                }
                Speak(SW.做得好_请继续标出吃掉白棋的位置);
                已经点击棋子 = true;
            }

            public override void DisplayAnswer()
            {
                // STAR marks are added to the current node directly, not through ShowAnswerMarks.
                foreach (XY xy in MarkMng.正确位置)
                {
                    Node.AddMark("STAR", xy);
                }

                Speak(MarkMng.正确位置.Count > 1 ? SW.应该先吃这些棋子 : SW.应该先吃这个棋子, () =>
                {
                    ShowAnswerStone(Game.Current.Next.Xy);
                    Speak(SW.走这里可以吃掉这块白棋, () =>
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// The player marks every liberty of the two TR-marked sides. Init takes the liberties of
        /// the first black and the first white TR-marked stone and merges them. Each correct click
        /// adds STAR, and success comes when the node's STAR count equals the merged count.
        /// </summary>
        public class 对杀数气 : 默认方案
        {
            public Group 黑气位;
            public Group 白气位;
            public Group 所有气位;

            public override void Init()
            {
                if (Node.Marks["TR"] == null || Node.Marks["TR"].Count() == 0)
                {
                    On题目错误("必须使用“三角形”标记标识双方的棋子");
                    return;
                }
                foreach (XY xy in Node.Marks.XYList("TR"))
                {
                    if (Board[xy].IsEmpty)
                    {
                        On题目错误("所有“三角形”都只能标记在棋子上");
                        return;
                    }
                }
                this.黑气位 = new Group();
                this.白气位 = new Group();
                foreach (XY xy in Node.Marks.XYList("TR"))
                {
                    if (Board[xy] == ST.黑)
                    {
                        // The Count == 0 guard computes each colour's liberties only once, from
                        // the first stone of that colour in mark order.
                        if (this.黑气位.Count == 0)
                        {
                            Board.CalcAir(xy, this.黑气位);
                        }
                    }
                    else
                    {
                        if (this.白气位.Count == 0)
                        {
                            Board.CalcAir(xy, this.白气位);
                        }
                    }
                }
                // This union is what a full answer must cover.
                所有气位 = new Group();
                所有气位.Or(this.黑气位);
                所有气位.Or(this.白气位);

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                // A stone only prompts; an empty point outside the union fails.
                if (Board[xy].IsStone)
                {
                    Speak(SW.请点击标记棋子的气位);
                    return;
                }
                if (所有气位.Contains(xy))
                {
                    Node.AddMark("STAR", xy);
                    if (Node.Marks["STAR"].Count() == 所有气位.Count)
                    {
                        this.On做题完毕(true);
                    }
                }
                else
                {
                    On做题失败显示FORBID(xy);
                }
            }

            public override void DisplayAnswer()
            {
                // Black liberties are shown as TR, then cleared before white liberties are shown
                // as SQ, so a liberty shared by both ends up with SQ.
                ShowAnswerMarks(黑气位, "TR");
                Speak(黑气位.Count > 1 ? "这些位置是黑棋的气位" : "这个位置是黑棋的气位", delegate
                {
                    ShowAnswerMarks(黑气位, null);
                    ShowAnswerMarks(白气位, "SQ");
                    Speak(白气位.Count > 1 ? "这些位置是白棋的气位" : "这个位置是白棋的气位", delegate
                    {
                        this.Game.Status = GameState.Finished;
                    });
                });
            }
        }

        /// <summary>
        /// Uses the mark scheme unchanged.
        /// </summary>
        public class 指出未完成官子 : Base使用标记指示答案
        {
        }

        /// <summary>
        /// A multiple-choice question. Init validates the comment and result with CheckComment,
        /// reads the question aloud and, in Browse mode, shows it in the host's question window.
        /// Board clicks do nothing.
        /// </summary>
        public class 选择题方案 : ExeciseSolutionBase
        {
            /// <summary>
            /// 检查注释是否符合规格，返回null，符合规格
            /// </summary>
            /// <param name="commentText"></param>
            /// <returns></returns>
            public static string CheckComment(string commentText, string problemResult)
            {
                // Returns null when the comment is a valid question and an error text otherwise.
                // The result must be A, B or C in either case. Split on CRLF with empty lines
                // dropped, the comment must give 3 or 4 lines: a question, then lines starting
                // with A, B and optionally C. Example: "Q\r\nA.x\r\nB.y" with result C fails,
                // since there is no C line.
                string result = problemResult.ToUpper();
                if (result != "A" && result != "B" && result != "C")
                {
                    return "选择题的答案必须是“A”、“B”、“C”";
                }

                //整个题目描述不能为空
                if (string.IsNullOrEmpty(commentText))
                {
                    return "没有指定问题的内容！";
                }
                string[] lines = commentText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                //规定格式，必须3行或者4行，并且必须指定A、B选项
                bool b0 = lines.Length >= 3 && lines.Length <= 4;
                // The second character must exist and must not be a letter or digit, so "A."
                // passes and "Ab" fails.
                if (b0) b0 = lines[1].StartsWith("A") && lines[1].Length > 1 && !Char.IsLetterOrDigit(lines[1][1]);
                if (b0) b0 = lines[2].StartsWith("B") && lines[2].Length > 1 && !Char.IsLetterOrDigit(lines[2][1]);
                if (b0 && lines.Length == 4) b0 = lines[3].StartsWith("C") && lines[3].Length > 1 && !Char.IsLetterOrDigit(lines[3][1]);
                if (!b0)
                {
                    return SW.题目具有不可识别的格式_;
                }

                //如果只有两行，必须不能使用C回答
                if (lines.Length == 3 && result == "C")
                {
                    return "没有指定“C”的题目内容";
                }
                return null;
            }

            public override void Init()
            {
                string result = CheckComment(Game.Current.Comment, Game.Info.ProblemResult);
                if (result != null)
                {
                    On题目错误(result);
                    return;
                }
                SpeakComment();
                if (this.Game.MainStatus == GameMainState.Browse)
                {
                    //显示窗口
                    Solution.ShowQuestion(Game.Current.Comment);
                }
            }

            /// <summary>
            /// 用选择题方案读题
            /// </summary>
            protected override void SpeakComment()
            {
                // Unlike the base version, this reads the whole comment, options included. Without
                // a comment, it falls back to a trailing standard pass node's sound and comment.
                if (Solution == null) { return; }

                string[] lines = Game.Current.Comment.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                string s = Game.Current.Comment;
                if (Game.Current.HasSnd)
                {
                    SpeakRk(Game.Current.Snd, s, null);
                }
                else if (Game.Current.HasComment)
                {
                    Speak(s);
                }
                else
                {
                    if (Game.Current.Next.IsStandard)
                    {
                        if (Game.Current.Next.Xy.IsPass && Game.Current.Next.Next == null)
                        {
                            if (Game.Current.Next.Snd != null || Game.Current.Next.HasComment)
                            {
                                SpeakRk(Game.Current.Next.Snd, Game.Current.Next.Comment, null);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// 模拟点击
            /// </summary>
            /// <param name="xy">在棋盘中的位置</param>
            public override void Click(XY xy)
            {
            }

            /// <summary>
            /// 显示答案
            /// </summary>
            public override void DisplayAnswer()
            {
                // Calls ShowQuestion with null, then speaks the correct letter in upper case and
                // finishes.
                Solution.ShowQuestion(null);
                Speak(string.Format(SW.正确的答案是X, Game.Info.ProblemResult.ToUpper()), delegate
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// Speaks the current comment, then moves to the next node and runs the choice Init there,
        /// so the question is taken from that node.
        /// </summary>
        public class 官子大小 : 选择题方案
        {
            public override void Init()
            {
                if (!Game.Current.HasComment)
                {
                    On题目错误(SW.没有指定最后一手走的位置);
                    return;
                }
                if (Game.Current.HasSnd)
                {
                    SpeakRk(Game.Current.Snd, Game.Current.Comment, RunBaseInit);
                }
                else
                {
                    Speak(Game.Current.Comment, RunBaseInit);
                }
            }

            /// <summary>
            /// Runs as the speech callback. The new node's comment is read again only while the
            /// game is not finished.
            /// </summary>
            private void RunBaseInit()
            {
                Game.MoveNext();
                base.Init();
                if (!this.Game.IsFinished)
                {
                    if (Game.Current.HasSnd)
                    {
                        SpeakRk(Game.Current.Snd, Game.Current.Comment, null);
                        return;
                    }
                    Speak(Game.Current.Comment);
                }
            }
        }

        /// <summary>
        /// The player clicks the main-line moves in order. Each correct click advances one node,
        /// reaching the end succeeds, and any other point fails.
        /// </summary>
        public class 官子大小顺序 : ExeciseSolutionBase
        {
            public override void Init()
            {
                //正解文字，问题的文字都可以存在
                if (Game.Current.Next == null)
                {
                    On题目错误(SW.未指定答案的顺序);
                    return;
                }

                SpeakComment();
            }

            public override void Click(XY xy)
            {
                if (Game.Current.Next == null)
                {
                    return;
                }
                if (Game.Current.Next.Xy == xy)
                {
                    Game.MoveNext();
                    if (Game.Current.Next == null)
                    {
                        On做题完毕(true);
                    }
                    return;
                }
                On做题失败显示FORBID(xy);
            }

            /// <summary>
            /// Steps to the end of the main line so all answer moves show, then speaks the answer
            /// text.
            /// </summary>
            public override void DisplayAnswer()
            {
                this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                while (Game.Current.Next != null)
                {
                    Game.MoveNext();
                }
                Speak(正解文字, delegate
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// A move scheme followed by a multiple-choice question. The moves are played first, and
        /// the first success reads the question and opens the choice window instead of ending.
        /// </summary>
        public class 落子后选择题方案 : Base使用落子指示答案
        {
            private bool 开始回答;

            /// <summary>
            /// 检查注释是否符合规格，返回null，符合规格
            /// </summary>
            /// <param name="commentText"></param>
            /// <returns></returns>
            public static string CheckComment(string commentText, string problemResult)
            {
                // Same rules as 选择题方案.CheckComment.
                string result = problemResult.ToUpper();
                if (result != "A" && result != "B" && result != "C")
                {
                    return "选择题的答案必须是“A”、“B”、“C”";
                }

                //整个题目描述不能为空
                if (string.IsNullOrEmpty(commentText))
                {
                    return "没有指定问题的内容！";
                }
                string[] lines = commentText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                //规定格式，必须3行或者4行，并且必须指定A、B选项
                bool b0 = lines.Length >= 3 && lines.Length <= 4;
                if (b0) b0 = lines[1].StartsWith("A") && lines[1].Length > 1 && !Char.IsLetterOrDigit(lines[1][1]);
                if (b0) b0 = lines[2].StartsWith("B") && lines[2].Length > 1 && !Char.IsLetterOrDigit(lines[2][1]);
                if (b0 && lines.Length == 4) b0 = lines[3].StartsWith("C") && lines[3].Length > 1 && !Char.IsLetterOrDigit(lines[3][1]);
                if (!b0)
                {
                    return SW.题目具有不可识别的格式_;
                }

                //如果只有两行，必须不能使用C回答
                if (lines.Length == 3 && result == "C")
                {
                    return "没有指定“C”的题目内容";
                }
                return null;
            }

            public override void Init()
            {
                if (Game.Current.Comment == null)
                {
                    On题目错误(SW.没有指定问题的内容);
                    return;
                }
                // The last node of each correct line must carry a valid choice comment, since that
                // is where the question is read after the moves.
                foreach (GameNode node in Enum所有正解的最后一手(Game.Current))
                {
                    string result = CheckComment(node.Comment, Game.Info.ProblemResult);
                    if (result != null)
                    {
                        On题目错误(result);
                        return;
                    }
                }
                开始回答 = false;

                SpeakComment();
            }

            /// <summary>
            /// 用选择题方案读题
            /// </summary>
            protected override void SpeakComment()
            {
                // Reads the current node's whole comment, with its sound if present. With no
                // comment, only the sound is played.
                if (Solution == null) { return; }

                string s = Game.Current.Comment;
                if (s == null)
                {
                    if (Game.Current.HasSnd)
                    {
                        SpeakRk(Game.Current.Snd, s, null);
                    }
                    return;
                }
                s = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[0];

                if (Game.Current.HasSnd)
                {
                    SpeakRk(Game.Current.Snd, Game.Current.Comment, null);
                }
                else
                {
                    Speak(Game.Current.Comment);
                }
            }

            /// <summary>
            /// Once the question has started, board clicks are ignored.
            /// </summary>
            public override void Click(XY xy)
            {
                if (!开始回答)
                {
                    base.Click(xy);
                }
            }

            /// <summary>
            /// A first success reads the node reached and looks up the question through
            /// GetComment考虑下一手PASS. If no question is found, the exercise ends as a success at
            /// once.
            /// </summary>
            public override void On做题完毕(bool success)
            {
                if (开始回答 || !success)
                {
                    base.On做题完毕(success);
                    return;
                }
                开始回答 = true;
                SpeakComment();

                string result = GetComment考虑下一手PASS();
                if (result == null)
                {
                    On做题完毕(true);
                    return;
                }
                //显示窗口
                if (Game.MainStatus == GameMainState.Browse)
                {
                    Solution.ShowQuestion(result);
                }
            }

            /// <summary>
            /// Replays a correct line while speaking the answer text. When both have finished
            /// (count reaches 0), DisplayAnswer2 closes the window and speaks the correct letter.
            /// </summary>
            public override void DisplayAnswer()
            {
                Game.MoveToBegin();
                this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                int count = 2; // 语音包放完后需要等待 0.5秒，所以保留2个

                随机显示正解着法(() =>
                {
                    if (--count == 0) { DisplayAnswer2(); }
                });
                Speak(正解文字, () =>
                {
                    if (--count == 0) { DisplayAnswer2(); }
                });
            }

            private void DisplayAnswer2()
            {
                Solution.ShowQuestion(null);
                Speak(string.Format(SW.正确的答案是X, Game.Info.ProblemResult.ToUpper()), delegate
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// Inherits the move-then-choose behaviour unchanged.
        /// </summary>
        public class 收官方法和价值 : 落子后选择题方案
        {
        }

        /// <summary>
        /// Inherits the move-then-choose behaviour unchanged.
        /// </summary>
        public class 收官方法和双方目数 : 收官方法和价值
        {
        }

        /// <summary>
        /// A scheme with no behaviour: Init, Click and DisplayAnswer do nothing.
        /// </summary>
        public class 落子选择方案 : ExeciseSolutionBase
        {
            public override void Init()
            {
            }
            
            public override void Click(XY xy)
            {
            }
            
            public override void DisplayAnswer()
            {
            }
        }

        /// <summary>
        /// The answer marks sit on the next node, which must not be a standard move. Clicking a
        /// point with a correct mark there copies that mark onto the current node. Success comes
        /// when the current node has as many correct marks as the next one.
        /// </summary>
        public class Base使用后续标记指示答案 : ExeciseSolutionBase
        {
            protected bool 所有标记位于棋子上;

            public override void Init()
            {
                if (Game.Current.Next == null)
                {
                    On题目错误(SW.本类型的题目必须指定后续标记答案);
                    return;
                }
                if (Game.Current.Next.IsStandard)
                {
                    On题目错误(SW.本类型的题目不应该指定落子答案着手);
                    return;
                }
                if (!Game.Current.Next.Marks.Contains正确标记)
                {
                    On题目错误(SW.本类型的题目必须指定后续正确答案标记);
                    return;
                }
                // Scans the current node's marks. One mark on an empty point makes the answer text
                // refer to positions rather than stones.
                所有标记位于棋子上 = true;
                foreach (MarkItem mark in Node.Marks)
                {
                    if (Board[mark.Xy].IsEmpty)
                    {
                        所有标记位于棋子上 = false;
                        break;
                    }
                }
                if (正解文字 == ExeciseSolutionBase.默认的正解文字)
                {
                    if (所有标记位于棋子上)
                    {
                        正解文字 = Game.Current.Next.Marks.正确标记Count <= 1 ? SW.这个棋子是正解 : SW.这些棋子是正解;
                    }
                    else
                    {
                        正解文字 = Game.Current.Next.Marks.正确标记Count <= 1 ? SW.这个位置是正解 : SW.这些位置是正解;
                    }
                }

                SpeakComment();
                return;
            }

            public override void Click(XY xy)
            {
                MarkItem mark = Node.Next.Marks.GetItem(xy);
                // A point with no mark on the next node, or with a wrong mark there, fails.
                if (mark == null || mark.Is错误标记)
                {
                    On做题失败显示FORBID(xy);
                    return;
                }
                Node.AddMark(mark.Key, xy);

                // Counts correct marks on the current node, so any correct marks it already had
                // count too.
                if (Node.Marks.正确标记Count == Node.Next.Marks.正确标记Count)
                {
                    On做题完毕(true);
                }
            }

            public override void DisplayAnswer()
            {
                // Shows only the next node's correct-mark points, as STAR.
                ShowAnswerMarks(Node.Next.Marks.XYLists.Where(xy => Node.Next.Marks.GetItem(xy).Is正确标记), "STAR");
                Speak(正解文字, () =>
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }

        /// <summary>
        /// A move scheme followed by a yes/no question. The moves come first, and then the question
        /// text found through GetComment考虑下一手PASS opens the dialog.
        /// </summary>
        public class 落子后判断题方案 : Base使用落子指示答案
        {
            private bool 开始回答;

            /// <summary>
            /// 初始化
            /// </summary>
            public override void Init()
            {
                if (Game.Current.Comment == null)
                {
                    On题目错误(SW.没有指定问题的内容);
                    return;
                }
                // The result must be one of Y, 是, N or 否.
                if (!ExtendedMethods.In(Game.Info.ProblemResult, new string[] { "Y", "是", "N", "否" }))
                {
                    On题目错误(SW.问答题必须使用Y或者N定义正解结果);
                    return;
                }
                开始回答 = false;

                SpeakComment();
            }

            /// <summary>
            /// 模拟点击
            /// </summary>
            /// <param name="xy">在棋盘中的位置</param>
            public override void Click(XY xy)
            {
                if (!开始回答)
                {
                    base.Click(xy);
                }
            }

            /// <summary>
            /// A first success switches to the question. If no question text is found, the exercise
            /// ends as a success.
            /// </summary>
            public override void On做题完毕(bool success)
            {
                if (开始回答 || !success)
                {
                    base.On做题完毕(success);
                    return;
                }
                开始回答 = true;
                SpeakComment();

                string result = GetComment考虑下一手PASS();
                if (result == null)
                {
                    On做题完毕(true);
                    return;
                }
                //显示窗口
                if (Game.MainStatus == GameMainState.Browse)
                {
                    Solution.ShowDialog(result);
                }
            }

            /// <summary>
            /// Replays a correct line while speaking the answer text. When both have finished,
            /// DisplayAnswer2 gives the verdict.
            /// </summary>
            public override void DisplayAnswer()
            {
                Game.MoveToBegin();
                this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序;
                int count = 2; // 语音包放完后需要等待 0.5秒，所以保留2个

                随机显示正解着法(() =>
                {
                    if (--count == 0) { DisplayAnswer2(); }
                });
                Speak(正解文字, () =>
                {
                    if (--count == 0) { DisplayAnswer2(); }
                });
            }

            private void DisplayAnswer2()
            {
                // ShowDialog is called with null before the verdict is spoken, and the game
                // finishes when the speech ends.
                Solution.ShowDialog(null);
                // Says whether the stored answer is yes or no.
                string k = Game.Info.ProblemResult;
                Speak(k == "Y" || k == "是" ? SW.这题的答案是正确的 : SW.这题的答案是错误的, delegate
                {
                    this.Game.Status = GameState.Finished;
                });
            }
        }
    }
}
