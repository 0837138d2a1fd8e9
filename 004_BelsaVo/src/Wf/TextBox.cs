/*
 * Extends the WinForms TextBox with append-style logging and builds two message displays on top of
 * it. TextBox appends lines and keeps the caret and scroll position at the end; optional variants
 * pump the message loop. MsgTextBox, when multiline, appends messages like a log. When
 * single-line, it shows only the latest message, routes "[Debug]" text to the console, and colors
 * errors red until the next normal message. DisplayBox is always multiline and vertically
 * scrolled. In DisplayBox, errors look like ordinary lines. Both displays mark a finished step by
 * inserting "OK" after its earlier text.
 */
using System;

using Wf = System.Windows.Forms;
using Ds = System.Drawing;

using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace BelsaVo.Wf
{
	/// <summary>
	/// TextBox 的扩展
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox, ITextBox
    {
        /// <summary>
        /// 添加消息。（有新行）
        /// </summary>
        /// <param name="msg"></param>
        public void AddMsg(string msg)
        {
            // For an empty box the text is assigned without a leading line break, and the caret is
            // not moved.
            if (String.IsNullOrEmpty(Text))
                Text = msg;
            else
                AddMsgInline("\r\n" + msg);
        }

        /// <summary>
        /// 添加消息。（没有新行）
        /// </summary>
        /// <param name="msg"></param>
        public void AddMsgInline(string msg)
        {
            this.Text += msg;
            // Putting the caret at the end before ScrollToCaret keeps the newest text visible.
            SelectionStart = this.Text.Length;
            ScrollToCaret();
        }

        /// <summary>
        /// 添加消息。（有新行）
        /// <para>会立即刷新显示。</para>
        /// </summary>
        /// <param name="msg"></param>
        public void AddMsg_Immediatly(string msg)
        {
            if (String.IsNullOrEmpty(Text))
                Text = msg;
            else
                AddMsgInline("\r\n" + msg);
            // Application.DoEvents processes pending window messages so the new text paints even
            // while the UI thread is busy with long work.
            Application.DoEvents();
        }

        /// <summary>
        /// 添加消息。（没有新行）
        /// <para>会立即刷新显示。</para>
        /// </summary>
        /// <param name="msg"></param>
        public void AddMsgInline_Immediatly(string msg)
        {
            this.Text += msg;
            SelectionStart = this.Text.Length;
            ScrollToCaret();
            Application.DoEvents();
        }

        /// <summary>
        /// 调试消息。
        /// </summary>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        public void DebugAddMsg(string msg)
        {
            // Because of Conditional("DEBUG"), calls to these methods are dropped entirely from
            // callers built without the DEBUG symbol.
            AddMsg(msg);
        }

        /// <summary>
        /// 调试消息。
        /// </summary>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        public void DebugAddMsgInline( string msg ) 
        {
            AddMsgInline(msg);
        }
    }

    /// <summary>
    /// 消息显示框。
    /// <para>单行时，会屏蔽掉所有的调试消息 "[Debug]..."。</para>
    /// </summary>
    public class MsgTextBox : TextBox, IDisplayBox
    {
        /// <summary>
        /// Holds the last non-red color that was set, so the box can return to normal after
        /// DisplayError turns it red.
        /// </summary>
        private Color defaultForeColor;
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Red is never recorded, so the error color cannot become the color restored
                // later.
                if (value != Color.Red)
                    defaultForeColor = value;
                base.ForeColor = value;
            }
        }

        public MsgTextBox()
        {
            ReadOnly = true;
        }
        /// <summary>
        /// 显示一条消息。
        /// 如果是多行的，是向下添加新行，否则只保留到最后一条，只显示最后一条。
        /// </summary>
        /// <param name="msg"></param>
        public void Display(String msg)
        {
            if (this.Multiline)
                AddMsg(msg);
            else
            {
                // In single-line mode a debug message would replace the useful text, so it goes to
                // the console and the box stays unchanged.
                if (msg.StartsWith("[Debug]"))
                {
                    Console.WriteLine(msg);
                    return;
                }
                Text = msg;
                // Any red left over from an earlier error is reset to the remembered normal color.
                ForeColor = defaultForeColor;
            }
            // Update repaints the control immediately rather than waiting for the next paint
            // message.
            this.Update();
        }

        /// <summary>
        /// 如果传入的 lastText 存在，则附加 OK 在后面，否则，直接 Display(lastText) 就行。
        /// </summary>
        /// <param name="lastText"></param>
        public void DisplayOK(String lastText)
        {
            if (this.Multiline)
            {
                // The search uses the last occurrence of lastText. For example, with Text
                // "Load...\r\nSave..." and lastText "Load...", the result is
                // "Load...OK\r\nSave...". If lastText is not found, a new line reading lastText +
                // "OK" is appended instead.
                int n = this.Text.LastIndexOf(lastText);
                if (n < 0) Display(lastText + "OK");
                else
                {
                    n += lastText.Length;
                    this.Text = this.Text.Substring(0, n) + "OK" + this.Text.Substring(n);
                }
            }
            else
            {
                Text = lastText + "OK";
                ForeColor = defaultForeColor;
            }
        }

        /// <summary>
        /// 显示一个错误消息，否则错误消息要和其他输出结合起来直接写到 Text 属性中，比较麻烦。
        /// </summary>
        /// <param name="errorMsg"></param>
        public void DisplayError(String errorMsg)
        {
            // In multiline mode an error is just another appended line with no color change. Only
            // the single-line box turns red.
            if (this.Multiline)
                AddMsg(errorMsg);
            else
            {
                this.Text = errorMsg;
                ForeColor = Ds.Color.Red;
            }
            this.Update();
        }
    }

    /// <summary>
    /// 多行的、只能看不能操作的多行消息显示框
    /// </summary>
    public class DisplayBox : TextBox, IDisplayBox
    {
        public DisplayBox()
        {
            // Multiline is set in the constructor, so lines always accumulate here and the box
            // never behaves as a single-line field.
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public void Display(string text)
        {
            // Null or empty text is ignored entirely, so no blank lines are added.
            if (String.IsNullOrEmpty(text)) return;
            this.Text += String.IsNullOrEmpty(this.Text) ? text : ("\r\n" + text);
            SelectionStart = this.Text.Length;
            ScrollToCaret();
        }

        public void DisplayOK(string lastText)
        {
            // This works like MsgTextBox.DisplayOK in multiline mode: "OK" goes right after the
            // last match, or a new line is added when there is no match.
            int n = this.Text.LastIndexOf(lastText);
            if (n < 0) Display(lastText + "OK");
            else
            {
                n += lastText.Length;
                this.Text = this.Text.Substring(0, n) + "OK" + this.Text.Substring(n);
            }
        }

        public void DisplayError(string txt)
        {
            Display(txt);
        }
    }
}
