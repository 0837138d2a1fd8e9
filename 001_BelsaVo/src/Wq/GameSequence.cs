/*
 * Keeps a tree of game nodes with a current position, and keeps a nested board in step as nodes
 * are played, undone, added, inserted or removed. The Status setter rewinds the board to the root
 * when the game goes inactive, then raises one of Activated, Deactivated or Finished, followed by
 * StatusChanged and, when the hundreds group changes, MainStatusChanged. The node-editing methods
 * create a GameNode under Current and let the nested GameBoard apply it. Each node records its
 * forward changes, and its Backward record holds their inverse, so stepping onto a node and back
 * restores the board exactly. The board also derives per-node labels (move numbers, last-move
 * markers, variation letters) the same way. ResetBoard, normally through Initialize, must run
 * before Board, BoardSize or an Inactive status change is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo.Wq
{
    /// <summary>
    /// Navigation members used here but not declared, such as Current, SetCurrent, MovePrev, Info
    /// and the Raise methods, come from GameSequenceBase.
    /// </summary>
    public abstract class GameSequence : GameSequenceBase<GameNode>
    {
        #region Status and Board properies

        GameState status;
        /// <summary>
        /// Stays null until ResetBoard runs; Board and IsInitialized read it, and the Inactive
        /// transition throws while it is null.
        /// </summary>
        GameBoard _GameBoard;
        /// <summary>
        /// Created once in the constructor; Initialize clears this node rather than replacing it.
        /// </summary>
        public RootNode RootNode;

        /// <summary>
        /// Runs when navigation steps forward onto next: the board places the node's stones, then
        /// applies the node's other recorded contents.
        /// </summary>
        protected override void OnBoardPlayNode(GameNode next)
        {
            _GameBoard.PlayNode(next);
        }

        /// <summary>
        /// Runs when navigation steps back off curr: the stones are reverted and the inverse held
        /// in curr.Backward is applied.
        /// </summary>
        protected override void OnBoardUndoNode(GameNode curr)
        {
            _GameBoard.UndoNode(curr);
        }

        public GameState Status
        {
            get { return status; }
            set
            {
                // Setting the same state again raises no events.
                if (status == value) return;

                // Going inactive always rewinds to the root and rebuilds the board from an empty
                // grid plus the root's setup, so a later activation starts from the opening
                // position.
                if (value == GameState.Inactive)
                {
                    if (Board == null)
                        throw Gbl.Exception("对局 Game 尚未初始化。每一个对局在设定 GameInfo 资料后，需要调用 Initialize 初始化才能使用");

                    Current = Root;
                    _GameBoard.Clear();
                    _GameBoard.PlayNode(Root);
                }

                // Both old values are captured before the assignment, because the event choice and
                // the main-status comparison below need them.
                GameState oldStatus = status;
                GameMainState orgMainStatus = MainStatus;

                status = value;

                // Only one of these three events fires per change, and leaving Inactive takes
                // priority: going from Inactive straight to Finished raises Activated, not
                // Finished.
                if (oldStatus == GameState.Inactive)
                {
                    if (Activated != null)
                        Activated();
                }
                else if (status == GameState.Inactive)
                {
                    if (Deactivated != null)
                        Deactivated();
                }
                else if (status == GameState.Finished)
                {
                    if (Finished != null)
                        Finished();
                }

                // StatusChanged first: a change to Finish drops every subscriber in OnMainStatusChanged.
                OnStatusChanged();

                // Skipped when only the sub-state changes within the same hundreds group.
                if (orgMainStatus != MainStatus)
                    OnMainStatusChanged();
            }
        }

        /// <summary>
        /// 将 MainState 细分为 对弈 和 讲解 的情况
        /// </summary>
        public GameMainState MainStatus
        {
            // Drops the last two decimal digits of the state's value: a state valued 305 would
            // give main state 300, and every state from 300 to 399 shares it.
            get { return (GameMainState)(Status - (int)Status % 100); }
        }

        /// <summary>
        /// 使用者可以预约这个事件，用来呼叫他自己的事件处理要求。因为这个事件会在每一个 Game 与 GameForm 当中预约，如果预约位置不对会造成执行顺序的问题。
        /// </summary>
        public event Action<GameState> StatusChanged;
        /// <summary>
        /// 使用者可以预约这个事件，用来呼叫他自己的事件处理要求。因为这个事件会在每一个 Game 与 GameForm 当中预约，如果预约位置不对会造成执行顺序的问题。
        /// </summary>
        public event Action<GameMainState> MainStatusChanged;
        /// <summary>
        /// 使用者可以预约这个事件，用来呼叫他自己的事件处理要求。因为这个事件会在每一个 Game 与 GameForm 当中预约，如果预约位置不对会造成执行顺序的问题。
        /// </summary>
        public event Action Activated;
        /// <summary>
        /// 使用者可以预约这个事件，用来呼叫他自己的事件处理要求。因为这个事件会在每一个 Game 与 GameForm 当中预约，如果预约位置不对会造成执行顺序的问题。
        /// </summary>
        public event Action Finished;
        /// <summary>
        /// 使用者可以预约这个事件，用来呼叫他自己的事件处理要求。因为这个事件会在每一个 Game 与 GameForm 当中预约，如果预约位置不对会造成执行顺序的问题。
        /// </summary>
        public event Action Deactivated;

        /// <summary>
        /// All three checks rely on the numeric order of GameState; Edit_Mark_Last is an exclusive
        /// bound here, while Edit_Mark_GLAD below is inclusive.
        /// </summary>
        public bool IsMarkMode { get { return Status >= GameState.Edit_Mark_TR && Status < GameState.Edit_Mark_Last; } }

        public bool Is区域标记Mode { get { return Status >= GameState.Edit_Mark_AR && Status < GameState.Edit_Mark_Last; } }

        public bool Is棋子表情Mode { get { return Status >= GameState.Edit_Mark_SAD && Status <= GameState.Edit_Mark_GLAD; } }

        protected void OnStatusChanged()
        {
            if (StatusChanged != null)
                StatusChanged(Status);
        }

        protected void OnMainStatusChanged()
        {
            if (MainStatusChanged != null)
                MainStatusChanged(MainStatus);

            if (MainStatus == GameMainState.Finish)
            {
                StatusChanged = null;
                MainStatusChanged = null;
                // Runs only after the MainStatusChanged handlers have received Finish, so they
                // still see the final change before the subscriptions are dropped.
                ClearAllBindingEvents();
            }
        }
        #endregion

        /// <summary>
        /// 取得棋盘局面状态的物件
        /// </summary>
        public Board Board
        {
            // Null until ResetBoard has run, so BoardSize and CanPlay also need an initialized
            // game.
            get { return _GameBoard; }
        }

        /// <summary>
        /// 取得节点树的根节点
        /// </summary>
        public override GameNode Root { get { return RootNode; } }

        /// <summary>
        /// 判断当前对局是否是一个新对局
        /// </summary>
        public bool IsEmptyGame { get { return Root.Next == null && !Root.IsSetup && !Root.HasMark && Root.Comment == null; } }

        public ColorType NextColor
        {
            get
            {
                // Tried in order: the opponent of the current move, then the colour of the first
                // child when it is a move, then the opponent of the nearest earlier move. For
                // example, standing on a setup node whose parent is a black move gives white.
                if (Current.IsStandard)
                    return Current.Move.St.Opp.Color;
                else if (Current.Next != null && Current.Next.IsStandard)
                    return Current.Next.Move.St.Color;
                else
                    foreach (GameNode gs in Current.CurrentAndPrevList)
                        if (gs.IsStandard)
                            return gs.Move.St.Opp.Color;
                // Reached only when neither Current, its first child nor any node in
                // CurrentAndPrevList is a standard move.
                return RootNode.FirstPlayer;
            }
        }

        public bool IsDoublePass
        {
            get
            {
                // True only when Current and its immediate parent are both standard pass moves; a
                // setup node between two passes makes this false.
                if (!Current.IsStandard)
                    return false;
                XY xy = Current.Xy;
                if (!xy.IsPass)
                    return false;
                if (!Current.Prev.IsStandard)
                    return false;
                if (!Current.Prev.Xy.IsPass)
                    return false;
                return true;
            }
        }

        public int NodeCount
        {
            get
            {
                // Walks first children only and leaves the root out: root → A → B, with a side
                // variation at A, gives 2.
                GameNode node = Root.Next;
                int count = 0;
                while (true)
                {
                    if (node == null)
                        return count;
                    count++;
                    node = node.Next;
                }
            }
        }

        /// <summary>
        /// 找出在正常流程当中的最后一手棋。如果有变化图则传回第一分歧点的路径。返回值可能是 Root 节点自己。
        /// </summary>
        public GameNode 在正常对局流程的最后一手
        {
            get
            {
                GameNode node = Root;
                while (true)
                {
                    // Follows first children until a node without children, so with no moves at
                    // all it returns Root itself.
                    if (node.Nexts.Count <= 0)
                        break;
                    node = node.Next;
                }
                return node;
            }
        }

        public bool IsInitialized { get { return Board != null; } }

        public bool IsFinished { get { return MainStatus == GameMainState.Finish; } }

        /// <summary>
        /// 储存对局到 SGF 档
        /// </summary>
        public override string SgfText { get { return SgfHelper.MakeGameText(this); } }

        /// <summary>
        /// 取得棋盘大小
        /// </summary>
        public int BoardSize { get { return Board.Size; } }

        public BoardNextPromptType BoardNextPrompt
        {
            get { return _GameBoard.BoardNextPrompt; }
            // Setting either display option on the board rebuilds every node's labels through
            // RebuildPresents; the same value is ignored.
            set { _GameBoard.SetBoardNextPromptCore(this, value); }
        }

        public BoardSequenceType BoardSequence
        {
            get { return _GameBoard.BoardSequence; }
            set { _GameBoard.SetBoardSequenceCore(this, value); }
        }

        protected GameSequence()
        {
            // Only the tree exists at this point; the board is created later by ResetBoard.
            Current = RootNode = new RootNode(this);
        }

        /// <summary>
        /// 初使化 Game 物件的各显示属性与资料
        /// </summary>
        public virtual void Initialize()
        {
            // The root is emptied first so that ResetBoard replays an empty root onto the fresh
            // board.
            RootNode.Clear();
            ResetBoard();
        }

        public void ResetBoard()
        {
            // A new board is built only when none exists or Info.Size differs. Reusing the board
            // keeps its BoardSequence and BoardNextPrompt settings, while a new board starts with
            // their default values.
            if (_GameBoard == null || _GameBoard.Size != Info.Size)
                _GameBoard = new GameBoard(Info.Size);
            else
                _GameBoard.Clear();

            // Places the root's setup stones so the board shows the start position.
            _GameBoard.PlayNode(Root);
        }

        public bool CanPlay(XY xy, ColorType bw)
        {
            if (Board.CanPlay(xy, (ST)bw))
                return true;
            // Beyond the ordinary rule, a Wp.Game also lets white play on the current Board.Ko
            // point.
            return this is Wp.Game && bw == ColorType.白 && Board.Ko == xy;
        }

        public GameNode AddMiscNode()
        {
            // The new node has no move and becomes a child of Current; it is announced before
            // Current moves onto it.
            GameNode n = new GameNode(Current);
            RaiseListChanged(ListChangedType.AddNew, n, true);
            SetCurrent(n, CurrentChangedType.MoveNext);
            return n;
        }

        public GameNode InsertMiscNode()
        {
            // The root has no parent to insert under, so it is refused.
            if (Current.IsRoot)
                throw Gbl.Exception("不允许在根节点之前插入新节点！");

            GameNode old = Current;
            // Stepping back first makes the new node a child of the old node's parent; ChangePrev
            // then re-parents the old node beneath the new one.
            MovePrev();
            GameNode n = new GameNode(Current);
            old.ChangePrev(n);

            RaiseCurrentPropertyChanged(CurrentPropertyChangedType.ChildrenChanged, XY.Pass);
            // Moves forward onto the inserted node so that it becomes Current.
            MoveNextVariation(n);

            return n;
        }

        internal void InitStandardNode(GameNode n, ST st, XY xy)
        {
            _GameBoard.InitStandardNode(n, st, xy);
        }

        /// <summary>
        /// Appends a move after the end of the main line starting from Current, without moving
        /// Current. The board is first played forward to the last node, because InitStandardNode
        /// reads captures, marks and comment from the board at that point.
        /// </summary>
        public GameNode 在正常对局流程之后添加标准着手(XY xy)
        {
            var node = Current;
            while (node.Next != null)
                _GameBoard.PlayNode(node = node.Next);
            var n = new GameNode(node);
            // The colour is the opposite of the nearest earlier move, found from the new node's
            // parent.
            var st = Get标准着手棋子颜色(n);
            _GameBoard.InitStandardNode(n, st, xy);
            node = n;
            // Undoes back down to Current, the new node included, so the board again shows
            // Current's position.
            while (node != Current)
            {
                _GameBoard.UndoNode(node);
                node = node.Prev;
            }
            RaiseListChanged(ListChangedType.AddNew, n, true);
            return n;
        }

        static ST Get标准着手棋子颜色(GameNode node)
        {
            // Starts from the parent so the node itself is never examined; reaching the root
            // yields the root's FirstPlayer.
            node = node.Prev;
            while (true)
            {
                if (node.IsStandard)
                    return node.Move.St.Opp;
                if (node.IsRoot)
                    return (ST)node.Game.RootNode.FirstPlayer;
                node = node.Prev;
            }
        }

        public GameNode AddStandardNode(XY xy)
        {
            // A child that already plays the same point is reused and entered as a variation
            // instead of being duplicated; SingleOrDefault throws if more than one such child
            // exists.
            GameNode gs = Current.Nexts.SingleOrDefault(n => n.IsStandard && n.Xy == xy);
            if (gs == null)
            {
                gs = new GameNode(Current);
                var st = Get标准着手棋子颜色(gs);
                // InitStandardNode places the stone and captures on the board and moves the
                // board's loose marks, comment and drawings into the node.
                InitStandardNode(gs, st, xy);
                RaiseListChanged(ListChangedType.AddNew, gs, true);

                SetCurrent(gs, CurrentChangedType.MoveNext);
            }
            else
                MoveNextVariation(gs);
            return gs;
        }

        public GameNode AddVariationMove(XY xy)
        {
            if (Current.Nexts.Count == 0)
                throw Gbl.Exception((string)null);

            // 1. 先输入一手棋 c：ABB
            // 2. 退回前一手 a：A
            // 3. 輸入不同的另一手 b：A(B (C BB)) 
            return AddStandardNode(xy);
        }

        public void UndoNode()
        {
            // Only a leaf node can be removed, and never at the begin position.
            if (InBeginPosition || Current.HasNext)
                throw Gbl.Exception("删除最后一手棋时，对局必须定位在最后");

            // When the node has siblings, removing it shifts the variation letters of the
            // remaining children, so after the board is undone by hand all labels are rebuilt from
            // the root.
            if (Current.Prev.Nexts.Count > 1)
            {
                _GameBoard.UndoNode(Current);
                var oldP = Current.Prev;
                oldP.Nexts.Remove(Current);
                RaiseListChanged(ListChangedType.Remove, Current, true);
                var curr = Current;
                Current = oldP;
                RaiseCurrentChanged(CurrentChangedType.MovePrev, curr);
                _GameBoard.RebuildPresents(this);
                return;
            }

            if (Current.IsStandard)
            {
                // For a sole child, the Backward entry for its point becomes a null key, so the
                // undo below leaves that point unlabelled; the parent's own prompt at that point
                // is removed as well.
                Current.Backward.Presents.Remove(Current.Xy);
                Current.Backward.Presents.Add(null, Current.Xy);
                Current.Prev.Presents.Remove(Current.Xy);
            }

            _GameBoard.UndoNode(Current);

            var p = Current.Prev; // 下面最後一個语句会将 Current 设为 null，所以存个 Backup 备用
            p.Nexts.Remove(Current);

            RaiseListChanged(ListChangedType.Remove, Current, true);

            SetCurrent(p, CurrentChangedType.MovePrev);
        }

        public void 删除后续着手()
        {
            if (Current.Next == null)
                return;

            // Runs while the children still exist, so the prompts the nearest move or root shows
            // on their points are cleared from the live board first.
            _GameBoard.On删除后续着手时调整后续标记(Current);

            Current.Nexts.Clear();
            // Reset is used because whole subtrees may have been removed at once.
            RaiseListChanged(ListChangedType.Reset, null, true);
        }

        public void SwapBlackWhite()
        {
            // The tree and the live board are transformed together; the Reset and Initialize
            // notifications then let listeners redraw from scratch. The other Swap methods follow
            // the same pattern.
            Root.SwapBlackWhite();
            Board.SwapBlackWhite();
            RaiseListChanged(ListChangedType.Reset, null, true);
            RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }

        public void SwapXY()
        {
            Root.SwapXY(true);
            Board.SwapXY();
            RaiseListChanged(ListChangedType.Reset, null, true);
            RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }

        public void SwapHorizental()
        {
            Root.SwapHorizental(true);
            Board.SwapHorizental();
            RaiseListChanged(ListChangedType.Reset, null, true);
            RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }

        public void SwapVertical()
        {
            Root.SwapVertical(true);
            Board.SwapVertical();
            RaiseListChanged(ListChangedType.Reset, null, true);
            RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }

        /// <summary>
        /// 枚举出节点树上的所有节点
        /// </summary>
        public IEnumerator<GameNode> GetEnumerator()
        {
            // Follows first children only, root included; AllNodes visits every branch.
            for (GameNode gs = Root; gs != null; gs = gs.Next)
                yield return gs;
        }

        /// <summary>
        /// 取得节点树
        /// </summary>
        public IEnumerable<GameNode> AllNodes { get { return Childs(Root); } }

        /// <summary>
        /// Pre-order walk: a node comes before all of its descendants, and earlier children before
        /// later ones, with one nested iterator per tree level.
        /// </summary>
        IEnumerable<GameNode> Childs(GameNode node)
        {
            yield return node;
            foreach (GameNode n in node.Nexts)
                foreach (var nn in Childs(n))
                    yield return nn;
        }

        public override string ToString()
        {
            // Unlike NodeCount, this count includes the root: root → A → B reports 3.
            int count = 0;
            foreach (GameNode i in this)
                count++;
            return "节点数=" + count + ",Current=" + Current;
        }

        /// <summary>
        /// 给 Debugger 用 : 返回对局节点树
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        List<GameNode> _Debug节点內容
        {
            get
            {
                var L = new List<GameNode>();
                for (GameNode n = Root; n != null; n = n.Next)
                    L.AddCore(n);
                return L;
            }
        }

        /// <summary>
        /// Board subclass that also computes the labels shown on the points, called presents here,
        /// and holds the two display options that control them.
        /// </summary>
        class GameBoard : Board
        {
            /// <summary>
            /// Copy of Presents taken when InitPresents reaches the current node, then restored to
            /// the live board after a rebuild.
            /// </summary>
            Mark InitPresents_CurrentStatus;

            public BoardSequenceType BoardSequence { get; private set; }
            public BoardNextPromptType BoardNextPrompt { get; private set; }

            public GameBoard(int size) : base(size)
            {
            }

            /// <summary>
            /// Turns the board's loose contents into changes owned by this move. Each mark,
            /// comment, freehand and picture is recorded as a forward change on the node and as its
            /// inverse on Backward, then removed from the board, so stepping back onto the parent
            /// brings them back.
            /// </summary>
            public void InitStandardNode(GameNode node, ST st, XY xy)
            {
                node.Move = new Move(xy, st);
                var oldSt = this[node.Xy];  // 检查是否可下

                PlayMoveAndMakePrisoner(node.Move);

                foreach (var k in Marks.ToArray()) // 转成 Step 记录
                {
                    node.Marks.Add(null, k.Xy);
                    node.Backward.Marks.Add(k.Key, k.Xy); // 返回之前的 Mark
                    Marks.Remove(k);
                }

                if (Comment != node.Comment)
                {
                    node.Backward.Comment = Comment;
                    Comment = node.Comment;
                    // 这里不会影响棋盘，不用处理
                }

                foreach (string i in Freehands)
                {
                    node.Freehands.Add("r:" + i);   // 转成 Step 记录
                    node.Backward.Freehands.Add(i); // 返回之前的 Freehand
                }

                foreach (PicBoardData i in Pictures)
                {
                    node.Pictures.Add(new PicNodeItem(i.Key, "Dispose", "1"));
                    node.Backward.Pictures.Add(i.CreateBackwardItem(null));
                }

                Freehands.Clear();
                Pictures.Clear();

                // Labels are computed last, once the stone and its captures are on the board.
                CreateStandardNode_ChangePresents(node);
            }

            public void SetBoardSequenceCore(GameSequence game, BoardSequenceType val)
            {
                if (BoardSequence == val) return;
                BoardSequence = val;
                RebuildPresents(game);
            }

            public void SetBoardNextPromptCore(GameSequence game, BoardNextPromptType val)
            {
                if (BoardNextPrompt == val) return;
                BoardNextPrompt = val;
                RebuildPresents(game);
            }

            /// <summary>
            /// Clears the live map and every node's recorded labels, re-derives them by walking the
            /// whole tree from the root, then replaces the leftover map, which reflects the last
            /// branch walked, with the snapshot taken at Current.
            /// </summary>
            public void RebuildPresents(GameSequence game)
            {
                Presents.Clear();
                ClearPresents(game.Root);
                InitPresents(game.Root);
                Presents.Clear();
                Presents.AddRange(InitPresents_CurrentStatus);
                game.RaiseCurrentPropertyChanged(CurrentPropertyChangedType.Present, XY.Pass);
            }

            string VarChar(GameNode n)
            {
                var @var = n;
                var pars = @var.Prev;
                while (true)
                {
                    if (pars.IsStandard || pars.IsRoot)
                    {
                        // Skips back over non-move nodes to the nearest move or root, then uses
                        // the branch's index among its children: index 0 gives "@", index 1 gives
                        // "a" and index 2 gives "b".
                        var num = pars.Nexts.IndexOf(@var);
                        if (num == 0) return "@";
                        return ((char)('`' + num)).ToString();
                    }
                    else
                    {
                        @var = pars;
                        pars = @var.Prev;
                    }
                }
            }

            void SetPresent(GameNode node, XY xy, string key)
            {
                // An unchanged key is not recorded, so no useless entries are added to the node.
                string orgKey = Presents[xy];
                if (orgKey == key)
                    return;
                xy = SetPresentCore(node, xy, key, orgKey);
                Presents[xy] = key;
            }

            static XY SetPresentCore(GameNode node, XY xy, string key, string orgKey)
            {
                // The first change at a point stores the new key on the node and the board's
                // previous key on Backward. A later change that goes back to the Backward value
                // deletes both entries: a point labelled "LB:5" that is set to null and then back
                // to "LB:5" leaves the node without a record.
                if (!node.Presents.Contains(xy))
                {
                    node.Presents.Add(key, xy);
                    node.Backward.Presents.Add(orgKey, xy);
                }
                else
                {
                    var backupKey = node.Backward.Presents.GetKey(xy);

                    if (backupKey == key)
                    {
                        node.Presents.Remove(xy);
                        node.Backward.Presents.Remove(xy);
                    }
                    else
                        node.Presents[xy] = key;
                }
                return xy;
            }

            void On设置序列标记(GameNode node)
            {
                // The two all-stones modes also clear the label on each captured point that still
                // has one, so removed stones keep no stale number.
                switch (BoardSequence)
                {
                    case BoardSequenceType.使用表情指示最后一手:
                        SetPresent(node, node.Xy, "NORMAL");
                        break;

                    case BoardSequenceType.使用数字指示最后一手:
                        SetPresent(node, node.Xy, "LB:" + node.Number);
                        break;

                    case BoardSequenceType.显示所有棋子顺序:
                    case BoardSequenceType.显示所有棋子顺序WP:
                        SetPresent(node, node.Xy, "LB:" + node.Number);
                        if (node.Move.HasPrisoner)
                            foreach (XY xy in node.Move.Prisoners)
                                if (Presents[xy] != null)
                                    SetPresent(node, xy, null);
                        break;

                    case BoardSequenceType.不显示:
                        break;

                    // Any enum value without a case throws.
                    default: throw Gbl.Exception();
                }
            }

            void On设置后续提示(GameNode node)
            {
                // 提示变化图 labels children only when there are at least two, 总是提示 whenever there is
                // at least one; passes and non-move children never get a label.
                switch (BoardNextPrompt)
                {
                    case BoardNextPromptType.提示变化图:
                        if (node.Nexts.Count <= 1)
                            break;
                        foreach (GameNode n in node.Nexts.Where(n => n.IsStandard && !n.Xy.IsPass))
                            SetPresent(node, n.Xy, "LB:" + VarChar(n));
                        break;

                    case BoardNextPromptType.总是提示:
                        if (node.Nexts.Count <= 0)
                            break;
                        foreach (GameNode n in node.Nexts.Where(n => n.IsStandard && !n.Xy.IsPass))
                            SetPresent(node, n.Xy, "LB:" + VarChar(n));
                        break;

                    case BoardNextPromptType.不提示:
                        break;

                    default: throw Gbl.Exception();
                }
            }

            void On清除上一手的序列标记(GameNode curr)
            {
                // Nothing is cleared when there is no earlier move or when it was a pass, because
                // a pass put no label on the board.
                var prevNode = curr.PrevStandard;
                if (prevNode == null || prevNode.Xy.IsPass)
                    return;

                switch (BoardSequence)
                {
                    case BoardSequenceType.使用表情指示最后一手:
                    case BoardSequenceType.使用数字指示最后一手:
                        SetPresent(curr, prevNode.Xy, null);
                        break;

                    case BoardSequenceType.显示所有棋子顺序:
                        // The numbers of earlier moves are removed only when curr starts a
                        // variation; 显示所有棋子顺序WP keeps them in every case.
                        if (curr.Is变化图的第一手)
                            foreach (var n in prevNode.CurrentAndPrevList当前序列.Where(n => n.IsStandard && !n.Xy.IsPass))
                                if (Presents[n.Xy] != null)
                                    SetPresent(curr, n.Xy, null);
                        break;

                    case BoardSequenceType.不显示:
                    case BoardSequenceType.显示所有棋子顺序WP:
                        break;

                    default: throw Gbl.Exception();
                }
            }

            void On清除上一手的后续提示(GameNode curr)
            {
                // Removes the letters that the nearest move or root put on its children's points,
                // recording the removal on curr so it is undone when leaving curr.
                var parsN = curr.PrevStandardOrRoot;
                if (parsN == null)
                    return;

                switch (BoardNextPrompt)
                {
                    case BoardNextPromptType.不提示:
                        return;

                    case BoardNextPromptType.提示变化图:
                        if (parsN.Nexts.Count <= 1)
                            return;
                        foreach (var n in parsN.Nexts.Where(n => n.IsStandard && !n.Xy.IsPass))
                            SetPresent(curr, n.Xy, null);
                        break;

                    case BoardNextPromptType.总是提示:
                        foreach (var n in parsN.Nexts.Where(n => n.IsStandard && !n.Xy.IsPass))
                            SetPresent(curr, n.Xy, null);
                        break;

                    default: throw Gbl.Exception();
                }
            }

            void ClearPresents(GameNode node)
            {
                node.Presents.Clear();
                node.Backward.Presents.Clear();

                foreach (GameNode n in node.Nexts)
                    ClearPresents(n);
            }

            /// <summary>
            /// Depth-first replay in which the live Presents map always matches the position at the
            /// node being visited.
            /// </summary>
            void InitPresents(GameNode node)
            {
                if (node.IsStandard)
                {
                    On清除上一手的后续提示(node);
                    On清除上一手的序列标记(node);
                    if (!node.Xy.IsPass)
                    {
                        On设置序列标记(node);
                        On设置后续提示(node);
                    }
                }
                else if (node.IsRoot)
                {
                    On设置后续提示(node);
                }

                // Captures the live map at the current node; RebuildPresents restores it
                // afterwards.
                if (node.IsCurrent)
                {
                    InitPresents_CurrentStatus = new Mark(Presents);
                }

                if (node.Nexts.Count == 0)
                    return;

                if (node.Nexts.Count == 1)
                {
                    InitPresents(node.Next);
                    return;
                }

                // Saved before a branch point so that every branch after the first starts from the
                // parent's labels instead of the ones left by its previous sibling.
                var orgPresents = new Mark(Presents);

                foreach (GameNode n in node.Nexts)
                {
                    if (node.Nexts.IndexOf(n) > 0)
                    {
                        Presents.Clear();
                        Presents.AddRange(orgPresents);
                    }
                    InitPresents(n);
                }
            }

            void ChangePresents_调整上一手的后续提示(GameNode curr)
            {
                var parsN = curr.PrevStandardOrRoot;

                var prompt = BoardNextPrompt;
                // With more than two children, letters for the older siblings already exist, so
                // only the new child needs adding, as in 总是提示.
                if (prompt == BoardNextPromptType.提示变化图 && parsN.Nexts.Count > 2)
                    prompt = BoardNextPromptType.总是提示;

                switch (prompt)
                {
                    case BoardNextPromptType.不提示:
                        return;

                    case BoardNextPromptType.提示变化图:
                        if (parsN.Nexts.Count <= 1)
                            return;
                        // With exactly two children, the parent receives a letter for each. Each
                        // sibling other than curr records that, when it is entered, the point of
                        // curr is cleared, with that sibling's letter as the key to restore.
                        foreach (var n in parsN.Nexts.Where(n => n.IsStandard && !n.Xy.IsPass))
                        {
                            var key = "LB:" + VarChar(n);
                            SetPresent(parsN, n.Xy, key);
                            if (n != curr)
                                SetPresentCore(n, curr.Xy, null, key);
                        }
                        break;

                    case BoardNextPromptType.总是提示:
                        if (!curr.IsStandard || curr.Xy.IsPass)
                            break;
                        {
                            var key = "LB:" + VarChar(curr);
                            // The parent receives the new letter only when curr is its direct
                            // child; each other move sibling records clearing that point.
                            if (curr.Prev == parsN)
                                SetPresent(parsN, curr.Xy, key);
                            foreach (var n in parsN.NextStandardNodes.Where(n => !n.Xy.IsPass && n != curr))
                                SetPresentCore(n, curr.Xy, null, key);
                        }
                        break;

                    default: throw Gbl.Exception();
                }
            }

            void CreateStandardNode_ChangePresents(GameNode node)
            {
                // The parent's prompts are adjusted first, then the previous labels are cleared
                // and this node's own labels set, all recorded on the new node.
                ChangePresents_调整上一手的后续提示(node);
                On清除上一手的后续提示(node);  // 如果原来是变化就不清除了
                On清除上一手的序列标记(node);  // 如果原来是变化就不清除了
                if (!node.Xy.IsPass)
                {
                    On设置序列标记(node);
                    On设置后续提示(node);
                }
            }

            public void On删除后续着手时调整后续标记(GameNode curr)
            {
                // Uses the first child as the node the clearing is recorded on; only the effect on
                // the live board matters here, because the children are dropped next.
                On清除上一手的后续提示(curr.Next);
            }

            public void PlayNode(GameNode next)
            {
                // Stones first, then the node's other recorded contents.
                PlayStones(next);
                Extend_Methods.AdjustMisc(this, next);
            }

            public void UndoNode(GameNode curr)
            {
                UndoStones(curr);
                // The stones are reverted first; the Backward record then restores marks, comment,
                // drawings and labels.
                Extend_Methods.AdjustMisc(this, curr.Backward);
            }

            void PlayStones(GameNode next)
            {
                if (next.IsStandard)
                    PlayMove(next.Move);
                else
                    PlaySetup(next);
            }

            void UndoStones(GameNode curr)
            {
                if (curr.IsStandard)
                    UndoMove(curr.Move);
                else
                    UndoSetup(curr);
            }

            void PlaySetup(GameNode node)
            {
                foreach (SetupMove s in node.Setups)
                {
                    // Setup entries at the pass coordinate are skipped; undo writes back the OrgSt
                    // stored in each entry.
                    if (!s.Xy.IsPass)
                        this[s.Xy] = s.St;
                }
            }

            void UndoSetup(GameNode node)
            {
                foreach (SetupMove s in node.Setups)
                {
                    if (!s.Xy.IsPass)
                        this[s.Xy] = s.OrgSt;
                }
            }
        }
    }
}
