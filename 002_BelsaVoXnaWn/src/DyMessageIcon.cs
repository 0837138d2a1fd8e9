/*
 * Shows a draggable icon on the game screen that toggles Dy when clicked and follows the cursor or
 * finger while a press that began on it is held. Construct registers the instance as Dy.Icon,
 * clears that reference on dispose, and places the icon at Dy.IconV2. Update moves the icon by
 * each frame's cursor delta and writes the new position back to Dy.IconV2.
 */
using System;
using BelsaVo;
using System.Drawing; 
using System.Linq;
using BelsaVo.Wq.Wd;

namespace BelsaVo.Xna.Wn
{
    public class DyMessageIcon : Canvas, IClick, IMouseOn
    {
        /// <summary>
        /// Last cursor position applied during the current drag; it is reset to PointF.Empty
        /// whenever the press ends or belongs to another sprite.
        /// </summary>
        private PointF MouseDownV2;
        /// <summary>
        /// Becomes true on the first pressed frame, which only records the start point and does not
        /// move the icon.
        /// </summary>
        private bool clicked = false;

        public string 简要信息
        {
            get { return this["简要信息"].Text; }
            set { this["简要信息"].Text = value; }
        }

        public DyMessageIcon()
        {
            Construct(GameForm.Screen, null);
        }
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, Page.GetPnxElement(RK.MainPage.DyMessageIcon, null));
            V2 = Dy.IconV2;
            简要信息 = BelsaVo.Wq.Wd.Dy.Icon提示信息;
            Dy.Icon = this;
            // Clearing the static reference on dispose stops Dy from reaching a disposed icon.
            Disposed += (s, ee) => { Dy.Icon = null; };
            DrawOrder = 300;
        }

        public override void OnClick()
        {
            base.OnClick();
            Dy.ToggleIcon();
        }

        public override void Update()
        {
            base.Update();
            if (Cursor.MouseDownSprite != this) { MouseDownV2 = PointF.Empty; clicked = false; return; }

            if (Cursor.IsTouchInput)
            {
                // On touch input the drag is tracked only while the finger is inside the icon's
                // bounds; outside them the stored state is left as it is.
                if (Scrn.GetBounds(this).Contains(Cursor.X, Cursor.Y))
                {
                    var currPos = new PointF(Cursor.X, Cursor.Y);
                    if (!Cursor.IsTouchDown) { MouseDownV2 = PointF.Empty; clicked = false; return; }
                    if (!clicked) { MouseDownV2 = new PointF(Cursor.X, Cursor.Y); clicked = true; return; }
                    if (currPos != MouseDownV2)
                    {
                        // Example: the press started at (100,50) and the cursor is now at
                        // (104,47), so the icon shifts by (4,-3). The start point then moves to
                        // the current position, so the next frame applies only the new delta.
                        V2 = V2.Add(currPos.Minus(MouseDownV2));
                        Dy.IconV2 = V2;
                        MouseDownV2 = currPos;
                    }
                }
            }
            else
            {
                if (!Cursor.IsPressed) { MouseDownV2 = PointF.Empty; clicked = false; return; }
                if (!clicked) { MouseDownV2 = new PointF(Cursor.X, Cursor.Y); clicked = true; return; }
                var currPos = new PointF(Cursor.X, Cursor.Y);
                if (currPos != MouseDownV2)
                {
                    V2 = V2.Add(currPos.Minus(MouseDownV2));
                    Dy.IconV2 = V2;
                    MouseDownV2 = currPos;
                }
            }
        }
    }
}
