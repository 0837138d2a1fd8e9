/*
 * A sprite button driven by mouse callbacks. While Enabled, enter, leave, down and up move
 * ButtonStatus between Normal, MouseOn and MouseDown, and each real change raises
 * ButtonStateChanged. Construct reads DetectRegion, IntersectPixel and Effect from the element. It
 * creates the named effect object, or a multi-frame effect when there are frames and no effect is
 * named. Hit testing uses the detect region or the map bounds, optionally also requiring an opaque
 * pixel. When disabled with no effect, OnDraw substitutes a grayscale bitmap built on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BelsaVo.Xna
{
    public class Button : Sprite, IButton, IClick, IMouseOn, IMouseOnDetect
    {
        public Bitmap BmpDisabled { get; private set; }

        BtnState buttonStatus;
        public BtnState ButtonStatus
        {
            get { return this.buttonStatus; }
            protected set
            {
                // Setting the same state returns early, so ButtonStateChanged only fires on real
                // changes.
                if (this.buttonStatus == value) return;
                this.buttonStatus = value;
                // The gray bitmap is built once, on the first switch to Disabled, and only when no
                // child element has IsDisabled set. Multi-frame buttons gray the current frame's
                // bitmap; others gray their own Bmp.
                if (this.buttonStatus == BtnState.Disabled && this.BmpDisabled == null)
                {
                    if (this.Elm.FindChild(e => e.Bool("IsDisabled")) == null)
                    {
                        if (this.Elm.Int("FrameCount") > 1)
                            this.BmpDisabled = BmpHelper.Gray(this.Items.Current.Bmp);
                        else
                            this.BmpDisabled = BmpHelper.Gray(this.Bmp);
                    }
                }
                if (ButtonStateChanged != null) ButtonStateChanged(this, this.buttonStatus);
            }
        }

        public bool IntersectPixel;
        public Rectangle DetectRegion;

        public event Action<Sprite, BtnState> ButtonStateChanged;

        string effect;
        public override string Effect
        {
            get { return this.effect; }
            set
            {
                // Empty string is turned into null, so "" and null both mean no effect.
                if (value == "") value = null;
                if (this.effect == value) return;
                if (this.effect != null) //删除原先相关ButtonEffect
                {
                    // ToArray takes a copy of the matching managements first, so Managements is
                    // not being enumerated while each OnActionReached runs.
                    foreach (var item in Managements.OfType<ButtonEffectBase>().ToArray())
                        item.OnActionReached();
                        
                }
                this.effect = value;
                // An unlisted name is still stored in effect but creates no effect object. 外发光蓝
                // uses RGB (64, 64, 255).
                switch (this.effect)
                {
                    case "外发光":
                        new ButtonEffect外发光(this, Color.White);
                        break;
                    case "外发光蓝":
                        new ButtonEffect外发光(this, Color.FromArgb(0x40, 0x40, 0xff));
                        break;
                    case "浮雕":
                        new ButtonEffect浮雕(this);
                        break;
                    case "光线":
                        new ButtonEffect光线(this);
                        break;
                }
            }
        }


        //如果这个按钮显示为两帧（一按一放），原先的机制是显示第二帧，这不符合鼠标的本意。
        public override IEnumerable<Sprite> EnabledItems
        {
            get
            {
                // Yields only the current frame, so hit and enable handling see one frame rather
                // than all of them.
                if (this.CurrentItem != null) yield return this.CurrentItem;
            }
        }

        //如果按钮设置为不显示自身，那么利用这个属性可以显示某一帧，没有效果设置时特别适用
        public override IEnumerable<Sprite> VisibleItems
        {
            get
            {
                if (this.CurrentItem != null) yield return this.CurrentItem;
            }
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);
            this.DetectRegion = this.Elm.Rectangle("DetectRegion");
            this.IntersectPixel = this.Elm.Bool("IntersectPixel");
            // Effect is set from the element before the check below. The multi-frame effect is
            // added only when no effect name was given and the button has frames.
            this.Effect = this.Elm.Attr("Effect");
            if (this.Effect == null && this.Items.Count > 0)
                new ButtonEffectMultiFrame(this);
        }

        public override void Dispose()
        {
            base.Dispose();
            // BmpDisabled was created by this class through BmpHelper.Gray, so it is disposed here
            // after the base cleanup.
            if (this.BmpDisabled != null) this.BmpDisabled.Dispose();
        }

        bool IntersectPixels(Point pos)
        {
            int x = pos.X, y = pos.Y;
            // Alpha below 10 counts as transparent and is not a hit. The cursor position is used
            // directly as bitmap coordinates, on the current frame if there are frames, else on
            // Bmp.
            return (this.Items.Count > 0 ? this.CurrentItem.Bmp.GetPixel(x, y) : this.Bmp.GetPixel(x, y)).A < 10 ? false : true;
        }

        bool IMouseOnDetect.MouseOnDetect
        {
            get
            {
                var pos = this.GetCursorPos();
                if (this.DetectRegion.IsEmpty)
                {
                    // With an empty DetectRegion, the hit area is the half-open map area [0,
                    // MapWidth) × [0, MapHeight).
                    if (pos.X < 0 || pos.Y < 0 || pos.X >= MapWidth || pos.Y >= MapHeight) return false;
                }
                else
                    if (!Intersects(this.DetectRegion, pos)) return false;
                if (this.IntersectPixel && !this.IntersectPixels(pos)) return false;
                return true;
            }
        }

        public override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // A disabled button keeps its status through mouse events.
            if (Enabled) this.ButtonStatus = BtnState.MouseOn;
        }

        public override void OnMouseLeave()
        {
            base.OnMouseLeave();
            if (Enabled) this.ButtonStatus = BtnState.Normal;
        }

        public override void OnMouseDown()
        {
            base.OnMouseDown();
            if (Enabled) this.ButtonStatus = BtnState.MouseDown;
        }

        public override void OnMouseUp()
        {
            base.OnMouseUp();
            // Releasing returns to MouseOn rather than Normal; only OnMouseLeave sets Normal.
            if (Enabled) this.ButtonStatus = BtnState.MouseOn;
        }

        public static bool Intersects(Rectangle r, Point p)
        {
            // Half-open test. For Rectangle(0, 0, 10, 10), the point (9, 9) is inside and (10, 10)
            // is outside.
            return p.X >= r.X && p.X < r.Right && p.Y >= r.Y && p.Y < r.Bottom;
        }

        public override void OnDraw(ScrnData sd)
        {
            // With no effect, base drawing is skipped entirely. When disabled with a gray bitmap,
            // that bitmap goes into this sprite's screen data, or into the current frame's data
            // when there is one.
            if (this.Effect == null && this.ButtonStatus == BtnState.Disabled && this.BmpDisabled != null)
            {
                if (this.CurrentItem == null)
                    sd.Bmp = this.BmpDisabled;
                else
                    GameFormBase.GetSd(this.CurrentItem).Bmp = this.BmpDisabled;
                return;
            }
            if (this.Effect != null) base.OnDraw(sd);
        }

        public override void OnClick() { base.OnClick(); }
        void RunBaseOnClick() { base.OnClick(); }

        protected override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            // Toggles rather than reading Enabled: Disabled becomes Normal, and any other state,
            // including MouseOn, becomes Disabled.
            if (this.ButtonStatus == BtnState.Disabled)
                this.ButtonStatus = BtnState.Normal;
            else
                this.ButtonStatus = BtnState.Disabled;
        }
    }
}
