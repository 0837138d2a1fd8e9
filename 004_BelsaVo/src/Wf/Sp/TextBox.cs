/*
 * Draws one text string inside a sprite's DisplayRange using System.Drawing. Property setters
 * update a shared StringFormat for alignment and wrapping, and call Inva() when a shown value
 * changes. Construct fills the same properties from a PnxElm's attributes. With auto-scale on,
 * DrawInsideTransform has MakeSuitableFont shrink the font in one-point steps until the text fits
 * DisplayRange, then centres the measured block inside it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BelsaVo.Wf.Sp
{
    /// <summary>
    /// 文本框
    /// </summary>
    public class TextBox : Sprite
    {
        public System.Drawing.Color BackColor = System.Drawing.Color.Transparent;
        private System.Drawing.Color color = System.Drawing.Color.Yellow;
        private string text = null;
        private TextAlignType textAlignment = TextAlignType.左上;

        public bool Use3DText = false;

        private bool autoScaleContent = false; //自动缩放文本内容以适应控件范围。
        public System.Drawing.SizeF DisplayRange; // 指定控件支持的域，如果小于文本显示大小，自动压缩

        public System.Drawing.Font Font;
        private System.Drawing.Font DrawFont;

        /// <summary>
        /// 设置显示的文本内容
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // An empty string is stored as null, so "" and null count as equal and setting one
                // over the other triggers no Inva().
                if (value == "") value = null;
                if (text != value)
                {
                    text = value;
                    Inva();
                }
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                return color;
            }
            set
            {
                if (color != value)
                {
                    color = value;
                    Inva();
                }
            }
        }

        public TextAlignType TextAlignment
        {
            set
            {
                if (textAlignment != value)
                {
                    // The wrapping and auto-scale cases only turn those options on, so choosing a
                    // plain case later keeps whichever was set before. A value with no case is
                    // stored without changing Sf.
                    switch (value)
                    {
                        case TextAlignType.左上:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Near;
                            break;
                        case TextAlignType.左上自动换行:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Near;
                            TextWrapping = true;
                            break;
                        case TextAlignType.左上自动缩小:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Near;
                            AutoScaleContent = true;
                            break;
                        case TextAlignType.左边:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            break;
                        case TextAlignType.左边自动换行:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            TextWrapping = true;
                            break;
                        case TextAlignType.左边自动缩小:
                            Sf.Alignment = System.Drawing.StringAlignment.Near;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            AutoScaleContent = true;
                            break;
                        case TextAlignType.中间:
                            Sf.Alignment = System.Drawing.StringAlignment.Center;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            break;
                        case TextAlignType.中间自动缩小:
                            Sf.Alignment = System.Drawing.StringAlignment.Center;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            AutoScaleContent = true;
                            break;
                        case TextAlignType.右边:
                            Sf.Alignment = System.Drawing.StringAlignment.Far;
                            Sf.LineAlignment = System.Drawing.StringAlignment.Center;
                            break;
                    }
                    textAlignment = value;
                    Inva();
                }
            }
            get
            {
                return textAlignment;
            }
        }

        /// <summary>
        /// 是否自动换行
        /// </summary>
        public bool TextWrapping
        {
            get
            {
                // A new StringFormat has no NoWrap flag, so wrapping is on until it is turned off.
                return (Sf.FormatFlags & System.Drawing.StringFormatFlags.NoWrap) == 0;
            }
            set
            {
                if (value) Sf.FormatFlags &= ~System.Drawing.StringFormatFlags.NoWrap;
                else Sf.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
            }
        }

        /// <summary>
        /// 自动缩放文本内容
        /// </summary>
        public bool AutoScaleContent
        {
            get
            {
                return autoScaleContent;
            }
            set
            {
                // The value is always stored, but Inva() runs only when it becomes true.
                if (autoScaleContent = value) // 赋值同时做判断
                    Inva();
            }
        }

        /// <summary>
        /// This StringFormat is shared by the alignment and wrapping setters, by measuring in
        /// MakeSuitableFont and by drawing.
        /// </summary>
        private System.Drawing.StringFormat Sf = new System.Drawing.StringFormat();

        /// <summary>
        /// The output size is DisplayRange, so a box created with SizeF.Empty reports 0 × 0.
        /// </summary>
        public override float OutputWidth { get { return DisplayRange.Width; } }
        public override float OutputHeight { get { return DisplayRange.Height; } }

        static public TextBox Create(string txt, System.Drawing.Font f)
        {
            return Create(txt, f, System.Drawing.SizeF.Empty);
        }
        static public TextBox Create(string txt, System.Drawing.Font f, System.Drawing.SizeF displayRange)
        {
            var sp = new TextBox();
            sp.Name = txt;
            sp.Font = f;
            sp.DisplayRange = displayRange;
            // The sprite name is the initial text, and CurrentSprite is created from it before
            // Text is assigned.
            sp.CurrentSprite = new SpriteData(sp.Name);
            sp.Text = txt;
            return sp;
        }

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);
            if (e.HasAttr("Size"))
                DisplayRange = e.Size("Size");
            else
                DisplayRange = default(Size);
            // The font defaults to "Large" when the attribute is absent, and a missing Size sets
            // DisplayRange to 0 × 0.
            string fontName = e.Attr("Font") ?? "Large";
            Font = Fonts.Parse(fontName);

            if (e.HasAttr("Color"))
                Color = Parser.ToColorD(e.Attr("Color"));
            if (e.HasAttr("BackColor"))
                BackColor = Parser.ToColorD(e.Attr("BackColor"));
            if (e.HasAttr("Use3DText"))
                Use3DText = e.Bool("Use3DText");
            if (e.HasAttr("Text"))
                Text = e.Attr("Text");
            // SubType is read last, so its alignment, wrapping and auto-scale settings apply after
            // the other attributes.
            if (e.HasAttr("SubType"))
                TextAlignment = e.Enum<TextAlignType>("SubType");
        }

        private System.Drawing.SizeF MakeSuitableFont(System.Drawing.Font old, System.Drawing.SizeF outSize)
        {
            System.Drawing.SizeF result = MeasureHelper.Measure(this.Text, old, (int)outSize.Width, Sf);
            // When the text already fits, this returns the full outSize rather than the measured
            // size. For example, a 100 × 20 range with text measuring 80 × 15 returns 100 × 20, so
            // the drawing rectangle stays unshifted.
            if (result.Width <= outSize.Width && result.Height <= outSize.Height)
            {
                DrawFont = old; return outSize;
            }
            while (true)
            {
                result = MeasureHelper.Measure(this.Text, old, (int)outSize.Width, Sf);
                if ((result.Width <= outSize.Width && result.Height <= outSize.Height) || old.Size <= 1) break;
                // Shrinks by one point per pass until the text fits or the size reaches one point.
                // Each new Font is created and not disposed.
                old = new System.Drawing.Font(old.FontFamily, old.Size - 1, old.Style);
            }
            // DrawFont is set only here, so the last fitted font stays in use for later draws.
            DrawFont = old;
            return result;
        }

        public override void DrawInsideTransform()
        {
            System.Drawing.RectangleF rc = new RectangleF(0, 0, this.DisplayRange.Width, this.DisplayRange.Height);
            if (AutoScaleContent && !DisplayRange.IsEmpty && Text != null)
            {
                System.Drawing.SizeF realSize = MakeSuitableFont(Font, DisplayRange);
                // Centres the measured block. For example, a 100 × 40 range and a 60 × 20 result
                // give an offset of (20, 10).
                rc.X += (DisplayRange.Width - realSize.Width) / 2;
                rc.Y += (DisplayRange.Height - realSize.Height) / 2;
                rc.Width = realSize.Width;
                rc.Height = realSize.Height;
            }
            Sb.DrawString(Text, DrawFont ?? Font, new SolidBrush(Color), rc, Sf);
        }
        public override string ToString()
        {
            string txt = base.ToString();
            if (text != null)
            {
                int i = text.IndexOf('\n');
                // Cuts the text at the first newline, or at 16 characters when there is no newline
                // before index 17. For example, "Hello\nWorld" shows "Hello".
                if (i < 0 || i > 16) i = 16;
                txt += ",Text=" + (text.Length > i ? text.Substring(0, i) : text);
            }
            return txt;
        }
    }
}
