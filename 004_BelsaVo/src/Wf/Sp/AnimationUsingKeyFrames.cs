namespace BelsaVo.Wf.Sp
{
    /// <summary>
    /// A multi-frame sprite that plays its frames in a loop, one every FrameTime seconds of its
    /// layout element, until it is paused or the sprite is disposed.
    /// </summary>
    public class AnimationUsingKeyFrames : MultiFrame
    {
        public bool IsPause { get; set; }
        Timer Timer;

        public AnimationUsingKeyFrames(Sprite owner)
            : base(owner)
        {
            Timer = new Timer();
            Timer.Interval = System.Math.Max(1, (int)(owner.CurrentSprite.FrameTime * 1000));
            Timer.Tick += delegate
            {
                if (!IsPause && Items.Count > 0) CurrentFrame = (CurrentFrame + 1) % Items.Count;
            };
            owner.Disposed += delegate { Timer.Dispose(); };
            Timer.Start();
        }

        public override bool IsAnimation { get { return true; } }

        public override string ToString()
        {
            return base.ToString() + (IsPause ? ",Pause" : null);
        }
    }
}
