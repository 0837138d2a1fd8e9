/*
 * Debug heads-up sprite. It cycles a display mode shared by every instance through four values, 0
 * to 3, and while being drawn it rebuilds its text every 0.4 game seconds.
 */
#region 命名空间

using System;
using System.Collections.Generic;

#endregion

namespace BelsaVo.Xna
{
    public class HudDebug : Sprite
    {
        const int MaxMode = 3;
        const int xStep = 30;
        const int yStep = 20;
        public static int DisplayMode;
        string text;

        float elapsed;
        public void NextMode()
        {
            if ((++DisplayMode) > MaxMode)
                DisplayMode = 0;
        }

        public static void Create(Canvas cntr)
        {
            Invoker.Create<HudDebug>(cntr, null);
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, null);
            Name = "Hud";
        }

        public override void OnDraw(ScrnData sd)
        {
            // The text is the rounded frame rate of the current frame followed by the debug form's
            // current item message. A frame of 0.02 s gives 50. elapsed is reset to 0, so time
            // beyond 0.4 s is dropped.
            elapsed += ElapsedGameSeconds;
            if (elapsed >= 0.4f)
            {
                elapsed = 0;
                text = Math.Round(1 / ElapsedGameSeconds).ToString();
                text += DebugItemsForm.CurrentItemMsg;
            }
        }
    }

    public class ContentManager : List<IDisposable>{}
}
