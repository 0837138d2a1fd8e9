/*
 * Builds a modal dialog on GameFormBase.Screen at DrawOrder 100. Beneath it, at DrawOrder 99, sits
 * a full-screen Sprite阴影遮罩 that follows the dialog's visibility and disposal. Show creates the
 * dialog from an element and hooks every Button child, so a click disposes the dialog and then
 * passes that button's Name to the callback. Is使用遮罩 shows or hides the mask.
 */
using System.Linq;
using System;
using System.Drawing;

namespace BelsaVo.Xna
{
    public class GsDialog : Canvas
    {
        Sprite阴影遮罩 阴影遮罩;
        public bool Is使用遮罩
        {
            get
            {
                return this.阴影遮罩.Visible;
            }
            set
            {
                this.阴影遮罩.Visible = value;
            }
        }

        public static GsDialog Show(Canvas cntr, PnxElm e, Action<string> callback)
        {
            GsDialog rt = Invoker.Create<GsDialog>(cntr, e);
            foreach (Button btn in rt.Items.OfType<Button>())
            {
                Button button = btn;
                button.Click +=
                    delegate
                    {
                        // Disposing first means the callback runs after the dialog, and with it
                        // the mask, is gone.
                        rt.Dispose();
                        Gbl.Call(callback, button.Name);
                    };
            }

            return rt;
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            this.IsDialog = true;
            // A dialog whose Name already exists on the screen is not built again.
            if (this.Name != null && GameFormBase.Screen[this.Name] != null)
            {
                return;
            }

            base.Construct(GameFormBase.Screen, e);
            this.DrawOrder = 100;

            阴影遮罩 = new Sprite阴影遮罩(this);

        }

        class Sprite阴影遮罩 : Sprite
        {
            public Sprite阴影遮罩(GsDialog cntr)
            {
                Construct(GameFormBase.Screen, this.GetElm("Misc.阴影遮罩"));

                this.ScaleX = Scrn.Width;
                this.ScaleY = Scrn.Height;
                this.V2 = new PointF(0, 0);
                this.DrawOrder = 99;

                cntr.Disposed += (s, e) => { this.Dispose(); };
                cntr.VisibleChanged += sp => { this.Visible = sp.Visible; };
            }
            public override void OnDraw(ScrnData sd)
            {
                sd.Viewbox.Size = new System.Drawing.Size(1, 1);
            }
        }

    }
}
