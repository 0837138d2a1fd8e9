/*
 * Tracks which cursor a view should show and asks the subclass to redraw through Inva whenever the
 * effective state may change. The shared state is the chosen shape (Current) plus two nesting
 * counters, one for starting and one for waiting. Inva runs when the shape actually changes and
 * when a counter moves between zero and one, so paired start and end calls keep the busy state
 * until the outermost one ends.
 */
using System.Windows.Forms;

namespace BelsaVo
{
    public abstract class CursorManagerBase
    {
        CursorType current = CursorType.Default;

        protected int StartingCount = 0;

        protected int WaitCount = 0;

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
                    // Only a real change calls Inva, so setting the same shape again causes no
                    // redraw.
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

        /// <summary>
        /// 比如要拖动棋盘的时候要变成张开的手掌(CursorType.OpenHand)
        /// </summary>
        public void SetSpecial(CursorType type)
        {
            Current = type;
        }

        public static void Hide()
        {
            Cursor.Hide();
        }

        public static void Show()
        {
            Cursor.Show();
        }

        public void SetStarting()
        {
            StartingCount++;
            // Counting lets calls nest: SetStarting twice and then EndStarting once leaves the
            // count at 1, with no second Inva.
            if (StartingCount == 1)
                Inva();
        }

        public void EndStarting()
        {
            // Extra end calls are ignored, so the count never drops below zero.
            if (StartingCount == 0)
                return;
            --StartingCount;
            if (StartingCount == 0)
                Inva();
        }

        public virtual void SetWait()
        {
            WaitCount++;
            if (WaitCount == 1)
                Inva();
        }

        public virtual void EndWait()
        {
            if (WaitCount == 0)
                return;
            WaitCount--;
            if (WaitCount == 0)
                Inva();
        }
    }
}
