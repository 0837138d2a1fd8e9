using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// Plays the frames of an "Animat" sprite: every FrameTime seconds it steps back one item,
    /// wrapping from the first item to the last (the resting frame), which raises
    /// FrameCountReached.
    /// </summary>
    public class AnimationUsingKeyFrames : ActionManagement
    {
        public float FrameTime;
        public bool IsPause;
        public event Action<Sprite> FrameCountReached;
        float Elapsed;

        public AnimationUsingKeyFrames(Sprite comp)
            : base(comp, float.MaxValue, null)
        {
            FrameTime = comp.Elm.Float("FrameTime", 0.2f);
        }

        protected override void OnUpdate()
        {
            if (IsPause || IsActionReached)
            {
                return;
            }
            Elapsed += ElapsedGameSeconds;
            while (Elapsed > FrameTime && !IsPause)
            {
                Elapsed -= FrameTime;
                if (!Comp.Items.GotoPrev())
                {
                    Comp.Items.GotoEnd();
                    if (FrameCountReached != null)
                    {
                        FrameCountReached(Comp);
                    }
                }
            }
        }

        public override string ToString()
        {
            return base.ToString() + ",FrameTime=" + FrameTime + (IsPause ? ",Pause" : null);
        }
    }
}
