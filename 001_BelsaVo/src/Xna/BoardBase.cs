/*
 * Draws a Go board and everything on it, and turns mouse clicks into intersection coordinates.
 * Initialize loads the board image and its geometry (cell size, stone radius, top-left
 * intersection) for one board size, and every coordinate helper, the hit-test and the drawing code
 * depend on those values. Each OnDraw pass draws the stones, then the marks, then reconciles
 * freehand strokes and picture sprites with the lists held by Board. Picture sprites that
 * implement ICapture play a one-shot capture animation. At the end, that animation removes its own
 * entry from Board.Pictures, so the next draw pass disposes the sprite.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using BelsaVo.Wf;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;

namespace BelsaVo.Xna
{
    /// <summary>
    /// 棋盘案件要继续创建，因为星位在各个主题中有差别，需要应对
    /// </summary>
    public abstract class BoardBase : Canvas, IClick, IMouseOn
    {
        private static Font Font1, Font2, Font3;

        /// <summary>
        /// Decides from the game's prompt setting whether the board should hint at a following
        /// move. Under "总是提示" it is true when a next node exists and is standard, or when this node
        /// has variations. Under "提示变化图" it is true only when this node has variations. Any other
        /// setting gives false.
        /// </summary>
        public bool 需要提示后续着手(GameNode node)
        {
            if (Game.BoardNextPrompt == BoardNextPromptType.总是提示)
            {
                return node.Next != null && (node.Next.IsStandard || node.HasVariation);
            }
            return BoardNextPromptType.提示变化图 == Game.BoardNextPrompt && node.HasVariation;
        }

        protected ResPnxItem MarkPnxItem;
        protected TerrInfo TerrInfo;
        public float Box;//+改成public
        public float Rad;//+改成public
        float BeginX, BeginY;
        protected bool UseDuiyiBackground;
        /// <summary>
        /// Reference cell size (9*9+5 = 86) that mark and label bitmaps are scaled against. With
        /// Box = 43, for example, a mark bitmap is drawn at half its pixel size.
        /// </summary>
        float Box9 { get { return 9f * 9 + 5; } }
        public delegate void ClickOnPointDelegate(XY xy);
        /// <summary>
        /// 点击空交叉点后激发的，参数是该位置
        /// </summary>
        public event ClickOnPointDelegate ClickOnPoint;

        /// <summary>
        /// Board-space centre of column x. For example, with BeginX = 20 and Box = 40, CX(3) = 140
        /// and StoneX(3) = 140 - Rad, which is the left edge of a stone bitmap centred there.
        /// </summary>
        public float CX(int x) { return BeginX + x * Box; }
        public float CY(int y) { return BeginY + y * Box; }
        public float StoneX(int x) { return CX(x) - Rad; }
        public float StoneY(int y) { return CY(y) - Rad; }

        ResPnxItem PnxItem;
        public bool BoardCoor
        {
            // Toggles the coordinate child created in Initialize, so Initialize must run first.
            get { return this["坐标"].Visible; }
            set { this["坐标"].Visible = value; }
        }

        public abstract Board Board { get; }
        public XY CursorXY
        {
            get
            {
                // Returns XY.Pass whenever no intersection is under the cursor, and
                // BoardComponent_Click ignores Pass.
                if (Game == null) return XY.Pass;
                var p0 = GetCursorPos();
                // The hit zone around each intersection is 0.85 of a cell wide. Shifting the
                // cursor by half that zone makes each zone start on a multiple of Box.
                float rad = Box * 85 / 100 / 2;//0.85是棋盘图片中，50像素棋子数量
                float x = p0.X + rad - BeginX;
                float y = p0.Y + rad - BeginY;

                // A remainder beyond the zone width means the cursor is in the gap between two hit
                // zones. For example, with Box = 40, rad = 17 and BeginX = 20, cursor X = 58 gives
                // 55 % 40 = 15, which is column 1. Cursor X = 80 gives 77 % 40 = 37, which is more
                // than 34, so the result is Pass.
                if (x % Box > rad * 2 || y % Box > rad * 2) return XY.Pass;

                var xy = new XY((int)(x / Box), (int)(y / Box));
                if (!Board.InBoard(xy)) return XY.Pass;

                return xy;
            }
        }

        public int Size
        {
            get { return Board.Size; }
        }
        public ST this[XY xy]
        {
            get { return Board[xy]; }
            set { Board[xy] = value; }
        }
        public ST this[int x, int y]
        {
            get { return Board[x, y]; }
            set { Board[x, y] = value; }
        }

        public GameSequence Game { get; protected set; }

        public override void OnDraw(ScrnData sd)
        {
            // Nothing is drawn until a game has been assigned, because Board comes from it.
            if (Game == null) return;

            显示棋子(sd);
            显示标记(sd);
            显示杂项(sd);

            // The owner-draw flag is passed to the draw data once and then cleared, so it only
            // signals a single frame.
            if (OwnerDrawChanged)
            {
                sd.OwnerDrawChanged = OwnerDrawChanged;
                OwnerDrawChanged = false;
            }
        }

        private void 显示棋子(ScrnData cntr)
        {
            foreach (var xy in Board)
            {
                var st = Board[xy];
                if (st.IsEmpty) continue;

                // One draw item is inserted per occupied point on every pass. Its viewport is the
                // stone's top-left corner (centre minus Rad) and its bitmap size, both scaled by
                // the container's scale.
                var sd = GameFormBase.Sdm.InsertSimpleItem(this, st.IsBlack ? bmpBlackStone : bmpWhiteStone);

                sd.Viewport.X = cntr.Viewport.X + StoneX(xy.x) * cntr.ScaleX;
                sd.Viewport.Y = cntr.Viewport.Y + StoneY(xy.y) * cntr.ScaleY;
                sd.Viewport.Width = sd.Bmp.Width * cntr.ScaleX;
                sd.Viewport.Height = sd.Bmp.Height * cntr.ScaleY;
            }
        }

        bool Is对弈地域方式
        {
            // True only when territory data has arrived through TerritoryInfo_TerritoryChanged,
            // the game is a Wd.Game, and its play manager's territory display flag is set.
            get { return TerrInfo != null && Game is BelsaVo.Wq.Wd.Game && ((Game as BelsaVo.Wq.Wd.Game).GameManager as PlayManager).Territory.Is显示地域方式; }
        }

        /// <summary>
        /// 这个比较复杂，不能简单在下面开了一个循环，这样类似标记容易冲突重复，还没有检查输出到SGF时候的情况
        /// </summary>
        /// <param name="cntr"></param>
        private void 显示标记(ScrnData cntr)
        {
            // In territory display mode the territory marks replace the node's own marks and
            // presents completely.
            if (Is对弈地域方式)
            {
                foreach (var mi in TerrInfo)
                {
                    显示标记Core(cntr, mi);
                }
                return;
            }

            foreach (var mi in Board.Marks)
            {
                if (mi.Key == null) continue;

                显示标记Core(cntr, mi);
            }

            // Presents are drawn only on points with no mark, so each point shows at most one of
            // the two.
            foreach (var mi in Board.Presents)
            {
                if (mi.Key == null) continue;
                if (Board.Marks.Contains(mi.Xy)) continue;

                显示标记Core(cntr, mi);
            }
        }

        /// <summary>
        /// Keeps the label bitmap last rendered for each point, so it can be disposed when the
        /// label is rendered again.
        /// </summary>
        XYObjectCollection<System.Drawing.Bitmap> MarkBmpList = new XYObjectCollection<System.Drawing.Bitmap>();
        private void 显示标记Core(ScrnData cntr, MarkItem mi)
        {
            if (Mark.IsLabel标记(mi.Key))
            {
                //" [aa : B ] AB[aa : 1 ] AB[aa : 2 ] AB[aa : 27]"
                //此时，先单独创建一个图片，然后和坐标平移至棋盘，这样考虑便于管理，避免全部弄在一起
                //实际上考虑旋转显示，还是会出现自带的角度;考虑标记显示的频度不高

                var key = mi.Key.Substring(3);
                // The first three characters of the key are dropped, and the rest is the label
                // text. Its length selects the font: one character uses Font1, two use Font2,
                // three or more use Font3.
                var xy = mi.Xy;
                var font = key.Length <= 1 ? Font1 : key.Length == 2 ? Font2 : Font3;

                // The label is drawn in light blue on black stones and blue elsewhere, so it stays
                // readable on either background.
                var color = Board[xy].IsBlack ? Color.LightBlue : Color.Blue;
                var bmp = BmpHelper.Text2Bitmap(key, color, font, 0);

                // The label bitmap is rebuilt on every draw pass. The previous one for this point
                // is disposed before the new one is registered, which keeps one bitmap per point.
                PageService.DisposeBitmap(MarkBmpList[xy]);
                PageService.AddBitmap(MarkBmpList[xy] = bmp);

                // Marks are scaled by Box/Box9 on top of the container scale and then centred on
                // the intersection by subtracting half the drawn size.
                float scaleX = cntr.ScaleX * Box / Box9;
                float scaleY = cntr.ScaleY * Box / Box9;

                var sd = GameFormBase.Sdm.InsertSimpleItem(this, bmp);
                sd.Viewport.Width = bmp.Width * scaleX;
                sd.Viewport.Height = bmp.Height * scaleY;

                sd.Viewport.X = cntr.Viewport.X + CX(xy.x) * cntr.ScaleX - sd.Viewport.Width / 2;
                sd.Viewport.Y = cntr.Viewport.Y + CY(xy.y) * cntr.ScaleY - sd.Viewport.Height / 2;
                return;
            }

            // Area marks are not drawn here.
            if (mi.Is区域标记) return;

            // 表情标记可以进入这一段，是小图片，但是可能有问题，显示在点上就行
            if (mi.Is表情标记)
            {
                var st = Board[mi.Xy];
                // The texture name is the stone prefix plus the mood. A sad mark on a white stone
                // gives "白子哀伤". On an empty point the prefix is null, so the name is the mood
                // alone.
                string sr = st.IsEmpty ? null : st == ST.黑 ? "黑子" : "白子";
                string txr = sr + (mi.Key == "GLAD" ? "高兴" : mi.Key == "SAD" ? "哀伤" : "正常");

                var sd = GameFormBase.Sdm.InsertSimpleItem(this, MarkPnxItem.GetBitmap(txr));

                float scaleX = cntr.ScaleX * Box / Box9;
                float scaleY = cntr.ScaleY * Box / Box9;

                sd.Viewport.X = cntr.Viewport.X + CX(mi.Xy.x) * cntr.ScaleX - sd.Viewbox.Width * scaleX / 2;
                sd.Viewport.Y = cntr.Viewport.Y + CY(mi.Xy.y) * cntr.ScaleY - sd.Viewbox.Height * scaleY / 2;
                sd.Viewport.Width = sd.Bmp.Width * scaleX;
                sd.Viewport.Height = sd.Bmp.Height * scaleY;
                return;
            }

            // 剩下的都是小图，但是可能有问题，显示在点上就行

            var txrName = SgfHelperBase.MarkKey2ImageName(mi.Key);

            var sd2 = GameFormBase.Sdm.InsertSimpleItem(this, MarkPnxItem.GetBitmap(txrName));

            float scaleX2 = cntr.ScaleX * Box / Box9;
            float scaleY2 = cntr.ScaleY * Box / Box9;

            sd2.Viewport.X = cntr.Viewport.X + CX(mi.Xy.x) * cntr.ScaleX - sd2.Viewbox.Width * scaleX2 / 2;
            sd2.Viewport.Y = cntr.Viewport.Y + CY(mi.Xy.y) * cntr.ScaleY - sd2.Viewbox.Height * scaleY2 / 2;
            sd2.Viewport.Width = sd2.Bmp.Width * scaleX2;
            sd2.Viewport.Height = sd2.Bmp.Height * scaleY2;
        }

        /// <summary>
        /// A freehand stroke rebuilt from its SGF text. SgfVal is the key that 显示杂项 uses to match
        /// strokes against Board.Freehands.
        /// </summary>
        class FreehandComponent : Sprite
        {
            BoardBase Bd;
            public string SgfVal;
            System.Drawing.PointF[] Points;
            Color c = Color.Blue;

            public FreehandComponent(BoardBase bd, Canvas cntr, string sgfVal)
            {
                SgfVal = sgfVal;

                // points holds the stroke in board-cell units. Points holds the same points in
                // screen pixels, based on Box, the container scale and the board's screen
                // position.
                points = FreehandHelper.FromSgfText(sgfVal);

                Bd = bd;

                Points = new System.Drawing.PointF[points.Length];

                int i = 0;
                foreach (var p in points)
                {
                    var p1 = Points[i++] = new System.Drawing.PointF(p.X * Bd.Box * Bd.Cntr.ScaleX + Scrn.GetX(Bd), p.Y * Bd.Box * Bd.Cntr.ScaleY + Scrn.GetY(Bd));
                    int x = (int)p1.X + 3;
                    int y = (int)p1.Y + 3;
                    if (region.Width < x)
                        region.Width = x;
                    if (region.Height < y)
                        region.Height = y;
                }


                // Construct attaches the stroke to the container, so creating the object is enough
                // to add it to the board's items.
                Construct(cntr, null);
            }

            Rectangle region;
            System.Drawing.PointF[] points;
            public override void OnDraw(ScrnData sd)
            {
                base.OnDraw(sd);

                // The stroke is drawn through an owner-draw callback rather than a bitmap.
                sd.OwnerDraw = OwnerDrawCore;
            }

            private void OwnerDrawCore(DrawData dd)
            {
                // A stroke with fewer than two points draws nothing.
                if (Points.Length < 2)
                {
                    return;
                }

                int i = 0;
                // The screen points are recomputed on every draw, so the stroke follows the board
                // if it moves or rescales after construction.
                foreach (var p in points)
                {
                    var p1 = Points[i++] = new System.Drawing.PointF(p.X * Bd.Box * Bd.Cntr.ScaleX + Scrn.GetX(Bd), p.Y * Bd.Box * Bd.Cntr.ScaleY + Scrn.GetY(Bd));
                    int x = (int)p1.X + 3;
                    int y = (int)p1.Y + 3;
                    if (region.Width < x)
                        region.Width = x;
                    if (region.Height < y)
                        region.Height = y;
                }

                // The stroke is drawn as consecutive 3-pixel blue segments between neighbouring
                // points.
                for (int i2 = 1; i2 < Points.Length; i2++)
                    Sb.DrawLine(new System.Drawing.Pen(Color.Blue, 3f), Points[i2 - 1], Points[i2]);
            }
        }

        class LineComponent : Sprite
        {
            BoardBase Bd;
            XY Combine;
            public LineComponent(BoardBase bd, Canvas cntr, XY combine)
            {
                Bd = bd;
                Combine = combine;

                // The two ends of the segment are packed into one XY as Seperate1 and Seperate2.
                int y = combine.Seperate2Y - combine.Seperate1Y;
                int x = combine.Seperate2X - combine.Seperate1X;
                // The length in pixels is Box times the distance in cells. From (0,0) to (3,4) it
                // is 5 * Box, which exceeds 3 * Box and so picks the long image.
                double width = bd.Box * Math.Sqrt(y * y + x * x);//区平方根是double类型

                string lineName = width > 3 * bd.Box ? "长线条" : "短线条";
                Construct(cntr, bd.MarkPnxItem.Root.Child(lineName));

                Name = combine.ToString();

                // Angle in degrees from the first end to the second. Screen y grows downward, so a
                // segment pointing straight down gives 90.
                double rot = Math.Atan2(y, x) / Math.PI * 180;


                float rotScale = this.MapHeight / 2;
                // The sprite is placed at the start intersection, raised by half its height. The
                // origin, the scale centre and the rotation all use the middle of the left edge,
                // so the image stretches and turns around the start point.
                V2 = new PointF(bd.CX(combine.Seperate1X), bd.CY(combine.Seperate1Y) - rotScale);

                ScaleCenter = new PointF(0, rotScale);
                // The image is stretched horizontally to exactly the segment length.
                ScaleX = (float)(width / MapWidth);


                Origin = new PointF(0f, rotScale);

                Rotation = (float)rot;
            }
        }

        /// <summary>
        /// Same geometry as LineComponent, but it uses the arrow images.
        /// </summary>
        class ArrowComponent : Sprite
        {
            BoardBase Bd;
            XY Combine;
            public ArrowComponent(BoardBase bd, Canvas cntr, XY combine)
            {
                Bd = bd;
                Combine = combine;

                int y = combine.Seperate2Y - combine.Seperate1Y;
                int x = combine.Seperate2X - combine.Seperate1X;
                double width = bd.Box * Math.Sqrt(y * y + x * x);//区平方根是double类型

                string lineName = width > 3 * bd.Box ? "长箭头" : "短箭头";
                Construct(cntr, bd.MarkPnxItem.Root.Child(lineName));

                Name = combine.ToString();

                double rot = Math.Atan2(y, x) / Math.PI * 180;


                float rotScale = this.MapHeight / 2;
                V2 = new PointF(bd.CX(combine.Seperate1X), bd.CY(combine.Seperate1Y) - rotScale);

                ScaleCenter = new PointF(0, rotScale);
                ScaleX = (float)(width / MapWidth);


                Origin = new PointF(0f, rotScale);

                Rotation = (float)rot;
            }
        }

        /// <summary>
        /// 气的显示，注意，图片在自己的内部不在棋盘图片中;局部气小池图片（硬性设计）是4个边，是根据具体内容放大的
        /// </summary>
        public class Qi : Sprite
        {
            public void 缩放()
            {
                // The element key plus "边" names the edge to align with.
                AlignType at = Parser.ToEnum<AlignType>(Elm.Key + "边");
                // Grows from 0.1 to full scale, using a random value between 0.6 and 0.8. When
                // that finishes it restores full opacity and, after 2.5 to 3.5 seconds, calls
                // itself again, so the pulse repeats.
                ScaleTo(at, 0.1f, 1f, Gbl.Rand(0.6f, 0.8f), delegate ()
                {
                    Opacity = 1f;
                    Sleep(Gbl.Rand(2500, 3500), 缩放);
                });
            }
        }

        public void Clear()
        {
            Board.Clear();
        }

        //+棋子鹰隼所需
        public Sprite CreateStone(XY xy, ST st)
        {
            // The stone image comes from the same board resource as Initialize loads for this
            // size. Its name is the point's text, and it sits at the stone's top-left corner.
            var stone = Invoker.Create(this, GetElm(string.Concat(UseDuiyiBackground ? "Wd.Board" : "WqMisc.Board", Board.Size), st == ST.黑 ? "黑子" : "白子"));
            stone.V2 = new PointF(StoneX(xy.x), StoneY(xy.y));
            stone.Name = xy.ToString();
            return stone;
        }

        /// <summary>
        /// Implemented by capture animations. 显示杂项 calls Capture once, right after it creates the
        /// picture sprite.
        /// </summary>
        public interface ICapture
        {
            void Capture(ScrnData cntr, Board board, SetupMove move);
        }
        public class Capture1 : Canvas, ICapture
        {
            Sprite 棋子;

            public override void Construct(Sprite cntr, PnxElm e)
            {
                base.Construct(cntr, e);

                // Draw order 20 keeps the animation above the stones.
                DrawOrder = 20;
            }
            void ICapture.Capture(ScrnData cntr, Board board, SetupMove move)
            {
                var czBD = Cntr as BoardBase;

                // The fixed offsets line the animation image up with the intersection.
                V2 = new PointF(czBD.CX(move.Xy.x) - 85, czBD.CY(move.Xy.y) - 87);

                棋子 = ((BoardBase)Cntr).CreateStone(move.Xy, move.St);
                棋子.Tag = Tag;

                // A temporary stone covers the point. It is disposed after 1.3 s, and the picture
                // entry is removed after 2.9 s, after which 显示杂项 disposes this sprite.
                czBD.Sleep(1300, 棋子.Dispose);
                czBD.Sleep(2900, () => { board.Pictures.Remove(Tag as PicBoardData); });
            }
        }

        public class Capture2 : Canvas, ICapture
        {
            /// <summary>
            /// Counts the Capture2 instances currently in progress, shared across all boards. It is
            /// increased on construction and decreased when an animation ends or finds itself
            /// disposed.
            /// </summary>
            static int Ptr;
            Sprite 棋子;
            float sleepDura;
            float runDura;

            public override void Construct(Sprite cntr, PnxElm e)
            {
                base.Construct(cntr, e);

                DrawOrder = 20;

                Ptr++;
                Visible = Ptr == 1 ? true : false;
                // Later animations run faster. The n-th concurrent one lasts 0.8/n + 0.1 seconds.
                runDura = 0.8f / Ptr + 0.1f; //在config中目前是每秒0.8帧，即间隔1秒多一些

                if (Ptr > 1 /* 当有多组正被创建时 */)
                {
                    // The start is delayed by 1.5 times the durations of all earlier concurrent
                    // animations. For the third one this is (0.9 + 0.5) * 1.5 = 2.1 s.
                    for (int i = 0; i < Ptr - 1; i++)
                    {
                        float d = 0.8f / (i + 1) + 0.1f; //此表达式是执行动画的长度时间
                        sleepDura += d * 1.5f; //动作时间*1.5是为了附加一段暂停时间
                    }
                }
            }
            void ICapture.Capture(ScrnData cntr, Board board, SetupMove move)
            {
                var czBD = (BoardBase)Cntr;
                V2 = new PointF(czBD.CX(move.Xy.x) - 51, czBD.CY(move.Xy.y) - 65);

                棋子 = ((BoardBase)Cntr).CreateStone(move.Xy, move.St);
                棋子.Tag = Tag;

                this.Visible = false;

                // Only the first concurrent animation starts at once. The others stay hidden until
                // their delay ends.
                if (Ptr == 1)
                {
                    Visible = true;
                    Run动画(board, move);
                    return;
                }

                Action onWakeup = delegate
                {
                    Visible = true;
                    Run动画(board, move);
                };

                Sleep((int)(sleepDura * 1000), onWakeup);
            }

            void Run动画(Board board, SetupMove move)
            {
                // A sprite disposed while it waited gives up its slot without animating.
                if (IsDisposed)
                {
                    Ptr--;
                    return;
                }

                //动画：砸击，然后两个计时
                //砸击：旋转，同时出现炸开的图片
                //炸开图片在0.5计时到时候，消失掉砸击的棋子相关的，如果是多个时候，就不是了，就只有最后一个了，问题不大
                //全部结束后，在删除当前局势以下的SS GROUP图片，这个又是很大问题

                float rad = Sprite.PI * 3 / 8;

                this["开花"].Visible = false;

                var czLo = this["锤子"];
                // The hammer swings from +3π/8 to -3π/8 around the pivot (150, 51) over runDura.
                czLo.Origin = new PointF(150, 51);

                new Display旋转Manager(czLo, rad, -rad, runDura, delegate ()
                {
                    this["开花"].Visible = true;

                    棋子.Dispose();

                    // Half of runDura after the burst appears, the picture entry is removed and
                    // the slot is released.
                    Sleep((int)(runDura * 500), () => { board.Pictures.Remove(Tag as PicBoardData); Ptr--; });
                });
            }
        }

        public class Capture3 : Canvas, ICapture
        {
            Sprite 棋子;

            public override void Construct(Sprite cntr, PnxElm e)
            {
                base.Construct(cntr, e);

                cntr.DrawOrder = 20;
                DrawOrder = 20;

                this["棋子"].Visible = false;
                this["鹰"].Status = "降落";
            }

            void ICapture.Capture(ScrnData cntr, Board board, SetupMove move)
            {
                var czBD = (BoardBase)Cntr;
                Scale = 1.5f;

                棋子 = czBD.CreateStone(move.Xy, move.St);
                棋子.Tag = Tag;

                // Distance from the intersection's screen X to the right edge of the screen. The
                // eagle starts that far to the right, so it enters from off-screen.
                float rightA = Scrn.Width - (cntr.Viewport.X + czBD.CX(move.Xy.x));

                float speed = 220;
                float appearAltit = 80f;
                float x = czBD.CX(move.Xy.x) - 71;
                float y = czBD.CY(move.Xy.y) - 71;
                float xC = x + 60;
                float yC = y - 30;
                float xA = x - 60;
                float yA = y - 30;

                // The flight path is: down from the right to 60 px right of and 30 px above the
                // point, then onto the point to take the stone, then 60 px left of and 30 px above
                // it, then off to x = -250. The picture entry is removed only when the whole
                // flight ends.
                new MoveManagerAcce(this, new PointF(xC + rightA, yC - appearAltit), new PointF(xC, yC), speed * 2, -30, delegate ()
                {
                    this["鹰"].Status = "刁棋子";

                    new MoveManagerAcce(this, new PointF(x, y), speed, 30, delegate ()
                    {
                        this["棋子"].Visible = true;
                        // The carried stone takes the captured stone's colour before the board
                        // stone is disposed, so the stone seems to be lifted off.
                        this["棋子"].Status = move.St == ST.黑 ? "黑" : "白";

                        棋子.Dispose();

                        new MoveManagerAcce(this, new PointF(xA, yA), speed, -30, delegate ()
                        {
                            this["鹰"].Status = "飞起";
                            new MoveManagerAcce(this, new PointF(-250, yA - appearAltit), speed, 30, () => { board.Pictures.Remove(Tag as PicBoardData); });
                        });
                    });
                });
            }
        }
        public class Capture4 : Canvas, ICapture
        {
            Sprite 棋子;
            float speed = 500;
            public override void Construct(Sprite cntr, PnxElm e)
            {
                base.Construct(cntr, e);

                cntr.DrawOrder = 20;
                DrawOrder = 20;

                this["棋子"].Visible = this["光罩"].Visible = false;
            }
            void ICapture.Capture(ScrnData cntr, Board board, SetupMove move)
            {
                var czBD = (BoardBase)Cntr;
                Scale = 1.5f;

                棋子 = czBD.CreateStone(move.Xy, move.St);
                棋子.Tag = Tag;

                var xy = move.Xy;
                float x = czBD.StoneX(xy.x);
                float y = czBD.StoneY(xy.y) - 130f;

                // Flies in from off-screen left to 130 px above the stone, at a speed with up to
                // 80 of random variation.
                new MoveManagerAcce(this, new PointF(-MapWidth, y), new PointF(x, y), speed + Gbl.Rand(80), -40, delegate ()
                {
                    this["棋子"].Visible = this["光罩"].Visible = true;
                    this["棋子"].Status = move.St == ST.黑 ? "黑" : "白";
                    棋子.Dispose();

                    // The glow fades over 3 s. The stone starts fading 1 s later over 2 s, while
                    // it rises 80 px over 3 to 3.5 s. After that the sprite leaves to the right
                    // and removes its picture entry.
                    new Display渐显Manager(this["光罩"], Display渐显Type.透明渐隐, 3f, null);

                    Sleep(1000, delegate
                    {
                        new Display渐显Manager(this["棋子"], Display渐显Type.透明渐隐, 2f, null);
                    });
                    new MoveManager(this["棋子"], new PointF(this["棋子"].X, this["棋子"].Y - 80), 3 + Gbl.Rand(0f, 0.5f), delegate ()
                    {
                        new MoveManagerAcce(this, new PointF(Scrn.Width, Y), speed - 100, 40, () => { board.Pictures.Remove(Tag as PicBoardData); });
                    });
                });
            }
        }

        public BoardBase(bool useDuiyiBackground = true)
        {
            // Chooses between the "Wd.Board" and "WqMisc.Board" resource families used by
            // Initialize and CreateStone.
            UseDuiyiBackground = useDuiyiBackground;
            Name = Gbl.GetTypeName(this);

            Click += BoardComponent_Click;

            // The mark resources are loaded only at run time. Otherwise MarkPnxItem stays null,
            // and the mark, line and arrow drawing that uses it cannot run.
            if (Gbl.RunTime)
            {
                MarkPnxItem = Page.Res.LoadPnx("WqMisc.Mark");
            }
        }

        public override void OnLayout(int delta)
        {
            base.OnLayout(delta);
            // The three label fonts are rebuilt on each layout, at 48, 40 and 32 points scaled to
            // the screen, for labels of one, two and three or more characters.
            Font1 = Fonts.From("黑体," + (48.0f * Scrn.ScaleX));
            Font2 = Fonts.From("黑体," + (40.0f * Scrn.ScaleX));
            Font3 = Fonts.From("黑体," + (32.0f * Scrn.ScaleX));
        }

        //+这个基本默认的是大盘字符夹，是编辑器的要求，级数显示用大框架
        public virtual void Initialize(int boardSize)
        {
            // Drops all child sprites, including any coordinate child from a previous board size.
            base.ClearItems();

            // The resource name is the family plus the board size, for example "Wd.Board19".
            var sName = string.Concat(UseDuiyiBackground ? "Wd.Board" : "WqMisc.Board", boardSize);
            PnxItem = Page.Res.LoadPnx(sName);

            // The geometry from the "棋盘" element feeds CX/CY, StoneX/StoneY, CursorXY and all mark
            // scaling, so it must be loaded before any draw or click.
            Box = PnxItem.Root.Child("棋盘").Float("Box");
            Rad = PnxItem.Root.Child("棋盘").Float("Rad");
            BeginX = PnxItem.Root.Child("棋盘").Float("xBegin");
            BeginY = PnxItem.Root.Child("棋盘").Float("yBegin");
            Bmp = PnxItem.GetBitmap("棋盘");

            bmpBlackStone = PnxItem.GetBitmap("黑子");
            bmpWhiteStone = PnxItem.GetBitmap("白子");
            bmp棋盘坐标 = PnxItem.GetBitmap("坐标");

            Invoker.Create(this, PnxItem.Root.Child("坐标"));
        }

        System.Drawing.Bitmap bmpBlackStone;
        System.Drawing.Bitmap bmpWhiteStone;
        System.Drawing.Bitmap bmp棋盘坐标;

        protected void TerritoryInfo_TerritoryChanged(TerrInfo tm)
        {
            // Keeps the latest territory data, which Is对弈地域方式 and 显示标记 read.
            TerrInfo = tm;
        }

        /// <summary>
        /// 点击鼠标，产生ClickOnPoint事件，传出XY坐标
        /// </summary>
        /// <param name="comp"></param>
        private void BoardComponent_Click(Sprite comp)
        {
            // ClickOnPoint is raised only when it has a subscriber and the cursor is on an
            // intersection.
            if (ClickOnPoint == null) return;

            var xy = CursorXY;
            if (xy.IsPass) return;

            ClickOnPoint(xy);
        }

        bool OwnerDrawChanged;
        private void 显示杂项(ScrnData cntr)
        {
            // 直接按字符串比,棋盘的标记针对特定的棋盘，这个不需要换皮肤
            // 调用Board中保存的字符串重建线条组件，还要把业已不存在的字符串的组件清除掉

            var notConstructedStr = Board.Freehands.Where(s => !Items.OfType<FreehandComponent>().Any(f => f.SgfVal == s)).ToArray();
            var notStr = Items.OfType<FreehandComponent>().Where(fh => !Board.Freehands.Any(s => fh.SgfVal == s)).ToArray();

            foreach (var str in notConstructedStr)
            {
                var ptrs = new FreehandComponent(this, this, str);
            }
            foreach (var str in notStr)
            {
                str.Dispose();
            }

            //+需要皮肤互换，但是Sprite.Tag是PicBoardData类型，需要做些文章
            //+最多的应该是交叉点指向我的强弩图片，只存在一个这样的sprite
            {
                // A picture sprite is linked to its data through Tag. Sprites whose data has left
                // Board.Pictures are disposed, and this is how finished capture animations
                // disappear.
                var spritesToClear = Items.Where(s => s.Tag is PicBoardData && !Board.Pictures.Any(pbd => s.Tag == pbd)).ToArray();

                foreach (var s in spritesToClear)
                {
                    s.Dispose();
                }

                //从储存图片数据中（PicBoardData），恢复显示到棋盘上
                {
                    // Sprites are created only for pictures that have none yet, so each capture
                    // animation or Qi pulse starts once per picture entry.
                    var picsToAdd = Board.Pictures.Where(pbd => !Items.Any(c => c.Tag == pbd)).ToArray();

                    foreach (var pbd in picsToAdd)
                    {
                        var c = PicSpriteHelper<GameNode>.Create(Page, this, Game, pbd);

                        if (c is ICapture)
                        {
                            ((ICapture)c).Capture(cntr, Board, pbd.CaptureMove);
                        }
                        else if (c is Qi)
                        {
                            ((Qi)c).缩放();
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            // Debug text that includes the waiting flag, the game status and the current cursor
            // point.
            string s = null;
            if (Game != null)
            {
                s = (Game.MainStatus == GameMainState.Waiting ? "(Waiting)" : null) + ",Status=" + Game.Status;
            }
            return base.ToString() + s + ",CursorXY=" + CursorXY;
        }
    }
}
