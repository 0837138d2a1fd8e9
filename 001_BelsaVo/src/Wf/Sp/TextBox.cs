/*
 * A sprite that draws a string into a rectangle the size of DisplayRange, using one StringFormat
 * that holds its alignment and wrap setting. It is set up either from a page element by Construct
 * or directly through Create. Text, Color, TextAlignment and AutoScaleContent call Inva when they
 * change. An alignment choice sets the format's horizontal and vertical alignment and may also
 * turn on wrapping or auto-scaling. When auto-scaling is on, DrawInsideTransform asks
 * MakeSuitableFont for a font that fits, keeps it in DrawFont, and centres the measured text
 * inside the display range.
 */
namespace BelsaVo.Wf.Sp
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class TextBox : Sprite
    {
        private string text;
        public Color BackColor = Color.Transparent;
        private Color color = Color.Yellow;
        private TextAlignType textAlignment;
        public bool Use3DText;
        /// <summary>
        /// Shared by measuring and drawing, so alignment and wrapping affect both the same way.
        /// </summary>
        private StringFormat Sf = new StringFormat();
        private bool autoScaleContent;
        /// <summary>
        /// The width and height of the layout rectangle. An empty range turns auto-scaling off and
        /// gives zero output size.
        /// </summary>
        public SizeF DisplayRange;
        public Font Font;
        /// <summary>
        /// The shrunken font picked by MakeSuitableFont. Once set, it is drawn in place of Font.
        /// </summary>
        private Font DrawFont;

        public static TextBox Create(string txt, Font f)
        {
            // With SizeF.Empty as the range, OutputWidth and OutputHeight are 0 and auto-scaling
            // is skipped.
            return Create(txt, f, SizeF.Empty);
        }

        public static TextBox Create(string txt, Font f, SizeF displayRange)
        {
            TextBox box = new TextBox {
                Name = txt,
                Font = f,
                DisplayRange = displayRange
            };
            box.CurrentSprite = new SpriteData(box.Name);
            // Goes through the Text setter, so an empty txt is stored as null.
            box.Text = txt;
            return box;
        }

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);
            if (e.HasAttr("Size"))
            {
                // Without a Size attribute the range stays empty, which also turns auto-scaling
                // off.
                this.DisplayRange = e.Size("Size");
            }
            else
            {
                this.DisplayRange = Size.Empty;
            }
            string style = e.Attr("Font");
            if (style == null)
            {
                // A missing Font attribute falls back to the "Large" style.
                style = "Large";
            }
            this.Font = Fonts.Parse(style);
            if (e.HasAttr("Color"))
            {
                this.Color = Parser.ToColorD(e.Attr("Color"));
            }
            if (e.HasAttr("BackColor"))
            {
                this.BackColor = Parser.ToColorD(e.Attr("BackColor"));
            }
            if (e.HasAttr("Use3DText"))
            {
                this.Use3DText = e.Bool("Use3DText");
            }
            if (e.HasAttr("Text"))
            {
                this.Text = e.Attr("Text");
            }
            if (e.HasAttr("SubType"))
            {
                // Assigned through the TextAlignment setter, so the matching StringFormat
                // alignment and any wrap or auto-scale option are applied here.
                this.TextAlignment = e.Enum<TextAlignType>("SubType");
            }
        }

        public override void DrawInsideTransform()
        {
            // The rectangle starts at the sprite origin. An empty DisplayRange gives a 0×0
            // rectangle.
            RectangleF layoutRectangle = new RectangleF(0f, 0f, this.DisplayRange.Width, this.DisplayRange.Height);
            // Auto-scaling needs a non-empty range and non-null text.
            if ((this.AutoScaleContent && !this.DisplayRange.IsEmpty) && (this.Text != null))
            {
                SizeF ef = this.MakeSuitableFont(this.Font, this.DisplayRange);
                // The measured block is centred. For example, a 200×50 range with a 120×30 measure
                // gives X=40 and Y=10. When the text already fits, MakeSuitableFont returns the
                // full range, so the offset is 0.
                layoutRectangle.X += (this.DisplayRange.Width - ef.Width) / 2f;
                layoutRectangle.Y += (this.DisplayRange.Height - ef.Height) / 2f;
                layoutRectangle.Width = ef.Width;
                layoutRectangle.Height = ef.Height;
            }
            Sb.DrawString(this.Text, this.DrawFont ?? this.Font, new SolidBrush(this.Color), layoutRectangle, this.Sf);
        }

        private SizeF MakeSuitableFont(Font old, SizeF outSize)
        {
            // The first measure uses the current font at the full width. If that fits, the font is
            // kept and the whole outSize is returned.
            SizeF size = MeasureHelper.Measure(this.Text, old, (int) outSize.Width, this.Sf);
            if ((size.Width <= outSize.Width) && (size.Height <= outSize.Height))
            {
                this.DrawFont = old;
                return outSize;
            }
            // The font shrinks by 1 each pass. For example, text that overflows at 22 and 21 but
            // fits at 20 ends with DrawFont at size 20 and that measured size returned. If nothing
            // fits, the loop stops at size 1 or below and returns the overflowing measure.
            while ((size.Width > outSize.Width) || (size.Height > outSize.Height))
            {
                size = MeasureHelper.Measure(this.Text, old, (int) outSize.Width, this.Sf);
                if ((size.Width <= outSize.Width) && (size.Height <= outSize.Height))
                {
                    break;
                }
                if (old.Size <= 1f)
                {
                    break;
                }
                old = new Font(old.FontFamily, old.Size - 1f, old.Style);
            }
            this.DrawFont = old;
            return size;
        }

        public override string ToString()
        {
            string str = base.ToString();
            if (this.text != null)
            {
                // Shows the text up to its first newline when that falls within 16 characters, and
                // otherwise its first 16 characters. "Hello\nWorld" gives "Hello". Text that
                // starts with a newline gives an empty snippet.
                int num = this.text.IndexOf('\n');
                if ((num < 0) || (num > 0x10))
                {
                    num = 0x10;
                }
                str = str + ",Text=" + ((this.text.Length > num) ? this.text.Substring(0, num) : this.text);
            }
            return str;
        }

        public override float OutputHeight
        {
            get
            {
                return this.DisplayRange.Height;
            }
        }

        public override float OutputWidth
        {
            get
            {
                return this.DisplayRange.Width;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // An empty string is stored as null, so "" and null count as the same value and do
                // not trigger Inva again.
                if (value == "")
                {
                    value = null;
                }
                if (this.text != value)
                {
                    this.text = value;
                    this.Inva();
                }
            }
        }

        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                // Inva runs only on a real change.
                if (this.color != value)
                {
                    this.color = value;
                    this.Inva();
                }
            }
        }

        public TextAlignType TextAlignment
        {
            get
            {
                return this.textAlignment;
            }
            set
            {
                // Setting the current value again does nothing.
                if (this.textAlignment != value)
                {
                    // The wrap and auto-scale cases only turn those options on. A later plain
                    // alignment does not turn them off. A value with no case here leaves the
                    // StringFormat as it is but is still stored.
                    switch (value)
                    {
                        case TextAlignType.左上:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Near;
                            break;

                        case TextAlignType.左上自动换行:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Near;
                            this.TextWrapping = true;
                            break;

                        case TextAlignType.左上自动缩小:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Near;
                            this.AutoScaleContent = true;
                            break;

                        case TextAlignType.左边:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            break;

                        case TextAlignType.左边自动换行:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            this.TextWrapping = true;
                            break;

                        case TextAlignType.左边自动缩小:
                            this.Sf.Alignment = StringAlignment.Near;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            this.AutoScaleContent = true;
                            break;

                        case TextAlignType.中间:
                            this.Sf.Alignment = StringAlignment.Center;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            break;

                        case TextAlignType.中间自动缩小:
                            this.Sf.Alignment = StringAlignment.Center;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            this.AutoScaleContent = true;
                            break;

                        case TextAlignType.右边:
                            this.Sf.Alignment = StringAlignment.Far;
                            this.Sf.LineAlignment = StringAlignment.Center;
                            break;
                    }
                    this.textAlignment = value;
                    this.Inva();
                }
            }
        }

        public bool TextWrapping
        {
            get
            {
                // Wrapping is on whenever the NoWrap flag is clear. A new StringFormat has no
                // flags, so wrapping starts on. Changing this does not call Inva.
                return ((this.Sf.FormatFlags & StringFormatFlags.NoWrap) == 0);
            }
            set
            {
                if (value)
                {
                    this.Sf.FormatFlags &= ~StringFormatFlags.NoWrap;
                }
                else
                {
                    this.Sf.FormatFlags |= StringFormatFlags.NoWrap;
                }
            }
        }

        public bool AutoScaleContent
        {
            get
            {
                return this.autoScaleContent;
            }
            set
            {
                // The value is stored in any case. Inva runs only when it is set to true.
                if (this.autoScaleContent = value)
                {
                    this.Inva();
                }
            }
        }
    }
}
