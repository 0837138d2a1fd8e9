using System.Drawing;
using System.Linq;

namespace BelsaVo.Wf
{
    /// <summary>
    /// One page of a form that shows its pages one at a time in the same place. Activate slides the
    /// page in over the sibling page now shown.
    /// </summary>
    public class SiblingPanel : UserControl
    {
        SiblingPanel parentPanel;

        /// <summary>
        /// The page this one follows; a page that has one starts hidden until it is activated.
        /// </summary>
        public SiblingPanel ParentPanel
        {
            get { return parentPanel; }
            set
            {
                parentPanel = value;
                if (value != null)
                {
                    Visible = false;
                }
            }
        }

        public void Activate(bool animate)
        {
            var old = Parent == null ? null : Parent.Controls.OfType<SiblingPanel>().FirstOrDefault(p => p != this && p.Visible);
            if (old == null)
            {
                Visible = true;
                return;
            }
            if (!animate)
            {
                Location = old.Location;
                Visible = true;
                BringToFront();
                old.Visible = false;
                return;
            }
            // Starts just right of the shown page; both then slide left together.
            Location = new Point(old.Right, old.Top);
            Visible = true;
            BringToFront();
            ControlAnimator.SwapPanel(this, old, delegate { old.Visible = false; });
        }
    }
}
