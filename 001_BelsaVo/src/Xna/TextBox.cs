/*
 * A Sprite that renders Text into its bitmap through BmpHelper.Text2Bitmap. It can optionally wrap
 * the result in an outer glow or stroke, then positions or scales itself inside DisplayRange
 * according to AlignType. Construct reads font, colours, effects and range from the PnxElm element
 * before assigning Text, so the first CreateTexture already sees them. Changing Text rebuilds the
 * bitmap; null or empty text releases it.
 */
using System;
using System.Drawing;
using BelsaVo.Wf;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;

namespace BelsaVo.Xna
{

	public class TextBox : Sprite,ITextBox
	{
		/// <summary>
		/// The temporary bitmap is disposed as soon as Sb.DrawImage returns.
		/// </summary>
		static public void DebugDrawString3D(string text, int x, int y, Color color)
		{
			using (Bitmap bmpText = BmpHelper.Text2Bitmap(text, color, Fonts.Standard, 0))
			{
				Sb.DrawImage(bmpText, x, y);
			}
		}

		static public void DebugDrawString(string text, float x, float y, Color color)
		{
			using (Bitmap bmpText = BmpHelper.Text2Bitmap(text, color, Fonts.Standard, 0))
			{
				Sb.DrawImage(bmpText, x, y);
			}
		}

		public TextAlignType AlignType;
		protected string text;
		Color color = Color.Yellow;
		public Color BackColor = Color.Black;
		public Color EffectColor = Color.Yellow;
		/// <summary>
		/// X is the wrap width for the auto-wrap types; both X and Y bound the centring types.
		/// </summary>
		public PointF DisplayRange = PointF.Empty;
		public bool Use3DText;
		public int OuterGlowWidth;
		public float OuterStrokeWidth;
		/// <summary>
		/// When null, CreateTexture uses Fonts.XLarge for auto-shrink types and Fonts.Standard for
		/// the rest.
		/// </summary>
		public Font Font;

		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				// Empty is normalised to null so both clear the bitmap; assigning the current
				// value skips the rebuild.
				if (value == "")
					value = null;

				if (text != value)
				{
					text = value;
					CreateTexture();
				}
			}
		}

		/// <summary>
		/// Takes effect only at the next CreateTexture.
		/// </summary>
		public Color Color
		{  
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		float DisplayRangeX
		{
			get { return Elm != null ? Elm.PointF("Size").X : DisplayRange.X; }
		}

		public void CreateTexture()
		{
			if (text == null)
			{
				if (Bmp != null)
				{
					Bmp.Dispose();
					Bmp = null;
				}
				return;
			}

			Font font = Font ?? (AlignType.Is自动缩小() ? Fonts.XLarge : Fonts.Standard);
			// Non-wrapping types pass 0 as the width.
			int maxWidth = AlignType.Is自动换行()?(int)DisplayRange.X : 0;
			if (OuterGlowWidth > 0)
			{
				// The wrap width shrinks by the glow on both sides: 200 with glow 5 gives 190. The
				// effect bitmap then replaces the original, which is disposed.
				CreateT2d(font, maxWidth==0?0:(maxWidth - 2 * OuterGlowWidth));
				Bitmap bmpOuterGlow = BmpHelper.外发光效果(Bmp, EffectColor, OuterGlowWidth);
				Bmp.Dispose();
				Bmp = bmpOuterGlow;
			}
			else if(OuterStrokeWidth>0)
			{
				CreateT2d(font, maxWidth==0?0:(maxWidth - (int)(2 * OuterStrokeWidth)));
				Bitmap bmpOuterStroke = BmpHelper.描边效果(Bmp, EffectColor,OuterStrokeWidth);
				Bmp.Dispose();
				Bmp = bmpOuterStroke;
			}
			else
			{
				CreateT2d(font, maxWidth);
			}
			
			根据AlignType调整位置和比例();
		}

		void 根据AlignType调整位置和比例()
		{
			switch (AlignType)
			{
				case TextAlignType.左上自动换行:
				case TextAlignType.左边自动换行:
					// Shifts left so the text ends 5 px inside the screen: X=700, MapWidth=150 and
					// Scrn.Width=800 give a test of 50 and an X of 645.
					float test = X + MapWidth - Scrn.Width;
					if(test>0)
						X -=  test + 5;
					break;

				case TextAlignType.右边:
					// Right-aligns to the element's V2.X plus its Size.X.
					if (Elm != null)
					{
						float width = Parser.ToV2(Elm.Attr("Size")).X;
						float x = Parser.ToV2(Elm.Attr("V2")).X;
						X = x + width - MapWidth;
					}
					break;

				case TextAlignType.中间自动缩小:
					// Undoes any earlier shrink before re-fitting, so repeated CreateTexture calls
					// don't compound the scale.
					if (Scale < 1)
						Scale = 1;

					PointF vw = new PointF((DisplayRange.X - MapWidth * Scale) / 2, (DisplayRange.Y - MapHeight * Scale) / 2);
					if (vw.X < 0 || vw.Y < 0)
					{
						// The axis with the larger overflow ratio decides the scale, so the text fits
						// both ways; for example, a range of 100 with a text width of 200 gives a
						// scale of 0.5.
						if (DisplayRange.X * MapHeight < DisplayRange.Y * MapWidth)
						{
							Scale = Scale * DisplayRange.X / MapWidth;
							vw.X = 0;
							vw.Y = (DisplayRange.Y - MapHeight * Scale) / 2;
						}
						else
						{
							Scale = Scale * DisplayRange.Y / MapHeight;
							vw.Y = 0;
							vw.X = (int)((DisplayRange.X - MapWidth * Scale) / 2);
						}
					}

					// The centring offsets are applied relative to the element's own V2.
					if (Elm != null)
					{
						V2 = new PointF(Elm.V2.X + vw.X, Elm.V2.Y + vw.Y);
					}
					break;

				case TextAlignType.中间:
					// Centres without shrinking; the offsets go negative when the text is larger
					// than the range.
					if (Scale < 1)
						Scale = 1;

					PointF vw2 = new PointF((DisplayRange.X - MapWidth * Scale) / 2, (DisplayRange.Y - MapHeight * Scale) / 2);
					if (Elm != null)
					{
						V2 = new PointF(Elm.V2.X + vw2.X, Elm.V2.Y + vw2.Y);
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Disposes the previous bitmap before replacing it.
		/// </summary>
		void CreateT2d(Font font, int maxWidth)
		{
			if (Bmp != null)
				Bmp.Dispose();
			if (Use3DText)
			{
				Bmp = BmpHelper.Text2Bitmap(text, color, font, maxWidth);
			}
			else
			{
				Bmp = BmpHelper.Text2Bitmap(text, color, font, maxWidth);
			}
		}

		/// <summary>
		/// Base runs first so Elm is available. "指定位置" maps to 左上自动换行; any other SubType is parsed
		/// as the enum.
		/// </summary>
		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, e);

			Bmp = null;
			if (Elm.HasAttr("SubType"))
			{
				if (Elm.Attr("SubType") == "指定位置")
					AlignType = TextAlignType.左上自动换行;
				else
					AlignType = Elm.Enum<TextAlignType>("SubType");
			}
			DisplayRange = Elm.PointF("Size");

			if (Elm.HasAttr("Font"))
			{
				Font = Fonts.From(Elm.Attr("Font"));
			}

			if (Elm.HasAttr("Color"))
				Color = Parser.ToColorD(Elm.Attr("Color"));

			if (Elm.HasAttr("BackColor"))
				BackColor = Parser.ToColorD(Elm.Attr("BackColor"));

			if (Elm.HasAttr("Use3DText"))
			{
				Use3DText = Parser.ToBool(Elm.Attr("Use3DText"));
			}
			// Glow and stroke are mutually exclusive, and EffectColor is read only alongside one
			// of them.
			if (Elm.HasAttr("OuterGlowWidth"))
			{
				OuterGlowWidth = Elm.Int("OuterGlowWidth");
				if (Elm.HasAttr("EffectColor"))
				{
					EffectColor = Parser.ToColorD(Elm.Attr("EffectColor"));
				}
			}
			else if (Elm.HasAttr("OuterStrokeWidth"))
			{
				OuterStrokeWidth = Parser.ToFloat(Elm.Attr("OuterStrokeWidth"));
				if (Elm.HasAttr("EffectColor"))
				{
					EffectColor = Parser.ToColorD(Elm.Attr("EffectColor"));
				}
			}

			// Assigned last, so the texture is built with every attribute above already set.
			if (Elm.HasAttr("Text"))
				Text = Elm.Attr("Text");
		}

		public override string ToString()
		{
			string ret = base.ToString();

			if (Text != null)
			{
				// Shows at most the first line, capped at 16 characters: "Hello\nWorld" shows
				// "Hello".
				int t = Text.IndexOf('\n');
				if (t < 0 || t > 16)
					t = 16;
				ret += ",Text=" + (Text.Length > t ? Text.Substring(0, t) : Text);
			}
			ret += ",AlignType=" + Type;

			return ret;
		}
	}
}
