/*
 * Produces new bitmaps from existing ones: scaling, cropping, rotation, PNG or JPEG bytes, text
 * rendering, sprite-sheet frame lookup, per-pixel tints and edge effects driven by alpha. The tint
 * methods walk a rectangle r with GetPixel into a bitmap of r's size, so source pixel (r.X + x,
 * r.Y + y) becomes (x, y). The effect methods lock source and target as 32bpp ARGB and advance the
 * static cursors SrcPtr and ObjPtr one pixel at a time. GetColor, SetColor, Calc and Calc浮雕 work
 * relative to those cursors and to the static sizes and radius each effect sets first, so one
 * effect call must finish before another starts.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using BelsaVo;

namespace BelsaVo
{
    public class BmpHelper
    {
        /// <summary>
        /// Loaded on the first Checked32 call and reused by every later call.
        /// </summary>
        static Bitmap CheckedMark = null;

        /// <summary>
        /// Size of the mark region copied from CheckedMark; 19 + 13 = 32, so in Checked32 the mark
        /// ends flush with the bottom-right corner of the 32x32 result.
        /// </summary>
        const int CheckedMarkWidth = 13;
        const int CheckedMarkHeight = 13;

        /// <summary>
        /// Moving read cursor into the locked source buffer: each effect starts it at Scan0 and
        /// advances it 4 bytes per pixel, and GetColor offsets are relative to it, so a neighbour
        /// at (dx, dy) is at byte offset (dy * Width + dx) * 4.
        /// </summary>
        unsafe static IntPtr SrcPtr;
        /// <summary>
        /// Moving write cursor into the locked target buffer, kept in step with SrcPtr; target
        /// offsets use ObjWidth as the row length because the target can be wider than the source.
        /// </summary>
        unsafe static IntPtr ObjPtr;
        /// <summary>
        /// Source size, set by each effect before its loop; the helpers use Width as the row length
        /// in pixels, which matches the stride because a 32bpp row holds exactly Width * 4 bytes.
        /// </summary>
        static int Width;
        static int Height;
        /// <summary>
        /// Target size: the source plus iLen on each side for the enlarged effects, or equal to the
        /// source for 浮雕效果 and 雕刻效果.
        /// </summary>
        static int ObjWidth;
        static int ObjHeight;
        /// <summary>
        /// Neighbourhood radius: Len is the exact radius, possibly fractional, and iLen is its
        /// whole-pixel bound, used for loop limits and border widths.
        /// </summary>
        static double Len = 8;
        static int iLen = 8;
        /// <summary>
        /// Alpha threshold that divides solid from see-through source pixels in 外发光效果, 凹陷效果 and
        /// Calc.
        /// </summary>
        static int 外发光透明度 = 192;
        /// <summary>
        /// Solid-pixel threshold for 描边效果; pixels with alpha from 160 to 191 count as solid there
        /// but not in 外发光效果.
        /// </summary>
        static byte 描边透明度 = 160;
        /// <summary>
        /// Reads the pixel under SrcPtr. Format32bppArgb stores the bytes B, G, R, A, which read as
        /// a little-endian int give the 0xAARRGGBB value that Color.FromArgb(int) expects.
        /// </summary>
        unsafe static Color GetColor() { return Color.FromArgb(Marshal.ReadInt32(SrcPtr)); }
        unsafe static Color GetColor(int offset) { return Color.FromArgb(Marshal.ReadInt32(SrcPtr + offset)); }
        unsafe static void SetColor(Color c) { Marshal.WriteInt32(ObjPtr, c.ToArgb()); }
        /// <summary>
        /// The three-component overload writes alpha 255.
        /// </summary>
        unsafe static void SetColor(int r, int g, int b) { SetColor(Color.FromArgb(r, g, b)); }
        unsafe static void SetColor(int a, int r, int g, int b) { SetColor(Color.FromArgb(a, r, g, b)); }
        /// <summary>
        /// The offset is in bytes from ObjPtr, so a target neighbour (dx, dy) is at (dy * ObjWidth
        /// + dx) * 4.
        /// </summary>
        unsafe static void SetColor(Color c, int offset) { Marshal.WriteInt32(ObjPtr + offset, c.ToArgb()); }

        /// <summary>
        /// Stretches the whole source into a new bitmap of newSize using the default interpolation
        /// of Graphics; a null source returns null.
        /// </summary>
        public unsafe static Bitmap Scale(Bitmap bmp, Size newSize)
        {
            if (bmp == null) return null;
            //缩放图像大小 
            var img = new Bitmap(newSize.Width, newSize.Height);
            Graphics g = Graphics.FromImage(img);
            g.DrawImage(bmp, new Rectangle(0, 0, newSize.Width, newSize.Height), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
            g.Dispose();
            return img;
        }

        /// <summary>
        /// 将Bitmap转为字节数组
        /// </summary>
        /// <param name="bmp">Bitmap图像</param>
        /// <returns></returns>
        public unsafe static byte[] Bitmap2Bytes(Bitmap bmp)
        {
            if (bmp == null) return null;
            MemoryStream ms = new MemoryStream();
            // PNG keeps the alpha channel, so these bytes come back through Bytes2Bitmap with
            // their transparency intact.
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

        public unsafe static byte[] Bitmap2Bytes_JpgFormat(Bitmap bmp)
        {
            if (bmp == null) return null;
            MemoryStream ms = new MemoryStream();
            // JPEG has no alpha channel, so see-through areas do not survive this encoding.
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            return ms.ToArray();
        }


        /// <summary>
        /// Crops sourceRect out of bmp and encodes the crop as PNG; a null bmp makes Bitmap2Bitmap
        /// return null, which Bitmap2Bytes passes through as null.
        /// </summary>
        public static byte[] Bitmap2Bytes(Bitmap bmp, Rectangle sourceRect)
        {
            return BmpHelper.Bitmap2Bytes(Bitmap2Bitmap(bmp, sourceRect));

        }

        /// <summary>
        /// Copies sourceRect 1:1 into a bitmap of the same size placed at the origin; for example,
        /// a rect (10, 20, 30, 40) gives a 30x40 bitmap whose pixel (0, 0) is bmp's (10, 20).
        /// </summary>
        public static Bitmap Bitmap2Bitmap(Bitmap bmp, Rectangle sourceRect)
        {
            if (bmp == null) return null;
            Bitmap bitmap = new Bitmap(sourceRect.Width, sourceRect.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(bmp, new Rectangle(0, 0, sourceRect.Width, sourceRect.Height), sourceRect, GraphicsUnit.Pixel);
                return bitmap;
            }
        }

        /// <summary>
        /// 从字节数据中获取Bitmap类型图片
        /// </summary>
        /// <param name="bmpData"></param>
        /// <returns></returns>
        public static Bitmap Bytes2Bitmap(byte[] bmpData)
        {
            if (bmpData == null || bmpData.Length == 0) return null;
            // The stream is left open because GDI+ may keep reading from it for as long as the
            // returned image lives.
            MemoryStream ms = new MemoryStream(bmpData);
            return (Bitmap)Image.FromStream(ms);
        }

        /// <summary>
        /// Decodes count bytes starting at index. There is no null check here, so a null array or
        /// an out-of-range index or count makes the MemoryStream constructor throw.
        /// </summary>
        public static Bitmap Bytes2Bitmap(byte[] bmpData, int index, int count)
        {
            MemoryStream ms = new MemoryStream(bmpData, index, count);
            return (Bitmap)Image.FromStream(ms);
        }

        public static Bitmap Text2Bitmap(string text, Color c, Font font, int maxWidth = 0)
        {
            Bitmap bmp = new Bitmap(1, 1);
            // A maxWidth of 0 measures the text without a limit; any other value goes to the
            // Measure overload that takes a width.
            SizeF size = 0 == maxWidth ? MeasureHelper.Measure(text, font) : MeasureHelper.Measure(text, font,maxWidth);
            // The measured size is truncated to whole pixels, so 52.7 x 15.9 becomes 52 x 15; a
            // width or height under 1 makes the Bitmap constructor throw.
            bmp = new Bitmap((int)size.Width, (int)size.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                // AntiAlias smooths glyph edges with grayscale coverage rather than ClearType.
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.DrawString(text, font, new SolidBrush(c), new RectangleF(0, 0, size.Width, size.Height));

            }
            return bmp;
        }
        /// <summary>
        /// 从firstFrame(sprite的起始源位置)得到framePtr第几帧位图的位置
        /// </summary>
        /// <param name="firstFrame"></param>
        /// <param name="framePtr"></param>
        /// <returns></returns>
        public static Rectangle GetSourceBitmapFrame(Rectangle firstFrame, int framePtr)
        {
            // The sheet is taken to be 2048 pixels wide, with frames numbered left to right and
            // then top to bottom, widthCount per row. Example: firstFrame (0, 0, 256, 128) and
            // framePtr 10 give widthCount 8, column 2 and row 1, so the result is (512, 128, 256,
            // 128). A frame width above 2048 gives widthCount 0, and the modulo then throws
            // DivideByZeroException.
            int bmpWidth = 2048;
            int widthCount = bmpWidth / firstFrame.Width;

            int tmpX = framePtr % widthCount;
            int tmpY = framePtr / widthCount;
            int srcleft = firstFrame.X + tmpX * firstFrame.Width;
            int srctop = firstFrame.Y + tmpY * firstFrame.Height;

            return new Rectangle(srcleft, srctop, firstFrame.Width, firstFrame.Height);
        }

        /// <summary>
        /// Reports whether the pixel at (x, y) has alpha of 20 or more; x and y must lie inside
        /// bmp, or LockBits throws.
        /// </summary>
        public unsafe static bool IntersectPixels(Bitmap bmp, int x, int y)
        {
            Rectangle rect = new Rectangle(x, y, 1, 1);
            byte[] v = new byte[4];

            BitmapData bd;
            bd = bmp.LockBits(rect, ImageLockMode.ReadOnly, bmp.PixelFormat);
            // Only the first 4 bytes of the 1x1 locked area are read, so v[3] is the alpha byte
            // only for 32bpp ARGB data, whose bytes are stored as B, G, R, A.
            Marshal.Copy(bd.Scan0, v, 0, 4);
            bmp.UnlockBits(bd);

            if (20 <= v[3])
                return true;
            else return false;
        }

        public static Bitmap Rotate(Bitmap bmp, float angle, Color bkColor)
        {

            // A 1-pixel margin of bkColor on every side gives the bilinear sampling a background
            // to blend the rotated edges against.
            int w = bmp.Width + 2;
            int h = bmp.Height + 2;
            PixelFormat pf;
            // A transparent background needs an alpha channel. Otherwise the source format is
            // kept, unless it is indexed, which Graphics cannot draw on.
            if (bkColor == Color.Transparent)
            {
                pf = PixelFormat.Format32bppArgb;
            }
            else
            {
                pf = (bmp.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : bmp.PixelFormat;
            }

            Bitmap tempImg = new Bitmap(w, h, pf);
            Graphics g = Graphics.FromImage(tempImg);
            g.Clear(bkColor);
            g.DrawImageUnscaled(bmp, 1, 1);
            g.Dispose();

            // The bounds of the padded rectangle after rotation about the origin set the result
            // size. Example: a 10x10 source pads to 12x12, and at 45 degrees its bounds are about
            // 16.97 square, truncated to 16x16.
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(0f, 0f, w, h));
            Matrix mtrx = new Matrix();
            mtrx.Rotate(angle);
            RectangleF rct = path.GetBounds(mtrx);

            Bitmap dstImg = new Bitmap((int)rct.Width, (int)rct.Height, pf);
            g = Graphics.FromImage(dstImg);
            g.Clear(bkColor);
            // GDI+ prepends each transform, so points are rotated first and then shifted by
            // (-rct.X, -rct.Y), which moves the rotated bounds to start at (0, 0).
            g.TranslateTransform(-rct.X, -rct.Y);
            g.RotateTransform(angle);
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.DrawImageUnscaled(tempImg, 0, 0);
            g.Dispose();

            tempImg.Dispose();
            return dstImg;
        }

        /// <summary>
        /// 未经缩放，会随着纹理的大小变化
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Bitmap BlueBackground_MouseOn(Bitmap bmp)
        {
            return BlueBackground_MouseOn(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        public static Bitmap BlueBackground_MouseOn(Bitmap bmp, Rectangle r)
        {
            return BlueBackgroundCore(bmp, r, 0x50);
        }

        public static Bitmap BlueBackground_MouseDown(Bitmap bmp)
        {
            return BlueBackground_MouseDown(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        public static Bitmap BlueBackground_MouseDown(Bitmap bmp, Rectangle r)
        {
            // 0x64 is 100 percent, the strongest blue of the three; 0x50 (80) and 0x3C (60) give
            // the fainter tints.
            return BlueBackgroundCore(bmp, r, 0x64);
        }

        public static Bitmap BlueBackground_Checked(Bitmap bmp)
        {
            return BlueBackground_Checked(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        public static Bitmap BlueBackground_Checked(Bitmap bmp, Rectangle r)
        {
            return BlueBackgroundCore(bmp, r, 0x3C);
        }

        /// <summary>
        /// Pixels with alpha above 240 are copied as they are. For any other pixel, blue becomes
        /// the larger of 255 - A and B, scaled by perc percent; alpha rises to at least half that
        /// blue; red and green are kept. Example: perc 0x50 on a fully transparent black pixel
        /// gives b0 255, blue 204 and alpha 102. A perc above 100 can push blue past 255, which
        /// Color.FromArgb rejects. r must lie inside bmp, or GetPixel throws.
        /// </summary>
        private static Bitmap BlueBackgroundCore(Bitmap bmp, Rectangle r, int perc)
        {
            Bitmap rs = new Bitmap(r.Width, r.Height);
            for (int x = 0; x < r.Width; x++)
            {
                int bx = x + r.X;
                for (int y = 0; y < r.Height; y++)
                {
                    int by = y + r.Y;
                    Color c = bmp.GetPixel(bx, by);
                    int a = c.A;
                    if (240 < a)
                    {
                        rs.SetPixel(x, y, c);
                        continue;
                    }

                    int b0 = Math.Max((255 - a), c.B);
                    int blue = b0 * perc / 100;
                    int A1 = Math.Max(blue / 2, a);
                    Color c1 = Color.FromArgb(A1, c.R, c.G, blue);
                    rs.SetPixel(x, y, c1);
                }

            }

            return rs;
        }

        public static Bitmap Transparent(Bitmap bmp, float opacity)
        {
            Bitmap target = new Bitmap(bmp.Width, bmp.Height);
            Graphics g = Graphics.FromImage(target);
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.SmoothingMode = SmoothingMode.HighSpeed;

            // Only the fourth diagonal entry differs from the identity matrix, so each pixel keeps
            // its R, G and B values and its alpha is multiplied by opacity; for example, opacity
            // 0.5 turns alpha 200 into 100.
            ColorMatrix colormatrix = new ColorMatrix(new float[][]
            {
                new float[] { 1, 0, 0, 0, 0 }, 
                new float[] { 0, 1, 0, 0, 0 }, 
                new float[] { 0, 0, 1, 0, 0 }, 
                new float[] { 0, 0, 0, opacity, 0 }, 
                new float[] { 0, 0, 0, 0, 1 }
            });
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(colormatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, target.Width, target.Height, GraphicsUnit.Pixel, ia);
            g.Dispose();

            return target;

        }

        public static Bitmap Lighten(Bitmap bmp, int degree)
        {
            return Lighten(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), degree);
        }

        /// <summary>
        /// Adds degree to R, G and B of every pixel in r and clamps the result to 0..255, keeping
        /// alpha; for example, degree -50 turns (30, 120, 200) into (0, 70, 150). The two branches
        /// differ only in which limit can be crossed; degree 0 takes the second branch and copies
        /// the colours unchanged.
        /// </summary>
        public static Bitmap Lighten(Bitmap bmp, Rectangle r, int degree)
        {
            // Values outside -255..255 throw the exception that Gbl.Exception(null) returns.
            if (degree < -255 || degree > 255)
                throw Gbl.Exception(null);

            Bitmap rs = new Bitmap(r.Width, r.Height);
            if (degree < 0)
            {
                for (int x = 0; x < r.Width; x++)
                {
                    int bx = x + r.X;
                    for (int y = 0; y < r.Height; y++)
                    {
                        int by = y + r.Y;
                        Color c = bmp.GetPixel(bx, by);
                        Color c1 = Color.FromArgb(c.A,
                            (byte)Math.Max(0, c.R + degree),
                            (byte)Math.Max(0, c.G + degree),
                            (byte)Math.Max(0, c.B + degree));

                        rs.SetPixel(x, y, c1);
                    }
                }

            }
            else
            {
                for (int x = 0; x < r.Width; x++)
                {
                    int bx = x + r.X;
                    for (int y = 0; y < r.Height; y++)
                    {
                        int by = y + r.Y;
                        Color c = bmp.GetPixel(bx, by);
                        int rt = c.R + degree;
                        int gt = c.G + degree;
                        int bt = c.B + degree;
                        Color c1 = Color.FromArgb(c.A,
                            (byte)Math.Min(255, rt),
                            (byte)Math.Min(255, gt),
                            (byte)Math.Min(255, bt));

                        rs.SetPixel(x, y, c1);
                    }
                }

            }

            return rs;
        }

        public static Bitmap Gray(Bitmap bmp)
        {
            return Gray(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }
        public static Bitmap Gray(Bitmap bmp, Rectangle r)
        {
            Bitmap rs = new Bitmap(r.Width, r.Height);
            for (int x = 0; x < r.Width; x++)
            {
                int bx = x + r.X;
                for (int y = 0; y < r.Height; y++)
                {
                    int by = y + r.Y;
                    Color c = bmp.GetPixel(bx, by);
                    // Weighted luminance: (200, 100, 50) gives 60 + 59 + 5.5 = 124.5, truncated to
                    // 124. The weights sum to 1, so the result stays within 0..255.
                    int gray = (int)(c.R * 0.3 + c.G * 0.59 + c.B * 0.11);
                    Color c1 = Color.FromArgb(c.A, gray, gray, gray);

                    rs.SetPixel(x, y, c1);
                }
            }
            return rs;
        }

        public static Bitmap Checked32(Bitmap bmp)
        {
            return Checked32(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }
        /// <summary>
        /// 把r定义的位图居中画到32x32的位图上,并在右下角加上对号
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static Bitmap Checked32(Bitmap bmp, Rectangle r)
        {
            // The mark comes from the resource system once and stays cached in the static field
            // for all later calls.
            if (null == CheckedMark)
            {
                CheckedMark = (Bitmap)(ResItem<Bitmap>)ResItem.Create<ResBmpItem>((ResKey)"Global.图标选择标记");
            }

            Bitmap rs = new Bitmap(32, 32);
            Graphics g = Graphics.FromImage(rs);
            // Centres r on the canvas, so a 20x20 r lands at (6, 6). Math.Max pins a source wider
            // or taller than 32 to 0, which clips its right or bottom part.
            Rectangle dr = new Rectangle(Math.Max(0, (32 - r.Width) / 2),
                Math.Max(0, (32 - r.Height) / 2),
                r.Width, r.Height);
            g.DrawImage(bmp, dr, r, GraphicsUnit.Pixel);
            // The mark is drawn after the image, so it covers the image in the bottom-right
            // corner.
            g.DrawImage(CheckedMark,
                new Rectangle(19, 19, CheckedMarkWidth, CheckedMarkHeight),
                new Rectangle(0, 0, CheckedMarkWidth, CheckedMarkHeight),
                GraphicsUnit.Pixel);
            g.Dispose();

            return rs;
        }

        unsafe public static Bitmap 外发光效果(Bitmap bmp, Color color)
        {
            return 外发光效果(bmp, color, 8);
        }
        unsafe public static Bitmap 外发光效果(Bitmap bmp, Color color, int 边缘宽度)
        {
            // The target grows by the edge width on every side, so glow stamped up to iLen pixels
            // from any source pixel stays inside it; for example, a 100x50 source with width 8
            // gives a 116x66 target.
            iLen = 边缘宽度;
            Len = 边缘宽度;
            Width = bmp.Width;
            Height = bmp.Height;
            ObjWidth = Width + iLen + iLen;
            ObjHeight = Height + iLen + iLen;

            Rectangle rect = new Rectangle(0, 0, ObjWidth, ObjHeight);

            Bitmap ObjBitMap = new Bitmap(ObjWidth, ObjHeight);
            Rectangle rect0 = new Rectangle(0, 0, Width, Height);
            BitmapData SrcBitmapData = bmp.LockBits(rect0, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Both buffers are locked as 32bpp ARGB, so each pixel is accessed as 4 bytes.
            BitmapData ObjBitmapData = ObjBitMap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int imgScanWidth = Math.Abs(SrcBitmapData.Stride);
            int intervalWidth = ObjWidth;
            int borderWidth = iLen;

            int imgScanHeight = Math.Abs(SrcBitmapData.Stride);
            int intervalHeight = ObjHeight;
            int borderHeight = iLen;

            SrcPtr = SrcBitmapData.Scan0;
            // ObjPtr starts at target pixel (iLen, iLen), which matches source pixel (0, 0); from
            // there both cursors move in step.
            ObjPtr = ObjBitmapData.Scan0 + (borderWidth * ObjWidth + borderWidth) * 4;


            int maxWidth = Width - 1;
            int maxHeight = Height - 1;

            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Color c = GetColor();
                    // Pixels below 外发光透明度 write nothing here; they only receive glow stamped from
                    // solid pixels nearby.
                    if (c.A < 外发光透明度)
                    {
                    }
                    else
                    {
                        SetColor(c);
                        // The stamp starts as the full square of radius iLen, and each solid
                        // direct neighbour collapses its side to 0. A pixel inside a solid area
                        // therefore stamps only toward its open sides, and one with four solid
                        // neighbours stamps only its own position.
                        int xmin = -borderWidth;
                        int xmax = borderWidth;
                        int ymin = -borderWidth;
                        int ymax = borderWidth;
                        if (0 < x)
                        {
                            Color c1 = GetColor(-4);
                            if (外发光透明度 <= c1.A)
                            {
                                xmin = 0;
                            }
                        }
                        if (x < maxWidth)
                        {
                            Color c1 = GetColor(4);
                            if (外发光透明度 <= c1.A)
                            {
                                xmax = 0;
                            }
                        }
                        if (0 < y)
                        {
                            // An offset of Width * 4 moves one source row, because a 32bpp row
                            // holds exactly that many bytes.
                            Color c1 = GetColor(-Width * 4);
                            if (外发光透明度 <= c1.A)
                            {
                                ymin = 0;
                            }
                        }
                        if (y < maxHeight)
                        {
                            Color c1 = GetColor(Width * 4);
                            if (外发光透明度 <= c1.A)
                            {
                                ymax = 0;
                            }
                        }

                        float R2 = iLen * iLen;
                        for (int y1 = ymin; y1 <= ymax; y1++)
                        {
                            float y12 = y1 * y1;

                            // y0 is the source byte offset of row y1 and y3 is the target one;
                            // they differ because a target row is ObjWidth pixels long.
                            int y0 = y1 * Width * 4;

                            int y2 = y + y1;
                            int y3 = y1 * ObjWidth * 4;
                            for (int x1 = xmin; x1 <= xmax; x1++)
                            {
                                // Sq is R² minus the squared distance, so only offsets strictly
                                // inside the circle of radius iLen are stamped. Target writes stay
                                // in bounds because the border is iLen wide.
                                float Sq = R2 - (x1 * x1 + y12);
                                if (Sq <= 0)
                                {
                                    continue;
                                }

                                // An offset that lands on a solid source pixel is skipped, so glow
                                // never covers the image; offsets outside the source are always
                                // stamped, and these stamps fill the border.
                                if (0 <= y2 && y2 < Height)
                                {
                                    int x2 = x + x1;
                                    if (0 <= x2 && x2 < Width)
                                    {
                                        Color c1 = GetColor(y0 + x1 * 4);
                                        if (c1.A > 外发光透明度)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                // Gives a strength of 0.8 at the centre that falls to 0 at the
                                // radius; for example, iLen 8 and offset (3, 4) give (64 - 25) *
                                // 0.8 / 64 = 0.4875, which is alpha 124.
                                Sq = Sq * 0.8f / R2;

                                int i1 = y3 + x1 * 4;
                                if (Sq >= 1)
                                {
                                    SetColor(color, i1);
                                }
                                else
                                {
                                    // The target alpha only ever rises, so where stamps overlap
                                    // the strongest one stays.
                                    int a0 = Color.FromArgb(Marshal.ReadInt32(ObjPtr + i1)).A;
                                    if (a0 / 255.0f < Sq)
                                    {
                                        SetColor(Color.FromArgb((int)(Sq * 255), color.R, color.G, color.B), i1);
                                    }
                                }
                            }
                        }
                    }

                    SrcPtr += 4;
                    ObjPtr += 4;
                }
                // Skips the right border of this row and the left border of the next one, 2 * iLen
                // pixels in all, so ObjPtr lands on the first image pixel of the next row.
                ObjPtr += (borderWidth * 2) * 4;
            }

            ObjBitMap.UnlockBits(ObjBitmapData);
            bmp.UnlockBits(SrcBitmapData);
            return ObjBitMap;
        }

        /// <summary>
        /// Copies pixels with alpha above 外发光透明度. Every other pixel with a solid pixel closer than
        /// 8 gets an opaque blue that grows paler with that distance; any pixel with no solid pixel
        /// that close is not written.
        /// </summary>
        unsafe public static Bitmap 凹陷效果(Bitmap bmp)
        {
            Len = 8;
            iLen = (int)Len;
            Width = bmp.Width;
            Height = bmp.Height;
            ObjWidth = Width + iLen + iLen;
            ObjHeight = Height + iLen + iLen;

            Rectangle rect = new Rectangle(0, 0, ObjWidth, ObjHeight);

            Bitmap ObjBitMap = new Bitmap(ObjWidth, ObjHeight);
            Rectangle rect0 = new Rectangle(0, 0, Width, Height);
            BitmapData SrcBitmapData = bmp.LockBits(rect0, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData ObjBitmapData = ObjBitMap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int imgScanWidth = Math.Abs(SrcBitmapData.Stride);
            int intervalWidth = ObjWidth;
            int borderWidth = iLen;

            int imgScanHeight = Math.Abs(SrcBitmapData.Stride);
            int intervalHeight = ObjHeight;
            int borderHeight = iLen;

            SrcPtr = SrcBitmapData.Scan0;
            // Unlike glow, no border offset is used here, so writes start at the top-left of the
            // larger target.
            ObjPtr = ObjBitmapData.Scan0;

            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Color c = GetColor();
                    if (c.A > 外发光透明度)
                    {
                        SetColor(c);
                    }
                    else
                    {
                        // This local Len holds the distance from Calc and shadows the static Len,
                        // which Calc still reads as the radius 8.
                        double Len = Calc(x, y);
                        // Calc returns 100 when no solid pixel lies within the radius.
                        if (!(Len > 99.0))
                        {
                            // Distance 1 gives (25, 25, 255) and distance 7 gives (178, 178, 255);
                            // distances stay below 8, so red and green stay below 204.
                            int Len0 = (int)(Len * 255d / 10.0);	//要是对下面的处理有影响，就需要把255调大
                            SetColor(Len0, Len0, 255);
                        }
                    }

                    SrcPtr += 4;
                    ObjPtr += 4;
                }
                // Rows advance by ObjWidth, so the image fills the top-left Width x Height of the
                // target, and the last 2 * iLen columns and rows are never written.
                ObjPtr += (borderWidth * 2) * 4;
            }

            ObjBitMap.UnlockBits(ObjBitmapData);
            bmp.UnlockBits(SrcBitmapData);
            return ObjBitMap;
        }
        /// <summary>
        /// Returns the distance from (cx, cy) to the nearest source pixel with alpha above 外发光透明度,
        /// searching a square of half-size iLen but accepting only distances below Len; it returns
        /// 100 if it finds none. Reads go through GetColor relative to SrcPtr, so SrcPtr must point
        /// at (cx, cy). Positions outside the source are skipped, so the image edge counts as
        /// empty.
        /// </summary>
        private static double Calc(int cx, int cy)
        {
            double rs = 100.0;
            for (int i = -iLen; i <= iLen; i++)
            {
                int x = i + cx;
                if (x < 0 || x >= Width)
                    continue;

                for (int j = -iLen; j <= iLen; j++)
                {
                    int y = j + cy;
                    if (y < 0 || y >= Height)
                        continue;

                    double len = Math.Sqrt(i * i + j * j);
                    if (Len <= len)
                        continue;

                    Color c = GetColor((j * Width + i) * 4);
                    if (c.A <= 外发光透明度)
                        continue;

                    if (len < rs)
                        rs = len;
                }
            }

            return rs;
        }

        unsafe public static Bitmap 描边效果(Bitmap bmp, Color color, float 边缘宽度)
        {
            // A width of 1 or less returns the same bitmap object, with no outline and no copy.
            if (边缘宽度 <= 1)
                return bmp;

            // iLen truncates the width, so 3.2 gives a 3-pixel border, while the fractional width
            // still shapes the circle through 边缘宽度2.
            iLen = (int)边缘宽度;
            Len = 边缘宽度;
            float 边缘宽度2 = 边缘宽度 * 边缘宽度;
            Width = bmp.Width;
            Height = bmp.Height;
            ObjWidth = Width + iLen + iLen;
            ObjHeight = Height + iLen + iLen;

            Rectangle rect = new Rectangle(0, 0, ObjWidth, ObjHeight);

            Bitmap ObjBitMap = new Bitmap(ObjWidth, ObjHeight);
            Rectangle rect0 = new Rectangle(0, 0, Width, Height);
            BitmapData SrcBitmapData = bmp.LockBits(rect0, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData ObjBitmapData = ObjBitMap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int imgScanWidth = Math.Abs(SrcBitmapData.Stride);
            int imgScanHeight = Math.Abs(SrcBitmapData.Stride);

            SrcPtr = SrcBitmapData.Scan0;
            ObjPtr = ObjBitmapData.Scan0 + (iLen * ObjWidth + iLen) * 4;

            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Color c = GetColor();
                    // Pixels below 描边透明度 write nothing themselves.
                    if (c.A < 描边透明度)
                    {

                    }
                    else
                    {
                        SetColor(c);
                        // Unlike 外发光效果, every solid pixel stamps its whole disc; its neighbours do
                        // not prune it.
                        for (int y1 = -iLen; y1 <= iLen; y1++)
                        {
                            float y12 = y1 * y1;
                            int y2 = y + y1;
                            int y3 = y1 * ObjWidth * 4;
                            for (int x1 = -iLen; x1 <= iLen; x1++)
                            {
                                // Sq is not normalised: any offset where Sq is at least 1 gets
                                // full colour, and only the thin rim where 0 < Sq < 1 gets partial
                                // alpha. Example: width 3.2 and offset (3, 1) give 10.24 - 10 =
                                // 0.24, which is alpha 61.
                                float Sq = 边缘宽度2 - (x1 * x1 + y12);
                                if (Sq <= 0)
                                {
                                    continue;
                                }

                                if (0 <= y2 && y2 < Height)
                                {
                                    int x2 = x + x1;
                                    if (0 <= x2 && x2 < Width)
                                    {
                                        Color c1 = GetColor((y1 * Width + x1) * 4);
                                        if (c1.A >= 描边透明度)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                int i1 = y3 + x1 * 4;
                                // Each write replaces the target pixel outright; it is not
                                // compared with any alpha already written.
                                SetColor(Sq >= 1 ? color : Color.FromArgb((int)(Sq * 255), color.R, color.G, color.B), i1);
                            }
                        }
                    }

                    SrcPtr += 4;
                    ObjPtr += 4;
                }
                // Skips the 2 * iLen border pixels between rows, as in 外发光效果.
                ObjPtr += (iLen * 2) * 4;
            }

            ObjBitMap.UnlockBits(ObjBitmapData);
            bmp.UnlockBits(SrcBitmapData);
            return ObjBitMap;
        }

        /// <summary>
        /// Public and mutable, so a change affects every later call of 浮雕效果 and 雕刻效果.
        /// </summary>
        public static byte 浮雕透明度 = 192;
        /// <summary>
        /// Keeps the source size and copies see-through pixels. Calc浮雕, with radius 5, lightens a
        /// solid pixel near empty space above and to the left, and darkens one near empty space
        /// below and to the right.
        /// </summary>
        unsafe public static Bitmap 浮雕效果(Bitmap bmp)
        {
            Len = 5;
            iLen = (int)Len;
            Width = ObjWidth = bmp.Width;
            Height = ObjHeight = bmp.Height;

            Rectangle rect = new Rectangle(0, 0, ObjWidth, ObjHeight);

            Bitmap ObjBitMap = new Bitmap(ObjWidth, ObjHeight);
            Rectangle rect0 = new Rectangle(0, 0, Width, Height);
            BitmapData SrcBitmapData = bmp.LockBits(rect0, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData ObjBitmapData = ObjBitMap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int imgScanWidth = Math.Abs(SrcBitmapData.Stride);

            int imgScanHeight = Math.Abs(SrcBitmapData.Stride);

            SrcPtr = SrcBitmapData.Scan0;
            ObjPtr = ObjBitmapData.Scan0;

            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Color c = GetColor();
                    if (c.A < 浮雕透明度)
                    {
                        SetColor(c);
                    }
                    else
                    {
                        // This local Len shadows the static Len that Calc浮雕 does not use; Calc浮雕
                        // reads iLen.
                        double Len = Calc浮雕(x, y);
                        if (0 == Len)
                        {
                            SetColor(c);
                        }
                        else
                        {
                            // Shading, roughly in -1..1, becomes an offset added to R, G and B;
                            // 0.5 gives +127. A value smaller in size than 1/255 truncates to 0
                            // and goes to the second branch, which leaves the colours unchanged.
                            int wide = (int)(Len * 255);
                            if (0 < wide)
                            {
                                SetColor(c.A,
                                    Math.Min(255, c.R + wide),
                                    Math.Min(255, c.G + wide),
                                    Math.Min(255, c.B + wide));
                            }
                            else
                            {
                                SetColor(c.A,
                                    Math.Max(0, c.R + wide),
                                    Math.Max(0, c.G + wide),
                                    Math.Max(0, c.B + wide));
                            }
                        }
                    }

                    SrcPtr += 4;
                    ObjPtr += 4;
                }
            }

            ObjBitMap.UnlockBits(ObjBitmapData);
            bmp.UnlockBits(SrcBitmapData);
            return ObjBitMap;
        }
        /// <summary>
        /// Follows 浮雕效果 with radius 3 and the shading negated, so the edges near empty space
        /// up-left darken and those near empty space down-right lighten.
        /// </summary>
        unsafe public static Bitmap 雕刻效果(Bitmap bmp)
        {
            Len = 3;
            iLen = (int)Len;
            Width = ObjWidth = bmp.Width;
            Height = ObjHeight = bmp.Height;

            Rectangle rect = new Rectangle(0, 0, ObjWidth, ObjHeight);

            Bitmap ObjBitMap = new Bitmap(ObjWidth, ObjHeight);
            Rectangle rect0 = new Rectangle(0, 0, Width, Height);
            BitmapData SrcBitmapData = bmp.LockBits(rect0, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData ObjBitmapData = ObjBitMap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int imgScanWidth = Math.Abs(SrcBitmapData.Stride);
            int imgScanHeight = Math.Abs(SrcBitmapData.Stride);

            SrcPtr = SrcBitmapData.Scan0;
            ObjPtr = ObjBitmapData.Scan0;

            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    Color c = GetColor();
                    if (c.A < 浮雕透明度)
                    {
                        SetColor(c);
                    }
                    else
                    {
                        double Len = Calc浮雕(x, y);
                        if (0 == Len)
                        {
                            SetColor(c);
                        }
                        else
                        {
                            int wide = (int)(Len * 255) * -1;	//浮雕与雕刻的唯一差别
                            // When wide is 0, neither branch runs and this target pixel is not
                            // written, whereas 浮雕效果 copies such pixels.
                            if (0 < wide)
                            {
                                SetColor(c.A,
                                    Math.Min(255, c.R + wide),
                                    Math.Min(255, c.G + wide),
                                    Math.Min(255, c.B + wide));
                            }
                            else if (0 > wide)
                            {
                                SetColor(c.A,
                                    Math.Max(0, c.R + wide),
                                    Math.Max(0, c.G + wide),
                                    Math.Max(0, c.B + wide));
                            }
                        }
                    }

                    SrcPtr += 4;
                    ObjPtr += 4;
                }
            }

            ObjBitMap.UnlockBits(ObjBitmapData);
            bmp.UnlockBits(SrcBitmapData);
            return ObjBitMap;
        }
        /// <summary>
        /// Scores the empty space around (cx, cy) on the light side and on the shadow side, reading
        /// relative to SrcPtr, which must point at (cx, cy). Here y is the horizontal offset and x
        /// the vertical one, as cx1, cy1 and the read offset (x * Width + y) * 4 show.
        /// </summary>
        private static double Calc浮雕(int cx, int cy)
        {
            double rs0 = 0.0;
            double rs1 = 0.0;
            double rs2 = 0.0;
            for (int y = -iLen; y <= iLen; y++)
            {
                int cx1 = y + cx;
                for (int x = -iLen; x <= iLen; x++)
                {
                    int cy1 = x + cy;

                    double Len = Math.Sqrt(y * y + x * x);
                    // && binds tighter than ||, so a neighbour is skipped when it lies inside the
                    // image with alpha above 160, or when it is the centre; neighbours outside the
                    // image count as empty space.
                    if (0 <= cx1 && cx1 < Width &&
                        0 <= cy1 && cy1 < Height &&
                        GetColor((x * Width + y) * 4).A > 160 ||
                        0 == Len)
                    {
                        continue;
                    }
                    // atan(y / x) / pi lies in -0.5..0.5. When x is 0, y / 0 is ±infinity, which
                    // gives ±0.5; the centre, where both offsets are 0, was skipped above.
                    double Len2 = Math.Atan(((double)y) / x) / Math.PI;
                    // -x > y means x + y < 0, the half of the window above and left of the
                    // diagonal through the centre; neighbours there add light, and the rest add
                    // shadow.
                    if (-x > y)
                    {
                        if (-0.25 > Len2)
                        {
                            // The neighbour straight left gives -0.5, folded to 0, which scores
                            // 0.5 like the neighbour straight up, while the up-left diagonal at
                            // 0.25 scores 1.
                            Len2 = -0.5 - Len2;
                        }
                        // Dividing by distance weights nearer empty pixels more: the adjacent
                        // up-left neighbour gives 1 / 1.414 = 0.707.
                        rs0 = (1 - Math.Abs(0.25 - Len2) * 2) / Len;
                        if (rs1 < rs0)
                        {
                            rs1 = rs0;
                        }
                    }
                    else
                    {
                        // The negative mirror of the light score; rs2 keeps the most negative
                        // value, so the adjacent down-right neighbour gives -0.707, and the
                        // down-left diagonal scores 0.
                        rs0 = (Math.Abs(0.25 - Len2) * 2 - 1) / Len;
                        if (rs2 > rs0)
                        {
                            rs2 = rs0;
                        }
                    }
                }
            }

            // When only one side has a score, it is scaled by 1.414, so an adjacent diagonal
            // neighbour reaches about ±1.
            if (rs1 == 0)
            {
                if (rs2 == 0)
                    return 0;

                //*1.414就不会超过1.0了
                return rs2 * 1.414;
            }
            if (rs2 == 0)
            {
                return rs1 * 1.414;
            }
            //加法 用rs1+rs2来判定他是否靠近光源
            if (Math.Abs(rs1 + rs2) < 0.3)
                return 0;

            //返回数值大的
            if (rs1 > -rs2)
                return rs1 * 1.414;
            return rs2 * 1.414;
        }
    }
}
