/*
 * A list that also keeps a cursor: a current element and its index, kept in step and announced
 * through CurrentChanged. Navigation moves the index through the CurrentPos setter, which looks up
 * the element and raises the event. The Current setter works the other way round, finding the
 * index of a given element. Changes reported to OnCollectionChanged move the cursor: an added item
 * becomes current, a removal keeps or replaces it, and any other change clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace BelsaVo
{
    public class GsListBase<T> : List<T>
    {
        /// <summary>
        /// -1 means there is no current element, and current is then default(T).
        /// </summary>
        int currentPos = -1;

        T current = default(T);

        public T Current
        {
            get { return current; }
            set
            {
                if (object.ReferenceEquals(current, value))
                    return;
                // Null is accepted and clears the selection; a non-null value must already be in
                // the list.
                if (value != null && !this.Contains(value))
                    throw Gbl.Exception("对局 Game: " + value + "\r\n不属于当前的列表集。");
                current = value;
                // With duplicates, IndexOf gives the index of the first equal element.
                currentPos = this.IndexOf(current);
                OnCurrentChanged();
            }
        }

        public int CurrentPos
        {
            get
            {
                return currentPos;
            }
            set
            {
                if (CurrentPos == value)
                    return;
                currentPos = value;
                if (value < 0)
                    current = default(T);
                else
                {
                    if (value >= this.Count)
                        throw Gbl.Exception();
                    current = this[value];
                }
                OnCurrentChanged();
            }
        }

        public bool HasPrev
        {
            get
            {
                return CurrentPos > 0;
            }
        }

        public bool HasNext
        {
            get
            {
                return CurrentPos < this.Count - 1;
            }
        }

        public void GotoBegin()
        {
            // Needs a non-empty list, because on an empty one index 0 fails the range check and
            // throws. GotoEnd on an empty list instead sets -1 and clears the cursor.
            CurrentPos = 0;
        }

        public void GotoEnd()
        {
            CurrentPos = this.Count - 1;
        }

        public bool GotoNext()
        {
            // From -1 this moves to index 0; on an empty list -1 equals Count - 1, so it returns
            // false.
            if (CurrentPos == Count - 1)
                return false;
            CurrentPos++;
            return true;
        }

        public bool GotoNextOrNull()
        {
            if (CurrentPos == Count - 1)
            {
                // Running past the last element clears the cursor instead of stopping there.
                CurrentPos = -1;
                return false;
            }
            CurrentPos++;
            return true;
        }

        public bool GotoPrev()
        {
            if (currentPos < 0)
                throw Gbl.Exception();
            if (currentPos == 0)
                return false;
            CurrentPos--;
            return true;
        }

        public event Action<T> CurrentChanged;

        protected virtual void OnCurrentChanged()
        {
            Gbl.Call(CurrentChanged, current);
        }

        public override void OnCollectionChanged(T item, CollectionChangeAction action)
        {
            base.OnCollectionChanged(item, action);
            if (action == CollectionChangeAction.Add)
            {
                Current = item;
                return;
            }
            if (action == CollectionChangeAction.Remove)
            {
                if (currentPos < 0)
                    return;
                int p = IndexOf(current);
                // The current element is still in the list, so only its index is corrected, with
                // no event.
                if (p >= 0)
                    currentPos = p;
                else if (Count == 0)
                    CurrentPos = -1;
                else
                {
                    // The current element was removed, so the same index is kept but clamped to
                    // the new end. For example, with [a,b,c] and c current at 2, removing c picks
                    // b at index 1.
                    currentPos = Math.Min(currentPos, this.Count - 1);
                    current = this[currentPos];
                    OnCurrentChanged();
                }
            }
            else
                CurrentPos = -1;
        }

        public void RemoveCurrent()
        {
            if (currentPos < 0)
                return;
            if (!this.Remove(current))
                return;
            if (Count == 0)
            {
                Current = default(T);
                return;
            }
            // If the last element was removed, the new last one becomes current; otherwise the
            // element that moved into the freed slot does. For example, removing b from [a,b,c]
            // selects c.
            if (currentPos == this.Count)
                Current = this[Count - 1];
            else
                Current = this[currentPos];
        }

        public void InsertBefore(T t)
        {
            if (Current == null)
                throw Gbl.Exception();
            Insert(CurrentPos, t);
        }

        public void InsertAfter(T t)
        {
            if (Current == null)
                throw Gbl.Exception();
            Insert(CurrentPos + 1, t);
        }
    }
}
