/*
 * TransformData holds position, scale, rotation and two pivot points, and CreateMatrix combines
 * them into one Matrix. AddTransform applies that matrix to the shared Sprite.Sb graphics after
 * saving its state, and RestoreTransform brings the state back. Each instance keeps only one saved
 * state, so the two calls must be paired.
 */
namespace BelsaVo.Wf.Sp {
  using System.Drawing;
  using System.Drawing.Drawing2D;

  /// <summary>
  /// 变换矩阵类
  /// </summary>
  public class TransformData : ITransformData {
    /// <summary>
    /// The setters write the backing field directly, so changing X or Y keeps the current Y or X.
    /// </summary>
    public float X { get { return V2.X; } set { v2.X = value; } }
    public float Y { get { return V2.Y; } set { v2.Y = value; } }
    PointF v2;
    public PointF V2 { get { return v2; } set { v2 = value; } }
    public float Scale { get { return ScaleX; } set { ScaleX = ScaleY = value; } }
    public float ScaleX { get; set; } = 1;
    public float ScaleY { get; set; } = 1;
    PointF scaleCenter;
    public virtual PointF ScaleCenter { get { return scaleCenter; } set { scaleCenter = value; } }
    public float Rotation { get; set; }
    public virtual PointF Origin { get; set; }
    /// <summary>
    /// Origin and ScaleCenter are not checked here.
    /// </summary>
    public bool IsIdentify { get { return V2.IsEmpty && ScaleX == 1 && ScaleY == 1 && Rotation == 0; } }
    public TransformData() { }
    public TransformData(int x, int y) { X = x; Y = y; }
    public TransformData(int x, int y, float scale) { X = x; Y = y; Scale = scale; }
    /// <summary>
    /// Each call is prepended, so a point is first scaled, then shifted by center×(1−scale), then
    /// rotated about Origin, then moved by V2. With center 10 and scale 2: 10×2 − 10 = 10, so the
    /// center stays fixed.
    /// </summary>
    public Matrix CreateMatrix() {
      Matrix result = new Matrix();
      if (!V2.IsEmpty) result.Translate(V2.X, V2.Y);
      if (Rotation != 0) {
        if (Origin.IsEmpty) result.Rotate(Rotation);
        else result.RotateAt(Rotation, new PointF(Origin.X, Origin.Y), MatrixOrder.Prepend);
      }
      if (ScaleX != 1 || ScaleY != 1) {
        if (!ScaleCenter.IsEmpty) result.Translate(ScaleCenter.X * (1 - ScaleX), ScaleCenter.Y * (1 - ScaleY));
        result.Scale(ScaleX, ScaleY);
      }
      return result;
    }
    GraphicsState TmpGraphicsState;
    /// <summary>
    /// 应用当前的偏移和缩放
    /// </summary>
    public void AddTransform() {
      // RestoreTransform tests the same flag, so the transform must not change between the two
      // calls.
      if (IsIdentify) return;
      TmpGraphicsState = Sprite.Sb.Save();
      var mtrx = CreateMatrix();
      Sprite.Sb.MultiplyTransform(mtrx);
    }
    /// <summary>
    /// 恢复上一次偏移和缩放
    /// </summary>
    public void RestoreTransform() {
      if (IsIdentify) return;
      Sprite.Sb.Restore(TmpGraphicsState);
      TmpGraphicsState = null;
    }
  }
}
