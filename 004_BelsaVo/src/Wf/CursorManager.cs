/*
 * Shows the state kept by CursorManagerBase as a Windows Forms cursor on the owner of the
 * PageService given to the constructor. Inva checks in order: any pending wait shows WaitCursor;
 * otherwise a nonzero starting count shows AppStarting, but only while the current type is
 * Default; otherwise Current chooses between Hand and Default.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class CursorManager : CursorManagerBase
    {
        /// <summary>
        /// Reads and writes Page.Owner.Cursor directly, so it needs a PageService with an Owner.
        /// </summary>
        public Cursor CurrentDisplay
        {
            get
            {
                return Page.Owner.Cursor;
            }
            private set
            {
                Page.Owner.Cursor = value;
            }
        }

        private PageService Page;

        /// <summary>
        /// Both overrides only pass through to the base class.
        /// </summary>
        public override void SetWait()
        {
            base.SetWait();
        }
        public override void EndWait()
        {
            base.EndWait();
        }

        protected override void Inva()
        {
            if (0 < this.WaitCount)
            {
                this.CurrentDisplay = Cursors.WaitCursor;
                return;
            }
            if (0 < this.StartingCount && CursorType.Default == this.Current)
            {
                this.CurrentDisplay = Cursors.AppStarting;
                return;
            }

            switch (this.Current)
            {
                case CursorType.Default:
                    this.CurrentDisplay = Cursors.Default;
                    break;
                case CursorType.Hand:
                    this.CurrentDisplay = Cursors.Hand;
                    break;
                // Any cursor type other than Hand falls back to the default arrow.
                default:
                    this.CurrentDisplay = Cursors.Default;
                    break;
            }
        }

        public CursorManager(PageService page)
        {
            this.Page = page;
        }
    }
}
