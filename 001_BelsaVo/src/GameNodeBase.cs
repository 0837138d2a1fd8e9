/*
 * Keeps an editable game tree in which each node stores its own forward changes (stones in
 * Freehands, Marks, Pictures) and, in Backward, the entries that undo them, while BoardMisc holds
 * the board state the edits apply to. An edit updates the node's own record and its Backward
 * entry, hands the change down to child nodes so later moves still undo correctly, updates
 * BoardMisc, and last raises a change notice. Propagation passes through non-standard children
 * recursively and stops at standard ones, which absorb the change in their own records.
 * GameNodeBase<NODE> adds the tree links: Prev, the ordered Nexts whose first entry is the main
 * line, and the owning Game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo
{
    /// <summary>
    /// 棋局的一个坐标
    /// </summary>
    public abstract class GameNodeBase : NodeMisc
    {
        /// <summary>
        /// Undo record for this node: each entry added to the node's own Freehands or Marks gets a
        /// counterpart here that restores the earlier board state.
        /// </summary>
        public NodeMisc Backward = new NodeMisc();
        public NameObjectCollection<string> UnsupportProperties = new NameObjectCollection<string>();
        /// <summary>
        /// Zero means unset; TotalDuration counts such a node as 6.
        /// </summary>
        public int Duration;

        private string name;

        private string snd;
        public object Tag;

        public abstract IBoardMisc BoardMisc { get; }

        public abstract bool IsStandard { get; }

        #region 方法

        #region on

        /// <summary>
        /// 修改棋子，在子节点中调用，所以不能放在 Board 类
        /// </summary>
        protected abstract void OnFreehandChanging添加后调整后续着手(string fh);
        protected abstract void OnFreehandChanging移除后调整后续着手(string fh);

        #region Mark

        protected abstract void OnMarkChanging调整后续着手(string key, XY xy);

        #endregion Mark

        public abstract void OnPropertyChanged(CurrentPropertyChangedType type, XY xy);

        #endregion

        #endregion
        #region 属性

        /// <summary>
        /// 着手的手名：白1、Ｂ２。如果值为 null 则表示没有提供这个属性。
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // Unchanged values raise nothing; the Pass coordinate is sent as position, as for
                // every change here except marks, which send the marked point.
                if (name == value) return;
                name = value;
                OnPropertyChanged(CurrentPropertyChangedType.Name, XY.Pass);
            }
        }

        /// <summary>
        /// 获取或设置当前着手位置的音效信息
        /// </summary>
        public string Snd
        {
            get { return snd; }
            set
            {
                if (snd == value) return;
                snd = value;
                OnPropertyChanged(CurrentPropertyChangedType.Snd, XY.Pass);
            }
        }

        public void SetComment(string val)
        {
            if (Comment != val)
            {
                Comment = val;
                OnPropertyChanged(CurrentPropertyChangedType.Comment, XY.Pass);
            }
        }

        public bool HasSnd
        {
            get { return Snd != null; }
        }

        #endregion

        #region AddFreehand / ClearFreehand / RemoveFreehand

        /// <summary>
        /// The stone is recorded forward, then as an "r:" removal in Backward, then pushed to the
        /// children, then placed on the board.
        /// </summary>
        public void AddFreehand(string sgfVal)
        {
            Freehands.Add(sgfVal);
            Backward.Freehands.Add("r:" + sgfVal);
            OnFreehandChanging添加后调整后续着手(sgfVal);
            BoardMisc.Freehands.Add(sgfVal);
            OnPropertyChanged(CurrentPropertyChangedType.Freehand, XY.Pass);
        }

        /// <summary>
        /// 修正手数。最后自动更新图像。
        /// 并且要修正第一步为黑棋的情形。
        /// 黑形状1 -> 黑形状1、白先  -> 黑形状1、白先、黑FG
        /// （参考棋经会通1048 #479 - #474）
        /// </summary>
        public void RemoveFreehand(string sgfVal, bool is自动清除 = false)
        {
            // Stones not on the board are ignored.
            if (!BoardMisc.Freehands.Contains(sgfVal)) return;
            //current
            string rm_r = is自动清除 ? "r:" : "R:";
            // A stone this node added itself is simply dropped with its undo entry; otherwise the
            // removal is recorded with the "r:" (automatic) or "R:" prefix and Backward gets the
            // plain stone back so it reappears on undo.
            if (Freehands.Remove(sgfVal)) //标准子
                Backward.Freehands.Remove(rm_r + sgfVal);
            else
            {
                Freehands.Add(rm_r + sgfVal);
                Backward.Freehands.Add(sgfVal);
            }

            OnFreehandChanging移除后调整后续着手(sgfVal);
            BoardMisc.Freehands.Remove(sgfVal);
            OnPropertyChanged(CurrentPropertyChangedType.Freehand, XY.Pass);
        }

        public void ClearFreehand()
        {
            if (BoardMisc.Freehands.Count == 0) return;
            // Copied first because RemoveFreehand removes from BoardMisc.Freehands while the loop
            // runs.
            foreach (var item in BoardMisc.Freehands.ToArray())
            {
                RemoveFreehand(item);
                BoardMisc.Freehands.Remove(item);
            }
            ;
            OnPropertyChanged(CurrentPropertyChangedType.Freehand, XY.Pass);
        }

        public void ClearPictures()
        {
            if (BoardMisc.Pictures.Count == 0) return;
            foreach (var pbd in BoardMisc.Pictures.ToArray())
            {
                // SingleOrDefault throws if more than one of this node's pictures has the key;
                // board pictures this node did not add are left as they are.
                var item = Pictures.SingleOrDefault(p => p.ContainsKey(pbd.Key));
                if (item != null)
                {
                    Pictures.Remove(item);
                    Backward.Pictures.AddCore(pbd.CreateBackwardItem(null));
                }
            }
            OnPropertyChanged(CurrentPropertyChangedType.Picture, XY.Pass);
        }
        #endregion

        #region Mark

        public void AddMark(string key, XY xy)
        {
            // The board's current mark at the point is what Backward restores on undo; adding the
            // same mark again is a no-op.
            string old_key = BoardMisc.Marks[xy];
            if (old_key == key) return;
            // With no mark of its own here, the node records the new key and keeps the old board
            // key for undo; an existing entry of its own is just replaced, leaving Backward
            // untouched.
            if (!Marks.Contains(xy))
            {
                Marks.Add(key, xy);
                Backward.Marks.Add(old_key, xy);
            }
            else if (Marks.GetKey(xy) == null)
            {
                Marks[xy] = key;
            }
            else if (Marks.Contains(xy) && old_key != key)
            {
                Marks.Remove(xy);
                Marks.Add(key, xy);
            }
            else
            {
                string b_key = Backward.Marks.GetKey(xy);
                if (b_key != key)
                {
                    Marks.Remove(xy);
                    Backward.Marks.Remove(xy);
                }
                else
                {
                    Marks[xy] = key;
                }
            }
            OnMarkChanging调整后续着手(key, xy);
            BoardMisc.Marks[xy] = key;

            OnPropertyChanged(CurrentPropertyChangedType.Mark, xy);
        }

        /// <summary>
        /// 取消一个子的标记；如果是自动清除则不用输入 key
        /// </summary>
        public void RemoveMark(XY xy, bool is自动清除 = false)
        {
            // Undoing the node's own mark removes both entries; otherwise a removal is recorded
            // ("RM", or null when automatic) with the old board key kept for undo.
            string key = BoardMisc.Marks[xy];
            string key1 = is自动清除 ? null : "RM";
            if (Marks.Contains(xy))
            {
                Marks.Remove(xy);
                Backward.Marks.Remove(xy);
            }
            else
            {
                Marks.Add(key1, xy);
                Backward.Marks.Add(key, xy);
            }
            OnMarkChanging调整后续着手(key1, xy);
            BoardMisc.Marks[xy] = null;
            OnPropertyChanged(CurrentPropertyChangedType.Mark, xy);
        }

        /// <summary>
        /// 去掉所有的标记
        /// </summary>
        public void ClearMark()
        {
            // Ends because every point in Marks takes the branch in RemoveMark that removes it, so
            // the count drops by one each pass.
            while (Marks.Count > 0)
                RemoveMark(Marks[0].Xy, true);
        }

        #endregion

        #region AddLabel

        public void AddLabel(XY xy, string val)
        {
            // Labels are stored as marks whose key is the text prefixed with "LB:".
            AddMark("LB:" + val, xy);
        }

        #endregion

        public override string ToString()
        {
            string ret = base.ToString();
            if (Name != null)
                ret = "(Name=" + Name + ")" + ret;
            if (HasSnd)
                ret += "(Snd=" + Snd + ")";
            if (Duration != 0)
                ret = ret + "(Duration=" + Duration + ")";
            if (Tag != null)
                ret = ret + "(Tag=" + Tag + ")";
            return ret;
        }

    }

    /// <summary>
    /// Node 泛指 SgfNode、StoryNode
    /// </summary>
    public abstract class GameNodeBase<NODE> : GameNodeBase where NODE : GameNodeBase<NODE>
    {
        GameSequenceBase<NODE> _Game;
        public GameSequenceBase<NODE> Game
        {
            get { return _Game; }
            protected set { _Game = value; }
        }
        List<NODE> nexts = new List<NODE>();

        public bool IsRoot
        {
            get { return Prev == null; }
        }

        public bool IsCurrent
        {
            get { return Game.Current == this; }
        }

        /// <summary>
        /// Linking to prev makes this node prev's last child and gives it prev's Game; a root (null
        /// prev) has no Game until the subclass sets one.
        /// </summary>
        public GameNodeBase(NODE prev)
        {
            if (prev != null)
            {
                Prev = prev;
                Game = prev.Game;
                prev.Nexts.Add((NODE)this);
            }
        }

        NODE _Prev;
        public NODE Prev
        {
            get { return _Prev; }
            protected set
            {
                _Prev = value;
            }
        }

        public List<NODE> Nexts
        {
            get { return nexts; }
        }

        public NODE NextRandom
        {
            get
            {
                if (Nexts.Count == 0)
                    return default(NODE);
                return Nexts[Gbl.Rand(Nexts.Count)];
            }
        }

        /// <summary>
        /// The first child is the main line; a leaf returns null.
        /// </summary>
        public NODE Next
        {
            get
            {
                if (nexts.Count == 0)
					return default(NODE);
                return nexts[0];
            }
        }

        public bool HasNext
        {
            get { return nexts.Count > 0; }
        }

        public int TotalDuration
        {
            get
            {
                // Sums along the path to the root, which adds 0. Example: root, then A with
                // Duration 0, then B with Duration 10: B gives 0 + 6 + 10 = 16.
                if (Prev != null)
                    return Prev.TotalDuration + (Duration == 0 ? 6 : Duration);
                return 0;
            }

        }

        public bool Is变化图的第一手
        {
            get
            {
                // True when this node is not its parent's first child; otherwise climbs until the
                // parent is the root or a standard node. Prev is dereferenced, so this must not be
                // called on the root.
                if (this.Prev.Nexts.IndexOf((NODE)this) > 0)
                    return true;

                if (Prev.IsRoot || Prev.IsStandard)
                    return false;
                return Prev.Is变化图的第一手;
            }
        }

        public bool HasVariation
        {
            get { return Nexts.Count > 1; }
        }

        #region Forc

        #region 调整后续着手

        public override void OnPropertyChanged(CurrentPropertyChangedType type, XY xy)
        {
            // Only the game's current node notifies, so edits to other nodes raise nothing.
            if (IsCurrent)
                Game.RaiseCurrentPropertyChanged(type, xy);
        }

        protected override void OnFreehandChanging添加后调整后续着手(string fh)
        {
            foreach (NODE next in Nexts)
            {
                // A standard child ends the chain: it gets an "r:" entry removing the new stone
                // and a backward entry restoring it; other children pass the change to their own
                // children.
                if (next.IsStandard)
                {
                    next.Freehands.AddCore("r:" + fh);
                    next.Backward.Freehands.AddCore(fh);
                }
                else
                {
                    next.OnFreehandChanging添加后调整后续着手(fh);
                }
            }
        }

        protected override void OnFreehandChanging移除后调整后续着手(string fh)
        {
            foreach (NODE next in Nexts)
            {
                // Matches an entry whose stone text starts after a two-character prefix, such as
                // "R:dd" for "dd"; that earlier removal is now redundant, so it and its undo entry
                // are dropped and the chain stops there.
                string key = next.Freehands.SingleOrDefault(f => f.IndexOf(fh) == 2);
                if (key != null)
                {
                    next.Freehands.Remove(key);
                    next.Backward.Freehands.Remove(fh);
                }
                else if (next.IsStandard)
                {
                    next.Freehands.Remove("r:" + fh);
                    next.Backward.Freehands.Remove(fh);
                }
                else
                {
                    next.OnFreehandChanging移除后调整后续着手(fh);
                }
            }
        }
        #endregion

        #region Mark

        protected override void OnMarkChanging调整后续着手(string key, XY xy)
        {
            foreach (NODE next in Nexts)
            {
                // A child that already restores a mark here now restores the new key; a standard
                // child without one gets a null mark and an undo entry holding the key, and other
                // children recurse.
                string v = next.Backward.Marks.GetKey(xy);
                if (v != null)
                    next.Backward.Marks[xy] = key;
                else if (next.IsStandard)
                {
                    var i = next.Backward.Marks.GetItem(xy);
                    if (i == null)
                    {
                        next.Marks.Add(null, xy);
                        next.Backward.Marks.Add(key, xy);
                    }
                    else
                        next.Backward.Marks[xy] = key;
                }
                else
                {
                    next.OnMarkChanging调整后续着手(key, xy);
                }
            }
        }

        #endregion

        #endregion

    }
}
