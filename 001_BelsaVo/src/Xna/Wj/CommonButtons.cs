/*
 * Defines the shared buttons, each of which merges the caller's element e over its named template
 * under Misc.公共按钮 before base construction. Only skip and quit hook Click here, and both end the
 * screen. Stop, previous and next take only their look in this file. StopButton derives from
 * StateCanvas rather than Button.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wj
{
    public class StopButton : StateCanvas
    {
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.公共按钮", "暂停按钮")
            .Merge( e));
        }
    }
    public class SkipButton : Button
    {
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.公共按钮", "跳过按钮")
            .Merge( e));
            // Disabled first so repeated clicks cannot start the end screen twice.
            base.Click += delegate { Enabled = false; GameFormBase.Screen.RunEndScreen(-1f); Page.Snd.Effect.点击退出按钮(); };
        }
    }
    public class QuitButton : Button
    {
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.公共按钮", "退出按钮")
            .Merge( e));
            // Plays the exit sound and then ends the screen with a 0.2 delay, unlike skip, which
            // passes -1.
            base.Click += delegate { Page.Snd.Effect.点击退出按钮(); GameFormBase.Screen.RunEndScreen(0.2f);  };
        }
    }
    public class PrevButton : Button
    {
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.公共按钮", "上一篇")
            .Merge( e));
        }
    }
    public class NextButton : Button
    {
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.公共按钮", "下一篇")
            .Merge( e));
        }
    }
}
