/*
 * Drives a native Go engine in BelsaVo6L.dll through P/Invoke and keeps its board in step with a
 * Game. The static constructor initializes the library once and throws if that fails. SetGame
 * starts a native board at the game's size, replays the game up to its current node and subscribes
 * to its events. Later navigation and setup edits are then mirrored by placing, deleting or taking
 * back stones. When this player's turn starts, the engine's hint for its color is played and
 * reported; standalone hints and territory go through Invoker.RunWorker, with results delivered
 * via Invoker.Async.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelsaVo.Wq.Wd
{
    public class Gs6L : ComputerPlayer, IDisposable
    {
        /// <summary>
        /// Static and rewritten by SetGame, so it holds the size of the most recently set game
        /// across all instances.
        /// </summary>
        protected static int tmpBoardSize = 19;
        private Game Game;

        static Gs6L()
        {
            if (!Dll.FirstInitial("BelsaVo"))
                throw Gbl.Exception("FirstInitial failed!");
        }

        #region Dll Manager

        private class Dll
        {
            #region Declaration
            private const string DllName = "BelsaVo6L.dll";

            [DllImport(DllName, CharSet = CharSet.Ansi)]
            static public extern bool FirstInitial([MarshalAs(UnmanagedType.LPStr)]string code);

            [DllImport(DllName)]
            static public extern bool NewEvent(int boardSize);

            [DllImport(DllName)]
            static public extern bool EndEvent();

            [DllImport(DllName)]
            static public extern bool SetLevel(int nLevel);

            [DllImport(DllName)]
            static public extern bool CalcTerritory([Out, MarshalAs(UnmanagedType.LPArray)] int[] Board);

            [DllImport(DllName)]
            static public extern bool ThinkNext(int bw, ref XY xyResult, ref int nPrisoner, [Out, MarshalAs(UnmanagedType.LPArray)] XY[] pxyPrisoner);

            [DllImport(DllName)]
            static public extern bool HintNext(int bw, ref XY xyResult);

            [DllImport(DllName)]
            static public extern bool CanGo(XY xy, int bw);

            [DllImport(DllName)]
            static public extern bool SetMove(XY xy, int bw, ref int nPrisoner, [Out, MarshalAs(UnmanagedType.LPArray)] XY[] pxyPrisoner);

            [DllImport(DllName)]
            static public extern bool UnMove(ref int nPrisoner, [Out, MarshalAs(UnmanagedType.LPArray)] XY[] pxyPrisoner);

            [DllImport(DllName)]
            static public extern bool DeleteStone(XY xy);
            #endregion

            #region Other
            /// <summary>
            /// Two signed bytes at offsets 0 and 1 give the native calls a two-byte coordinate;
            /// converting from BelsaVo.XY narrows each coordinate to SByte.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            public struct XY
            {
                [FieldOffset(0)]
                public SByte x;

                [FieldOffset(1)]
                public SByte y;

                public XY(BelsaVo.XY xy)
                {
                    x = (SByte)xy.x;
                    y = (SByte)xy.y;
                }
                public BelsaVo.XY ToXY
                {
                    get
                    {
                        return new BelsaVo.XY(x, y);
                    }
                }
            }
            #endregion
        }

        #endregion

        // 构造
        public Gs6L()
        {
            Min思考时间InMs = 2000;
            // Each think request asks the engine for its hint for this player's Color. It plays
            // that move on the native board, recording captures on the move, and then reports it
            // through CallbackAsync.
            ThinkStartedAsync += () =>
            {
                Move m = HintNextDirect(Color);
                PlayMoveAndMakePrisoner(m);
                CallbackAsync(m);
            };
        }

        public void Dispose()
        {
            if (Player != null)
                Player.StopThinking();
        }

        public Player Player { get; private set; }

        // 下一手
        private Move HintNextDirect(ColorType who)
        {
            // Seeded with XY.Pass; the engine overwrites it with its choice, and a false return
            // throws.
            Dll.XY voXY = new Dll.XY(XY.Pass);
            if (!Dll.HintNext((int)who, ref voXY))
                throw Gbl.Exception("DllHintNext failed!");
            Move m = new Move(voXY.ToXY, (ST)who);
            return m;
        }
        public void HintNext(ColorType who, PlayerDelegate callback)
        {
            // The engine query runs via Invoker.RunWorker, and the result is handed to callback
            // via Invoker.Async with this player as sender.
            Invoker.RunWorker(() =>
            {
                Move m = HintNextDirect(who);
                Invoker.Async(() =>
                {
                    callback(this, m);
                });
            });
        }

        #region 与DLL通讯
        // 开始事件
        public void SetGame(Game game)
        {
            Game = game;
            // A null game only clears the reference: no native call is made and no events are
            // subscribed.
            if (game == null)
                return;

            tmpBoardSize = game.BoardSize;
            Dll.NewEvent(tmpBoardSize);
            定位到当前的手数(game);

            game.CurrentChanged += game_CurrentChanged;
            game.CurrentPropertyChanged += game_CurrentPropertyChanged;
        }

        /// <summary>
        /// Replays nodes in enumeration order, applying each node's standard move and then its
        /// setups: stones are placed and empty entries deleted. It stops once Game.Current has been
        /// applied; if Current is never met, the whole game is replayed.
        /// </summary>
        private void 定位到当前的手数(Game game)
        {
            foreach (var n in game)
            {
                if (n.IsStandard)
                    PlayMove(n.Move);

                foreach (var s in n.Setups)
                {
                    if (s.St.IsStone)
                        PlayMove(new Move(s.Xy, s.St));
                    else
                        DeleteStone(s.Xy);
                }

                if (n == game.Current)
                    break;
            }
        }

        private void game_CurrentPropertyChanged(GameNode node, CurrentPropertyChangedType type, XY xy)
        {
            switch (type)
            {
                case CurrentPropertyChangedType.Setup:
                    // Only setup edits are mirrored. The setup at xy decides between deleting,
                    // when it is empty, and placing a stone; an edit whose setup is no longer
                    // present is ignored.
                    var s = node.Setups.FirstOrDefault(i => i.Xy == xy);

                    if (s == null)
                        break;

                    if (s.St.IsEmpty)
                    {
                        DeleteStone(xy);
                        break;
                    }
                    PlayMove(new Move(xy, s.St));

                    break;
            }
        }

        private void game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            if (type == CurrentChangedType.MoveNext)
            {
                // Forward navigation applies the new node's setups first and then its standard
                // move.
                foreach (SetupMove s in curr.Setups)
                    if (s.St.IsStone)
                        PlayMove(new Move(s.Xy, s.St));
                    else
                        DeleteStone(s.Xy);

                if (curr.IsStandard)
                    PlayMove(curr.Move);
            }
            else if (type == CurrentChangedType.MovePrev)
            {
                // Going back undoes the move; if the old node had setups, the board is rebuilt
                // up to the new current node instead.
                if (old.Setups.Any())
                {
                    Dll.NewEvent(Game.BoardSize);
                    定位到当前的手数(Game);
                }
                else if (old.IsStandard)
                    UndoMove(old.Move);
            }
        }

        // 设置级别
        public void SetLevel(Rank rank)
        {
            int n;
            // Maps Rank.Val onto engine levels 0–4 in steps of two: up to -9 gives 0, up to -7
            // gives 1, up to -5 gives 2, up to -3 gives 3, and anything higher gives 4. For
            // example, -6 gives 2. A rejected level throws.
            if (rank.Val <= -9)
                n = 0;
            else if (rank.Val <= -7)
                n = 1;
            else if (rank.Val <= -5)
                n = 2;
            else if (rank.Val <= -3)
                n = 3;
            else
                n = 4;
            if (!Dll.SetLevel(n))
                throw Gbl.Exception("SetLevel failed!");
        }

        // 检查落子
        public bool CanPlay(XY xy, ColorType bw)
        {
            return Dll.CanGo(new Dll.XY(xy), (int)bw);
        }

        public void PlayMoveAndMakePrisoner(Move m)
        {
            Int32 N = 0;
            // Room for 360 captured points, with N returned as their count. A move with no
            // captures gets null Prisoners rather than an empty group; for example, N = 2 fills
            // Prisoners with P[0] and P[1].
            Dll.XY[] P = new Dll.XY[360];

            if (!Dll.SetMove(new Dll.XY(m.Xy), m.St.Int, ref N, P))
                throw Gbl.Exception("DllSetMove failed!");

            if (N == 0)
                m.Prisoners = null;
            else
            {
                m.Prisoners = new Group();
                for (int i = 0; i < N; i++)
                    m.Prisoners.Add(P[i].ToXY);
            }
        }

        public void PlayMove(Move m)
        {
            Console.WriteLine("Gs6L.PlayMove: " + m.ToString());

            // Passes the move's recorded capture count as the incoming N; whatever the engine
            // writes back into N and P is not read.
            Int32 N = m.HasPrisoner ? m.Prisoners.Count : 0;
            Dll.XY[] P = new Dll.XY[360];

            if (!Dll.SetMove(new Dll.XY(m.Xy), m.St.Int, ref N, P))
                throw Gbl.Exception("DllSetMove failed!");
        }

        // 撤消
        public void UndoMove(Move m)
        {
            Int32 N = 0;
            Dll.XY[] P = new Dll.XY[360];

            // Takes back the engine's latest move without reading the capture list it returns.
            if (!Dll.UnMove(ref N, P))
                throw Gbl.Exception("UnMove failed!");
        }

        public void DeleteStone(XY xy)
        {
            Console.WriteLine("Gs6L.DeleteStone: " + xy.ToString());

            if (!Dll.DeleteStone(new Dll.XY(xy)))
                throw Gbl.Exception("DllDeleteStone failed!");
        }

        // 计算围空
        public void CalcTerritory(Action<object> callback)
        {
            Invoker.RunWorker(() =>
            {
                // 361 entries cover a 19×19 board.
                var dat = new int[361];
                if (!Dll.CalcTerritory(dat))
                    throw Gbl.Exception("DllCalcTerritory failed!");

                // 把DLL的棋盘地址转换成GameUi的棋盘地址
                var rv = new BoardData<int>(Game.BoardSize);
                foreach (XY xy in rv)
                {
                    // Reads the engine buffer row by row, shifting the 1-based XY to 0-based. On a
                    // 19 board, (3,2) reads dat[1 × 19 + 2] = dat[21].
                    rv[xy] = dat[(xy.y - 1) * rv.Size + (xy.x - 1)];
                }

                Invoker.Async(callback, rv);
            });
        }
        #endregion
    }
}
