/*
 * Board panels that show a Go board sprite scaled to fit the panel. When Gbl.RunTime is false,
 * they draw a 19-line placeholder board instead. At run time each size change calls
 * OnPanelSizeChanged, which fits the background canvas named 棋盘 into the panel and centres it
 * along the longer side. WqBoardPanel and WpBoardPanel differ only in the flag they pass to the
 * WqBoard they create. Each disposes its board together with the panel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BelsaVo.Wf;

namespace BelsaVo.Wq
{
    public abstract class WqBoardPanelBase : NoBackgroundPanel
    {
        public abstract void OnPanelSizeChanged();
        public WqBoardPanelBase()
        {
            if (!Gbl.RunTime)
            {
                this.Paint += new PaintEventHandler(DesignTime_GoBoardControl_Paint);
            }
            else
            {
                this.SizeChanged += (a, b) =>
                {
                    OnPanelSizeChanged();
                };
            }
        }

        /// <summary>
        /// Fits a 19×19 grid into the shorter side using whole-pixel cells and centres it. For a
        /// 400×300 panel: size 300, box 15, grid 285 px, xb 57, yb 7.
        /// </summary>
        private void DesignTime_GoBoardControl_Paint(object sender, PaintEventArgs e)
        {
            int size = Math.Min(Width, Height);
            int bdSize = 19;
            box = size / bdSize;
            int bdPixel = box * bdSize;
            xb = (Width - bdPixel) / 2;
            yb = (Height - bdPixel) / 2;

            g = e.Graphics;

            g.FillRectangle(Brushes.Yellow, xb, yb, bdPixel, bdPixel);

            // Lines run through cell centres, half a cell in from the edge of the grid.
            int dx = box / 2;
            for (int i = 0; i < bdSize; i++)
            {
                int y = yb + dx + i * box;
                e.Graphics.DrawLine(Pens.Blue, xb + box / 2, y, xb + -box / 2 + box * bdSize, y);
                int x = xb + dx + i * box;
                e.Graphics.DrawLine(Pens.Blue, x, yb + box / 2, x, yb + -box / 2 + box * bdSize);
            }

            // bdSize is fixed at 19 here, so the default branch runs: x and y each take 4, 10 and
            // 16, giving nine star points.
            switch (bdSize)
            {
                case 9:
                    DrawDot(3,3);
                    DrawDot(7,3);
                    DrawDot(3,7);
                    DrawDot(7,7);
                    DrawDot(5,5);
                    break;
                case 13:
                    for (int x = 4; x <= 10; x += 3)
                    {
                        for (int y = 4; y <= 10; y += 3)
                        {
                            DrawDot(x,y);
                        }
                    }
                    break;
                default:
                    for (int x = 4; x < bdSize; x += 6)
                    {
                        for (int y = 4; y < bdSize; y += 6)
                        {
                            DrawDot(x,y);
                        }
                    }
                    break;
            }
        }
        private void DrawDot(int x, int y)
        {
            // Coordinates are 1-based: point x lies on line x-1, at xb + box/2 + (x-1)*box. The
            // dot is a circle a quarter cell wide, centred on that point.
            g.FillEllipse(Brushes.Blue, xb + x * box - box / 2f - box / 8f, yb + y * box - box / 2f - box / 8f, box / 4f, box / 4f);
        }

        /// <summary>
        /// Shared between the paint handler and DrawDot; these values are set only during a
        /// design-time paint.
        /// </summary>
        int box;
        int xb, yb;
        Graphics g;
    }

    public class WqBoardPanel : WqBoardPanelBase
    {
        public WqBoard Bd;

        public WqBoardPanel()
        {
            Bd = new WqBoard(true);
            Bd.SetTopPanel(this);
            if (Gbl.RunTime)
            {
                this.SizeChanged += (a, b) =>
                {
                    OnPanelSizeChanged();
                };
            }
        }



        /// <summary>
        /// Scales by the panel's shorter side and centres along the other. For an 800×600 panel and
        /// a 500×500 background: Scale 1.2, scaled width 600, V2 = (100, 0). Nothing changes until
        /// the 棋盘 canvas exists.
        /// </summary>
        public override void OnPanelSizeChanged()
        {
            var bg = Bd.BdCanvas["棋盘"];
            if (bg == null)
            {
                return;
            }
            if (Width > Height)
            {
                Bd.Scale = ((float)Height) / (float)bg.T2d.Height;

                Bd.V2 = new Point((Width - (int)(Bd.Scale * bg.T2d.Width)) / 2, 0);
            }
            else
            {
                Bd.Scale = ((float)Width) / (float)bg.T2d.Width;

                Bd.V2 = new Point(0, (Height - (int)(Bd.Scale * bg.T2d.Height)) / 2);
            }

        }



        #region Override
        /// <summary>
        /// Disposes the owned board before the control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Bd != null)
            {
                Bd.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
    
    public class WpBoardPanel : WqBoardPanelBase
    {
        public WqBoard Bd;

        public WpBoardPanel()
        {
            Bd = new WqBoard(false);
            Bd.SetTopPanel(this);
            if (Gbl.RunTime)
            {
                this.SizeChanged += (a, b) =>
                {
                    OnPanelSizeChanged();
                };
            }
        }



        /// <summary>
        /// Same fitting as WqBoardPanel.OnPanelSizeChanged, for the board created with the false
        /// flag.
        /// </summary>
        public override void OnPanelSizeChanged()
        {
            var bg = Bd.BdCanvas["棋盘"];
            if (bg == null)
            {
                return;
            }
            if (Width > Height)
            {
                Bd.Scale = ((float)Height) / (float)bg.T2d.Height;

                Bd.V2 = new Point((Width - (int)(Bd.Scale * bg.T2d.Width)) / 2, 0);
            }
            else
            {
                Bd.Scale = ((float)Width) / (float)bg.T2d.Width;

                Bd.V2 = new Point(0, (Height - (int)(Bd.Scale * bg.T2d.Height)) / 2);
            }

        }

        #region Override
        protected override void Dispose(bool disposing)
        {
            if (disposing && Bd != null)
            {
                Bd.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
    
}
