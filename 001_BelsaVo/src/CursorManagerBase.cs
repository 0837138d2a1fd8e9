/*
 * Keeps the requested cursor kind plus two nesting counters, one for the application-starting
 * state and one for the wait state. The subclass redraws the pointer through Inva whenever the
 * visible state may change. Setting Current calls Inva only on a real change. The counters call it
 * only when they move between zero and one, so nested Set/End pairs redraw only at the outermost
 * edges.
 */
using System.Windows.Forms;

namespace BelsaVo
{
    public abstract class CursorManagerBase
    {
        /// <summary>
        /// Depth of SetStarting calls not yet matched by EndStarting; it never goes below zero.
        /// </summary>
        protected int StartingCount;
        protected int WaitCount;

        CursorType current;

        /// <summary>
        /// Subclasses implement this to put the cursor that matches Current and the two counts on
        /// screen.
        /// </summary>
        protected abstract void Inva();

        public CursorType Current
        {
            get
            {
                return current;
            }
            set
            {
                if (current != value)
                {
                    current = value;
                    Inva();
                }
            }
        }

        public bool IsDefault
        {
            get
            {
                return StartingCount == 0 && WaitCount == 0 && Current == CursorType.Default;
            }
        }

        public bool IsWait
        {
            get
            {
                return WaitCount > 0;
            }
        }

        public void SetDefault()
        {
            Current = CursorType.Default;
        }

        public void SetHand()
        {
            Current = CursorType.Hand;
        }

        public void SetSpecial(CursorType type)
        {
            Current = type;
        }

        public static void Hide()
        {
            System.Windows.Forms.Cursor.Hide();
        }

        public static void Show()
        {
            System.Windows.Forms.Cursor.Show();
        }

        public void SetStarting()
        {
            StartingCount++;
            if (StartingCount == 1)
            {
                Inva();
            }
        }

        public void EndStarting()
        {
            // An extra End at zero is ignored, so a stray EndStarting cannot cancel a later
            // SetStarting. For example, Set, Set, End, End redraws only on the first Set and the
            // last End.
            if (StartingCount == 0)
            {
                return;
            }
            StartingCount--;
            if (StartingCount == 0)
            {
                Inva();
            }
        }

        public virtual void SetWait()
        {
            WaitCount++;
            if (WaitCount == 1)
            {
                Inva();
            }
        }

        public virtual void EndWait()
        {
            if (WaitCount == 0)
            {
                return;
            }
            WaitCount--;
            if (WaitCount == 0)
            {
                Inva();
            }
        }
    }
}
