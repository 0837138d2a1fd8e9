/*
 * OptionDialogButton draws its text as a blue bitmap, which is rebuilt whenever the text changes.
 * The bitmap is drawn 50 px in from the left, centred vertically, and shrunk to fit. OptionDialog
 * splits its text into a question line and two or three option lines, one for each button. Any
 * click disposes the dialog and passes the option letter to the callback.
 */
using System;
using System.Drawing;

namespace BelsaVo.Xna
{
	public class OptionDialogButton : Button
	{
		Rectangle textBounds;
		Bitmap bmpText;
		float textWidth;

		string text;
		public override string Text
		{
			get { return text; }
			set
			{
				if (text == value)
					return;

				text = value;
				CreateTexture();
			}
		}

		void CreateTexture()
		{
			if (text == null)
			{
				if (bmpText != null)
					bmpText.Dispose();
				bmpText = null;
				return;
			}

			bmpText = BmpHelper.Text2Bitmap(text, Color.Blue, Fonts.Large);
			// This centres the text vertically: with a height of 40 and a 20 px bitmap, it sits at
			// Y+10.
			textBounds.Y = Gbl.Round(Y + (Height - bmpText.Height) / 2f);
		}

		public override void Dispose()
		{
			base.Dispose();
			if (bmpText != null)
				bmpText.Dispose();
		}

		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, e);
			textBounds = new Rectangle((int)X + 10, (int)Y + 5, (int)Width - 20, (int)Height - 10);
			// startPosX is set by its field initializer before Construct runs, so this is MapWidth
			// - 60.
			textWidth = MapWidth - startPosX-10;
		}

		float startPosX = 50;

		public override void OnDraw(ScrnData sd)
		{
			if (bmpText == null)
				return;

			// The text is only ever shrunk, never enlarged: a 400 px bitmap in 200 px of space
			// draws at 0.5.
			sd.Scale = (bmpText.Width <= textWidth) ? 1 : (textWidth / bmpText.Width);

			sd.Viewport.X += startPosX;
			// Centring uses the scaled height so that shrunk text stays in the middle.
			sd.Viewport.Y += 1 + (Height - bmpText.Height * sd.Scale) / 2;
			sd.Bmp = bmpText;
			base.OnDraw(sd);
		}
		public override string ToString()
		{
			return base.ToString() + ",Text=" + text;
		}
	}

	public class OptionDialog : GsDialog
	{
		Action<string> callback;

		public OptionDialog(Canvas cntr, string questionText, Action<string> callback)
		{
			Construct(cntr, cntr.GetElm("Dialog.OptionDialog"));
			this.callback = callback;
			V2 = new PointF((Scrn.Width - this["背景"].Width) / 2, (Scrn.Height - this["背景"].Height) / 2);

			var qs = Gbl.SplitLine(questionText);
			var tb = (TextBox)this["问题文本"];
			// A question shorter than 46 characters uses the larger bold font.
			tb.Font= qs[0].Length<46 ?Fonts.LargeBold: Fonts.Advanced;
			tb.Text = qs[0];

			// A leading letter and one separator character are removed, so "A.Yes" becomes "Yes".
			if (qs[1].StartsWith("A"))
				qs[1] = qs[1].Substring(2).Trim();
			this["按钮A"].Text = qs[1];
			this["按钮A"].Click +=按钮_Click;

			if(qs[2].StartsWith("B"))
				qs[2] = qs[2].Substring(2).Trim();
			this["按钮B"].Text = qs[2];
			this["按钮B"].Click += 按钮_Click;

			// With only two options, C is hidden and B is moved down 30 px.
			if (qs.Length == 3)
			{
				this["按钮C"].Visible =false;
				this["按钮B"].Y += 30;
				return;
			}
			if (qs[3].StartsWith("C"))
				qs[3] = qs[3].Substring(2).Trim();
			this["按钮C"].Text = qs[3];
			this["按钮C"].Click += 按钮_Click;
		}

		void 按钮_Click(Sprite comp)
		{
			// "按钮A" gives "A". The dialog is disposed before the callback runs.
			var optName = comp.Name.Substring(2);
			Dispose();
			if (callback != null)
				callback(optName);
		}
	}
}
