/*
 * Desaturates a sprite step by step. On each draw, every pixel's R, G and B move toward their
 * average by an amount that grows with elapsed time, while alpha stays as it was. The changes
 * build up in a private copy of the sprite's bitmap, which is handed to the screen data and freed
 * by Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BelsaVo.Xna;

namespace BelsaVo.Xna {
  /// <summary>图形处理：减淡</summary>
  public class Display减淡渐隐Manager : DisplayManagement, IDisposable {

    #region 常量与字段

    private Bitmap WorkingBmp;
    private float speed;

    #endregion

    /// <summary>图形处理：减淡</summary>
    public Display减淡渐隐Manager(Sprite comp, string notify, float duration, Action callback)
      : base(comp, duration, callback) {
      this.WorkingBmp = new Bitmap(comp.Bmp);
      // Colour change per second; for example, a duration of 2 gives 42.5.
      speed = 85 / duration;
    }
    /// <summary>
    ///  Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    void IDisposable.Dispose() {
      if (WorkingBmp != null) WorkingBmp.Dispose();
    }

    public override void OnDraw(ScrnData sd) {
      ChangedT2d(sd);
      sd.Bmp = WorkingBmp;
    }

    private void ChangedT2d(ScrnData sd) {
      float diff = speed * ElapsedGameSeconds;
      // At least 1 per draw, so the fade keeps moving even when frames are very short; speed 42.5
      // at 0.1 seconds gives 4.
      byte def = Math.Max((byte)1, (byte)diff); //R,G,B取心改变值
      BitmapData bitmapData = WorkingBmp.LockBits(sd.Viewbox, ImageLockMode.ReadWrite, WorkingBmp.PixelFormat);
      int pixelCount = bitmapData.Width * bitmapData.Height;
      IntPtr pixel = bitmapData.Scan0;
      for (int i = 0; i < pixelCount; i++) {
        // Rows can be padded, so the pointer restarts from Scan0 plus row times Stride; within a
        // row each pixel is read as 4 bytes.
        if (i > 0 && i % bitmapData.Width == 0) pixel = bitmapData.Scan0 + (i / bitmapData.Width) * bitmapData.Stride;
        Color c = Color.FromArgb(Marshal.ReadInt32(pixel));
        byte c2 = (byte)((c.R + c.G + c.B) / 3);
        // Each channel is clamped at the average and never passes it; for (200,100,0) with average
        // 100 and def 4 this gives (196,100,4).
        byte R = (byte)(c.R > c2 ? Math.Max(c2, c.R - def) : Math.Min(c2, c.R + def));
        byte G = (byte)(c.G > c2 ? Math.Max(c2, c.G - def) : Math.Min(c2, c.G + def));
        byte B = (byte)(c.B > c2 ? Math.Max(c2, c.B - def) : Math.Min(c2, c.B + def));
        // The pixel's original alpha is kept.
        Marshal.WriteInt32(pixel, Color.FromArgb(c.A, R, G, B).ToArgb());
        pixel += 4;
      }
      WorkingBmp.UnlockBits(bitmapData);
    }
  }
}
