/*
 * Toolbar button that draws state overlays loaded once and shared by all instances, with the icon
 * on top, and adds a Checked state that repaints when it changes. Pixel hit testing is off, so
 * hover uses the base sprite test.
 */
using System.Drawing;

namespace BelsaVo.Wf.Sp
{
    public class ToolButton : Button
    {
        static Bitmap gibMouseOn, gibMouseDown, gibChecked;

        static ToolButton()
        {
            // Loaded once from the Global.ToolbarIconState resource and shared by every
            // ToolButton.
            ResPnxItem rt = ResItem.Create<ResPnxItem>("Global.ToolbarIconState");
            gibMouseOn = rt.GetBitmap("鼠标");
            gibMouseDown = rt.GetBitmap("按下");
            gibChecked = rt.GetBitmap("选中");
        }

        public override void DrawInsideTransform()
        {
            if (Enabled)
            {
                switch (CurrentStatus)
                {
                    case ButtonState.MouseOn:
                        Sb.DrawImage(gibMouseOn, 0, 0);
                        break;
                    case ButtonState.MouseDown:
                        Sb.DrawImage(gibMouseDown, 0, 0);
                        break;
                    default:
                        if (Checked)
                            Sb.DrawImage(gibChecked, 0, 0);
                        break;
                }
            }
            // Button's drawing runs after the overlay, so the icon sits on top of it.
            base.DrawInsideTransform();
        }

        bool _Checked;
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                // Repaints only on an actual change.
                if (_Checked == value) return;
                _Checked = value;
                Inva();
            }
        }

        public ToolButton()
        {
            IntersectPixel = false;
        }
    }

}
