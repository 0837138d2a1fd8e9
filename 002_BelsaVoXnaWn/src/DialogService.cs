namespace BelsaVo.Xna.Wn
{
    using System;
    using System.Drawing;
    using BelsaVo.Xna;

    /// <summary>
    /// Dialogs shown on the screen root, whatever page is open; the last one shown is kept so
    /// DisposeCurrent can close it.
    /// </summary>
    public static class DialogService
    {
        static GsDialog current;

        /// <summary>
        /// Message with a single 确定 button; the dialog closes before the callback runs.
        /// </summary>
        public static GsDialog Show(string msg, Action callback = null)
        {
            var dlg = GsDialog.Show(GameForm.Screen, GameForm.Screen.GetElm("Dialog.MessageDialog"), name => Gbl.Call(callback));
            dlg["文本"].Text = msg;
            dlg.V2 = new PointF((Scrn.Width - dlg["背景"].Width) / 2, (Scrn.Height - dlg["背景"].Height) / 2);
            return current = dlg;
        }

        public static GsDialog ShowYesNo(string msg, Action<bool> answerYes)
        {
            return current = YesNoDialog.Show(msg, answerYes);
        }

        /// <summary>
        /// Calls back only when the answer is yes.
        /// </summary>
        public static GsDialog ShowYesNo_AnswerYes(string msg, Action yes)
        {
            return ShowYesNo(msg, answerYes => { if (answerYes) Gbl.Call(yes); });
        }

        public static GsDialog ShowProblemYesNoDialog(string question, Action<bool> answerYes)
        {
            return current = ProblemYesNoDialog.Show(question, answerYes);
        }

        public static GsDialog ShowFeedBack(BelsaVo.Wq.Wp.Game game)
        {
            return current = FeedbackDialog.Show(game, null);
        }

        public static void DisposeCurrent()
        {
            if (current != null && !current.IsDisposed) current.Dispose();
            current = null;
        }
    }
}
