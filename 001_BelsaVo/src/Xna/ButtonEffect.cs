/*
 * Per-state drawing effects for a Button. Each effect is a DisplayManagement that subscribes to
 * the button's state changes. On every frame its OnDraw replaces sd.Bmp according to
 * Btn.ButtonStatus, and OnUpdate advances any running animation. Most effects build their
 * alternate bitmaps once in the constructor. ButtonEffect光线 is the exception: while the mouse is
 * over the button, it repaints a moving diagonal highlight onto a fresh copy of the bitmap each
 * frame.
 */
using System;
using System.Drawing;
using System.Linq;

namespace BelsaVo.Xna
{
    public abstract class ButtonEffectBase : DisplayManagement
    {
        public Button Btn { get; set; }
        protected Bitmap BmpDisabled { get { return Btn.BmpDisabled; } }
        public ButtonEffectBase(Button btn)
            : base(btn, float.MaxValue, null)
        {
            Btn = btn;
            // This subscription routes every state change of the button to OnButtonStateChanged,
            // which subclasses may override.
            Btn.ButtonStateChanged += OnButtonStateChanged;
        }
        public virtual void OnButtonStateChanged(Sprite btn, BtnState status)
        {
        }
    }
    /// <summary>
    /// 支持新按钮Items
    /// </summary>
    public class ButtonEffectMultiFrame : ButtonEffectBase
    {
        /// <summary>
        /// Holds the seconds accumulated toward the next frame step. It only grows in the MouseOn
        /// state and is reset to 0 in every other state.
        /// </summary>
        private float Elapsed; // 记录每帧时间
        private float FrameTime = 0.2f; // 帧播放用时

        public ButtonEffectMultiFrame(Button btn) : base(btn)
        {
            // The element's FrameTime attribute overrides the 0.2-second default.
            FrameTime = btn.Elm.Float("FrameTime", FrameTime);
        }

        protected override void OnUpdate()
        {
            if (Btn.ButtonStatus == BtnState.MouseOn)
            {
                Elapsed += ElapsedGameSeconds;
                // The loop catches up on missed steps. With FrameTime 0.2 and Elapsed 0.5, it
                // steps twice and leaves 0.1 for the next update.
                while (Elapsed > FrameTime)
                {
                    Elapsed -= FrameTime;
                    // Walks backward through Items and wraps to the end when GotoPrev fails. Items
                    // whose element lacks IsMouseOn are skipped, so only marked frames appear
                    // while hovering.
                    do
                    {
                        if (!Btn.Items.GotoPrev())
                            Btn.Items.GotoEnd();
                    } while (!Btn.CurrentItem.Elm.HasAttr("IsMouseOn"));
                }
            }
            else if (Btn.ButtonStatus == BtnState.MouseDown)
            {
                Elapsed = 0;
                // SingleOrDefault picks the one item marked IsMouseDown; if more than one item
                // carries that mark, it throws.
                Btn.Items.Current = Btn.Items.SingleOrDefault(s => s.Elm.HasAttr("IsMouseDown"));
                if (Btn.Items.Current == null)
                {
                    // With no IsMouseDown item, the last item is shown instead.
                    Btn.Items.GotoEnd();
                    return;
                }
            }
            else
            {
                Elapsed = 0;
                // Outside the hover and pressed states the last item is shown, and the next hover
                // animation starts from it.
                Btn.Items.GotoEnd();
            }
        }
        public override void OnDraw(ScrnData sd)
        {
            sd.Bmp = Btn.CurrentItem.Bmp;
        }
    }
    /** 按钮的自动光线效果（鼠标不移动光线也在跑）**/
    public class ButtonEffect光线 : ButtonEffectBase
    {
        /// <summary>
        /// The band's starting point in bitmap pixels. X advances each frame, and Y stays at
        /// -lightWidth.
        /// </summary>
        private PointF Light;

        /** 光线宽度 **/
        private int lightWidth = 14;

        /** 光线最大强度 **/
        private float maxLight = 0.9f;

        /** 光线移动速度 **/
        private float Speed = 400;

        /** 光线扩展前的图形数据 **/
        private Bitmap bmp光线;
        /** 按下效果 **/
        private Bitmap bmp按下;
        /** MouseOn效果 **/
        private Bitmap bmpMouseOn;

        public ButtonEffect光线(Button btn) : base(btn)
        {
            Duration = 0;
            // The pressed image is built once from Btn.Bmp and registered through
            // PageService.AddBitmap.
            PageService.AddBitmap(bmp按下 = BmpHelper.描边效果(Btn.Bmp, Color.FromArgb(30, 0, 0, 0), 4));
            PageService.CloneBitmap(ref bmp光线, Btn.Bmp);
            // Speed grows with width. A 200-pixel-wide button moves the band 400 pixels per game
            // second; a 300-pixel one moves it 500.
            Speed = 400 + (Btn.MapWidth - 200);
            // The start lies above and to the left of the bitmap, so the band slides in from
            // outside.
            Light = new PointF(-Btn.MapHeight - lightWidth, -lightWidth);
        }

        protected override void OnUpdate()
        {
            if (Btn.ButtonStatus == BtnState.MouseOn)
            {
                Light.X += ElapsedGameSeconds * Speed;

                // 转无限循环算式，求剩余，
                while (Light.X >= (Btn.MapWidth - lightWidth))
                {
                    // Subtracting width + height restarts the sweep off the left edge. With width
                    // 200, height 50 and lightWidth 14, X = 190 becomes -60.
                    Light.X = Light.X - (Btn.MapWidth + Btn.MapHeight);
                }
            }
            else
            {
                Duration = 0;
            }
        }

        public override void OnDraw(ScrnData sd)
        {
            if (Btn.ButtonStatus == BtnState.MouseDown)
            {
                sd.Bmp = bmp按下;
                return;
            }

            if (Btn.ButtonStatus == BtnState.MouseOn)
            {
                // The current image is copied again on each draw, so highlights from earlier
                // frames never pile up.
                PageService.CloneBitmap(ref bmpMouseOn, sd.Bmp);

                // Steps one pixel down-right per iteration for height + 2 × lightWidth steps,
                // which covers the whole diagonal run of the band.
                int max = Btn.MapHeight + lightWidth + lightWidth;
                for (int i = 0; i < max; i++)
                {
                    var p = new Point((int)Light.X + i, (int)Light.Y + i);
                    Change(p);
                    Change(new Point(p.X + 1, p.Y)); // 1轻微一次去不掉的角部横条
                }
                sd.Bmp = bmpMouseOn;
                return;
            }

            // In the Normal state no branch matches, so sd.Bmp is left as supplied.
            if (Btn.ButtonStatus == BtnState.Disabled)
            {
                sd.Bmp = BmpDisabled;
                return;
            }
        }

        private void Change(Point org)
        {
            // Crosses the band along the other diagonal, from -lightWidth to lightWidth - 1 around
            // org.
            for (int i = -lightWidth; i < lightWidth; i++)
            {
                var px = new Point(org.X - i, org.Y + i);
                if (px.X < 0 || px.Y < 0 || px.X >= Btn.MapWidth || px.Y >= Btn.MapHeight)
                    continue;

                // Brightness falls off linearly from the center. With lightWidth 14, i = 0 gives
                // 0.9 and i = ±7 gives 0.45.
                float add = maxLight * (lightWidth - Math.Abs(i)) / lightWidth;

                Color c = bmpMouseOn.GetPixel(px.X, px.Y);
                if (c.A < 200)
                    continue; // 如果这个点没原色（也就是透明的），那就不能将它变成亮色。
                // Each color channel is pulled toward 255 by the factor add, while alpha is kept.
                // For R = 100 and add = 0.5, 100 + 155 × 0.5 = 177.5, which is then passed to
                // Gbl.Round.
                Color color = Color.FromArgb(c.A, Gbl.Round(c.R + (255 - c.R) * add), Gbl.Round(c.G + (255 - c.G) * add), Gbl.Round(c.B + (255 - c.B) * add));

                bmpMouseOn.SetPixel(px.X, px.Y, color);
            }
        }
    }
    /** 按钮凸出的浮雕效果 **/
    public class ButtonEffect浮雕 : ButtonEffectBase, IDisposable
    {
        /** 浮雕效果图 **/
        private Bitmap bmp浮雕;
        /** 雕刻效果图 **/
        private Bitmap bmp雕刻;

        /// <summary>
        /// This is an explicit interface implementation, so it only runs through an IDisposable
        /// reference.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (bmp浮雕 != null)
                bmp浮雕.Dispose();
            if (bmp雕刻 != null)
                bmp雕刻.Dispose();
        }
        public ButtonEffect浮雕(Button btn) : base(btn)
        {
            // Both images are derived once from btn.Bmp.
            bmp浮雕 = BmpHelper.浮雕效果(btn.Bmp);
            bmp雕刻 = BmpHelper.雕刻效果(btn.Bmp);
        }

        public override void OnDraw(ScrnData sd)
        {
            // Normal keeps the image supplied in sd. Any state other than MouseOn and MouseDown
            // falls through to BmpDisabled.
            if (Btn.ButtonStatus == BtnState.Normal)
                return;
            if (Btn.ButtonStatus == BtnState.MouseOn)
                sd.Bmp = bmp浮雕;
            else if (Btn.ButtonStatus == BtnState.MouseDown)
                sd.Bmp = bmp雕刻;
            else
                sd.Bmp = BmpDisabled;
        }
    }
    public class ButtonEffect外发光 : ButtonEffectBase, IDisposable
    {
        private Bitmap 外发光;
        void IDisposable.Dispose()
        {
            if (外发光 != null)
                外发光.Dispose();
        }
        public ButtonEffect外发光(Button btn, Color c) : base(btn)
        {
            // The glow image is computed once, in color c.
            外发光 = BmpHelper.外发光效果(btn.Bmp, c);
        }
        public override void OnDraw(ScrnData sd)
        {
            switch (Btn.ButtonStatus)
            {
                case BtnState.MouseOn:
                case BtnState.MouseDown:
                    // The margins are multiplied by the sprite's total scale, so the 8-unit border
                    // grows with zoom.
                    float ScaleX = Scrn.GetTotalScaleX(Btn);
                    float scaleY = Scrn.GetTotalScaleY(Btn);
                    if (Btn.ButtonStatus == BtnState.MouseOn)
                    {
                        // Only MouseOn widens the viewport, by 8 units on each side. MouseDown
                        // draws the same glow image into the unchanged viewport.
                        sd.Viewport.X -= 8f * ScaleX;
                        sd.Viewport.Y -= 8f * scaleY;
                        sd.Viewport.Width += 16 * ScaleX;
                        sd.Viewport.Height += 16 * scaleY;
                    }
                    sd.Bmp = 外发光;
                    break;
                case BtnState.Disabled:
                    sd.Bmp = BmpDisabled;
                    break;
            }
        }
    }

}
