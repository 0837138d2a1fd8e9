/*
 * SpriteData adds a bitmap, key, type, frame settings and opacity to TransformData for drawing. It
 * can be built from a key alone, copied from another SpriteData, or built from a PnxElm whose
 * Offset selects the bitmap and whose other attributes Init reads. The ScaleCenter and Origin
 * setters turn fractions in (0,1] into pixels using T2d's size, so T2d must be set before
 * fractional values are assigned. OutputWidth and OutputHeight give the scaled drawing size.
 */
namespace BelsaVo.Wf.Sp {
  using System;
  using System.Drawing;

  /// <summary>
  /// 用于输出的贴图信息
  /// </summary>
  public class SpriteData : TransformData, ISprite {
    /// <summary>
    /// These hold the bitmap size recorded at construction; zero means the current size of T2d is
    /// used instead.
    /// </summary>
    int outputWidth;
    int outputHeiht;
    public string Key { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// 对应的组件或图层Item
    /// </summary>
    public PnxElm Element { get; set; }
    /// <summary>
    /// 真实贴图
    /// </summary>
    public Bitmap T2d { get; set; }
    public int FrameCount { get; set; }
    public float FrameTime { get; set; }
    public override PointF ScaleCenter {
      get { return base.ScaleCenter; }
      set {
        // Each axis is converted on its own. On a 200-wide bitmap, X 0.5 becomes 100, while X 2
        // and X 0 stay as given, in pixels.
        var x = value.X > 0 && value.X <= 1 ? value.X * T2d.Width : value.X;
        var y = value.Y > 0 && value.Y <= 1 ? value.Y * T2d.Height : value.Y;
        base.ScaleCenter = new PointF(x, y);
      }
    }
    public override PointF Origin {
      get { return base.Origin; }
      set {
        // Only X decides the conversion, and then both axes are scaled: (0.5, 3) on a 100×40
        // bitmap becomes (50, 120).
        if (value.X > 0 && value.X <= 1) {
          value = new PointF(value.X * T2d.Width, value.Y * T2d.Height);
        }
        base.Origin = value;
      }
    }
    float opacity = 1;
    public float Opacity { get { return opacity; } set { if (opacity != value) { opacity = value; } } }
    /// <summary>
    /// 使用空对象初始化
    /// </summary>
    /// <param name="key">Develop用</param>
    public SpriteData(string key) {
      // No bitmap is loaded here, so OutputWidth falls back to 0 unless T2d or Element is set
      // later.
      FrameCount = 1;
      Key = key;
      Type = "Item";
    }
    /// <summary>
    /// 复制另一个SpriteData
    /// </summary>
    /// <param name="src"></param>
    public SpriteData(SpriteData src) {
      // T2d is a shared Bitmap reference and not a new image. FrameCount is reset to 1, and
      // Element and ScaleCenter are not copied.
      FrameCount = 1;
      FrameTime = src.FrameTime;
      V2 = src.V2;
      ScaleX = src.ScaleX;
      ScaleY = src.ScaleY;
      // The source Origin is already in pixels, so it is copied as is without conversion.
      base.Origin = src.Origin;
      Rotation = src.Rotation;
      Key = src.Key;
      Type = src.Type;
      T2d = src.T2d;
      Opacity = src.Opacity;
    }
    /// <summary>
    /// 构造非动画贴图信息
    /// </summary>
    public SpriteData(PnxElm e) {
      FrameCount = 1;
      Element = e;
      var offset = e.Attr("Offset");
      if (offset != null) {
        // At run time the bitmap comes from the resource item. Otherwise an offset such as "10:20"
        // is split into x=10 and y=20 and cut from the document's Png bytes.
        if (Gbl.RunTime) {
          T2d = ((ResPnxItem)e.Doc.ResPnxElm).GetBitmapFromOffset(offset);
          outputWidth = T2d.Width;
          outputHeiht = T2d.Height;
        }
        else {
          var xy = offset.Split(':');
          int x = int.Parse(xy[0]), y = int.Parse(xy[1]);
          T2d = BmpHelper.Bytes2Bitmap(e.Doc.Png, x, y);
          outputWidth = T2d.Width;
          outputHeiht = T2d.Height;
        }
      }
      // Init runs after the bitmap is loaded, so fractional Origin and ScaleCenter values can be
      // converted against T2d.
      Init(Element);
    }
    /// <summary>
    /// 使用节点完整构造输出信息
    /// </summary>
    public void Init(PnxElm e) {
      Key = e.Key;
      // When there is no Type attribute, the node name is used.
      Type = e.Attr(nameof(Type)) ?? e.NodeName;
      V2 = (PointF)e.Point("V2");
      Rotation = e.Float("Rotation");
      Origin = (PointF)e.Point("Origin");
      FrameCount = e.Int("FrameCount", 1);
      FrameTime = e.Float("FrameTime", 0.2f);
      // Opacity is read as a float, so fractional values in the node are kept.
      Opacity = e.Float("Opacity", 1f);
      // The alignment becomes a fraction, which the setter turns into pixels: 中间 on a 64×32 bitmap
      // gives (32, 16). Alignments without a case here leave ScaleCenter unchanged.
      if (e.HasAttr("ScaleCenter"))
        switch (e.Enum<AlignType>("ScaleCenter")) {
          case AlignType.左边: ScaleCenter = new PointF(0, 0.5f); break;
          case AlignType.左下: ScaleCenter = new PointF(0, 1); break;
          case AlignType.上边: ScaleCenter = new PointF(0.5f, 0); break;
          case AlignType.中间: ScaleCenter = new PointF(0.5f, 0.5f); break;
          case AlignType.下边: ScaleCenter = new PointF(0.5f, 1); break;
          case AlignType.右上: ScaleCenter = new PointF(1f, 0); break;
          case AlignType.右边: ScaleCenter = new PointF(1, 0.5f); break;
          case AlignType.右下: ScaleCenter = new PointF(1, 1); break;
        }
      // Scale takes priority over ScaleX and ScaleY. An axis that is left out keeps its current
      // value, and when there is no scale attribute at all both axes are reset to 1.
      var scale = e.Attr("Scale");
      if (scale == null) {
        if (e.HasAttr("ScaleX") || e.HasAttr("ScaleY")) {
          ScaleX = e.Float("ScaleX", ScaleX);
          ScaleY = e.Float("ScaleY", ScaleY);
        }
        else Scale = 1f;
      }
      else Scale = Parser.ToFloat(scale);
    }
    public float OutputWidth {
      get {
        // The width comes from the cached width, then the bitmap, then Element's Size attribute,
        // and finally 0. For example, 100 with Scale 1.5 gives 150.
        var result = T2d != null ? (outputWidth == 0 ? T2d.Width : outputWidth) : (Element == null ? 0 : Parser.ToSize(Element.Attr("Size")).Width);
        return Scale != 1 ? result * Scale : result;
      }
    }
    public float OutputHeight {
      get {
        var result = T2d != null ?
          (outputHeiht == 0 ? T2d.Height : outputHeiht) : (Element == null ? 0 : Parser.ToSize(Element.Attr("Size")).Height);
        // Scale reads ScaleX, so the height is multiplied by ScaleX as well.
        return Scale != 1 ? result * Scale : result;
      }
    }
    /// <summary>
    /// Uses X and Y without adjusting for Origin.
    /// </summary>
    public RectangleF OutputRectangle => new RectangleF(X, Y, OutputWidth, OutputHeight);
    public override string ToString() {
      var result = Key + "," + V2;
      if (T2d != null) result += ",T2d=" + T2d;
      if (FrameCount != 1) result += ",FrameCount=" + FrameCount;
      return result + (Scale != 1 ? ",Scale=" + Scale : null);
    }
  }
}
