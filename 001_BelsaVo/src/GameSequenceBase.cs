/*
 * Keeps a cursor, Current, in a tree of game nodes and moves it forward, back, across variations
 * or to any node. Each step calls the subclass hooks OnBoardPlayNode or OnBoardUndoNode, so board
 * state follows the cursor. Moves between arbitrary nodes are planned as path strings by
 * GetSequencePath and replayed one step at a time by RunSequencePath. ListChanged and most
 * CurrentPropertyChanged raises also set Modified, which fires ModifyChanged only when its value
 * flips. EmbeddedResKeys walks the whole tree from Root to collect resource keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BelsaVo
{
    public abstract class GameSequenceBase<NODE> where NODE : GameNodeBase<NODE>
    {
        protected abstract void OnBoardPlayNode(NODE next);
        protected abstract void OnBoardUndoNode(NODE curr);

        public abstract string SgfText { get; }
        public abstract bool ReadOnly { get; }
        public abstract NODE Root { get; }

        bool modified;
        public bool Modified
        {
            get { return modified; }
            set
            {
                // Only a real change of value fires ModifyChanged, so setting true twice raises it
                // once.
                if (modified != value)
                {
                    modified = value;
                    if (ModifyChanged != null)
                    {
                        ModifyChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event EventHandler ModifyChanged;

        public NODE Current { get; protected set; }

        /// <summary>
        /// Only swaps the cursor and raises CurrentChanged; it calls neither board hook, so the
        /// caller must already have brought the board in line with the new node.
        /// </summary>
        public void SetCurrent(NODE val, CurrentChangedType type)
        {
            // Setting the node that is already current does nothing and raises no event.
            if (this.Current == val) return;
            NODE old = this.Current;
            this.Current = val;
            this.RaiseCurrentChanged(type, old);
        }

        public event Action<CurrentChangedType, NODE, NODE> CurrentChanged;
        public void RaiseCurrentChanged(CurrentChangedType type, NODE old)
        {
            if (this.ShouldRaiseCurrentChanged && CurrentChanged != null)
            {
                CurrentChanged(type, old, this.Current);
            }
        }

        public event Action<ListChangedType, NODE> ListChanged;
        public void RaiseListChanged(ListChangedType type, NODE item, bool setModifiedFlag = true)
        {
            // List edits count as changes by default; pass false for edits that must not mark the
            // sequence modified.
            if (setModifiedFlag)
            {
                this.Modified = true;
            }
            if (ListChanged != null)
            {
                ListChanged(type, item);
            }
        }

        public event Action<NODE, CurrentPropertyChangedType, XY> CurrentPropertyChanged;
        public void RaiseCurrentPropertyChanged(CurrentPropertyChangedType type, XY xy)
        {
            if (CurrentPropertyChanged != null)
            {
                CurrentPropertyChanged(this.Current, type, xy);
            }
            // The event has already fired by this point; every type except Present also marks the
            // sequence modified.
            if (type != CurrentPropertyChangedType.Present)
            {
                this.Modified = true;
            }
        }

        protected void ClearAllBindingEvents()
        {
            // Drops every subscriber of all four events at once.
            ModifyChanged = null;
            CurrentChanged = null;
            ListChanged = null;
            CurrentPropertyChanged = null;
        }

        public GameInfoBase Info { get; protected set; }

        public bool HasNext { get { return this.Current.Nexts.Count > 0; } }

        public void OnMouseWheel(int delta)
        {
            // Converts the raw wheel delta to notches of 120, truncating toward zero. A delta of
            // -240 gives two steps forward, and a delta smaller than 120 in size does nothing.
            delta /= 120;
            while (delta != 0)
            {
                if (delta < 0)
                {
                    delta++;
                    // A step that cannot be taken, at the last node or at the root, is skipped
                    // rather than thrown, yet still uses up a notch.
                    if (this.Current.HasNext)
                    {
                        this.MoveNext();
                    }
                }
                else
                {
                    delta--;
                    if (this.Current.Prev != null)
                    {
                        this.MovePrev();
                    }
                }
            }
        }

        public bool InBeginPosition { get { return this.Current.IsRoot; } }

        public void MoveToBegin()
        {
            while (!this.InBeginPosition)
            {
                this.MovePrev();
            }
        }

        public void MovePrev()
        {
            if (this.Current.IsRoot)
            {
                // Throws through Gbl.Exception at the root, since there is no previous node.
                throw Gbl.Exception("在对局开始的地方，不能再移到前一手");
            }
            // The undo hook runs while Current is still the node being left, and only then does
            // the cursor move to its parent.
            this.OnBoardUndoNode(this.Current);
            this.SetCurrent(this.Current.Prev, CurrentChangedType.MovePrev);
        }

        public void MoveNext()
        {
            if (this.Current.Next == null)
            {
                throw Gbl.Exception("在对局进程最后的地方，不能再移到后一手");
            }
            // The board applies the next node before Current moves onto it, mirroring the order in
            // MovePrev.
            this.OnBoardPlayNode(this.Current.Next);
            this.SetCurrent(this.Current.Next, CurrentChangedType.MoveNext);
        }

        /// <summary>
        /// Cycles to the next sibling branch. It climbs from Current to the nearest ancestor where
        /// the path left through a child other than the first, then moves to that ancestor's
        /// following child, or back to the ancestor itself when that child was the last. Example:
        /// from root.Nexts[0].Nexts[1].Nexts[0] the climb stops at root.Nexts[0] with index 1. With
        /// two children it moves to root.Nexts[0]; with three it moves to root.Nexts[0].Nexts[2].
        /// </summary>
        public void MoveNextVariation()
        {
            NODE node = default(NODE);
            int index = 0;
            if (!this.Current.IsRoot)
            {
                node = this.Current;
                while (true)
                {
                    index = node.Prev.Nexts.IndexOf(node);
                    // Stops without moving if a node is not found among its parent's children.
                    if (index < 0) return;
                    node = node.Prev;
                    if (index > 0) break;
                    if (node.IsRoot)
                    {
                        // A path made only of first children up to the root leaves no branch point
                        // to cycle from.
                        node = default(NODE);
                        break;
                    }
                }
            }

            if (node != null)
            {
                if (index == node.Nexts.Count - 1)
                {
                    this.MoveCurrentTo(node);
                    return;
                }
                this.MoveCurrentTo(node.Nexts[index + 1]);
                return;
            }

            // At the root or on a main line, enters Current's second child when it has variations.
            if (this.Current.HasVariation)
            {
                this.MoveNextVariation(1);
            }
        }

        public void MoveNextVariation(int ptr)
        {
            // ptr indexes Current.Nexts directly, so it must be in range.
            NODE next = this.Current.Nexts[ptr];
            this.MoveNextVariation(next);
        }

        public void MoveNextVariation(NODE next)
        {
            // A node that is not a child of Current is ignored without error.
            if (!this.Current.Nexts.Contains(next)) return;
            this.OnBoardPlayNode(next);
            this.SetCurrent(next, CurrentChangedType.MoveNext);
        }

        public NODE MoveNextRandomVariation()
        {
            // Returns the node moved to, or null when NextRandom gives none.
            NODE next = this.Current.NextRandom;
            if (next != null)
            {
                this.MoveNextVariation(next);
            }
            return next;
        }

        public void MoveToEnd()
        {
            while (this.Current.Next != null)
            {
                this.MoveNext();
            }
        }

        public void MoveCurrentTo(NODE objCurrent)
        {
            // Each step of the path goes through MovePrev, MoveNext or MoveNextVariation, so every
            // intermediate node is undone or played and CurrentChanged fires per step. The same
            // node gives a null path and no move.
            string path = GetSequencePath(this.Current, objCurrent);
            this.RunSequencePath(path);
        }

        /// <summary>
        /// Yields the nodes along the path from current to objNode, excluding the start, without
        /// moving Current. Evaluation is lazy, so the path is computed on first enumeration.
        /// </summary>
        public IEnumerable<NODE> GetSequenceNodes(NODE current, NODE objNode)
        {
            string path = GetSequencePath(current, objNode);
            if (path == null) yield break;
            foreach (char c in path)
            {
                if (c == 'B')
                {
                    current = current.Prev;
                }
                else
                {
                    // Each non-B character decodes as a child index by subtracting '0', matching
                    // how GetSequenceTo_DownDirection encodes it.
                    int i = c - '0';
                    current = current.Nexts[i];
                }
                yield return current;
            }
        }

        public void RunSequencePath(string path)
        {
            if (path == null) return;
            foreach (char c in path)
            {
                if (c == 'B')
                {
                    this.MovePrev();
                }
                else
                {
                    int i = c - '0';
                    // Child 0 goes through MoveNext; other indices select a variation.
                    if (i == 0)
                        this.MoveNext();
                    else
                        this.MoveNextVariation(i);
                }
            }
        }

        /// <summary>
        /// The path holds one 'B' per step up to a parent, then one character per child index going
        /// down, and descendants are tried before climbing. Example: from a node to its parent's
        /// second child the path is "B1".
        /// </summary>
        public static string GetSequencePath(NODE src, NODE obj)
        {
            if (object.ReferenceEquals(src, obj)) return null;
            string path = GetSequenceTo_DownDirection(src, obj);
            if (path == null)
            {
                path = GetSequenceTo_UpDirection(src, obj);
            }
            return path;
        }

        static string GetSequenceTo_UpDirection(NODE src, NODE obj)
        {
            NODE prev = src.Prev;
            // Reaching the target as the direct parent ends the path with a single B. Running out
            // of parents means obj was not found, and null comes back.
            if (prev == obj) return "B";
            if (prev == null) return null;
            // Searches the parent's whole subtree before climbing further, so the nearest ancestor
            // whose subtree holds obj supplies the path.
            string path = GetSequenceTo_DownDirection(prev, obj);
            if (path == null)
            {
                path = GetSequenceTo_UpDirection(prev, obj);
            }
            if (path == null) return null;
            return "B" + path;
        }

        static string GetSequenceTo_DownDirection(NODE src, NODE obj)
        {
            // Depth-first search in child order; the first match wins, and each level prepends its
            // child index written as the character i + '0'.
            for (int i = 0; i < src.Nexts.Count; i++)
            {
                NODE next = src.Nexts[i];
                if (next == obj) return i.ToString();
                string path = GetSequenceTo_DownDirection(next, obj);
                if (path != null)
                {
                    return ((char)(i + '0')).ToString() + path;
                }
            }
            return null;
        }

        public List<ResKey> EmbeddedResKeys
        {
            get
            {
                // A fresh list is built on every read by walking the tree from Root in preorder.
                List<ResKey> list = new List<ResKey>();
                MakeResKeyCore(this.Root, list);
                return list;
            }
        }

        static void MakeResKeyCore(NODE node, List<ResKey> list)
        {
            // Sound keys are deduplicated with Contains and picture keys by matching RID. Only
            // pictures that have an Rk entry are considered.
            if (node.Snd != null && !list.Contains((ResKey)node.Snd))
            {
                list.AddCore((ResKey)node.Snd);
            }
            foreach (PicNodeItem item in node.Pictures.Where(p => p["Rk"] != null))
            {
                ResKey rk = (ResKey)item["Rk"];
                if (list.Find(e => e.RID == rk.RID) == null)
                {
                    list.AddCore(rk);
                }
            }
            foreach (NODE next in node.Nexts)
            {
                MakeResKeyCore(next, list);
            }
        }

        /// <summary>
        /// Subclasses can clear this to move Current without notifying CurrentChanged subscribers.
        /// </summary>
        protected bool ShouldRaiseCurrentChanged = true;

        protected GameSequenceBase()
        {
        }
    }
}
