/*
 * Shows a tooltip panel for a sprite, built from that sprite's entry under the page config's
 * TipsInfo element. Show hides the current Tips and looks up the entry for the sprite or its
 * StateCanvas container. It then rebuilds the inner Canvas from a clone of that entry and stacks
 * the children vertically with padding. A background bitmap is stretched to match, and the panel
 * is placed beside the cursor, flipping sides near the view edge. Any missing config makes Show
 * return with the panel hidden.
 */
using System;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Xna
{
    public class Tips : Canvas
    {
        public static Tips Current
        {
            get { return GameFormBase.Screen.Tips; }
        }

        /// <summary>
        /// 显示Tips的静态方法。从当前窗体获取Tips，对其设置内容和大小，再显示。
        /// </summary>
        /// <param name="sp"></param>
        public static void Show(Sprite sp)
        {
            // 如果Tips不为空，将其设置为不可见
            if (Current != null) Current.Visible = false;
            // The panel is hidden first, so every early return below leaves it invisible.
            if (sp == null || Current == null) return;
            if (Current.Page.Config == null || Current.Page.Config.E == null || Current.Page.Config["TipsInfo"] == null) return;

            var doc = Current.获取ConfigElm(sp);
            if (doc == null) return;
            Current.根据内容调整大小和位置(doc);

            Current.DrawOrder = 600;
        }
        protected virtual PageConfigElm 获取ConfigElm(Sprite sp)
        {
            // Sprites inside a StateCanvas are looked up by their container, not by themselves.
            if (sp.Cntr != null && sp.Cntr is StateCanvas)
                return Current.Page.Config["TipsInfo"].FindChild(e => GameFormBase.Screen[e.Key] == sp.Cntr);
            return Current.Page.Config["TipsInfo"].FindChild(e => GameFormBase.Screen[e.Key] == sp);
        }
        /// <summary>
        /// 根据背景图和Canvas的内容的大小，调整整个Tips界面的大小和位置
        /// </summary>
        /// <param name="ee"></param>
        private void 根据内容调整大小和位置(PageConfigElm ee)
        {
            // Disposes the previous info Canvas, if any, before a new one is built.
            var tips = Items.OfType<Canvas>().SingleOrDefault();
            if (tips != null) tips.Dispose();

            var pnx = ee.Clone<PnxElm.PnxDoc, PnxElm>();
            // 为Text类文本设置以最宽长度为基准的大小
            int width = 调整文本合适的宽度(pnx);

            Canvas c = Create信息Canvas(pnx);
            this.SourceMapSize = c.SourceMapSize;
            重建背景Bmp(this["背景"], c.MapWidth, c.MapHeight);

            Visible = true;

            // The panel goes 15 logical pixels right of the cursor and 30 below it. If it would
            // pass ViewWidth or Height, it is placed left or above instead, ending at the cursor.
            float X2 = Cursor.X / Scrn.ScaleX + c.MapWidth + 15;
            float Y2 = Cursor.Y / Scrn.ScaleY + c.MapHeight + 30;

            if (X2 < Scrn.ViewWidth) this.X = Cursor.X / Scrn.ScaleX + 15;
            else this.X = Cursor.X / Scrn.ScaleX - c.MapWidth;

            if (Y2 < Scrn.Height) this.Y = Cursor.Y / Scrn.ScaleY + 30;
            else this.Y = Cursor.Y / Scrn.ScaleY - c.MapHeight;
        }
        private const int Padding = 3;
        private static int 调整文本合适的宽度(PnxElm pnx)
        {
            // Without an explicit Width, the width is estimated from content. Each Text adds its
            // rounded length / 10 + 0.5, each 分隔条 0.4 and any other child 1. A 25-character Text
            // plus one icon gives len 4 and width 148.
            int width = pnx.Int("Width");
            if (width == 0)
            {
                float len = 0;
                float clm = 10f;
                foreach (var eee in pnx.Children)
                {
                    if (eee.NodeName == "Text")
                    {
                        if (eee.Text != null) len += Gbl.Round(eee.Text.Length / clm + .5f);
                        continue;
                    }
                    if (eee.Key.Contains("分隔条")) len += .4f;
                    else len++;
                }
                width = 100 + Gbl.Round(len * 12);
            }

            foreach (var eee in pnx.Children.Where(p => p.NodeName == "Text"))
            {
                // Each Text child gets the width less both paddings (148 becomes 142) and a height
                // of 999.
                if (!eee.HasAttr("SubType")) eee.SetAttr("SubType", "左上自动换行");
                // 左右各留3个像素，上下各3个像素。
                eee.SetAttr("Size", (width - 2 * Padding) + ",999");
            }
            return width;
        }
        // 创建信息Canvas对象，并根据内容大小适当调整相关Sprite的大小
        private Canvas Create信息Canvas(PnxElm pnx)
        {
            Canvas c = (Canvas)Invoker.Create(this, pnx);

            float dy = Padding;
            int width = 0;
            // Stacks the visible children from the top with Padding between them; dy ends below
            // the last one.
            foreach (var sp in c)
            {
                if (!sp.Visible) continue;
                sp.V2 = new PointF(Padding, dy);
                dy = sp.Bottom + Padding;
                if (!sp.Name.Contains("分隔条") && sp.Bmp.Width > width) width = sp.Bmp.Width;
            }

            // Canvas width is the widest non-分隔条 bitmap plus both paddings plus 1, so a widest of
            // 136 gives 143.
            int w = 1 + width + 2 * Padding; // 加上文本的左边 + 文本缩略图的宽度 + 右边
            c.SourceMapSize = new Size(w, Gbl.Round(dy + Padding));

            // 分隔条 sprites are stretched horizontally to the full canvas width.
            foreach (var sp in c.Items.Where(i => i.Name.Contains("分隔条"))) sp.ScaleX = (float)c.MapWidth / sp.MapWidth;
            return c;
        }
        private void 重建背景Bmp(Sprite bg, int w, int h)
        {
            // Nine-slice drawing: 10-pixel corners are copied as they are, and one-pixel edge and
            // centre strips are stretched over the i by j middle. The source must be at least 21
            // by 21. A 148 by 60 panel gives i 128 and j 40.
            Bitmap source = ((ResPnxItem)bg.Elm.Doc.ResPnxElm).GetBitmapFromOffset(bg.Elm.Attr("Offset"));
            Bitmap bmp = PageService.CreateBitmap(w, h);
            int i = w - 20;
            int j = h - 20;
            using (var g = Graphics.FromImage(bmp))
            {
                // 左上的10 x 10块
                g.DrawImage(source,
                     new Rectangle(0, 0, 10, 10),
                     new Rectangle(0, 0, 10, 10),
                     GraphicsUnit.Pixel);
                // 左侧，长度为j
                g.DrawImage(source,
                     new Rectangle(0, 10, 10, j),
                     new Rectangle(0, 10, 10, 1),
                     GraphicsUnit.Pixel);
                // 左下的10 x 10块
                g.DrawImage(source,
                     new Rectangle(0, 10 + j, 10, 10),
                     new Rectangle(0, 11, 10, 10),
                     GraphicsUnit.Pixel);
                // 上侧
                g.DrawImage(source,
                    new Rectangle(10, 0, i, 10),
                    new Rectangle(10, 0, 1, 10),
                    GraphicsUnit.Pixel);
                // Centre: the single source pixel at (10,10) fills the whole interior.
                g.DrawImage(source,
                     new Rectangle(10, 10, i, j),
                     new Rectangle(10, 10, 1, 1),
                     GraphicsUnit.Pixel);
                g.DrawImage(source,
                     new Rectangle(10, 10 + j, i, 10),
                     new Rectangle(10, 11, 1, 10),
                     GraphicsUnit.Pixel);
                g.DrawImage(source,
                    new Rectangle(10 + i, 0, 10, 10),
                    new Rectangle(11, 0, 10, 10),
                    GraphicsUnit.Pixel);
                g.DrawImage(source,
                     new Rectangle(10 + i, 10, 10, j),
                     new Rectangle(11, 10, 10, 1),
                     GraphicsUnit.Pixel);
                g.DrawImage(source,
                     new Rectangle(10 + i, 10 + j, 10, 10),
                     new Rectangle(11, 11, 10, 10),
                     GraphicsUnit.Pixel);
            }
            bg.Bmp = bmp;
        }
    }
}
