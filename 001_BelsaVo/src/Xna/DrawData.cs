/*
 * Holds one draw request: a source rectangle (Viewbox) of a bitmap drawn into a destination
 * rectangle (Viewport) on GameForm.Graphics, with optional rotation and opacity. An OwnerDraw
 * callback can replace the bitmap drawing entirely. Draw picks the callback first, then the
 * bitmap. Rotation is applied inside a saved graphics state that is restored afterwards. Opacity
 * is applied through a colour matrix.
 */
using System;
using System.Linq;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using Rectangle = System.Drawing.Rectangle;
using SysMatrix = System.Drawing.Drawing2D.Matrix;
using PointF = System.Drawing.PointF;
using Sz = System.Drawing.Size;
using System.Drawing;

namespace BelsaVo.Xna
{

	public class DrawData
	{

		Bitmap bmp;
		public Rectangle Viewbox;
		/// <summary>
		/// Viewbox is reset to the whole bitmap only when a different reference is assigned;
		/// assigning null keeps the previous Viewbox.
		/// </summary>
		public Bitmap Bmp
		{
			get
			{
				return bmp;
			}
			set
			{
				if (bmp != value)
				{
					bmp = value;
					if (bmp != null)
						Viewbox = new Rectangle(0, 0, Bmp.Width, Bmp.Height);
				}
			}
		}

		/// <summary>
		/// Destination rectangle in the coordinates of GameForm.Graphics; Viewbox is the source
		/// rectangle in bitmap pixels.
		/// </summary>
		public RectangleF Viewport;
		public float Rotation
		{
			get;
			set;
		}
		public PointF Origin
		{
			get;
			set;
		}

		float opacity = 1;
		public float Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				opacity = value;
			}
		}

		public Action<DrawData> OwnerDraw
		{
			get;
			set;
		}

		/// <summary>
		/// Viewport gets the bitmap's size, so the bitmap is drawn 1:1 at (0,0). With a null bitmap
		/// Viewbox stays empty and the size is 0x0.
		/// </summary>
		public DrawData(Bitmap bmp)
		{
			Bmp = bmp;
			Viewport.Size = Viewbox.Size;
		}
		public DrawData(Bitmap bmp, PointF location)
			:this(bmp)
		{
			Viewport.Location = location;
		}
		/// <summary>
		/// Owner-draw form: no bitmap is set, and the callback receives this instance so it can
		/// read Viewport.
		/// </summary>
		public DrawData(RectangleF viewport,Action<DrawData> ownerDraw)
		{
			OwnerDraw=ownerDraw;
			Viewport=viewport;
		}
		/// <summary>
		/// OwnerDraw wins even when Bmp is also set; if both are null nothing is drawn.
		/// </summary>
		public void Draw()
		{
			if (OwnerDraw != null)
			{
				OwnerDraw(this);
			}
			else if (Bmp != null)
			{
				if (Rotation != 0)
				{
					var matrix = new SysMatrix();
					// An empty Origin (0,0) rotates about the graphics origin; otherwise the
					// rotation, in degrees, is prepended around Origin.
					if (Origin.IsEmpty)
						matrix.Rotate(Rotation);
					else
						matrix.RotateAt(Rotation, new PointF(Origin.X, Origin.Y), System.Drawing.Drawing2D.MatrixOrder.Prepend);

					// Save/Restore keeps the rotation from leaking into later draws, so the pair
					// must stay balanced.
					var state = GameForm.Graphics.Save();
					GameForm.Graphics.MultiplyTransform(matrix);
					if (Opacity != 1)
					{
						// Identity except the alpha row, which scales each pixel's alpha; Opacity
						// 0.5 halves it.
						var colorMatrixElements = new float[][] { 
							new float[]{1,  0,  0,  0, 0}, 
							new float[]{0,  1,  0,  0, 0}, 
							new float[]{0,  0,  1,  0, 0}, 
							new float[]{0,  0,  0,  Opacity, 0}, 
							new float[]{0,  0,  0,  0, 1} };
						var colorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);
						var a = new System.Drawing.Imaging.ImageAttributes();
						a.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
						// This overload takes an integer destination, so Viewport is truncated: an
						// X of 10.7 becomes 10.
						GameForm.Graphics.DrawImage(Bmp, new Rectangle((int)Viewport.X, (int)Viewport.Y, (int)Viewport.Width, (int)Viewport.Height), Viewbox.X, Viewbox.Y, Viewbox.Width, Viewbox.Height, System.Drawing.GraphicsUnit.Pixel,a);
					}
					else
					{
						// Without attributes the float Viewport is used directly, with no
						// truncation.
						GameForm.Graphics.DrawImage(Bmp, Viewport, Viewbox, System.Drawing.GraphicsUnit.Pixel);
					}
					GameForm.Graphics.Restore(state);

				}
				else
				{
					if (Opacity != 1)
					{
						var colorMatrixElements = new float[][] { 
							new float[]{1,  0,  0,  0, 0}, 
							new float[]{0,  1,  0,  0, 0}, 
							new float[]{0,  0,  1,  0, 0}, 
							new float[]{0,  0,  0,  Opacity, 0}, 
							new float[]{0,  0,  0,  0, 1} };
						var colorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);
						var att = new System.Drawing.Imaging.ImageAttributes();
						att.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
						GameForm.Graphics.DrawImage(Bmp, new Rectangle((int)Viewport.X, (int)Viewport.Y, (int)Viewport.Width, (int)Viewport.Height), Viewbox.X, Viewbox.Y, Viewbox.Width, Viewbox.Height, System.Drawing.GraphicsUnit.Pixel, att);
					}
					else
					{
						GameForm.Graphics.DrawImage(Bmp, Viewport, Viewbox, System.Drawing.GraphicsUnit.Pixel);
					}
				}
			}
		}
	}
}
