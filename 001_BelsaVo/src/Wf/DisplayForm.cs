/*
 * Provides WinForms text boxes that show progress messages through the shared IDisplayBox methods
 * Display, DisplayOK and DisplayError, a timer built on the Kernel32 performance counter, a set of
 * scaled fonts, and a combo box that filters its items as the user types. MsgTextBox either
 * appends lines when multiline or replaces its text and turns red on error, while DisplayBox
 * always appends lines. DisplayOK finds the last occurrence of an earlier message and inserts "OK"
 * after it, or adds a new line when it is not found. The timer keeps its previous reading, so each
 * measurement counts from the one before. OptionalComboBox keeps a snapshot of its items and
 * rebuilds the list from it after each typed filter.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Diagnostics;

namespace BelsaVo.Wf
{
    public partial class MsgTextBox : TextBox, IDisplayBox
    {
        /// <summary>
        /// Holds the last colour assigned other than red, so Display and DisplayOK can undo the red
        /// set by DisplayError.
        /// </summary>
        System.Drawing.Color defaultForeColor;

        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Red is skipped so that showing an error does not replace the colour to return
                // to.
                if (value != Color.Red) defaultForeColor = value;
                base.ForeColor = value;
            }
        }
        public MsgTextBox()
        {
            ReadOnly = true;
        }
        /// <summary>
        /// Multiline boxes append and repaint at once; single-line boxes send "[Debug]" messages to
        /// the console, otherwise replace the text and reset the colour.
        /// </summary>
        public void Display(string msg)
        {
            if (this.Multiline)
            {
                AddMsg(msg);
                // Update repaints now, so the message shows even while the UI thread stays busy
                // with the caller's work.
                this.Update();
                return;
            }
            if (msg.StartsWith("[Debug]"))
            {
                Console.WriteLine(msg);
                return;
            }
            Text = msg;

            ForeColor = defaultForeColor;

            this.Update();

        }

        public void DisplayOK(string lastText)
        {
            if (Multiline)
            {
                int i = this.Text.LastIndexOf(lastText);
                if (i < 0)
                {
                    Display(lastText + "OK");
                    return;
                }
                // Example: Text "Loading...\r\nSaving..." and lastText "Saving..." give i = 12,
                // then 21, so "OK" is inserted right after "Saving...".
                i += lastText.Length;
                Text = Text.Substring(0, i) + "OK" + Text.Substring(i);
                return;
            }

            // The single-line form replaces the whole text whatever it held before.
            Text = lastText + "OK";
            ForeColor = defaultForeColor;
        }

        public void DisplayError(string errorMsg)
        {
            if (Multiline)
            {
                AddMsg(errorMsg);
            }
            else
            {
                Text = errorMsg;
                ForeColor = Color.Red;
            }
            this.Update();
        }
    }

    public class DisplayBox : TextBox, IDisplayBox
    {
        public DisplayBox() : base()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
        public void Display(string text)
        {
            // Null or empty text is ignored, and the first line gets no leading line break.
            if (string.IsNullOrEmpty(text)) return;
            this.Text += (string.IsNullOrEmpty(Text)) ? text : ("\r\n" + text);
            // Moving the caret to the end before ScrollToCaret keeps the newest line in view.
            this.SelectionStart = Text.Length;
            this.ScrollToCaret();
        }
        public void DisplayOK(string lastText)
        {
            int i = this.Text.LastIndexOf(lastText);

            if (i < 0)
            {
                Display(lastText + "OK");
                return;
            }
            i += lastText.Length;
            this.Text = Text.Substring(0, i) + "OK" + Text.Substring(i);

        }

        public void DisplayError(string txt)
        {
            Display(txt);

        }
    }

    public class HiPerformenceCounter
    {
        /// <summary>
        /// Counter ticks per second, read once in the static constructor; every elapsed tick count
        /// is divided by it.
        /// </summary>
        static double freqDouble;

        /// <summary>
        /// Counter value from the previous reading; Create sets it and every measurement advances
        /// it.
        /// </summary>
        long LastTick;
        private HiPerformenceCounter() { }

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        [DllImport("Kernel32.dll", EntryPoint = "Sleep")]
        private static extern void NativeSleep(uint ms);

        public static void Sleep(long ms)
        {
            NativeSleep((uint)ms);
        }

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        static HiPerformenceCounter()
        {
            long freq = 0;

            // If this throws, the type fails to initialise, and every later use of the class
            // raises TypeInitializationException.
            if (!QueryPerformanceFrequency(out freq)) throw new Win32Exception(SV.不支持高性能计数器);

            freqDouble = freq;
        }

        public static HiPerformenceCounter Create()
        {
            var rs = new HiPerformenceCounter();
            // Taking a reading here makes the first measurement count from creation.
            QueryPerformanceCounter(out rs.LastTick);
            return rs;
        }

        /// <summary>
        /// Returns seconds since the last reading and resets it; with 10,000,000 ticks per second,
        /// a 25,000,000 tick gap gives 2.5.
        /// </summary>
        public double ElipseSecond()
        {
            long nowTime;
            QueryPerformanceCounter(out nowTime);
            long elipse = nowTime - LastTick;
            LastTick = nowTime;
            return elipse / freqDouble;
        }

        /// <returns>实际共过了多少秒</returns>
        public double Wait(double second)
        {
            long tick;
            QueryPerformanceCounter(out tick);
            // The deadline is set from the time of the call; the thread sleeps for all but the
            // last 5 ms, then spins on the counter for precision, e.g. 0.1 s sleeps 95 ms and
            // spins the rest.
            long alarmTime = tick + (long)(second * freqDouble);
            double d = second - 0.005;
            if (d > 0)
                Sleep((long)(d * 1000));
            do
            {
                QueryPerformanceCounter(out tick);
            } while (tick < alarmTime);
            // The return value counts from the previous reading, not from the start of Wait, so it
            // also includes time spent before the call.
            long elipse = tick - LastTick;
            LastTick = tick;
            return elipse / freqDouble;
        }

        /// <summary>
        /// Adds up time since the last reading and sleeps the shortfall until at least
        /// minWaitSecond has passed; e.g. 0.3 s elapsed with minimum 1.0 sleeps 700 ms, and loops
        /// again if the sleep ended early.
        /// </summary>
        public double WaitUntilXX(double minWaitSecond)
        {
            double rs = ElipseSecond();
            for (; rs < minWaitSecond; rs += ElipseSecond())
                Sleep((long)((minWaitSecond - rs) * 1000));
            return rs;
        }

    }

    public static class Fonts
    {
        static Fonts()
        {
            // One factor scales every size below; a ratio of 1.5 makes Standard 13.5 points.
            float index = Enlarger.True ? Enlarger.Ratio : 1f;

            Tiny = new Font("宋体", 6 * index);
            Small = new Font("宋体", 8 * index);
            Standard = new Font("宋体", 9 * index);
            Advanced = new Font("宋体", 12 * index);
            XAdvanced = new Font("宋体", 14 * index, FontStyle.Bold);
            Large = new Font("宋体", 14 * index);
            XLarge = new Font("宋体", 20 * index, FontStyle.Bold);
            XXLarge = new Font("宋体", 32 * index, FontStyle.Bold);
            Tips = new Font("宋体", 9 * index);
            Bold = new Font("宋体", 9 * index, FontStyle.Bold);
        }
        /// <summary>
        /// This initializer runs before the static constructor body and is not scaled; Debug is not
        /// set by the constructor, so it stays null.
        /// </summary>
        public static System.Drawing.Font StandardDefault = new System.Drawing.Font("宋体", 9);
        public static Font Tiny = null;
        public static Font Small = null;
        public static Font Standard = null;
        public static Font Advanced = null;
        public static Font XAdvanced = null;
        public static Font Large = null;
        public static Font XLarge = null;
        public static Font XXLarge = null;
        public static Font Debug = null;
        public static Font Tips = null;
        public static Font Bold = null;

        /// <summary>
        /// Accepts "name,size" or "name,size,style" such as "Arial,10,Bold", a bare number giving
        /// 宋体 at that size without scaling, or a preset name; anything else throws.
        /// </summary>
        public static Font Parse(string fontName)
        {
            if (fontName.Contains(","))
            {
                var ss = fontName.Split(',');
                if (ss.Length == 2)
                    return new Font(ss[0], float.Parse(ss[1]));
                else
                    return new Font(ss[0], float.Parse(ss[1]), ss[2].ToEnum<FontStyle>());
            }
            float f;
            if (float.TryParse(fontName, out f))
            {
                return new Font("宋体", f);
            }
            switch (fontName)
            {
                case "Tiny":
                    return Tiny;
                case "Small":
                    return Small;
                case "Standard":
                    return Standard;
                case "Advanced":
                    return Advanced;
                case "XAdvanced":
                    return XAdvanced;
                case "Large":
                    return Large;
                case "XLarge":
                    return XLarge;
                case "XXLarge":
                    return XXLarge;
                case "Tips":
                    return Tips;
                case "Bold":
                    return Bold;
                default:
                    throw Gbl.Exception("无法识别的字体名称：" + fontName);
            }
        }
    }

    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox()
            : base()
        {
        }
    }

    public class OptionalComboBox : ComboBox
    {
        /// <summary>
        /// Full item list; filtering replaces Items, and RestoreOriginalValues copies this back.
        /// </summary>
        public string[] OriginalValues;
        /// <summary>
        /// Is true only between key down and key up, so the filter reacts to typing but not to Text
        /// set by code.
        /// </summary>
        bool InputingText = false;

        public bool MustInList { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Keeps values supplied through SetOriginalValues before the control was created.
            if (OriginalValues != null) return;
            OriginalValues = new string[Items.Count];
            for (int i = 0; i < Items.Count; i++) OriginalValues[i] = Items[i].ToString();
        }
        public void SetOriginalValues(params string[] orgValues)
        {
            OriginalValues = orgValues;
            RestoreOriginalValues();
        }
        void RestoreOriginalValues()
        {
            Items.Clear();
            foreach (string v in OriginalValues) Items.Add(v);
        }

        public OptionalComboBox()
            : base()
        {
            ImeMode = ImeMode.Off;
            Validating += new CancelEventHandler(GsComboBox_Validating);
            TextChanged += new EventHandler(GsAutoCodeComboBox_TextChanged);
        }

        protected void GsComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Empty text passes; any other text must match a snapshot entry exactly, otherwise a
            // message is shown and cancelling keeps focus here.
            if (!MustInList || Text == "") return;
            foreach (string str in OriginalValues)
                if (str == Text) return;
            Gbl.Show(SV.请从列表选择一个值);
            e.Cancel = true;
        }

        public void GsAutoCodeComboBox_TextChanged(object sender, EventArgs e)
        {
            // Runs only when Gbl.RunTime is true and a key is being pressed.
            if (!Gbl.RunTime || !InputingText) return;
            var input = Text;
            DroppedDown = false;

            Cursor.Current = Cursors.Default;

            if (input.Length == 0) { RestoreOriginalValues(); return; }
            // Empty input or an exact match of a listed item puts the full list back.
            foreach (object obj in Items) if (obj.ToString() == input) { RestoreOriginalValues(); return; }

            Items.Clear();

            // Keeps entries that start with the input, or whose PinYinCodeManager.IndexCode code
            // with DictType.Simpfied starts with it.
            foreach (string str in OriginalValues)
                if (str.StartsWith(input) ||
                    PinYinCodeManager.IndexCode(str, DictType.Simpfied).StartsWith(input))
                {
                    Items.Add(str);
                }

            // With several matches, the filtered list drops down and the caret stays after the
            // typed text.
            if (Items.Count >= 2)
            {
                SelectionStart = input.Length;
                DroppedDown = true;
                Cursor.Show();
                return;
            }

            // With no match, the full list returns and the typed text is kept.
            if (Items.Count == 0)
            {
                RestoreOriginalValues();
                SelectionStart = input.Length;
                return;
            }

            // With a single match, the text is completed to it, the full list returns, and the
            // whole text is selected so the next keystroke replaces it.
            Text = Items[0].ToString();

            RestoreOriginalValues();
            SelectionStart = 0;
            SelectionLength = Text.Length;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Text such as "A01 - Steel" is cut to "A01"; setting Text raises this override again,
            // which then passes to base, so handlers see only the shortened value.
            if (Text.Contains(" - "))
            {
                Text = Text.Substring(0, Text.IndexOf(" - "));
                return;
            }
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            InputingText = true;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            InputingText = false;
        }
    }
}
