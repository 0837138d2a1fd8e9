/*
 * Works out where a sprite lands on screen relative to its container. Each instance builds on its
 * parent: position, scale and opacity combine from the container, and rotation adds to it. The
 * sprite's scaled rectangle is then clipped to the container's Viewport. When clipping happens and
 * a bitmap is present, Viewbox is trimmed to the source pixels that stay visible. FromScrn builds
 * the root from Scrn; children are built with the (Sprite, ScrnData) constructor.
 */
using BelsaVo.Xna;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
namespace BelsaVo.Xna
{
	using System;
	using System.Drawing;
	using System.Linq;
	using BelsaVo.Wf;


	public class ScrnData
	{
		public Sprite Sprite;

		float scaleX = 1;
		float scaleY = 1;
		float opacity = 1;
		public bool OwnerDrawChanged;

		Bitmap bmp;
		public Rectangle Viewbox;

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

		public DrawData Dd;
		public ScrnData Last;

		/// <summary>
		/// Needs a non-null Sprite. The suffix keeps owner-draw and bitmap entries of the same
		/// sprite apart.
		/// </summary>
		public string Key
		{
			get
			{
				if (OwnerDraw != null)
					return Sprite.Name + "_OwnerDraw";
				return Sprite.Name;
			}
		}

		// 不会超出显示区域矩形
		public RectangleF Viewport;
		/// <summary>
		/// A container with an empty area leaves its children's Viewport unset.
		/// </summary>
		public bool Is输出区域为空
		{
			get
			{
				return Viewport.Width <= 0 || Viewport.Height <= 0;
			}
		}

		/// <summary>
		/// Unclipped top-left in screen coordinates; after clipping, Viewport may start elsewhere.
		/// </summary>
		PointF V2;
		float X
		{
			get { return V2.X; }
			set { V2.X = value; }
		}
		float Y
		{
			get { return V2.Y; }
			set { V2.Y = value; }
		}
		/// <summary>
		/// The getter reports ScaleX only.
		/// </summary>
		public float Scale
		{
			get
			{
				return ScaleX;
			}
			set
			{
				ScaleX = ScaleY = value;
			}
		}
		public float ScaleX
		{
			get { return scaleX; }
			set
			{
				scaleX = value;
			}
		}
		public float ScaleY
		{
			get { return scaleY; }
			set
			{
				scaleY = value;
			}
		}

		public bool IsScale
		{
			get { return ScaleX != 1 || ScaleY != 1; }
		}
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

		public Action<DrawData> OwnerDraw
		{
			get;
			set;
		}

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

		/// <summary>
		/// Root entry: X is clamped at 0 but Y is not. The size is the screen's view size
		/// multiplied by the screen scale.
		/// </summary>
		public static ScrnData FromScrn()
		{
			ScrnData ret = new ScrnData(null);
			ret.V2 = Scrn.Loc;
			ret.Viewport.Location = new PointF(Math.Max(0, Scrn.Loc.X), Scrn.Loc.Y);
			ret.Viewport.Size = new SizeF(Scrn.ViewWidth * Scrn.ScaleX, Scrn.Height * Scrn.ScaleY);
			ret.ScaleX = Scrn.ScaleX;
			ret.ScaleY = Scrn.ScaleY;
			return ret;
		}
		public ScrnData(Sprite sp)
		{
			Sprite = sp;
		}

		/// <summary>
		/// With a scaled container, the child's offset is scaled before adding: container (100,50)
		/// at scale 2 and sprite (10,5) give V2 (120,60). Opacity multiplies and rotation adds.
		/// </summary>
		public ScrnData(Sprite sp, ScrnData cntr)
		{
			Sprite = sp;
			this.Bmp = sp.Bmp;
			if (cntr.IsScale)
			{
				V2 = cntr.V2.Add(new PointF(sp.X * cntr.ScaleX, sp.Y * cntr.ScaleY));
				ScaleX = sp.ScaleX * cntr.ScaleX;
				ScaleY = sp.ScaleY * cntr.ScaleY;
			}
			else
			{
				V2 = cntr.V2.Add(sp.V2);
				ScaleX = sp.ScaleX;
				ScaleY = sp.ScaleY;
			}
			Opacity = sp.Opacity * cntr.Opacity;
			Rotation = sp.Rotation + cntr.Rotation;

			if (!cntr.Is输出区域为空)
			{
				var v = new RectangleF(X, Y, sp.MapWidth * ScaleX, sp.MapHeight * ScaleY);
				// The full rectangle is kept if it lies inside the container, or if it is smaller
				// than the container on both axes.
				if (cntr.Viewport.Contains(v) || (v.Width < cntr.Viewport.Width && v.Height < cntr.Viewport.Height))
				{
					Viewport = v;
				}
				else
				{
					// Only the overlap is drawn, so Viewbox must shrink to match it.
					Viewport = RectangleF.Intersect(v, cntr.Viewport);
					if (Bmp != null)
					{
						根据输出框调整显示区域(Viewport);
					}
				}
			}
		}

		/// <summary>
		/// Origin (0,0) means V2 itself. Any component outside 0..1 is a pixel offset. Otherwise
		/// both are fractions: (0.5,0.5) on a 40x20 map gives V2+(20,10).
		/// </summary>
		private PointF MakeOrigin(Sprite sp)
		{
			if (sp.Origin.X == 0 && sp.Origin.Y == 0)
				return V2;
			else if (sp.Origin.X > 1 || sp.Origin.Y > 1 || sp.Origin.X < 0 || sp.Origin.Y < 0)
			{
				return V2.Add(sp.Origin);
			}
			else
			{
				return V2.Add(sp.Origin.X * sp.MapWidth, sp.Origin.Y * sp.MapHeight);
			}
		}

		/// <summary>
		/// Screen overflow is divided by the scale to get source pixels. For example, X=90,
		/// vp.X=100 and ScaleX=2 move Viewbox.X by 5. The right-edge check runs after the left one,
		/// so it trims whatever width the left step set.
		/// </summary>
		void 根据输出框调整显示区域(RectangleF vp)
		{
			float overflow = vp.X - X;
			if (overflow > 0)
			{
				overflow /= ScaleX;
				Viewbox.X += Gbl.Round(overflow);
				Viewbox.Width = (int)vp.Width > Scrn.Width ? Scrn.Width : (int)vp.Width;
			}
			// Right overflow: with X=0, ScaleX=2, width 100 and a right edge at 150, the overflow
			// is 50, which is 25 source pixels, leaving a width of 75.
			overflow = X + ScaleX * Viewbox.Width - (vp.X + vp.Width);
			if (overflow > 0)
			{
				overflow /= ScaleX;
				Viewbox.Width -= Gbl.Round(overflow);
			}

			overflow = vp.Y - Y;
			if (overflow > 0)
			{
				overflow /= ScaleY;
				Viewbox.Y += Gbl.Round(overflow);
				Viewbox.Height = (int)vp.Height > Scrn.Height ? Scrn.Height : (int)vp.Height;
			}
			overflow = Y + ScaleY * Viewbox.Height - (vp.Y + vp.Height);
			if (overflow > 0)
			{
				overflow /= ScaleY;
				Viewbox.Height -= Gbl.Round(overflow);
			}
		}

		/// <summary>
		/// X and Y appear only when they differ from Viewport, meaning the entry was clipped.
		/// Viewbox appears only when it is not the whole bitmap.
		/// </summary>
		public override string ToString()
		{
			string ret = Key
				+ ",Viewport=(" + Viewport.X + "," + Viewport.Y + "," + Viewport.Width + "," + Viewport.Height + ")";
			if (X != Viewport.X)
				ret += ",X=" + X;
			if (Y != Viewport.Y)
				ret += ",Y=" + Y;
			if (IsScale)
			{
				ret += ",Scale=" + ScaleX;
				if (ScaleY != ScaleX)
					ret += ","+ScaleY;
			}
			if (Rotation != 0)
				ret += ",Rotation=" + Rotation + "(" + Origin + ")";
			if (Opacity != 1)
				ret += ",Opacity=" + Opacity;
			if (Bmp != null)
				ret += ",Bmp=(" + Bmp.Width + "," + Bmp.Height + ")";
			if(Bmp==null || Viewbox!=new Rectangle(0,0,Bmp.Width,Bmp.Height))
				ret += ",Viewbox=(" + Viewbox.X + "," + Viewbox.Y + "," + Viewbox.Width + "," + Viewbox.Height + ")";

			return ret;
		}
	}
}
