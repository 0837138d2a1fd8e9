/*
 * Text box for a game result that keeps two forms of it. GameInfo's Result parses what the user
 * typed into a standard message and supplies a display message that is shown in the box. Rule must
 * be set first; until then the box acts as a plain text box.
 */
using System;
using System.Windows.Forms;

using BelsaVo.Wq.Wd;
using BelsaVo.Wf;
using BelsaVo;

namespace BelsaVo.Wq.Wd
{
    public class ResultTextBox : Wf.TextBox
    {
        GameInfo info;
        /// <summary>
        /// 复用GameInfo的Rule检测功能
        /// </summary>
        public RuleType Rule
        {
            set
            {
                GameInfo old = info;
                // A fresh GameInfo carries the new rule, and the old result is copied over so that
                // changing the rule keeps the entered result.
                info = new GameInfo(null) { Rule = value };
                if (old != null) { info.Result = old.Result; }
                base.Text = info.Result.DispMsg;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            this.GetPage().GetToolTip().SetToolTip(this, "输入提示：B表示黑，W表示白。\r\nB+R:黑中盘胜\r\nB+T:白超时黑胜\r\nB+3.5:黑胜1又3/4子");
        }


        /// <summary>
        /// This hides Control.Text rather than overriding it, so code holding this box as a Control
        /// or TextBox reads the shown display text instead.
        /// </summary>
        new public string Text
        {
            get
            {
                if (info != null) { return info.Result.StdMessage; }
                return base.Text;
            }
            set
            {
                base.Text = value;
                if (info != null) { info.Result.StdMessage = value; }
            }
        }


        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);

            // An emptied box keeps the last parsed result unchanged.
            if (base.Text == "" || info == null) { return; }
            info.Result.StdMessage = base.Text;
            base.Text = info.Result.DispMsg;
        }
    }
}
