/*
 * Connects a native game engine library to a game so a computer player can pick moves and count
 * territory. The TorraNia player owns one TorraNiaDll. That object picks a free instance number,
 * loads its own copy of the library file, binds the exported functions to delegates and serializes
 * the wrapped calls with a lock. SetGame resets the native board, sets the level and replays the
 * game up to the current node. After that, the game's change events feed each step forward, each
 * step back and each setup edit into the engine, and clear the cached territory. When a turn
 * starts, the player asks the engine for a point, may swap it for a weaker neighbour, plays it and
 * reports it. TerritoryService runs territory counts, caches the last result under a lock and
 * raises events with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;

namespace BelsaVo.Wq.Wd
{
    /// <summary>
    /// Computer player backed by one native engine instance. Dispose releases that instance and
    /// frees its number for the next TorraNia.
    /// </summary>
    public class TorraNia : ComputerPlayer, ISetGame, IComponent
    {
        //初始化类
        private TorraNiaDll Dll;

        //已经被Dispose
        public bool IsDisposed = false;

        /// <summary>
        /// Two-byte value handed to the native functions by value and by reference, with x at
        /// offset 0 and y at offset 1. Both are signed bytes, so a coordinate outside -128..127
        /// wraps when cast in the default unchecked context; for example 200 becomes -56.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct DllXY
        {
            [MarshalAs(UnmanagedType.I1), FieldOffset(0)]
            public sbyte x;
            [MarshalAs(UnmanagedType.I1), FieldOffset(1)]
            public sbyte y;

            /// <summary>
            /// Narrows both coordinates with plain casts and no range check.
            /// </summary>
            public DllXY(XY xy)
            {
                x = (sbyte)xy.x;
                y = (sbyte)xy.y;
            }

            /// <summary>
            /// Builds a new XY on each read, widening the signed bytes back to the XY coordinates.
            /// </summary>
            public XY ToXY
            {
                get
                {
                    return new XY(x, y);
                }
            }

            public override string ToString()
            {
                return "x=" + x + ",y=" + y;
            }
        }

        #region IDispose的方法
        /// <summary>
        /// 释放组件所使用的所有资源。
        /// </summary>
        public void Dispose()
        {
            // The flag is set first, so game events that arrive during or after disposal return
            // early in both handlers instead of calling into a released library.
            IsDisposed = true;
            StopThinking();
            // Releases the native library under its lock and removes the instance from the shared
            // list, which makes its number free again.
            Dll.Dispose();

            // Disposed is raised last, after the engine is gone.
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised at the end of Dispose.
        /// </summary>
        public event EventHandler Disposed;

        #endregion

        #region IComponent 成员
        /// <summary>
        /// Implemented explicitly for IComponent; it only stores whatever site a container assigns.
        /// </summary>
        ISite IComponent.Site
        {
            get;
            set;
        }
        #endregion

        public TerritoryService Territory
        {
            get;
            private set;
        }

        /// <summary>
        /// True while the base player is busy or while a territory count runs on a worker.
        /// WaitUntilFinishThinking polls this.
        /// </summary>
        public override bool IsThinking
        {
            get
            {
                return base.IsThinking || Territory.IsThinking;
            }
        }

        /// <summary>
        /// Spins with no sleep and no timeout. It blocks the calling thread until both the player
        /// and the territory service report idle.
        /// </summary>
        private void WaitUntilFinishThinking()
        {
            while (IsThinking)
            {
            }
        }

        /// <summary>
        /// Calls into the engine on every read. It is true only when the engine's hint for Black
        /// comes back as pass, which includes any point that HintNextDirect maps to pass because it
        /// falls outside 1..19.
        /// </summary>
        public bool Is允许强制数棋
        {
            get
            {
                return HintNextDirect(ColorType.黑).Xy.IsPass;
            }
        }

        /// <summary>
        /// Joins the given container, so disposing the container also calls Dispose here.
        /// </summary>
        public TorraNia(IContainer cntr)
            : this()
        {
            cntr.Add(this);
        }

        /// <summary>
        /// Rank used before SetGame runs; 初始化电脑等级 replaces it.
        /// </summary>
        private Rank ComputerRank = Gbl.Def.ComputerLevel;

        /// <summary>
        /// 构造函数不进行初始化棋局，只是加载动态库，
        /// 初始化动态库，并显示棋盘
        /// </summary>
        public TorraNia()
        {
            // Creating TorraNiaDll picks the instance number and loads the library. FirstInitial
            // must succeed before any other native call, and a false result throws from this
            // constructor.
            Dll = new TorraNiaDll();
            if (!Dll.FirstInitial("EvviToQiYi"))
            {
                throw Gbl.Exception("FirstInitial failed!");
            }
            // Created after Dll because the service reaches the native functions through
            // Engine.Dll.
            Territory = new TerritoryService(this);

            Min思考时间InMs = 1500;
            // Runs at the start of each computer turn. Either branch plays the chosen move into
            // the engine before reporting it, which is why game_CurrentChanged skips the
            // computer's own moves.
            this.ThinkStartedAsync += () =>
            {
                // The 吃子游戏_规则落子 mode picks by the rule-based method and bypasses both the engine
                // hint and the level lowering.
                if (Game.Info.Is吃子游戏_规则落子)
                {
                    var move = Hint吃子游戏_规则落子(Color);
                    PlayMoveAndMakePrisoner(move);
                    CallbackAsync(move);
                    return;
                }

                // HintNextDirect only bounds points to 1..19. This board check also catches points
                // beyond a smaller board, such as (15,15) on a 13-line board, and turns them into
                // pass.
                Move m = HintNextDirect(Color);

                //如果点不在棋上，该落子是PASS
                if (!Game.Board.InBoard(m.Xy))
                {
                    m.Xy = XY.Pass;
                }

                // The colour stays the engine's; only the point may be replaced by 降低电脑水平.
                m = new Move(降低电脑水平((XY)m), m.St);

                // Fills m.Prisoners from the engine before the move is handed to CallbackAsync.
                PlayMoveAndMakePrisoner(m);

                CallbackAsync(m);
            };
        }

        /// <summary>
        /// 吃子游戏选点办法
        /// </summary>
        /// <param name="thinkingStone"></param>
        /// <returns></returns>
        private Move Hint吃子游戏_规则落子(ColorType thinkingStone)
        {
            // Collects playable points as weighted entries in a list for Gbl.Random1. A point next
            // to 被打吃的棋子 is entered three times, and a point only next to an opponent stone is
            // entered once. With one point of each kind, the first fills 3 of the 4 entries.
            List<XY> xys = new List<XY>();
            ST sT = (ST)thinkingStone, oppST = sT.Opp;
            foreach (XY xy in Game.Board)
            {
                if (Game.CanPlay(xy, thinkingStone))
                {
                    if (Game.Board.IsNearBy被打吃的棋子(xy))
                    {
                        xys.Add(xy);
                        xys.Add(xy);
                        xys.Add(xy);
                        // Skips the opponent-stone check so a point is never entered a fourth
                        // time.
                        continue;
                    }
                    if (Game.Board.IsNearByStone(xy, oppST))
                    {
                        xys.Add(xy);
                    }
                }
            }
            // No playable point near either kind of stone gives a pass.
            if (xys.Count == 0)
            {
                return new Move(XY.Pass, (ST)thinkingStone);
            }
            else
            {
                return new Move(Gbl.Random1(xys), (ST)thinkingStone);
            }
        }

        /// <summary>
        /// 提示为数子状态，必须指明针对哪一方来提示
        /// </summary>
        /// <param name="who"></param>
        /// <returns></returns>
        public Move HintNextDirect(ColorType who)
        {
            // Starts from pass and lets the native call overwrite it through the reference.
            var xyResult = new DllXY(XY.Pass);
            // Throws if the native function reports failure.
            Dll.HintNext((int)who, ref xyResult);
            var xy = xyResult.ToXY;
            // Any coordinate outside 1..19, such as (0,5) or (20,3), is turned into pass.
            if (xy.x <= 0 || xy.y <= 0 || xy.x > 19 || xy.y > 19)
            {
                xy = XY.Pass;
            }
            return new Move(xy, (ST)who);
        }

        /// <summary>
        /// 异步计算数子
        /// </summary>s
        /// <param name="who"></param>
        /// <param name="callback"></param>
        public void HintNext(ColorType who, PlayerDelegate callback)
        {
            // Runs the hint on a worker through Invoker.RunWorker and hands the result to the
            // callback through Invoker.Async, with this player as sender.
            Invoker.RunWorker(() =>
            {
                Move m = HintNextDirect(who);
                Invoker.Async(() => callback(this, m));
            });
        }
        #region ISetGame 成员

        //缓存当前的布局变化
        protected Game Game;
        /// <summary>
        /// 与游戏相关联
        /// </summary>
        /// <param name="game"></param>
        public void SetGame(Game game)
        {
            // The game is stored before the null check, so SetGame(null) only clears the link and
            // sends nothing to the engine.
            Game = game;
            if (game == null) return;

            // Static, so the last SetGame on any instance sets the size that TestGetBoard uses.
            tmpBoardSize = game.BoardSize;
            // Resets the native board to the game's size. It must come before the level and the
            // replay, which act on that fresh board.
            Dll.NewEvent(game.BoardSize);
            初始化电脑等级(game.Info);
            定位到当前的手数(game);

            // Subscribed after the replay, so replayed nodes are not also delivered through the
            // events.
            game.CurrentChanged += game_CurrentChanged;
            game.CurrentPropertyChanged += game_CurrentPropertyChanged;
        }

        public void 初始化电脑等级(GameInfo info)
        {
            // With no computer side, the game's ComputerLevel is used. Otherwise the rank of the
            // player on the computer's side is used, falling back to ComputerLevel when that rank
            // is unknown.
            if ((ST)info.ComputerPlay == ST.空)
            {
                ComputerRank = info.ComputerLevel;
            }
            else
            {
                ComputerRank = info.ComputerPlay == ColorType.黑 ? info.Black.Rank : info.White.Rank;
                if (ComputerRank.IsUnknown)
                {
                    ComputerRank = info.ComputerLevel;
                }
            }
            SetLevel(ComputerRank);
        }
        /// <summary>
        /// Walks the game's nodes in order. A standard node plays its move, then every setup of the
        /// node is applied: stones are played and any other setup removes the stone at that point.
        /// The walk stops after the current node's own setups have been applied; if the current
        /// node is never reached, every node is replayed.
        /// </summary>
        private void 定位到当前的手数(Game game)
        {
            foreach (var node in game)
            {
                if (node.IsStandard)
                {
                    PlayMove(node.Move);
                }
                foreach (var setup in node.Setups)
                {
                    if (setup.St.IsStone)
                    {
                        PlayMove(new Move(setup.Xy, setup.St));
                    }
                    else
                    {
                        DeleteStone(setup.Xy);
                    }
                }
                if (node == game.Current)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 游戏修改了棋局中的某一点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="type"></param>
        /// <param name="xy"></param>
        void game_CurrentPropertyChanged(GameNode node, CurrentPropertyChangedType type, XY xy)
        {
            // Only setup edits are forwarded; other property changes are ignored.
            if (IsDisposed) return;
            switch (type)
            {
                case CurrentPropertyChangedType.Setup:
                    {
                        // Takes the first setup recorded at the changed point and mirrors it into
                        // the engine.
                        var setup = node.Setups.FirstOrDefault(i => i.Xy == xy);
                        if (setup.St.IsStone)
                        {
                            //该点已经下过
                            PlayMove(new Move(xy, setup.St));
                        }
                        else
                        {
                            DeleteStone(xy);
                        }
                        break;
                    }
            }
        }

        void game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            if (IsDisposed) return; //释放掉了还改变，就不必理会
            switch (type)
            {
                // Moving forward onto a standard node sends its move only when its colour differs
                // from the computer's side. The computer's moves were already played into the
                // engine by the think handler, and sending them again would place them twice.
                case CurrentChangedType.MoveNext:
                    {
                        if (curr.IsStandard)
                        {
                            if ((ST)((Game)curr.Game).Info.ComputerPlay != curr.St)
                                PlayMove(curr.Move);
                        }
                        else
                        {
                            // A setup node applies each of its setups in order, in the same way as
                            // the replay.
                            foreach (var setup in curr.Setups)
                            {
                                if (setup.St.IsStone)
                                {
                                    PlayMove(new Move(setup.Xy, setup.St));
                                }
                                else
                                {
                                    DeleteStone(setup.Xy);
                                }
                            }
                        }
                        break;
                    }
                case CurrentChangedType.MovePrev:
                    {
                        // A standard node is taken back with one engine undo. A setup node is
                        // taken back by resetting the engine and replaying through the current node.
                        if (old.IsStandard)
                        {
                            // The argument is ignored; the engine reverts its own last move.
                            UndoMove(null);
                        }
                        else
                        {
                            // Same sequence as SetGame: reset the board, restore the level, replay
                            // through the game's current node.
                            Dll.NewEvent(Game.BoardSize);
                            SetLevel(ComputerRank);
                            定位到当前的手数(Game);
                        }
                        break;
                    }
            }

            // Reached for every change type, including ones not handled above. It clears the
            // cached territory and recomputes it if a territory mode is on.
            Territory.On地域状态已改变();
        }

        //强制降低电脑水平
        private XY 降低电脑水平(XY xy)
        {
            // Ranks of -9 and above, and passes, are never changed. Below that the rank is clamped
            // at -24 and percent = 80 - (24 + rank) * 5: -30 and -24 give 80, -15 gives 35 and -10
            // gives 10. The point is kept whenever Gbl.Rand(100) exceeds percent, so a lower rank
            // gets a swap more often.
            if (ComputerRank.Val >= -9 || xy.IsPass)
            {
                return xy;
            }
            int realRank = Math.Max(-24, ComputerRank.Val);
            int percent = 80 - (24 + realRank) * 5;
            if (Gbl.Rand(100) > percent)
            {
                return xy;
            }

            List<XY> neabyChances = new List<XY>();
            bool special = Game.Board.LineNum(xy) <= 2 || Game.Current.Number > 8;
            // Checks each point in xy.Dir8 for being on the board and playable for the computer's
            // colour.
            foreach (XY near in xy.Dir8)
            {
                if (Game.Board.InBoard(near) && Game.Board.CanPlay(near, (ST)Color))
                {
                    if (special || Game.Board.LineNum(near) > 2)
                    {
                        neabyChances.Add(near);
                    }
                }
            }
            // With no qualifying neighbour the original point stands.
            if (neabyChances.Count == 0)
            {
                return xy;
            }
            XY result = Gbl.Random1(neabyChances);
            Console.WriteLine("降低电脑棋力：" + xy + " 改为 " + result);
            return result;
        }

        /// <summary>
        /// Maps rank values to engine levels 0 to 4. Values of -7 and below give 0, -6 and -5 give
        /// 1, -4 and -3 give 2, -2 and -1 give 3, and 0 and above give 4. For example, -9 gives 0,
        /// -4 gives 2 and 2 gives 4. A false native result throws.
        /// </summary>
        public void SetLevel(Rank rank)
        {
            int level;
            #region 对应等级
            if (rank.Val <= -7)
            {
                level = 0;
            }
            else if (rank.Val <= -5)
            {
                level = 1;
            }
            else if (rank.Val <= -3)
            {
                level = 2;
            }
            else if (rank.Val <= -1)
            {
                level = 3;
            }
            else
            {
                level = 4;
            }
            #endregion

            if (!Dll.SetLevel(level))
            {
                throw Gbl.Exception("SetLevel failed!");
            }
        }

        /// <summary>
        /// Passes the ColorType value to the native check and returns its answer without throwing.
        /// </summary>
        public bool CanPlay(XY xy, ColorType bw)
        {
            return Dll.CanGo(new DllXY(xy), (int)bw);
        }

        /// <summary>
        /// 走下一个子，如果它提取了敌子，设置到m方法中
        /// </summary>
        /// <param name="m"></param>
        public void PlayMoveAndMakePrisoner(Move m)
        {
            // The engine writes the captured count and up to 361 captured points into the buffer.
            int nPrisoner = 0;
            var pxyPrisoner = new DllXY[361];

            Dll.SetMove(new DllXY(m.Xy), m.St.Int, ref nPrisoner, pxyPrisoner);

            //如果没有提掉子，则直接返回
            if (nPrisoner == 0)
            {
                // No captures leaves Prisoners null rather than an empty group.
                m.Prisoners = null;
                return;
            }

            //初始化 m.Prisoners;
            m.Prisoners = new Group();
            // Copies only the first nPrisoner entries; the rest of the buffer is unused.
            for (int i = 0; i < nPrisoner; i++)
            {
                m.Prisoners.Add(pxyPrisoner[i].ToXY);
            }
        }

        /// <summary>
        /// Copies the move's recorded prisoners and their count into the call. Nothing is read
        /// back, and m is left unchanged.
        /// </summary>
        public void PlayMove(Move m)
        {
            DllXY[] pxyPrisoner = new DllXY[361];
            int nPrisoner = 0;
            if (m.HasPrisoner)
            {
                nPrisoner = m.Prisoners.Count;
                for (int i = 0; i < m.Prisoners.Count; i++)
                {
                    pxyPrisoner[i] = new DllXY(m.Prisoners[i]);
                }
            }
            Dll.SetMove(new DllXY(m.Xy), m.St.Int, ref nPrisoner, pxyPrisoner);
        }

        /// <summary>
        /// The move argument is not used. The prisoners the engine returns are discarded, so the
        /// caller has to restore captured stones on its own side.
        /// </summary>
        public void UndoMove(Move m)
        {
            int nPrisoner = 0;
            DllXY[] pxyPrisoner = new DllXY[360];

            Dll.UnMove(ref nPrisoner, pxyPrisoner);
        }

        /// <summary>
        /// 修改棋局某一点
        /// </summary>
        /// <param name="xy"></param>
        public void DeleteStone(XY xy)
        {
            Console.WriteLine("TorraNia.DeleteStone: " + xy);
            // Removes the stone at the point in the engine without counting as a move.
            Dll.DeleteStone(new DllXY(xy));
        }
        /// <summary>
        /// 异步计算地域
        /// </summary>
        /// <param name="callback">它不在GUI线程上，注意不要操作UI</param>
        public void CalcTerritory(Action<object> callback)
        {
            // Goes through TerritoryService, so the result is also cached and TerritoryChanged is
            // raised. Gbl.Call receives the callback together with the result.
            Territory.BeginCalcTerritory(ti => Gbl.Call(callback, ti));
        }

        /// <summary>
        /// Fills three boards from one native call on a worker, then posts the callback. Values are
        /// stored row by row: the point at column x and row y is index (y-1)*Size+(x-1), so (3,2)
        /// on 19 lines is 21. Danger and block values are written only where Game.Board holds a
        /// stone; other entries of those two boards are left as they were.
        /// </summary>
        public void CalcTerritoryDanger(BoardData<int> bd, BoardData<int> danger, BoardData<int> block, Action callback)
        {
            Invoker.RunWorker(() =>
            {
                int[] result = new int[361];
                int[] dangerBoard = new int[361];
                int[] blockBoard = new int[361];
                Dll.CalcTerritoryDanger(result, dangerBoard, blockBoard);
                foreach (XY xy in bd)
                {
                    int n = (xy.y - 1) * bd.Size + (xy.x - 1);
                    bd[xy] = result[n];
                    if (Game.Board[xy].IsStone)
                    {
                        danger[xy] = dangerBoard[n];
                        block[xy] = blockBoard[n];
                    }
                }

                Invoker.Async(callback);
            });
        }

        /// <summary>
        /// Same index mapping as above, but it runs on the calling thread and does not touch the
        /// cache or raise events.
        /// </summary>
        public BoardData<int> CalcTerritoryDirect()
        {
            var ti = new BoardData<int>(Game.BoardSize);
            int[] result = new int[361];
            Dll.CalcTerritory(result);
            foreach (XY xy in ti)
            {
                ti[xy] = result[(xy.y - 1) * ti.Size + (xy.x - 1)];
            }
            return ti;
        }


        /// <summary>
        /// Computes territory through the owner's engine and keeps the last result for reuse.
        /// Is每手棋计算地域 and Is显示地域方式 decide whether a change of position triggers a fresh count.
        /// </summary>
        public class TerritoryService
        {
            private TorraNia Engine;

            /// <summary>
            /// 如果该属性为true，则说明引擎对象没有状态
            /// 进入GameNodeChanged后需要重新刷新引擎
            /// </summary>
            public bool IsThinking;

            /// <summary>
            /// Read through the engine each time, so it follows the game set by SetGame.
            /// </summary>
            private Game Game
            {
                get
                {
                    return Engine.Game;
                }
            }

            public event Action<TerrInfo> TerritoryChanged;
            protected virtual void OnTerritoryChanged(TerrInfo ti)
            {
                if (TerritoryChanged != null)
                    TerritoryChanged(ti);
            }

            //上一次计算的结果
            private TerrInfo LastResult;
            private bool is每手棋计算地域;

            /// <summary>
            /// Only a change to true does work. It waits until the engine is idle, then raises
            /// TerritoryChanged at once with the cached result, or starts a count when nothing is
            /// cached.
            /// </summary>
            public bool Is每手棋计算地域
            {
                get { return is每手棋计算地域; }
                set
                {
                    if (is每手棋计算地域 == value) return;
                    is每手棋计算地域 = value;
                    if (is每手棋计算地域)
                    {
                        Engine.WaitUntilFinishThinking();
                        lock (LastResultLocker)
                        {
                            if (LastResult != null)
                            {
                                OnTerritoryChanged(LastResult);
                                return;
                            }
                        }
                        BeginCalcTerritory(OnTerritoryChanged);
                    }
                }
            }
            private bool is显示地域方式;

            /// <summary>
            /// Turning off raises the view event at once. Turning on raises it only once a result
            /// exists: at once with the cached result, followed by TerritoryChanged, or else from
            /// the callback after a fresh count.
            /// </summary>
            public bool Is显示地域方式
            {
                get { return is显示地域方式; }
                set
                {
                    if (is显示地域方式 == value) return;
                    is显示地域方式 = value;

                    if (!is显示地域方式)
                    {
                        OnIs显示地域方式Changed();
                        return;
                    }

                    Engine.WaitUntilFinishThinking();
                    lock (LastResultLocker)
                    {
                        if (LastResult != null)
                        {
                            OnIs显示地域方式Changed();
                            OnTerritoryChanged(LastResult);
                            return;
                        }
                    }
                    BeginCalcTerritory(ti => OnIs显示地域方式Changed());
                }
            }

            /// <summary>
            /// Is显示地域方式Changed
            /// </summary>
            public event Action<bool> Is显示地域方式Changed;
            /// <summary>
            /// 当View被改变的时候执行
            /// </summary>
            protected virtual void OnIs显示地域方式Changed()
            {
                if (Is显示地域方式Changed != null)
                    Is显示地域方式Changed(Is显示地域方式);
            }
            /// <summary>
            /// Guards LastResult between the worker that writes it and the callers that read or
            /// clear it.
            /// </summary>
            private Object LastResultLocker = new object();
            public TerritoryService(TorraNia ti)
            {
                Engine = ti;
            }

            /// <summary>
            /// 如果已经被新局面覆盖瞭，则清零
            /// </summary>
            public void On地域状态已改变()
            {
                // Waits for any running count to finish before the cache is cleared, then starts a
                // new count if either mode is on.
                Engine.WaitUntilFinishThinking();
                lock (LastResultLocker)
                {
                    LastResult = null;
                }
                if (Is显示地域方式 || Is每手棋计算地域)
                {
                    //重新进入相应的地域计算方式
                    BeginCalcTerritory(null);
                }
            }

            //如果上一次的计算结果有效，则直接返回，否则直接重新计算
            public TerrInfo CalcTerritory()
            {
                Engine.WaitUntilFinishThinking();
                lock (LastResultLocker)
                {
                    if (LastResult != null)
                    {
                        return LastResult;
                    }
                }
                LastResult = CalcTerritoryAsync();
                OnTerritoryChanged(LastResult);
                return LastResult;
            }

            //异步方式计算地域
            public void BeginCalcTerritory(Action<TerrInfo> callback)
            {
                // Waits for idle before queuing work. IsThinking stays true only for the native
                // count and the caching, and the finally block clears it even if the count throws,
                // so WaitUntilFinishThinking cannot block forever on a failed count.
                Engine.WaitUntilFinishThinking();
                Invoker.RunWorker(() =>
                {
                    IsThinking = true;
                    TerrInfo ti;
                    try
                    {
                        ti = CalcTerritoryAsync();
                        lock (LastResultLocker)
                        {
                            LastResult = ti;
                        }
                    }
                    finally
                    {
                        IsThinking = false;
                    }

                    // The caller's callback runs before TerritoryChanged, both through
                    // Invoker.Async.
                    Invoker.Async(() =>
                    {
                        Gbl.Call(callback, ti);
                        OnTerritoryChanged(ti);
                    });
                });
            }

            /// <summary>
            /// Runs on the calling thread and reads the engine's row-by-row result into a board of
            /// the game's size, using index (y-1)*Size+(x-1).
            /// </summary>
            private TerrInfo CalcTerritoryAsync()
            {
                int[] result = new int[361];
                Engine.Dll.CalcTerritory(result);
                BoardData<int> terr = new BoardData<int>(Game.BoardSize);
                foreach (XY xy in terr)
                {
                    terr[xy] = result[(xy.y - 1) * terr.Size + (xy.x - 1)];
                }
                return new TerrInfo(Game, terr);
            }
        }

        /// <summary>
        /// Reads the engine's raw board into a 400-entry buffer and wraps each value as an ST. The
        /// size comes from the static tmpBoardSize, which is the last size set by any instance.
        /// </summary>
        public Board TestGetBoard()
        {
            int[] result = new int[400];
            Dll.TestGetBoard(result);
            Board board = new Board(TorraNia.tmpBoardSize);
            foreach (XY xy in board)
            {
                board[xy] = new ST(result[(xy.y - 1) * board.Size + (xy.x - 1)]);
            }
            return board;
        }
        #endregion

        /// <summary>
        /// Shared by all instances; 19 until the first SetGame.
        /// </summary>
        protected static int tmpBoardSize = 19;
        /// <summary>
        /// Owns one loaded copy of the native library. The wrapped calls take AsyncObject so only
        /// one thread is inside this instance's library at a time, and a false result from most of
        /// them throws.
        /// </summary>
        class TorraNiaDll
        {
            //进行互斥操作
            private object AsyncObject = new object();


            #region 管理实例
            /// <summary>
            /// 多个实例
            /// </summary>
            public static List<TorraNiaDll> AllInstances = new List<TorraNiaDll>();

            //返回当前Ptr的实例当前正在被使用
            private static bool PtrInside(int ptr)
            {
                // Linear scan over the live instances to test whether a number is taken.
                foreach (TorraNiaDll dll in AllInstances)
                {
                    if (dll.InstancePtr == ptr)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Number of this instance; it also picks which copy of the library file is loaded.
            /// </summary>
            private int InstancePtr;
            private DllInvoke DllInvoke;


            /// <summary>
            /// Removing the instance frees its number for the next TorraNiaDll.
            /// </summary>
            public void Dispose()
            {
                // Taking the lock first means no wrapped call is still inside the library when it
                // is released.
                lock (AsyncObject)
                {
                    DllInvoke.Dispose();
                }
                AllInstances.Remove(this);
            }
            #endregion

            #region  初始化棋局

            /// <summary>
            /// 入口函数
            /// </summary>
            /// <param name="code">口令</param>
            /// <returns></returns>
            public delegate bool FirstInitialD(string code);
            /// <summary>
            /// FirstInitial, NewEvent and SetLevel are public delegates called directly, without
            /// the AsyncObject lock used by the wrapped functions below.
            /// </summary>
            public FirstInitialD FirstInitial;

            /// <summary>
            /// 新的一盘棋的时候进行初始化
            /// </summary>
            /// <param name="boardSize"></param>
            /// <returns></returns>
            public delegate bool NewEventD(int boardSize);
            public NewEventD NewEvent;

            /// <summary>
            /// 该函数设置电脑下棋的级别，最多支持25级
            /// </summary>
            /// <param name="level"></param>
            /// <returns></returns>
            public delegate bool SetLevelD(int level);
            public SetLevelD SetLevel;
            #endregion

            #region 接口函数
            /// <summary>
            /// 终局计算所有点的归属，布局时计算价值：正为1，负为0
            /// </summary>
            /// <param name="board">board[361]</param>
            /// <returns></returns>
            public delegate bool CalcTerritoryD(
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)]
            int[] board);
            /// <summary>
            /// Each private delegate ending in E is called only through a same-named method that
            /// locks and turns a false result into an exception.
            /// </summary>
            private CalcTerritoryD CalcTerritoryE;

            public void CalcTerritory(int[] board)
            {
                lock (AsyncObject)
                {
                    if (!CalcTerritoryE(board))
                    {
                        throw Gbl.Exception("DllCalcTerritory fail");
                    }
                }
            }

            /// <summary>
            /// Three 361-entry output boards filled in one call.
            /// </summary>
            public delegate bool CalcTerritoryDangerD(
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)]
            int[] board,
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)]
            int[] dangerBoard,
                        [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)]
            int[] blockBoard            
                        );
            private CalcTerritoryDangerD CalcTerritoryDangerE;

            public void CalcTerritoryDanger(int[] board, int[] dangerBoard, int[] blockBoard)
            {
                lock (AsyncObject)
                {
                    if (!CalcTerritoryDangerE(board, dangerBoard, blockBoard))
                    {
                        throw Gbl.Exception("DllCalcTerritoryDanger fail");
                    }
                }
            }


            /// <summary>
            /// 电脑提子，若空则空，提子返回 nPrisoner, pxyPrisoner
            /// </summary>
            /// <param name="bw">提下一子电脑的色调，无论提子还是下子电脑都可以选择</param>
            /// <param name="xy">返回电脑提子子的坐标，若电脑叫空则不提子</param>
            /// <param name="pxyPrisoner">被提子的坐标队列</param>
            /// <returns></returns>
            public delegate bool ThinkNextD(int bw, ref DllXY xyResult, ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray)] DllXY[] pxyPrisoner);
            /// <summary>
            /// Wrapped by ThinkNext below, which throws on a false result.
            /// </summary>
            private ThinkNextD ThinkNextE;

            public void ThinkNext(int bw, ref DllXY xyResult, ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray)] DllXY[] pxyPrisoner)
            {
                lock (AsyncObject)
                {
                    if (!ThinkNextE(bw, ref xyResult, ref nPrisoner, pxyPrisoner))
                    {
                        throw Gbl.Exception("DllThinkNext fail");
                    }
                }
            }

            /// <summary>
            /// 数子使用
            /// </summary>
            /// <param name="bw"></param>
            /// <param name="xyResult"></param>
            /// <returns></returns>
            public delegate bool HintNextD(int bw, ref DllXY xyResult);
            private HintNextD HintNextE;

            /// <summary>
            /// Locks and throws on a false native result; the point comes back through the
            /// reference.
            /// </summary>
            public void HintNext(int bw, ref DllXY xyResult)
            {
                lock (AsyncObject)
                {
                    if (!HintNextE(bw, ref xyResult))
                    {
                        throw Gbl.Exception("DllHintNext fail");
                    }
                }
            }



            /// <summary>
            /// 判断bw在xy处能否进子，如果能则返回true，否则返回false
            /// 这里不考虑有子吃子的情况
            /// </summary>
            /// <param name="xy"></param>
            /// <param name="bw"></param>
            /// <returns></returns>
            public delegate bool CanGoD(
                DllXY xy,
                int bw);

            private CanGoD CanGoE;



            /// <summary>
            /// Unlike the other wrappers, this one returns the native answer and never throws on
            /// false.
            /// </summary>
            public bool CanGo(DllXY xy, int bw)
            {
                lock (AsyncObject)
                {
                    return CanGoE(xy, bw);
                }
            }

            /// <summary>
            /// 为棋局布子
            /// </summary>
            /// <param name="xy"></param>
            /// <param name="bw"></param>
            /// <param name="nPrisoner"></param>
            /// <param name="pxyPrisoner"></param>
            /// <returns></returns>
            public delegate bool SetMoveD(
            DllXY xy,
            int bw,
            ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)] DllXY[] pxyPrisoner);

            private SetMoveD SetMoveE;

            /// <summary>
            /// 为棋局布子
            /// </summary>
            /// <param name="xy"></param>
            /// <param name="bw"></param>
            /// <param name="nPrisoner"></param>
            /// <param name="pxyPrisoner"></param>
            /// <returns></returns>
            public void SetMove(DllXY xy, int bw, ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 361)] DllXY[] pxyPrisoner)
            {
                // Locks and throws on a false native result; the count and the buffer are passed
                // through to the engine.
                lock (AsyncObject)
                {
                    if (!SetMoveE(xy, bw, ref nPrisoner, pxyPrisoner))
                    {
                        throw Gbl.Exception("DllSetMove fail");
                    }
                }
            }

            /// <summary>
            /// 悔上一着棋,做的处理是提子还原然后撤掉上一着棋
            /// </summary>
            /// <param name="nPrisoner"></param>
            /// <param name="pxyPrisoner"></param>
            /// <returns></returns>
            public delegate bool UnMoveD(
            ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray)] DllXY[] pxyPrisoner);

            private UnMoveD UnMoveE;

            /// <summary>
            /// 悔上一着棋,做的处理是提子还原然后撤掉上一着棋
            /// </summary>
            /// <param name="nPrisoner"></param>
            /// <param name="pxyPrisoner"></param>
            /// <returns></returns>
            public void UnMove(
            ref int nPrisoner,
            [Out, MarshalAs(UnmanagedType.LPArray)] DllXY[] pxyPrisoner)
            {
                // Locks and throws on a false native result, for example when the engine cannot
                // take a move back.
                lock (AsyncObject)
                {
                    if (!UnMoveE(ref nPrisoner, pxyPrisoner))
                    {
                        throw Gbl.Exception("DllUnMove fail");
                    }
                }
            }

            /// <summary>
            /// 编辑棋局使用，删掉xy处的子，注意不能用来模拟走棋
            /// </summary>
            /// <param name="xy"></param>
            /// <returns></returns>
            public delegate bool DeleteStoneD(DllXY xy);

            private DeleteStoneD DeleteStoneE;

            /// <summary>
            /// 编辑棋局使用，删掉xy处的子，注意不能用来模拟走棋
            /// </summary>
            /// <param name="xy"></param>
            /// <returns></returns>
            public void DeleteStone(DllXY xy)
            {
                // Locks and throws on a false native result.
                lock (AsyncObject)
                {
                    if (!DeleteStoneE(xy))
                    {
                        throw Gbl.Exception("DllDeleteStone fail");
                    }
                }
            }

            /// <summary>
            /// 获取内部棋盘状态
            /// </summary>
            /// <param name="board"></param>
            /// <returns></returns>
            public delegate bool TestGetBoardD(
            [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 400)]
            int[] board);

            private TestGetBoardD TestGetBoardE;

            /// <summary>
            /// 获取内部棋盘状态
            /// </summary>
            /// <param name="board"></param>
            /// <returns></returns>
            public void TestGetBoard(int[] board)
            {
                // Locks and throws on a false native result; fills the caller's 400-entry buffer.
                lock (AsyncObject)
                {
                    if (!TestGetBoardE(board))
                    {
                        throw Gbl.Exception("DllTestGetBoard fail");
                    }
                }
            }
            #endregion

            public TorraNiaDll()
            {
                // Path of the base library file, looked up by resource name.
                var dllPath = ResElm.GetPath("Global.BelsaVo7M");
                //计算并得到实例ID
                InstancePtr = 0;
                // Picks the lowest instance number not held by a live TorraNiaDll. Numbers freed by
                // Dispose are reused, so two engines alive at once never share a number.
                while (true)
                {
                    // With instances 0 and 2 alive, the loop stops at 1.
                    if (!PtrInside(InstancePtr))
                    {
                        break;
                    }
                    InstancePtr++;
                }

                //复制一个新的DLL
                if (InstancePtr > 0)
                {
                    // Each extra instance loads its own copy of the library file, named with its
                    // number, for example BelsaVo7M_1.dll. The native engine then keeps separate
                    // state for each instance. Instance 0 loads the file itself. An existing copy
                    // is reused and not copied again.
                    string tmp = dllPath.Replace(".dll", "_" + InstancePtr + ".dll");
                    if (!File.Exists(tmp))
                    {
                        File.Copy(dllPath, tmp);
                    }
                    dllPath = tmp;
                }

                //添加到Instance
                AllInstances.Add(this);

                // Loads the chosen file; every binding below takes its export from this copy.
                DllInvoke = new DllInvoke(dllPath);

                // Each export is looked up by name and cast to its delegate type, so the delegate
                // signatures must match the native exports.
                FirstInitial = (FirstInitialD)DllInvoke.Invoke("FirstInitial", typeof(FirstInitialD));
                NewEvent = (NewEventD)DllInvoke.Invoke("NewEvent", typeof(NewEventD));
                SetLevel = (SetLevelD)DllInvoke.Invoke("SetLevel", typeof(SetLevelD));

                CalcTerritoryE = (CalcTerritoryD)DllInvoke.Invoke("CalcTerritory",
                                                                typeof(CalcTerritoryD));

                CalcTerritoryDangerE = (CalcTerritoryDangerD)DllInvoke.Invoke("CalcTerritoryDanger",
                                                                typeof(CalcTerritoryDangerD));


                ThinkNextE = (ThinkNextD)DllInvoke.Invoke("ThinkNext",
                                                                typeof(ThinkNextD));



                HintNextE = (HintNextD)DllInvoke.Invoke("HintNext",
                                                                typeof(HintNextD));

                CanGoE = (CanGoD)DllInvoke.Invoke("CanGo",
                                                                typeof(CanGoD));

                SetMoveE = (SetMoveD)DllInvoke.Invoke("SetMove",
                                                                typeof(SetMoveD));


                UnMoveE = (UnMoveD)DllInvoke.Invoke("UnMove",
                                                                typeof(UnMoveD));

                DeleteStoneE = (DeleteStoneD)DllInvoke.Invoke("DeleteStone",
                                                                typeof(DeleteStoneD));

                TestGetBoardE = (TestGetBoardD)DllInvoke.Invoke("TestGetBoard",
                                                                typeof(TestGetBoardD));

            }
        }
    }
}
