/*
 * WinForms text box used as a message log. Messages are appended on new lines and the caret is
 * moved to the end so the view scrolls to the latest text. Some variants also pump pending window
 * messages, and others run only in DEBUG builds.
 */
using System.Windows.Forms;
using System.Diagnostics;
namespace BelsaVo.Wf
{
    public class TextBox : System.Windows.Forms.TextBox, ITextBox
    {
        public void AddMsg(string msg)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = msg;
            }
            else
            {
                // The separator goes before the new message, so the first message has none.
                AddMsgInline("\r\n"+msg);
            }
        }
        public void AddMsgInline(string msg)
        {
            Text += msg;
            this.SelectionStart = Text.Length;
            this.ScrollToCaret();
        }

        /// <summary>
        /// 处理操作系统消息。不要过度使用，会使代码混乱。
        /// </summary>
        public void AddMsg_Immediatly(string msg)
        {
            AddMsg(msg);
            Application.DoEvents();
        }
        public void AddMsgInline_Immediatly(string msg)
        {
            AddMsgInline(msg);
            Application.DoEvents();
        }

        /// <summary>
        /// Calls to these two methods are dropped, argument evaluation included, unless DEBUG is
        /// defined.
        /// </summary>
        [Conditional("DEBUG")] public void DebugAddMsg(string msg)
        {
            AddMsg(msg);
        }
       [Conditional("DEBUG")] public void DebugAddMsgInline(string msg)
        {
            AddMsgInline(msg);
        }
    }
}
