/*
 * A message panel that slides up and down between a maximised Y and a minimised Y equal to the
 * screen height, showing its text in the child SpeakingTextBox named 文字. Display sizes the panel
 * to the text when it is minimised or auto-adjusting, and may schedule an automatic hide. The
 * SetState overloads place it for a line count or toggle it, animating through MoveManagerAcce.
 * The nested Sentence and Block types split text containing {\href...} link markup into positioned
 * blocks that wrap at the sentence width.
 */
namespace BelsaVo.Xna
{
    using BelsaVo;
    using System;
    using System.Drawing;
    using System.Linq;

    public class DisplayBox : Canvas, IDisplayBox
    {
        /// <summary>
        /// The speed passed to every MoveManagerAcce this panel creates.
        /// </summary>
        public static float AnimationSpeed = 500f;
        private float Y最大化的原始位置;
        private float Y最大化的位置;
        private float Y最小化的位置;
        public bool Is自动调整;
        private SpeakingTextBox 文字;
        private string LastDisplayText;
        /// <summary>
        /// Height of one text line used by SetState(int): 18.
        /// </summary>
        private int 每行文字高度 = 0x12;

        // Methods
        public override void Construct(Sprite cntr, PnxElm e)
        {
            // Built from the container's Dialog.DisplayBox element merged with e.
            base.Construct(cntr, cntr.GetElm("Dialog.DisplayBox", null).Merge(e));
            this.DrawOrder = 50;
            this.文字 = (SpeakingTextBox) this["文字"];
            // The starting Y is both the original and the current maximised position.
            this.Y最大化的原始位置 = this.Y最大化的位置 = this.V2.Y;
            this.Y最小化的位置 = (float) Scrn.Height;
        }

        private void MoveTo(float yPos, bool autoHide)
        {
            // Checked before the running move is removed, so an auto-hide already waiting counts.
            bool flag = this.Managements.OfType<SleepManager>().Any<SleepManager>();
            // Any running move is removed, so only one slide animates at a time.
            this.Managements.RemoveAll(am => am is MoveManagerAcce);
            // Hiding is scheduled only if the panel is minimised at the start of the move, or a
            // sleep is already pending.
            if (autoHide && (this.Is最小化 || flag))
            {
                this.自动隐藏();
            }
            new MoveManagerAcce(this, new PointF(this.X, yPos), AnimationSpeed, 0f, null);
        }

        public void SetState(int textLines, bool useAnimation)
        {
            float num = textLines * this.每行文字高度;
            // For example, 3 lines give 54, so with a screen height of 600 the maximised Y is 600
            // − 38 − 54 = 508. Zero lines restores the original position.
            this.Y最大化的位置 = (textLines == 0) ? this.Y最大化的原始位置 : ((this.Y最小化的位置 - 38f) - num);
            this.文字.DisplayRange.Y = num;
            if (useAnimation)
            {
                this.MoveTo(this.Y最大化的位置, false);
            }
            else
            {
                this.Y = this.Y最大化的位置;
            }
        }

        public void SetState(bool set最小化, bool useAnimation)
        {
            // Nothing happens when the panel is already in the requested state. Otherwise it goes
            // to whichever position it is not at.
            if (set最小化 != this.Is最小化)
            {
                float yPos = this.Is最小化 ? this.Y最大化的位置 : this.Y最小化的位置;
                if (useAnimation)
                {
                    this.MoveTo(yPos, false);
                }
                else
                {
                    this.Y = yPos;
                }
            }
        }

        private void 按钮_Click(Sprite btn)
        {
            // Clicks are ignored while a slide is running, so toggles cannot stack.
            if (!this.Managements.OfType<MoveManagerAcce>().Any<MoveManagerAcce>())
            {
                this.SetState(!this.Is最小化, true);
            }
        }

        private void 自动隐藏()
        {
            string me = this["文字"].Text;
            // Waits 5000 plus 100 per character of the last displayed text; 20 characters give
            // 7000. It minimises only if the text has not changed since then. Only Display reaches
            // this path, after it sets LastDisplayText.
            base.Sleep(0x1388 + (this.LastDisplayText.Length * 100), delegate {
                if (me == this["文字"].Text)
                {
                    this.SetState(true, true);
                }
            });
        }

        public void Display(string txt)
        {
            this.LastDisplayText = txt;
            if (this.Is最小化)
            {
                // Clearing first makes the next assignment count as a change, so Inva runs even
                // for repeated text.
                this.文字.Text = null;
                this.文字.Text = txt;
                this.Is自动调整 = true;
                // The panel rises only as far as the text needs, but never past its original
                // position. For example, 600 − 40 − 100 = 460 beats an original of 400.
                this.Y最大化的位置 = Math.Max(this.Y最大化的原始位置, (this.Y最小化的位置 - 40f) - this.文字.TotalHeight);
                this.MoveTo(this.Y最大化的位置, true);
            }
            else if (this.Is自动调整)
            {
                this.文字.Text = txt;
                // The panel is resized only when it is not at its original maximised position.
                if (this.Y最大化的位置 != this.Y最大化的原始位置)
                {
                    this.Y最大化的位置 = Math.Max(this.Y最大化的原始位置, (this.Y最小化的位置 - 40f) - this.文字.TotalHeight);
                    this.MoveTo(this.Y最大化的位置, true);
                }
            }
            else
            {
                this.文字.Text = txt;
            }
        }

        public void DisplayError(string txt)
        {
            // The "!!!" prefix is what Sentence.IsError looks for.
            this.Display("!!!" + txt);
        }

        public void DisplayOK(string lastMsg)
        {
            this.文字.DisplayOK(lastMsg);
        }

        public void ClearText()
        {
            this.文字.Text = null;
        }

        // Properties
        public bool Is最小化
        {
            get
            {
                // Exact equality, so the panel counts as not minimised while it slides.
                return (this.V2.Y == this.Y最小化的位置);
            }
        }

        public PointF 大小
        {
            set
            {
                // Only the X component is used. Setting 200 on a 400-wide panel gives a Scale of
                // 0.5.
                this.Scale = value.X / this.Width;
            }
        }

        // Nested Types
        private class Block : TextBox, IClick, IMouseOn
        {
            private DisplayBox.BlockType type;

            public bool Is链接
            {
                get
                {
                    // Relies on enum order, so both 链接_正常 and 链接_禁用 count as links.
                    return (this.Type >= DisplayBox.BlockType.链接_正常);
                }
            }

            public DisplayBox.BlockType Type
            {
                get
                {
                    return this.type;
                }
                set
                {
                    this.type = value;
                    switch (this.type)
                    {
                        // Only an enabled link takes part in UI input.
                        case DisplayBox.BlockType.链接_正常:
                            this.SupportUI = true;
                            return;

                        default:
                            this.SupportUI = false;
                            return;
                    }
                }
            }

            private static Color GetPrefixColor(string prefix)
            {
                // System prefix gives white, information prefix gives light green, and any other
                // gives yellow.
                if (prefix == DzData.Prefix系统)
                {
                    return Color.White;
                }
                if (prefix == DzData.Prefix信息)
                {
                    return Color.LightGreen;
                }
                return Color.Yellow;
            }

            public override string ToString()
            {
                return string.Concat(new object[] { this.Text, ",Type=", this.Type, ",Rect=", this.DisplayRange });
            }
        }

        private class Sentence : Canvas
        {
            /// <summary>
            /// A layout cursor shared by every CreateBlock call for the sentence being built.
            /// Create resets it when it finishes.
            /// </summary>
            private static float beginX;
            private static float beginY;

            private Sentence()
            {
            }

            private static void CreateBlock(DisplayBox.Sentence sentence, string text)
            {
                // For "{\href Go}", the first 7 characters and the closing brace are removed,
                // leaving "Go".
                string str = text.StartsWith("{\\href") ? text.Substring(7, text.Length - 8) : text;
                SizeF ef = MeasureHelper.Measure(str, Fonts.Standard);
                if (text.StartsWith("{\\href"))
                {
                    DisplayBox.Block root = new DisplayBox.Block {
                        Text = str,
                        Name = "block" + ((sentence.Items.Count + 1)).ToString("00")
                    };
                    // A link is never split. If it does not fit on the rest of the line, it moves
                    // whole to the next line.
                    if (ef.Width > (sentence.Width - beginX))
                    {
                        beginX = 0f;
                        beginY += sentence.ySetp;
                    }
                    root.V2 = new PointF(beginX, beginY);
                    root.DisplayRange = new PointF(ef.Width, sentence.ySetp);
                    root.Cntr = sentence;
                    beginX += ef.Width;
                }
                else
                {
                    if (beginX > sentence.Width)
                    {
                        beginX = 0f;
                        beginY += sentence.ySetp;
                    }
                    // Characters are dropped from the end until the piece fits the rest of the
                    // line.
                    while (ef.Width > (sentence.Width - beginX))
                    {
                        str = str.Substring(0, str.Length - 1);
                        ef = MeasureHelper.Measure(str, Fonts.Standard);
                    }
                    DisplayBox.Block block2 = new DisplayBox.Block {
                        Text = str,
                        Name = "block" + ((sentence.Items.Count + 1)).ToString("00"),
                        V2 = new PointF(beginX, beginY),
                        DisplayRange = new PointF(ef.Width, sentence.ySetp),
                        Cntr = sentence
                    };
                    // After a trimmed piece, the cursor moves to a new line and the remainder is
                    // laid out by a recursive call.
                    if (str != text)
                    {
                        beginX = 0f;
                        beginY += sentence.ySetp;
                    }
                    else
                    {
                        beginX += ef.Width;
                    }
                    if (str != text)
                    {
                        CreateBlock(sentence, text.Substring(str.Length));
                    }
                }
            }

            public static DisplayBox.Sentence Create(DisplayBox parent, string text)
            {
                DisplayBox.Sentence sentence = new DisplayBox.Sentence {
                    Text = text,
                    Name = "sentence" + ((parent.Items.Count + 1)).ToString("00")
                };
                if (text.Contains("{\\href"))
                {
                    // The text is split into alternating plain and link segments. A segment that
                    // starts with a link ends at the first "}".
                    while (text != null)
                    {
                        int num = text.IndexOf("{\\href");
                        if (num == 0)
                        {
                            string str = text.Substring(0, text.IndexOf("}") + 1);
                            CreateBlock(sentence, str);
                            text = (text.Length == (text.IndexOf("}") + 1)) ? null : text.Substring(text.IndexOf("}") + 1);
                        }
                        else if (num > 0)
                        {
                            CreateBlock(sentence, text.Substring(0, num));
                            text = text.Substring(num);
                        }
                        else
                        {
                            CreateBlock(sentence, text);
                            text = null;
                        }
                    }
                }
                else
                {
                    CreateBlock(sentence, text);
                }
                // The new sentence goes below the last existing Sentence in the parent, or at the
                // top if there is none.
                DisplayBox.Sentence sentence2 = parent.Items.LastOrDefault<Sprite>(s => s.GetType() == typeof(DisplayBox.Sentence)) as DisplayBox.Sentence;
                if (sentence2 == null)
                {
                    sentence.V2 = new PointF(0f, 0f);
                }
                else
                {
                    sentence.V2 = new PointF(0f, sentence2.Bottom);
                }
                beginX = 0f;
                beginY = 0f;
                sentence.Cntr = parent;
                return sentence;
            }

            // Properties
            private float ySetp
            {
                get
                {
                    // Line height equals the Standard font height, which also measures every
                    // block.
                    return Fonts.Standard.Height;
                }
            }

            private bool IsError
            {
                get
                {
                    return this.Text.StartsWith("!!!");
                }
            }
        }

        /// <summary>
        /// The order matters: Is链接 treats every value from 链接_正常 on as a link.
        /// </summary>
        private enum BlockType
        {
            默认,
            前缀,
            链接_正常,
            链接_禁用
        }
    }
}
