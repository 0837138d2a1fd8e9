/*
 * Yes/no dialogs built from "Dialog.YesNoDialog" on the screen canvas. The text comes either from
 * a message or from a PageConfigElm's Text, and the PageConfigElm form is also spoken repeatedly.
 * Show variants centre the dialog. ShowFromRight variants slide it in from the right and attach
 * the button handlers only when the slide finishes, so clicks during the slide have no handler.
 * Each button disposes the dialog, which stops speech, and then calls the callback with true or
 * false.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
namespace BelsaVo.Xna
{
    public class YesNoDialog : GsDialog
    {
        private static Font GetSuitableFont(string msg)
        {
            // The font is chosen from the EngCharCount result plus 4 per line. For example, a
            // count of 40 over 3 lines gives 52, below 60, so XLarge. A count of 100 over 2 lines
            // gives 108, so Large.
            int count = StringHelper.EngCharCount(msg);
            // Split always returns at least one piece, so even a single-line message adds 4.
            count += msg.Split(new[] { '\n' }).Length * 4;
            if (count < 60)
                return Fonts.XLarge;
            if (count < 150)
                return Fonts.Large;
            return Fonts.Standard;
        }

        public static YesNoDialog Show(string msg, Action<bool> answerYes)
        {
            var dlg = new YesNoDialog((Canvas)GameFormBase.Screen);

            var tbox = (TextBox)dlg["文本"];
            tbox.Font = GetSuitableFont(msg);
            tbox.Text = msg;
            // Centres the dialog using the size of the 背景 child rather than the dialog itself.
            dlg.V2 = new PointF((Scrn.Width - dlg["背景"].Width) / 2, (Scrn.Height - dlg["背景"].Height) / 2);
            dlg["按钮Y"].Click += (a) =>
            {
                dlg.Dispose();
                answerYes(true);
            };
            dlg["按钮N"].Click += (a) =>
            {
                dlg.Dispose();
                answerYes(false);
            };
            // Only this message-based Show animates the dialog in with ScaleTo; the PageConfigElm
            // overload appears without it.
            dlg.ScaleTo(AlignType.中间, 0.8f, 1,0.3f, null);
            return dlg;
        }

        public static YesNoDialog Show(PageConfigElm e, Action<bool> answerYes)
        {
            var dlg = new YesNoDialog((Canvas)GameFormBase.Screen, e);
            dlg.V2 = new PointF((Scrn.Width - dlg["背景"].Width) / 2, (Scrn.Height - dlg["背景"].Height) / 2);
            dlg["按钮Y"].Click += (a) =>
            {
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

        public static YesNoDialog ShowFromRight(string msg, Action<bool> answerYes)
        {
            var dlg = new YesNoDialog((Canvas)GameFormBase.Screen);
            // Uses the plain string Length with a cutoff of 49, not the weighted count of
            // GetSuitableFont.
            if (msg.Length < 49)
                ((TextBox)dlg["文本"]).Font = Fonts.Large;
            else
                ((TextBox)dlg["文本"]).Font = Fonts.Standard;
            ((TextBox)dlg["文本"]).Text = msg;
            // The target sits 20 past the right of the view and 3 above the bottom. The slide
            // starts at the screen's right edge at the same height.
            var dest = new PointF(Scrn.ViewRight - dlg["背景"].Width + 20, Scrn.Height - dlg["背景"].Height-3);
            dlg.Move(new PointF(Scrn.Width, dest.Y), dest, 0.6f, () =>
            {
                // Handlers are attached in the move's completion callback, so they exist only
                // after the slide ends.
                dlg["按钮Y"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(true);
                };
                dlg["按钮N"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(false);
                };
            });
            return dlg;
        }

        public static YesNoDialog ShowFromRight(PageConfigElm e, Action<bool> answerYes)
        {
            var dlg = new YesNoDialog((Canvas)GameFormBase.Screen, e);
            float y = Scrn.Height - dlg["背景"].Height;
            var dest = new PointF(Scrn.ViewRight - dlg["背景"].Width + 20, y);
            dlg.Move(new PointF(Scrn.Width, y), dest, 0.6f, () =>
            {
                dlg["按钮Y"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(true);
                };
                dlg["按钮N"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(false);
                };
            });
            return dlg;
        }

        public static YesNoDialog ShowFromRight_Small(PageConfigElm e, Action<bool> answerYes)
        {
            var dlg = new YesNoDialog((Canvas)GameFormBase.Screen, e);
            // Scale is set before the positions because y and dest2 multiply the background size
            // by it. For example, a height of 200 gives 140, so y = Scrn.Height − 140. This
            // variant aligns to Scrn.Width rather than ViewRight.
            dlg.Scale = 0.7f;
            float y = Scrn.Height - dlg["背景"].Height*dlg.Scale;
            var dest = new PointF(Scrn.Width, y);
            var dest2 = new PointF(Scrn.Width - dlg["背景"].Width * dlg.Scale + 20, y);
            dlg.Move(dest, dest2, 0.6f, () =>
            {
                dlg["按钮Y"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(true);
                };
                dlg["按钮N"].Click += (a) =>
                {
                    dlg.Dispose();
                    answerYes(false);
                };
            });
            return dlg;
        }

        YesNoDialog(Canvas cntr, PageConfigElm e)
            : this(cntr)
        {
            // The chained constructor has already built the children, so speech can start and 文本
            // can be filled.
            this.循环朗读(e);

            var msg = e.Attr("Text");
            this["文本"].Text = msg;
        }
        YesNoDialog(Canvas cntr)
        {
            base.Construct(cntr, cntr.GetElm("Dialog.YesNoDialog"));
        }

        public override void Dispose()
        {
            base.Dispose();
            Gbl.MainPage.Snd.Stop();
        }

        void 循环朗读(PageConfigElm e)
        {
            // IsDisposed is checked both before speaking and when speech ends. Each round
            // finishes, waits through Sleep(15000) and starts again, so the loop stops once the
            // dialog is disposed.
            if (IsDisposed) return;
            Gbl.MainPage.Snd.Speak(e, () =>
            {
                if (IsDisposed) return;
                this.Sleep(15000, () => 循环朗读(e));
            });
        }

        public class YesNoButton : Button
        {
            private LoopDisplay旋转Manager mng;

            public YesNoButton(Canvas cntr, string name)
            {
                this.Construct(cntr, cntr.Elm.Child(name));
                // The rotation origin depends on the name: "Yes" uses (90, 60) and any other name
                // uses (50, 100).
                this.Origin = name == "Yes" ? new PointF(90, 60) : new PointF(50, 100);
            }

            public override void Update()
            {
                base.Update();
                if (this.MouseOn)
                {
                    // A non-null mng means the rotation is running. One rotation manager is
                    // created per hover, and it is stopped and released when the mouse leaves.
                    if (mng != null) return;
                    mng = new LoopDisplay旋转Manager(this, Sprite.PI / 6f, 0.6f);
                    return;
                }
                if (mng != null)
                {
                    mng.Stop();
                    mng = null;
                }
            }
        }
    }
}
