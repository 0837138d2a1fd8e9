/*
 * Holds the static scale and offset that map a fixed-size logical screen onto the main window's
 * client area, and resizes and centres that window when the display mode changes. Setting Mode
 * calls OnModeChanged. It computes a client size for the mode from the screen or working area,
 * then passes it to OnClientSizeChanged. That step recomputes ScaleX, ScaleY and Loc, applies the
 * size and relays out the screen, and the form is then centred. The Sprite helpers combine each
 * sprite's position and scale with those of its containers.
 */
using System;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Xna
{
    public class Scrn : BelsaVo.Scrn
    {
        #region 位置、大小等
        // 竖钝模式ScaleX和ScaleY是不相等的，而其他模式则相等。ViewLeft对窗口来说总是真的，所以也要区分开来。
        public static float ScaleX = 1;
        public static float ScaleY = 1;
        public static PointF Loc { get; protected set; }
        /// <summary>
        /// A negative ViewLeft narrows the view on both sides: with ViewLeft -60, ViewWidth is
        /// Width_Std - 120 and ViewRight is Width_Std - 60. A positive ViewLeft leaves both at
        /// Width_Std.
        /// </summary>
        public static int ViewLeft { get { return Gbl.Round(Loc.X / ScaleX); } }
        public static int ViewRight { get { return Width_Std + Math.Min(0, ViewLeft); } }
        public static int ViewWidth { get { return Width_Std + Math.Min(0, ViewLeft) * 2; } }
        public static int Width { get { return Width_Std; } }
        public static int Height { get { return Height_Std; } }
        public static int Right { get { return Width_Std + ViewLeft; } }
        public static PointF CenterPoint { get { return new PointF(Width / 2, Height / 2); } }
        public static bool NoScale { get { return ScaleX == 1 && ScaleY == 1; } }
        public static bool IsScale { get { return ScaleX != 1 || ScaleY != 1; } }
        public static bool Is等比模式 { get { return ScaleX == ScaleY; } }
        public static bool Is窄模式 { get { return ScaleX < ScaleY; } }
        public static bool Is胖模式 { get { return ScaleX > ScaleY; } }
        #endregion

        // 模式的切换
        static ScrnMode mode;
        public static ScrnMode Mode
        {
            get { return mode; }
            set
            {
                // Assigning the current mode again does nothing, so there is no resize or
                // re-centre.
                if (mode != value)
                {
                    mode = value;
                    OnModeChanged();
                }
            }
        }
        public static void OnModeChanged()
        {
            Size clientSize = 根据模式创建ClientSize();
            OnClientSizeChanged(clientSize);
            Rectangle a = (Mode == ScrnMode.全屏放大扩展) ? BelsaVo.Scrn.GetScreenBounds() : BelsaVo.Scrn.GetWorkingArea();
            Gbl.MainForm.Location = new Point((a.Width - Gbl.MainForm.Width) / 2, (a.Height - Gbl.MainForm.Height) / 2);
        }
        private static Size 根据模式创建ClientSize()
        {
            Rectangle a = (Mode == ScrnMode.全屏放大扩展) ? BelsaVo.Scrn.GetScreenBounds() : BelsaVo.Scrn.GetWorkingArea();
            // The frame's extra width and height are subtracted, so the result is a client size
            // that fits inside the chosen rectangle.
            int width = a.Width - 窗体模式ExtraWidth;
            int height = a.Height - 窗体模式ExtraHeight;
            switch (Mode)
            {
                case ScrnMode.窗口原始等比:
                    // Uses the unscaled size if it fits. Otherwise the smaller ratio keeps the
                    // aspect: a 1024-wide space with ample height gives hScl 0.8 and width 1024.
                    if (width >= Width_Std && height >= Height) return new Size(Width_Std, Height);
                    float hScl = Math.Min(width / 1280f, (float)height / Height);
                    return new Size(Gbl.Round(hScl * 1280f), Gbl.Round(hScl * Height));

                case ScrnMode.窗口原始等比_Debug1160方式:
                    if (width >= Width_Min && height >= Height) return new Size(Width_Min, Height);
                    hScl = Math.Min(width / 1160f, (float)height / Height);
                    return new Size(Gbl.Round(hScl * 1160f), Gbl.Round(hScl * Height));

                case ScrnMode.窗口放大等比:
                    Point 里边的 = 获取最合适的显示区域_等比方式(out hScl, new Size(width, height));
                    // 里边的 is the offset of the fitted area inside the space. A positive Y means
                    // width limited the fit, so the height is cut by that margin at top and
                    // bottom.
                    if (里边的.Y > 0)// 根据宽度范围确定
                        return new Size(Gbl.Round(1160f * hScl), height - 里边的.Y - 里边的.Y);
                    else if (里边的.X > 0)
                        return new Size(Gbl.Round(1280f * hScl), height);
                    return new Size(width, height);

                case ScrnMode.窗口放大扩展:
                case ScrnMode.全屏放大扩展:
                    // In the stretching modes this call also writes ScaleX and ScaleY directly,
                    // before OnClientSizeChanged recomputes them.
                    里边的 = 获取最合适的显示区域_允许拉伸(out ScaleX, out ScaleY, new Size(width, height));
                    if (里边的.Y > 0)// 根据宽度范围确定
                        return new Size(width, height - 里边的.Y - 里边的.Y);
                    else if (里边的.X > 0)
                        return new Size(width - 里边的.X - 里边的.X, height);
                    return new Size(width, height);

                default: throw Gbl.Exception();
            }
        }
        public static void ToggleDisplayMode()
        {
            Rectangle Working = GetWorkingArea();
            switch (Mode)
            {
                case ScrnMode.窗口原始等比:
                    if (Working.Width < Width_Std || Working.Height < Height_Std)
                        Mode = ScrnMode.窗口放大等比;
                    else Mode = ScrnMode.窗口放大等比;
                    return;

                case ScrnMode.窗口放大等比:
                    Mode = ScrnMode.全屏放大扩展;
                    return;

                case ScrnMode.全屏放大扩展:
                    Mode = ScrnMode.窗口原始等比;
                    return;

                default: throw Gbl.Exception();
            }
        }

        static bool IsClientSizeChanging = false;
        public static void OnClientSizeChanged(Size clientSize)
        {
            // Nested calls during the update return at once, and zero-sized client areas are
            // ignored.
            if (IsClientSizeChanging) return;
            if (clientSize.Width == 0 || clientSize.Height == 0) return;
            IsClientSizeChanging = true;
            // The old ViewWidth is kept so the layout can be shifted by half the change. If
            // ViewWidth grows by 120, OnLayout receives -60.
            int lastViewWidth = ViewWidth;
            根据模式创建位置参数(clientSize);

            Gbl.MainForm.ClientSize = clientSize;

            GameFormBase.Screen.OnLayout((lastViewWidth - ViewWidth) / 2);

            // The form stays topmost only in full-screen mode, and only when it is within 30
            // pixels of the full screen height.
            Gbl.MainForm.TopMost = (Mode == ScrnMode.全屏放大扩展 && BelsaVo.Scrn.GetScreenBounds().Height - Gbl.MainForm.Height < 30);
            IsClientSizeChanging = false;
        }
        private static void 根据模式创建位置参数(Size clientSize)
        {
            switch (Mode)
            {
                case ScrnMode.窗口原始等比:
                    if (clientSize.Width < Width_Std || clientSize.Height < Height_Std)
                    {
                        // A client area smaller than standard in either dimension falls back to
                        // uniform scaling. Otherwise the scale is 1 with no offset.
                        Loc = 获取最合适的显示区域_等比方式(out ScaleX, clientSize);
                        ScaleY = ScaleX;
                    }
                    else
                    {
                        ScaleX = ScaleY = 1;
                        Loc = new Point();
                    }
                    return;

                case ScrnMode.窗口原始等比_Debug1160方式:
                    if (clientSize.Width < Width_Min || clientSize.Height < Height_Std)
                    {
                        Loc = 获取最合适的显示区域_等比方式(out ScaleX, clientSize);
                        ScaleY = ScaleX;
                    }
                    else
                    {
                        ScaleX = ScaleY = 1;
                        // At full size this mode shifts the view left by 60 logical pixels.
                        Loc = new Point(-60, 0);
                    }
                    return;

                case ScrnMode.窗口放大等比:
                    Loc = 获取最合适的显示区域_等比方式(out ScaleX, clientSize);
                    ScaleY = ScaleX;
                    return;

                case ScrnMode.窗口放大扩展:
                case ScrnMode.全屏放大扩展:
                    Loc = 获取最合适的显示区域_允许拉伸(out ScaleX, out ScaleY, clientSize);
                    return;
            }
        }

        #region 对Sprite的支持
        public static PointF GetCenterPoint(Sprite sp)
        {
            // Adds half the on-screen size, using the scale accumulated through all containers, to
            // the absolute top-left.
            float dx = sp.MapWidth * GetTotalScaleX(sp) / 2;
            float dy = sp.MapHeight * GetTotalScaleY(sp) / 2;
            return new PointF(GetX(sp) + dx, GetY(sp) + dy);
        }
        // 获取sp的根据父级容器计算的坐标
        public static float GetX(Sprite sp)
        {
            if (sp.Cntr == null) return sp.X;
            // Walks up the container chain. X 10 inside a container at absolute 100 with total
            // scale 2 lands at 120.
            return sp.X * GetTotalScaleX(sp.Cntr) + GetX(sp.Cntr);
        }
        public static float GetY(Sprite sp)
        {
            if (sp.Cntr == null) return sp.Y;
            return sp.Y * GetTotalScaleY(sp.Cntr) + GetY(sp.Cntr);
        }
        public static PointF GetLocation(Sprite sp) { return new PointF(GetX(sp), GetY(sp)); }
        /// <summary>
        /// Total scale is the product of the sprite's own scale and that of every ancestor.
        /// </summary>
        public static float GetTotalScaleX(Sprite sp) { if (sp.Cntr == null) return sp.ScaleX; return sp.ScaleX * GetTotalScaleX(sp.Cntr); }
        public static float GetTotalScaleY(Sprite sp) { if (sp.Cntr == null) return sp.ScaleY; return sp.ScaleY * GetTotalScaleY(sp.Cntr); }
        public static RectangleF GetBounds(Sprite sp) { return new RectangleF(GetX(sp), GetY(sp), GetTotalScaleX(sp) * sp.MapWidth, GetTotalScaleY(sp) * sp.MapHeight); }

        #endregion
    }
}
