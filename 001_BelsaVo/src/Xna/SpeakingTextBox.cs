/*
 * Keeps a rolling log of messages and draws it as one bitmap. Each assigned Text appends a
 * measured Content. The oldest entries are then dropped until the total height fits
 * DisplayRange.Y, and the bitmap is rebuilt with the entries stacked top to bottom. Colour is
 * chosen per sentence, and a leading bracketed tag is overdrawn in cyan. IDisplayBox calls route
 * progress messages into the same log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using BelsaVo.Wf;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;

namespace BelsaVo.Xna
{

	public class SpeakingTextBox : TextBox,IDisplayBox
	{
		static public bool Test_OnLayoutDone;
		public List<Content> Sentences = new List<Content>();
		/// <summary>
		/// -99 marks "not set", and the getter then falls back to 35% of the font size: a size of
		/// 10 gives (int)3.5 = 3.
		/// </summary>
		int _每段文字间距 = -99;

		/// <summary>
		/// Read from the element's Font attribute, defaulting to "Large".
		/// </summary>
		Font Font
		{
			get
			{
				string fontName = Elm.Attr("Font");
				if (fontName == null)
					fontName = "Large";
				return Fonts.From(fontName);
			}
		}

		public int 每段文字间距
		{
			get
			{
				if (_每段文字间距 != -99)
					return _每段文字间距;
				return (int)(Font.Size * .35f);
			}
			set
			{
				_每段文字间距 = value;
			}
		}

		/// <summary>
		/// Spacing goes only between sentences: heights 20 and 30 with spacing 7 give 57.
		/// </summary>
		public int TotalHeight
		{
			get
			{
				int h = 0;
				foreach (var item in Sentences)
				{
					h += (h == 0 ? 0 : 每段文字间距) + item.Size.Height;
				}
				return h;
			}
		}

		int MaxWidth
		{
			get
			{
				return Gbl.Round(Elm.PointF("Size").X);
			}
		}

		/// <summary>
		/// Needs at least one sentence, because Last throws on an empty list. The same text leaves
		/// the bitmap untouched.
		/// </summary>
		public void ReplaceLastSentence(string msg)
		{
			if (Sentences.Last().Text == msg)
			{
				return;
			}
			Sentences[Sentences.Count - 1] = new Content(msg, Font, Gbl.Round(Width));
			CreateBitmap();
		}

		public override string Text
		{
			get
			{
				if (Sentences.Count == 0)
					return null;
				else
					return Sentences[Sentences.Count - 1].Text;
			}

			set
			{
				// Null clears the log, while an empty string is ignored.
				if (value == null)
				{
					Sentences.Clear();
					return;
				}
				if (value == "")
					return;

				Sentences.Add(new Content(value, Font, Gbl.Round(Width)));
				// Stops at one sentence, so a single sentence taller than the range is still kept.
				while (Sentences.Count > 1 && TotalHeight > (int)DisplayRange.Y)
				{
					Sentences.RemoveAt(0);
				}
				CreateBitmap();
			}
		}

		/// <summary>
		/// The previous bitmap is disposed before a new one is sized MaxWidth by TotalHeight.
		/// </summary>
		void CreateBitmap()
		{
			if (Bmp != null)
				Bmp.Dispose();

			if (Sentences.Count == 0)
			{
				Bmp = null;
				return;
			}
			Bmp = PageService.CreateBitmap(MaxWidth, TotalHeight);
			Font font = Font;
			int y = 0;
			using (Graphics g = Graphics.FromImage(Bmp))
			{
				foreach (var item in Sentences)
				{
					// A Color attribute overrides everything. Otherwise the tag prefix picks white
					// or light green, and yellow is the default.
					var fillColor = (Elm.HasAttr("Color")) ? Parser.ToColorD(Elm.Attr("Color")) : (item.Text.StartsWith("[系统]")) ? Color.White : (item.Text.StartsWith("[信息]")) ? Color.LightGreen : Color.Yellow;
					// t is the first ']' index; the tag including ']' is redrawn in cyan over the
					// same spot. Without a ']' part1 stays null.
					var t = item.Text.StartsWith("[") ? item.Text.IndexOf(']') : -1;
					var part1 = t < 0 ? null : item.Text.Substring(0, t + 1);
					g.TextRenderingHint = TextRenderingHint.AntiAlias;
					g.DrawString(item.Text, font, new SolidBrush(fillColor), new RectangleF(new PointF(0, y), item.Size));
					if (part1 != null)
						g.DrawString(part1, font, Brushes.Cyan, 0, y);
					y += item.Size.Height + 每段文字间距;
				}
			}
		}

		/// <summary>
		/// Rebuilds after layout and raises the static flag Test_OnLayoutDone.
		/// </summary>
		public override void OnLayout(int delta)
		{
			base.OnLayout(delta);
			CreateBitmap();
			Test_OnLayoutDone = true;
		}

		public override void Dispose()
		{
			base.Dispose();
			if (Bmp != null)
			{
				Bmp.Dispose();
				Bmp = null;
			}
		}

		public void Display(string msg)
		{
			Text = msg;
		}
		public void DisplayOK(string lastMsg)
		{
			// This appends "OK" to the most recent matching sentence and rebuilds the
			// bitmap; if there is no match, it adds a new line instead.
			var c = Sentences.LastOrDefault(s => s.Text == lastMsg);
			if (c == null)
				Text = lastMsg + "OK";
			else
			{
				Sentences[Sentences.IndexOf(c)] = new Content(lastMsg + "OK", Font, Gbl.Round(Width));
				CreateBitmap();
			}
		}
		public void DisplayError(string errorMsg)
		{
			Text = "!!!" + errorMsg;
		}

		/// <summary>
		/// Measured with wrapping allowed (NoWrap cleared) at maxWidth; the size is rounded with
		/// Gbl.Round.
		/// </summary>
		public class Content
		{

			public string Text;
			public Size Size;

			public Content(string text, Font font, int maxWidth)
			{
				Text = text;
				var stringFormat = Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Near);
				stringFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
				var size = MeasureHelper.Measure(Text, font, maxWidth, stringFormat);
				Size = new Size(Gbl.Round(size.Width), Gbl.Round(size.Height));
			}
		}

	}
}
