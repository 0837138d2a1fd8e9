using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo
{
    /// <summary>
    /// The standard layout size and the display areas that BelsaVo.Xna.Scrn fits it into. The
    /// layout is 1280 by 800; its two 60 px side margins may be cut off, leaving 1160 wide.
    /// </summary>
    public class Scrn
    {
        public const int Width_Std = 1280;
        public const int Height_Std = 800;
        public const int Width_Min = 1160;

        /// <summary>
        /// Border and caption of the main form: how much larger the form is than its client area.
        /// </summary>
        public static int 窗体模式ExtraWidth { get { return Gbl.MainForm.Width - Gbl.MainForm.ClientSize.Width; } }
        public static int 窗体模式ExtraHeight { get { return Gbl.MainForm.Height - Gbl.MainForm.ClientSize.Height; } }

        public static Rectangle GetWorkingArea() { return Screen.PrimaryScreen.WorkingArea; }
        public static Rectangle GetScreenBounds() { return Screen.PrimaryScreen.Bounds; }

        /// <summary>
        /// One scale for both axes, the largest that shows at least Width_Min by Height_Std in the
        /// client area. Returns where the 1280-wide layout starts: X is negative while the side
        /// margins are cut, positive (like Y) when the client area has room left over, which is
        /// split evenly on both sides.
        /// </summary>
        public static Point 获取最合适的显示区域_等比方式(out float scale, Size clientSize)
        {
            scale = Math.Min((float)clientSize.Width / Width_Min, (float)clientSize.Height / Height_Std);
            return new Point(Gbl.Round((clientSize.Width - Width_Std * scale) / 2), Gbl.Round((clientSize.Height - Height_Std * scale) / 2));
        }

        /// <summary>
        /// Stretches the whole layout over the client area, each axis with its own scale.
        /// </summary>
        public static Point 获取最合适的显示区域_允许拉伸(out float scaleX, out float scaleY, Size clientSize)
        {
            scaleX = (float)clientSize.Width / Width_Std;
            scaleY = (float)clientSize.Height / Height_Std;
            return Point.Empty;
        }
    }
}
