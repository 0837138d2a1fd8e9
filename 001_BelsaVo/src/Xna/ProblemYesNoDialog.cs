/*
 * A yes/no dialog built from the "是否框" element under "Wp.ProblemOL" and shown without a mask. Show
 * makes each button dispose the dialog and then pass true or false to the callback. Disposing also
 * stops the main page's sound.
 */
using System;
using System.Runtime.CompilerServices;
namespace BelsaVo.Xna
{
    public class ProblemYesNoDialog : GsDialog
    {
        public static ProblemYesNoDialog Show(string msg, Action<bool> answerYes)
        {
            var dlg = new ProblemYesNoDialog(GameFormBase.Screen);

            dlg["按钮Y"].Click += (a) =>
            {
                // The dialog is disposed, which stops the sound, before the callback runs.
                dlg.Dispose();
                answerYes(true);
            };
            dlg["按钮N"].Click += (a) =>
            {
                dlg.Dispose();
                answerYes(false);
            };
            return dlg;
        }

        ProblemYesNoDialog(Canvas cntr)
        {
            base.Construct(cntr, cntr.GetElm("Wp.ProblemOL", "是否框"));
            Is使用遮罩 = false;
        }

        public override void Dispose()
        {
            base.Dispose();
            Gbl.MainPage.Snd.Stop();
        }

    }
}
