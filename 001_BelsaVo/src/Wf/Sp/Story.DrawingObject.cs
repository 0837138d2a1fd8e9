/*
 * TransformData stores a translation, a rotation and a per-axis scale, turns them into a Matrix,
 * and applies it around drawing through a paired AddTransform and RestoreTransform on Sprite.Sb.
 * SpriteData extends it with a bitmap, frame timing and opacity, read from a PnxElm by its
 * constructor and Init. Its ScaleCenter and Origin setters turn fractional values into bitmap
 * pixels, so the bitmap must be assigned before those fractions are set.
 */
using System;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Wf.Sp
{
    /// <remarks>
    /// 以图像中心坐标为参考点，
    /// 先平移，再旋转，最后缩放
    /// </remarks>
    public class TransformData : ITransformData
    {
        public float X
        {
            get { return this.V2.X; }
            // Writes straight to the v2 field; PointF is a struct, so assigning through the V2
            // property would change only a copy.
            set { v2.X = value; }
        }
        public float Y
        {
            get { return this.V2.Y; }
            set { v2.Y = value; }
        }
        /// <summary>
        /// 图像中心坐标
        /// </summary>
        PointF v2;
        public PointF V2
        {
            get { return v2; }
            set { v2 = value; }
        }

        /// <summary>
        /// 缩放系数
        /// </summary>
        public float Scale
        {
            // Reads only ScaleX; setting it sets both axes.
            get { return this.ScaleX; }
            set { this.ScaleX = this.ScaleY = value; }
        }
        float scaleX = 1;
        public float ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }
        float scaleY = 1;
        public float ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }
        /// <summary>
        /// 缩放偏移
        /// </summary>
        PointF scaleCenter;
        /// <summary>
        /// Point kept fixed while scaling; the empty point means no correction is applied.
        /// </summary>
        public virtual PointF ScaleCenter { get { return this.scaleCenter; } set { this.scaleCenter = value; } }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public float Rotation { get; set; }

        /// <summary>
        /// 以此为旋转中心点
        /// </summary>
        /// <value>空PointF为坐标零点(0,0)</value>
        public virtual PointF Origin { get; set; }

        /// <summary>
        /// Origin and ScaleCenter are ignored here because they have no effect without rotation or
        /// scaling.
        /// </summary>
        public bool IsIdentify { get { return this.V2.IsEmpty && this.ScaleX == 1f && this.ScaleY == 1f && this.Rotation == 0; } }

        /// <summary>
        /// 空构造
        /// </summary>
        public TransformData()
        {
        }

        public TransformData(int x, int y)
        {
            this.X = x; this.Y = y;
        }
        public TransformData(int x, int y, float scale)
        {
            this.X = x; this.Y = y;
            this.Scale = scale;
        }
        public System.Drawing.Drawing2D.Matrix CreateMatrix()
        {
            System.Drawing.Drawing2D.Matrix myMatrix = new System.Drawing.Drawing2D.Matrix();

            // The Matrix calls here use their default Prepend order, so a point is scaled first,
            // then rotated, then translated by V2.
            if (!this.V2.IsEmpty)
            {
                myMatrix.Translate(this.V2.X, this.V2.Y);
            }

            if (this.Rotation != 0)
            {
                if (this.Origin.IsEmpty)
                    myMatrix.Rotate(this.Rotation);//不设定旋转中心点
                else
                    myMatrix.RotateAt((float)this.Rotation, new PointF(this.Origin.X, this.Origin.Y),System.Drawing.Drawing2D.MatrixOrder.Prepend);//设置旋转中心
            }

            //缩放处理必须在其他偏移处理之后（否则效果很难控制）
            if (this.ScaleX != 1f || this.ScaleY != 1f)
            {
                if (this.ScaleCenter.IsEmpty == false)
                {
                    // Translating by c*(1-s) before the scale keeps c fixed. With c.X = 100 and
                    // ScaleX = 2, x = 100 becomes 2*100 + 100*(1-2) = 100.
                    myMatrix.Translate(this.ScaleCenter.X * (1f - this.ScaleX),
                        this.ScaleCenter.Y * (1f - this.ScaleY));
                }

                myMatrix.Scale(this.ScaleX, this.ScaleY);
            }

            return myMatrix;
        }
        System.Drawing.Drawing2D.GraphicsState TmpGraphicsState;
        /// <summary>
        /// 添加为新的变复阵，在下次调用RestoreTransform()时失效
        /// </summary>
        public void AddTransform()
        {
            // Returns early for identity data, and RestoreTransform makes the same test, so the
            // properties must not change between the two calls or the save and the restore fall
            // out of step.
            if (this.IsIdentify) return;
            // Only one saved state is held per instance, so calls on the same object cannot be
            // nested.
            this.TmpGraphicsState = Sprite.Sb.Save();

            var myMatrix = this.CreateMatrix();
            Sprite.Sb.MultiplyTransform( myMatrix);
        }
        /// <summary>
        /// 在AddTransform调用之后，它会将之前所有的变换取消
        /// </summary>
        public void RestoreTransform()
        {
            if (this.IsIdentify) return;
            // Restores the state saved by AddTransform and drops the reference to it.
            Sprite.Sb.Restore(this.TmpGraphicsState);
            this.TmpGraphicsState = null;
        }
    }

    /// <summary>
    /// A drawable item that adds key, type, bitmap, frame count and time, and opacity to the
    /// transform. OutputWidth, OutputHeight and OutputRectangle give its drawn size.
    /// </summary>
    public class SpriteData : TransformData, ISprite
    {
        public string Key { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// 直接对位图操作
        /// </summary>
        public System.Drawing.Bitmap T2d { get; set; }
        public PnxElm Element { get; set; }
        public override PointF ScaleCenter
        {
            get
            {
                return base.ScaleCenter;
            }
            set
            {
                // Values in (0,1] are read as fractions of the bitmap size, so 0.5 on a 200-wide
                // bitmap gives 100. Without T2d the value is kept as given. A value of exactly 1
                // means the full width, not 1 pixel.
                float x = this.T2d != null && value.X > 0f && value.X <= 1f ? value.X * this.T2d.Width : value.X;
                float y = this.T2d != null && value.Y > 0f && value.Y <= 1f ? value.Y * this.T2d.Height : value.Y;
                base.ScaleCenter = new PointF(x, y);
            }
        }
        public override PointF Origin
        {
            get
            {
                return base.Origin;
            }
            set
            {
                // Only X is tested, and a bitmap must be assigned. When X is in (0,1], both X and
                // Y are taken as fractions of the bitmap, so (0.5, 0.5) on a 200 by 100 bitmap
                // gives (100, 50), while (0, 0.5) is stored unchanged.
                if (value.X > 0 && value.X <= 1)
                {
                    value = new PointF(value.X * this.T2d.Width, value.Y * this.T2d.Height);
                }
                base.Origin = value;
            }
        }
        public int FrameCount { get; set; }
        public float FrameTime { get; set; }

        float opacity = 1;
        public float Opacity
        {
            get { return opacity; }
            set
            {
                if (opacity != value)
                {
                    opacity = value;
                }
            }
        }

        /// <summary>
        /// 需要设置必要的属性才能够使用
        /// </summary>
        public SpriteData(String key)
        {
            // Only key and type are set; FrameCount starts at 1 and the rest keep their defaults
            // until assigned.
            this.FrameCount = 1;
            this.Key = key;
            this.Type = "Item";
        }

        /// <summary>
        /// Copies transform, key, type, bitmap and opacity from src; FrameCount starts at 1 rather
        /// than src's value, and Element is not copied.
        /// </summary>
        public SpriteData(SpriteData src)
        {
            this.FrameCount = 1;
            this.FrameTime = src.FrameTime;

            this.V2 = src.V2;
            this.ScaleX = src.ScaleX;
            this.ScaleY = src.ScaleY;
            base.ScaleCenter = src.ScaleCenter;
            // ScaleCenter is copied as stored, and the Origin setter may scale a fraction again
            // against T2d, which is not yet assigned at this point.
            this.Origin = src.Origin;
            this.Rotation = src.Rotation;

            this.Key = src.Key;
            this.Type = src.Type;
            this.T2d = src.T2d;
            this.Opacity = src.Opacity;
        }

        /// <remarks>C#:隐含调用基类无参数的构造函数</remarks>
        public SpriteData(PnxElm e)
        {
            FrameCount = 1;
            this.Element = e;
            // An Offset attribute locates the bitmap. When Gbl.RunTime is set it is resolved
            // through the document's ResPnxElm; otherwise it is parsed as offset:length and those
            // bytes are decoded from e.Doc.Png.
            var o = e.Attr("Offset");
            if (o != null)
            {
                if (BelsaVo.Gbl.RunTime)
                {
                    T2d = (e.Doc.ResPnxElm as ResPnxItem).GetBitmapFromOffset(o);
                    // The loaded size is remembered for OutputWidth and OutputHeight.
                    outputWidth = T2d.Width;
                    outputHeiht = T2d.Height;
                }
                else
                {
                    var temp = o.Split(':');
                    int offset = int.Parse(temp[0]);
                    int length = int.Parse(temp[1]);

                    T2d = BmpHelper.Bytes2Bitmap(e.Doc.Png, offset, length);
                    outputWidth = T2d.Width;
                    outputHeiht = T2d.Height;
                }
            }
            // Init runs after the bitmap is loaded so that fractional Origin and ScaleCenter
            // values can be scaled to its size.
            this.Init(this.Element);
        }
        /// <summary>
        /// 把字符串转换到各个成员
        /// </summary>
        public void Init(PnxElm e)
        {
            this.Key = e.Key;
            // Missing attributes fall back to defaults: Type to the node name, FrameCount to 1,
            // FrameTime to 0.2 and Opacity to 1.
            this.Type = e.Attr("Type") ?? e.NodeName;
            this.V2 = (PointF)e.Point("V2");
            Rotation = e.Float("Rotation");
            Origin = (PointF)e.Point("Origin");

            FrameCount = e.Int("FrameCount", 1);
            FrameTime = e.Float("FrameTime", 0.2f);
            Opacity = e.Float("Opacity", 1f);//会有除0错误，所以进行默认处理

            if (e.HasAttr("ScaleCenter"))
            {
                // Each alignment maps to a fraction of the bitmap that the ScaleCenter setter
                // turns into pixels. A 0 stays 0, so (0, 0.5) becomes (0, height/2). Values
                // without a case leave ScaleCenter unchanged.
                switch (e.Enum<AlignType>("ScaleCenter"))
                {
                    case AlignType.左边:
                        this.ScaleCenter = new PointF(0f, 0.5f);
                        break;
                    case AlignType.左下:
                        this.ScaleCenter = new PointF(0f, 1);
                        break;
                    case AlignType.上边:
                        this.ScaleCenter = new PointF(0.5f, 0);
                        break;
                    case AlignType.中间:
                        this.ScaleCenter = new PointF(0.5f, 0.5f);
                        break;
                    case AlignType.下边:
                        this.ScaleCenter = new PointF(0.5f, 1);
                        break;
                    case AlignType.右上:
                        this.ScaleCenter = new PointF(1, 0);
                        break;
                    case AlignType.右边:
                        this.ScaleCenter = new PointF(1, 0.5f);
                        break;
                    case AlignType.右下:
                        this.ScaleCenter = new PointF(1, 1);
                        break;
                }
            }

            var scale = e.Attr("Scale");
            // A single Scale attribute sets both axes. Otherwise ScaleX and ScaleY are read
            // separately, each keeping its current value when absent, and with neither present
            // both reset to 1.
            if (scale == null)
            {
                //输出大小
                if (e.HasAttr("ScaleX") || e.HasAttr("ScaleY"))
                {
                    ScaleX = e.Float("ScaleX", ScaleX);
                    ScaleY = e.Float("ScaleY", ScaleY);
                }
                else
                {
                    Scale = 1;//默认原比例大小
                }
            }
            else
            {
                Scale = Parser.ToFloat(scale);
            }
        }
        int outputWidth;
        int outputHeiht;
        public float OutputWidth
        {
            get
            {
                // The size comes from the recorded bitmap width, or the bitmap's own width when
                // none was recorded, else from the element's Size attribute, else 0. Example: a
                // 200-wide bitmap with ScaleX 0.5 gives 100.
                int width = this.T2d != null
                    ? (outputWidth == 0 ? this.T2d.Width : outputWidth)
                    : (this.Element == null ? 0 : Parser.ToSize(this.Element.Attr("Size")).Width);
                // Scale reads ScaleX only; the height uses ScaleY.
                return this.Scale != 1f ? width * this.Scale : width;
            }
        }
        public float OutputHeight
        {
            get
            {
                int height = this.T2d != null
                    ? (outputHeiht == 0 ? this.T2d.Height : outputHeiht)
                    : (this.Element == null ? 0 : Parser.ToSize(this.Element.Attr("Size")).Height);
                return this.ScaleY != 1f ? height * this.ScaleY : height;
            }
        }
        public RectangleF OutputRectangle
        {
            get
            {
                // Uses V2 as the location with the scaled size, without applying rotation or the
                // scale center.
                return new RectangleF(this.X, this.Y, this.OutputWidth, this.OutputHeight);
            }
        }
        public override string ToString()
        {
            string msg = this.Key + "," + this.V2;
            if (this.T2d != null)
            {
                msg += ",T2d=" + T2d;
            }

            if (this.FrameCount != 1)
            {
                msg += ",FrameCount=" + this.FrameCount;
            }

            // Scale is appended only when it differs from 1; adding null to a string adds nothing.
            return msg + (this.Scale == 1f ? null : ",Scale=" + this.Scale);
        }
    }
}
