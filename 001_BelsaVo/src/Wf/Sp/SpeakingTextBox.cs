/*
 * A text box that collects spoken lines and trims the oldest ones so the text fits its display
 * height. Speak appends a line at once, while SpeakLiterally types it one character at a time on a
 * background worker. Both set IsTextChanged, which DrawInsideTransform reads before drawing: it
 * drops text up to each leading newline until the measured height fits, then clears the flag.
 */
namespace BelsaVo.Wf.Sp
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Threading;

    public class SpeakingTextBox : TextBox
    {
        /// <summary>
        /// Set when new text has been added and the oldest lines may need trimming on the next
        /// draw.
        /// </summary>
        private bool IsTextChanged;

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);
            this.TextWrapping = true;
            this.Color = Color.Blue;
        }

        public override void DrawInsideTransform()
        {
            if (this.IsTextChanged)
            {
                // Each pass removes the first line. The loop stops once the text fits, or when no
                // newline remains, so a single line taller than the range is kept whole.
                while (Sb.MeasureString(this.Text, this.Font, (int) this.DisplayRange.Width).Height > this.DisplayRange.Height)
                {
                    int index = this.Text.IndexOf('\n');
                    if (index < 0)
                    {
                        break;
                    }
                    this.Text = this.Text.Substring(index + 1);
                }
                this.IsTextChanged = false;
            }
            base.DrawInsideTransform();
        }

        public void Speak(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // A newline is added only when there is already text, so the first line does not
                // start with a blank line.
                this.Text = this.Text + (string.IsNullOrEmpty(this.Text) ? text : ("\n" + text));
                this.IsTextChanged = true;
            }
        }

        public void SpeakLiterally(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    this.Text = this.Text + "\n";
                }
                // The prefix is captured once, and each step rebuilds Text from it. A 10-character
                // line therefore takes about ten 200 ms sleeps to appear. Trimming is requested
                // only after the last character is shown.
                Invoker.RunWorker(delegate {
                    string str = this.Text;
                    for (int i = 0; i < text.Length; i++)
                    {
                        this.Text = str + text.Substring(0, i + 1);
                        Thread.Sleep(200);
                    }
                    this.IsTextChanged = true;
                });
            }
        }
    }
}
