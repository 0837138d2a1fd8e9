/*
 * Shows a success or failure result without the mask. It picks a random ProblemResult sound whose
 * name starts with Succ or Fail, speaks it, and after one second plays 鼓掌声 or 嘘声. 显示效果 slides the
 * 火光 and 对话框 pieces in, nudges the dialog halves apart and back while revealing the text, holds
 * for two seconds and fades out. GotoEnd disposes the dialog only after both the speech and the
 * fade have finished, in whichever order they end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelsaVo.Xna;
using System.Drawing;

namespace BelsaVo.Xna
{
    public class ProblemResultDialog : GsDialog
    {
        bool result;
        float time = 1f;
        Sprite dlgLeft;
        Sprite dlgRight;
        Sprite hgLeft;
        Sprite hgRight;
        public ProblemResultDialog(Canvas cntr, bool result)
        {
            // GsDialog.Construct builds on GameFormBase.Screen, so cntr only serves to look up the
            // element; the DrawOrder 100 it sets is raised to 120 below.
            base.Construct(cntr, cntr.GetElm("Dialog.ProblemResultDialog"));
            this.Is使用遮罩 = false;

            this.result = result;
            this.DrawOrder = 120;


            string prefix = result ? "Succ" : "Fail";
            IEnumerable<ResElm> effs = GblRes.Enum("ProblemResult", (ResElm e) => { return e.Name.StartsWith(prefix); });


            this["文字.文字"].Status = result ? "对" : "错";
            this["文字.文字"].Visible = false;

            string path = "文字.文字." + (result ? "对" : "错");
            // One random index sets both the paused text frame and the spoken sound, so the two
            // are always chosen together.
            SoundPos = Gbl.Rand(effs.Count());
            this[path].Animator.IsPause = true;
            this[path].CurrentFrame = SoundPos;

            ResSndItem snd = ResItem.Create<ResSndItem>(effs.ElementAt(SoundPos));
            // The speech callback is one half of the GotoEnd check.
            Page.Snd.SpeakItem(snd, () => { speakFinish = true; GotoEnd(); });

            hgLeft = this["火光.火光左"];
            hgRight = this["火光.火光右"];

            dlgLeft = this["对话框左"];
            dlgLeft.Status = result ? "对" : "错";

            dlgRight = this["对话框右"];
            dlgRight.Status = result ? "对" : "错";

            int waitms = 1000;
            Sleep(waitms, () =>
            {
                if (result)
                    Page.Snd.Effect.鼓掌声();
                else
                    Page.Snd.Effect.嘘声();
            });

            显示效果();
        }

        int SoundPos;

        bool speakFinish = false;
        bool dispFinish = false;
        void GotoEnd()
        {
            // Whichever of the two callbacks finishes last disposes the dialog.
            if (speakFinish == false || dispFinish == false)
                return;
            Dispose();
        }

        void 显示效果()
        {
            // All four pieces slide in over time, one second; the rest of the sequence hangs off
            // dlgRight's callback alone, which works because they share that duration.
            hgLeft.Move(new PointF(-Scrn.Width / 2, hgLeft.Y), new PointF(0, hgLeft.Y), time, null);
            hgRight.Move(new PointF(hgRight.X + Scrn.Width / 2, hgRight.Y), new PointF(hgRight.X, hgRight.Y), time, null);

            dlgLeft.Move(new PointF(-dlgLeft.Width, dlgLeft.Y), new PointF(0, dlgLeft.Y), time, null);


            dlgRight.Move(new PointF(Scrn.Width, dlgRight.Y), new PointF(Scrn.Width / 2, dlgRight.Y), time,
                () =>
                {

                    // After 140 ms the 火光 pieces fade out and the halves move 22 apart and back,
                    // revealing the text on the way, then 10 apart and back, each step 0.14 s.
                    Sleep(140, () =>
                    {
                        new Display渐显Manager(hgLeft, Display渐显Type.透明渐隐, 0.5f, null);
                        new Display渐显Manager(hgRight, Display渐显Type.透明渐隐, 0.5f, null);

                        dlgLeft.MoveTo(new PointF(dlgLeft.X - 22, dlgLeft.Y), 0.14f, null);
                        dlgRight.MoveTo(new PointF(dlgRight.X + 22, dlgRight.Y), 0.14f,
                            () =>
                            {
                                this["文字.文字"].Visible = true;

                                dlgLeft.MoveTo(new PointF(dlgLeft.X + 22, dlgLeft.Y), 0.14f, null);
                                dlgRight.MoveTo(new PointF(dlgRight.X - 22, dlgRight.Y), 0.14f,
                                    () =>
                                    {
                                        dlgLeft.MoveTo(new PointF(dlgLeft.X - 10, dlgLeft.Y), 0.14f, null);
                                        dlgRight.MoveTo(new PointF(dlgRight.X + 10, dlgRight.Y), 0.14f,
                                            () =>
                                            {

                                                dlgLeft.MoveTo(new PointF(dlgLeft.X + 10, dlgLeft.Y), 0.14f, null);
                                                dlgRight.MoveTo(new PointF(dlgRight.X - 10, dlgRight.Y), 0.14f, null);
                                                // The dialog is held for two seconds, faded over 1.2
                                                // s, then hidden and marked dispFinish.
                                                Sleep(2000,
                                                    () =>
                                                    {
                                                        new Display渐显Manager(this, Display渐显Type.透明渐隐, 1.2f,
                                                            () =>
                                                            {
                                                                dispFinish = true;
                                                                Visible = false;
                                                                GotoEnd();
                                                            });
                                                    });
                                            });
                                    });
                            });
                    });
                });
        }


    }
}
