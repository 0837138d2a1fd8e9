/*
 * Draws clickable sprite buttons whose look follows CurrentStatus. Button derives hover, pressed
 * and disabled bitmaps from its image and draws the one that matches its state and Enabled flag.
 * On each state change it raises ButtonStateChanged, which Construct wires to Inva, and updates
 * the parent panel's tooltip. ToolButton paints shared state bitmaps, loaded once from a global
 * resource, beneath the normal button drawing, adds a Checked state, and uses the base Sprite hit
 * test instead of the pixel test.
 */
using System.Drawing;
using BelsaVo.Wf.Sp;

namespace BelsaVo.Wf.Sp
{
    public class Button : Sprite, IButton, IClick
    {
        public bool IntersectPixel = true;
        public ButtonState CurrentStatus;
        string toolTipText;
        public Rectangle DetectRegion;

        Bitmap ibMouseOn;
        Bitmap ibMouseDown;
        protected Bitmap ibDisabled;

        protected internal override void OnMouseMove(float x, float y) {
            // With pixel testing, MouseOn comes from BmpHelper.IntersectPixels on T2d at the
            // pointer position, truncated to whole pixels. Otherwise the Sprite's own handling
            // applies.
            if (IntersectPixel) {
                MouseOn = BmpHelper.IntersectPixels(T2d, (int)x, (int)y);
            } else {
                base.OnMouseMove(x, y);
            }
        }

        /// <summary>
        /// The reset assigns CurrentStatus directly and bypasses OnButtonStateChanged, so it raises
        /// no ButtonStateChanged event and makes no tooltip update.
        /// </summary>
        protected internal override void OnEnabledChanged() {
            base.OnEnabledChanged();
            //由于目前ButtonStateChanged不是异步回调，为了防止在回调中做的事和本函数后面重复执行，所以下面这句必须要。
            CurrentStatus = ButtonState.Normal;
        }
        /// <summary>
        /// 建立了ButtonStateChanged事件被发生时要调用的方法的封装。
        /// </summary>
        public event ButtonStatusDelegate ButtonStateChanged;
        /// <summary>
        /// 当控件状态改变时激发ButtonStateChanged事件。
        /// </summary>
        public virtual void OnButtonStateChanged(ButtonState status) {
            // A repeated report of the same state does nothing, so handlers and the tooltip update
            // fire once per real transition.
            if (this.CurrentStatus != status) {
                this.CurrentStatus = status;
                if (ButtonStateChanged != null) {
                    ButtonStateChanged(this, status);
                }
                // Assumes ParentPanel resolves to a page with a tooltip. Entering MouseOn shows
                // the element's Tips attribute, or Name when there is none. Leaving MouseOn clears
                // the panel tooltip only when that tooltip equals Name.
                var tt = this.ParentPanel.GetPage().GetToolTip();
                if (CurrentStatus == ButtonState.MouseOn) {
                    tt.SetToolTip(ParentPanel, (this.Elm == null ? null : this.Elm.Attr("Tips")) ?? this.Name);
                } else {
                    if (tt.GetToolTip(ParentPanel) == Name) {
                        tt.SetToolTip(ParentPanel, null);
                    }
                }
            }
        }
        public string ToolTipText {
            get { return this.toolTipText ?? this.Name; }
            set { toolTipText = value; }
        }

        public override Bitmap T2d {
            get {
                // An element with children is drawn from MultiFrame, so its first frame's image
                // stands in for T2d, including inside CreateImageBrushes.
                if (Elm.ChildCount > 0) {
                    return MultiFrame.Items[0].T2d;
                } else {
                    return base.T2d;
                }
            }
            set {
                base.T2d = value;
                // ToolButton skips rebuilding the variants on assignment because its states are
                // painted from the shared static bitmaps.
                if (!(this is ToolButton))
                    CreateImageBrushes();
            }
        }
        protected virtual void CreateImageBrushes() {
            if (this.T2d != null) {
                // Hover lightens by 30 and pressed by 50, so a pressed button looks brighter than
                // a hovered one. With no image, the previous variants are kept.
                ibMouseOn = BmpHelper.Lighten(T2d, 30);
                ibMouseDown = BmpHelper.Lighten(T2d, 50);
                ibDisabled = BmpHelper.Gray(T2d);
            }
        }

        public override void Construct(Canvas cntr, PnxElm e) {
            // Base construction runs first so that Elm and the image are in place before
            // DetectRegion is read and the variants are built. The CreateImageBrushes call here
            // also runs for ToolButton, unlike the one in the T2d setter.
            base.Construct(cntr, e);
            ButtonStateChanged += (a, b) => Inva();
            EnabledChanged += a => Inva();
            this.DetectRegion = e.Rectangle("DetectRegion");
            CreateImageBrushes();
        }
        public override void DrawInsideTransform() {
            // When disabled, the gray variant is drawn whatever CurrentStatus holds. The normal
            // state falls through to the Sprite's own drawing.
            if (Enabled) {
                switch (CurrentStatus) {
                    case ButtonState.MouseOn:
                        Sb.DrawImage(ibMouseOn, 0, 0);
                        break;
                    case ButtonState.MouseDown:
                        Sb.DrawImage(ibMouseDown, 0, 0);
                        break;
                    default:
                        base.DrawInsideTransform();
                        break;
                }
            } else Sb.DrawImage(ibDisabled, 0, 0);
        }
    }
    public class ToolButton : Button
    {
        static Bitmap gibMouseOn;
        static Bitmap gibMouseDown;
        static Bitmap gibChecked;

        static ToolButton()
        {
            // The static constructor runs once before the first ToolButton is used, so every tool
            // button shares these three bitmaps for hover, pressed and checked.
            var item = ResItem.Create<ResPnxItem>("Global.ToolbarIconState");
            gibMouseOn = item.GetBitmap("鼠标");
            gibMouseDown = item.GetBitmap("按下");
            gibChecked = item.GetBitmap("选中");
        }

        bool _Checked;

        public override void DrawInsideTransform()
        {
            // The shared bitmap is drawn first and Button's drawing then paints on top, so a
            // hovered tool button shows its lightened image over the shared one. When disabled,
            // only the gray image is drawn.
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
                        {
                            Sb.DrawImage(gibChecked, 0, 0);
                        }
                        break;
                }
            }
            base.DrawInsideTransform();
        }
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                // Inva is called only on a real change, so setting the same value again does
                // nothing.
                if (_Checked != value)
                {
                    _Checked = value;
                    Inva();
                }
            }
        }
        public ToolButton()
        {
            // Turning off pixel testing makes OnMouseMove fall back to the base Sprite handling
            // for tool buttons.
            IntersectPixel = false;
        }
    }
}
