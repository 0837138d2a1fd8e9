using System;
using System.Drawing;
using System.Linq;
using BelsaVo.Wf.Sp;

namespace BelsaVo.Wq
{
    /// <summary>
    /// Wf.Sp 精灵引擎上的棋盘：棋盘图、棋子、标记、地域、图片各占一层 Canvas。
    /// 交叉点坐标由棋盘 Pnx 中“棋盘”元素的 Box、Rad、xBegin、yBegin 算出，与 Xna.BoardBase 相同。
    /// </summary>
    public abstract class WqBoardBase : Canvas
    {
        protected ResPnxItem MarkPnxItem;
        public float Box;
        float Rad, BeginX, BeginY, 缩放 = 1;
        protected bool UseDuiyiBackground;
        /// <summary>
        /// Mark bitmaps are drawn for a 9-line board, whose grid spacing is 86, so they are scaled
        /// by Box / Box9.
        /// </summary>
        const float Box9 = 9f * 9 + 5;
        protected static Pen FreehandPen = new Pen(Color.Blue, 3f);

        public Canvas BdCanvas, StoneCanvas, MarkCanvas, TerritoryCanvas, PicCanvas;

        //只显示有效区域时（角部放大），超出棋盘图的部分被剪掉；全盘时为空
        RectangleF 有效区域;

        public abstract Board Board { get; }

        public float CenterX(int x) { return BeginX + x * Box; }
        public float CenterY(int y) { return BeginY + y * Box; }
        public float StoneX(int x) { return CenterX(x) - Rad; }
        public float StoneY(int y) { return CenterY(y) - Rad; }

        public WqBoardBase(bool useDuiyiBackground = true)
        {
            UseDuiyiBackground = useDuiyiBackground;
            Name = Gbl.GetTypeName(this);
            CurrentSprite = new SpriteData(Name);

            // Layers are drawn in the order they are created, so stones lie on the board picture
            // and marks, territory and pictures lie on the stones.
            BdCanvas = Wf.Sp.Invoker.Create<Canvas>(this, null);
            StoneCanvas = Wf.Sp.Invoker.Create<Canvas>(this, null);
            MarkCanvas = Wf.Sp.Invoker.Create<Canvas>(this, null);
            TerritoryCanvas = Wf.Sp.Invoker.Create<Canvas>(this, null);
            PicCanvas = Wf.Sp.Invoker.Create<Canvas>(this, null);
        }

        public void Initialize(int boardSize)
        {
            Initialize(boardSize, null);
        }

        /// <summary>
        /// Loads the board of this size and clears every layer. With an effective area the board
        /// is enlarged so that its Size lines span the distance the full board's lines span; on
        /// 19 lines a 10-line corner gives a zoom of 18/9 = 2.
        /// </summary>
        public void Initialize(int boardSize, Wp.Game.EffectiveArea ea)
        {
            var pnx = Page.Res.Load<ResPnxItem>(string.Concat(UseDuiyiBackground ? "Wd.Board" : "WqMisc.Board", boardSize));
            MarkPnxItem = Page.Res.Load<ResPnxItem>("WqMisc.Mark");
            CurrentSprite.Element = pnx.Root;

            foreach (var c in new[] { BdCanvas, StoneCanvas, MarkCanvas, TerritoryCanvas, PicCanvas })
            {
                c.ClearAndInvaItems();
            }
            var bg = Wf.Sp.Invoker.Create(BdCanvas, pnx.Root.Child("棋盘"));
            Wf.Sp.Invoker.Create(BdCanvas, pnx.Root.Child("坐标"));

            var e = pnx.Root.Child("棋盘");
            float box = e.Float("Box"), x0 = e.Float("xBegin"), y0 = e.Float("yBegin");
            int xb = ea == null ? 1 : ea.Xb, yb = ea == null ? 1 : ea.Yb;
            float zoom = 缩放 = ea == null ? 1 : (boardSize - 1f) / (ea.Size - 1);

            // Line xb is put where line 1 of the full board was; the board picture is enlarged
            // and moved the same way, so its lines stay under the stones.
            Box = box * zoom;
            Rad = e.Float("Rad") * zoom;
            BeginX = x0 + box - xb * Box;
            BeginY = y0 + box - yb * Box;
            BdCanvas.Scale = zoom;
            BdCanvas.V2 = new PointF(x0 + box - zoom * (x0 + xb * box), y0 + box - zoom * (y0 + yb * box));
            有效区域 = ea == null || ea.Is全盘 ? RectangleF.Empty : new RectangleF(0, 0, bg.T2d.Width, bg.T2d.Height);
            // The board picture exists only now, so the panel fits the board to its size here; a click's point is
            // turned back into board units by that same Scale.
            (ParentPanel as WqBoardPanelBase)?.OnPanelSizeChanged();
        }

        public override void DrawInsideTransform()
        {
            if (有效区域.IsEmpty)
            {
                base.DrawInsideTransform();
                return;
            }
            var gs = Sb.Save();
            Sb.IntersectClip(有效区域);
            base.DrawInsideTransform();
            Sb.Restore(gs);
        }

        /// <summary>
        /// 棋盘坐标（未缩放）转为交叉点，不在任何交叉点附近时返回 Pass。
        /// The hit radius is 85% of half a grid cell, so a point halfway between two lines picks
        /// neither.
        /// </summary>
        public XY GetXY(float x, float y)
        {
            float rad = Box * 85 / 100 / 2;
            float x1 = x + rad - BeginX;
            float y1 = y + rad - BeginY;
            if (x1 % Box > rad * 2 || y1 % Box > rad * 2) return XY.Pass;

            var xy = new XY((int)(x1 / Box), (int)(y1 / Box));
            if (!Board.InBoard(xy) || !有效区域.IsEmpty && !有效区域.Contains(x, y)) return XY.Pass;
            return xy;
        }

        public Sprite CreateStone(XY xy, ST st)
        {
            var stone = Wf.Sp.Invoker.Create(StoneCanvas, Elm.Child(st == ST.黑 ? "黑子" : "白子"));
            stone.Scale = 缩放;
            stone.V2 = new PointF(StoneX(xy.x), StoneY(xy.y));
            stone.Name = xy.ToString();
            return stone;
        }

        public Sprite CreateMark(Canvas cntr, XY xy, string key)
        {
            if (Mark.Is区域标记(key))
            {
                return CreateSpecialMark(cntr, xy, key);
            }
            return 放在点上(Wf.Sp.Invoker.Create(cntr, MarkPnxItem.Root.Child(SgfHelperBase.MarkKey2ImageName(key))), xy);
        }

        /// <summary>
        /// 表情图片随点上的棋子而定：黑子高兴、白子哀伤……空点只有“高兴”等
        /// </summary>
        public Sprite CreateMark表情(Canvas cntr, XY xy, string key, ST st)
        {
            string name = (st.IsEmpty ? null : st == ST.黑 ? "黑子" : "白子") + SgfHelperBase.MarkKey2ImageName(key);
            return 放在点上(Wf.Sp.Invoker.Create(cntr, MarkPnxItem.Root.Child(name)), xy);
        }

        private Sprite 放在点上(Sprite s, XY xy)
        {
            s.Name = xy.ToString();
            s.Scale = Box / Box9;
            s.V2 = new PointF(CenterX(xy.x) - s.OutputWidth / 2, CenterY(xy.y) - s.OutputHeight / 2);
            return s;
        }

        /// <summary>
        /// Label text is light blue on a black stone and blue elsewhere. The font shrinks with the
        /// length, as on the Xna board, and the text is fitted into one grid cell.
        /// </summary>
        public Sprite CreateMarkText(Canvas cntr, XY xy, string text)
        {
            float size = Box * (text.Length <= 1 ? 48 : text.Length == 2 ? 40 : 32) / Box9;
            var tb = TextBox.Create(text, new Font("黑体", size), new SizeF(Box, Box));
            tb.TextAlignment = TextAlignType.中间;
            tb.AutoScaleContent = true;
            tb.Color = Board[xy].IsBlack ? Color.LightBlue : Color.Blue;
            tb.Name = xy.ToString();
            tb.V2 = new PointF(CenterX(xy.x) - Box / 2, CenterY(xy.y) - Box / 2);
            tb.Cntr = cntr;
            return tb;
        }

        /// <summary>
        /// 区域标记：AR 箭头、LN 线条从第一点拉到第二点；DD、SL 阴影盖住两点围成的矩形。
        /// Arrows and lines longer than three cells use the long image, so stretching stays
        /// moderate.
        /// </summary>
        public Sprite CreateSpecialMark(Canvas cntr, XY xy, string key)
        {
            int dx = xy.Seperate2X - xy.Seperate1X, dy = xy.Seperate2Y - xy.Seperate1Y;
            float width = Box * (float)Math.Sqrt(dx * dx + dy * dy);
            string name = key == "AR" ? (width > 3 * Box ? "长箭头" : "短箭头")
                : key == "LN" ? (width > 3 * Box ? "长线条" : "短线条") : "阴影";
            var s = Wf.Sp.Invoker.Create(cntr, MarkPnxItem.Root.Child(name));
            s.Name = xy.ToString();

            if (key == "AR" || key == "LN")
            {
                // The image is anchored at the middle of its left edge, so it turns and stretches
                // about the first point.
                float h = s.T2d.Height / 2f;
                s.V2 = new PointF(CenterX(xy.Seperate1X), CenterY(xy.Seperate1Y) - h);
                s.ScaleX = width / s.T2d.Width;
                s.Origin = new PointF(0, h);
                s.Rotation = (float)(Math.Atan2(dy, dx) / Math.PI * 180);
            }
            else
            {
                s.ScaleX = (dx + 1) * Box / s.T2d.Width;
                s.ScaleY = (dy + 1) * Box / s.T2d.Height;
                s.V2 = new PointF(StoneX(xy.Seperate1X), StoneY(xy.Seperate1Y));
            }
            return s;
        }

        public void AddMarkToTerrotory(string key, XY xy)
        {
            CreateMark(TerritoryCanvas, xy, key);
        }

        public void ClearTerritoryCanvas()
        {
            TerritoryCanvas.ClearAndInvaItems();
        }

        /// <summary>
        /// 显示地域时只显示地域标记，棋盘自己的标记被隐藏，与 Xna 棋盘相同
        /// </summary>
        protected void On显示地域方式Changed(bool 显示地域)
        {
            TerritoryCanvas.Visible = 显示地域;
            MarkCanvas.Visible = !显示地域;
        }

        public void AddFreehand(string sgfVal)
        {
            new FreehandComponent(this, MarkCanvas, sgfVal);
        }

        /// <summary>
        /// 手绘线条。SGF 中的点以格为单位、从棋盘原点算起，画时乘以 Box。
        /// </summary>
        protected class FreehandComponent : Sprite
        {
            public string SgfVal;
            PointF[] Points;

            public FreehandComponent(WqBoardBase bd, Canvas cntr, string sgfVal)
            {
                SgfVal = sgfVal;
                Points = FreehandHelper.FromSgfText(sgfVal).Select(p => new PointF(p.X * bd.Box, p.Y * bd.Box)).ToArray();
                Construct(cntr, null);
                Inva();
            }

            // The region reaches from the board origin to the furthest point, padded by 3 pixels.
            public override float OutputWidth { get { return Points.Max(p => p.X) + 3; } }
            public override float OutputHeight { get { return Points.Max(p => p.Y) + 3; } }

            public override void DrawInsideTransform()
            {
                // A line needs at least two points, so with fewer nothing is drawn.
                if (Points.Length > 1)
                {
                    Sb.DrawLines(FreehandPen, Points);
                }
            }
        }
    }
}
