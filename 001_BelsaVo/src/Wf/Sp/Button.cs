/*
 * Sprite button that tracks hover and press states, draws a lightened or grayed copy of its bitmap
 * for each state, and while hovered shows a tooltip from its element's Tips attribute or its name.
 * State changes raise ButtonStateChanged, which Construct wires to a redraw; the state bitmaps are
 * rebuilt whenever T2d is assigned, except on ToolButton, which draws shared overlays instead.
 */
using System.Drawing;
using System.Windows.Forms;
using BelsaVo.Wf;

namespace BelsaVo.Wf.Sp
{
    public class Button : Sprite, IButton, IClick
    {
        public bool IntersectPixel = true;
        public ButtonState CurrentStatus;
        string toolTipText;
        public Rectangle DetectRegion;
        private Bitmap ibMouseOn, ibMouseDown;
        protected Bitmap ibDisabled;

        protected internal override void OnMouseMove(float x, float y)
        {
            // With IntersectPixel on, hover is decided by testing the T2d pixel at the point
            // instead of the base test.
            if (IntersectPixel)
                MouseOn = BmpHelper.IntersectPixels(T2d, (int)x, (int)y);
            else
                base.OnMouseMove(x, y);
        }

        protected internal override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            CurrentStatus = ButtonState.Normal;
        }

        public event ButtonStatusDelegate ButtonStateChanged;

        public virtual void OnButtonStateChanged(ButtonState status)
        {
            if (CurrentStatus != status)
            {
                CurrentStatus = status;
                if (ButtonStateChanged != null)
                    ButtonStateChanged(this, status);
                // The tooltip belongs to the whole ParentPanel, so leaving clears it only while it
                // still shows this button's Name.
                var t = ParentPanel.GetPage().GetToolTip();
                if (CurrentStatus == ButtonState.MouseOn)
                    t.SetToolTip(ParentPanel, (Elm == null ? null : Elm.Attr("Tips")) ?? Name);
                else if (t.GetToolTip(ParentPanel) == Name)
                    t.SetToolTip(ParentPanel, null);
            }
        }

        public string ToolTipText
        {
            get { return toolTipText ?? Name; }
            set { toolTipText = value; }
        }

        public override Bitmap T2d
        {
            get
            {
                // An element with children is treated as multi-frame and uses the first frame's
                // bitmap.
                if (Elm.ChildCount > 0)
                    return MultiFrame.Items[0].T2d;
                return base.T2d;
            }
            set
            {
                base.T2d = value;
                if (this is ToolButton) return;
                CreateImageBrushes();
            }
        }

        protected virtual void CreateImageBrushes()
        {
            if (T2d == null) return;
            ibMouseOn = BmpHelper.Lighten(T2d, 30);
            ibMouseDown = BmpHelper.Lighten(T2d, 50);
            ibDisabled = BmpHelper.Gray(T2d);
        }

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);
            ButtonStateChanged += (a, b) => Inva();
            EnabledChanged += a => Inva();
            DetectRegion = e.Rectangle("DetectRegion");
            CreateImageBrushes();
        }

        public override void DrawInsideTransform()
        {
            // Disabled always shows the gray copy; enabled draws per state, with Normal using the
            // base drawing.
            if (Enabled)
            {
                switch (CurrentStatus)
                {
                    case ButtonState.MouseOn: Sb.DrawImage(ibMouseOn, 0, 0); break;
                    case ButtonState.MouseDown: Sb.DrawImage(ibMouseDown, 0, 0); break;
                    default: base.DrawInsideTransform(); break;
                }
            }
            else
                Sb.DrawImage(ibDisabled, 0, 0);
        }

    }
}
