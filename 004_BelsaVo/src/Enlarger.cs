/*
 * Holds a global scale ratio and a 15-point font, set once by the static constructor, and converts
 * pixel widths between unscaled and scaled sizes. Int and Reduce apply the ratio only while True
 * is set; otherwise they return the width as given.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BelsaVo
{
    /// <summary> 放大器，在大分辨率下(4K)，Win界面变小，看不清，有必要将其放大
    /// 调用一次，受控件失効影响，一些数据被清空，需要重新设置
    /// </summary>
    /// <remarks> 2017.09.30</remarks>
    public static class Enlarger
    {
        static Enlarger()
        {
            Ratio = float.Parse(Math.Round(1.6666666666666667, 2).ToString());
            Font = new Font("宋体", 15);

            if (Gbl.RunTime)
            {
                True = false;
            }
        }

        //	独有
        //============================================================================================
        //	共有

        //	独有属性

        /// <summary>控件比例, 1是1倍非常非常小的16;184
        /// 1.1是1.1倍小的18.04比较小，1.2是1.2倍几乎合适的20.88，1.3是1.3倍大的22.72，1.5倍是26
        /// </summary>
        public static float Ratio;
        /// <summary>
        /// A width of 1920 gives true and 1440 gives false; every width below 1600 ends in false.
        /// </summary>
        private static bool 根据用户桌面大小判断大字体()
        {
            var screen = Screen.PrimaryScreen.WorkingArea;  //可用工作区
            if (screen.Width >= 1600) return true;
            if (screen.Width <= 1366) return false;
            return false;
        }

        //	共有属性

        /// <summary>是否启用放大</summary>
        /// <remarks>当前控制面板DesignOverseer.cs的情况下，只能运行时才能启用，因为设计模式就直接放大了</remarks>
        public static bool True { get; private set; }

        /// <summary>要放大多少倍</summary>
        public static SizeF Size => new SizeF(Ratio, Ratio);

        public static Font Font;

        /// <summary>宽度变大<see cref="Ratio"/>倍，已取整</summary>
        /// <param name="width">小字体下的宽度</param>
        public static int Int(int width)
        {
            if (!True)
                return width;
            // With the ratio 1.67, 100 becomes 167; Convert.ToInt32 rounds to the nearest integer.
            return Convert.ToInt32(width * Ratio);
        }

        /// <summary>宽度变小<see cref="Ratio"/>倍，已取整</summary>
        /// <param name="width">大字体下的宽度</param>
        public static int Reduce(int width)
        {
            if (!True)
                return width;
            // Dividing 167 by 1.67 gives 100 back, though rounding in both directions can drift by
            // one.
            return Gbl.Round(width / Ratio);
        }
    }
}
