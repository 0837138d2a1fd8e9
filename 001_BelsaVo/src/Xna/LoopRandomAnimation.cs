/*
 * Switches a sprite's animator between paused and running for random lengths of time, starting as
 * soon as an instance is constructed.
 */
namespace BelsaVo.Xna
{
    /// <summary>
    /// 循环随机变换的动画类。
    /// </summary>
    public class LoopRandomAnimation
    {
        Sprite Comp;
        float DurationFrom;
        float DurationTo;
        int PlayCount;
        public static void Run(Sprite comp, PageConfigElm e)
        {
            // PlayCount defaults to 1; DurationFrom and DurationTo come from the config element,
            // in seconds.
            int cnt = e.Int("PlayCount", 1);
            new LoopRandomAnimation(comp, e.Float("DurationFrom"), e.Float("DurationTo"), cnt);
        }

        /// <summary>
        /// 开始一个循环随机变换的动画。
        /// </summary>
        /// <param name="comp">要做动画的Sprite对象。</param>
        /// <param name="durationFrom">动画的随机下限时长（单位：秒）。</param>
        /// <param name="durationTo">动画的随机上限时长（单位：秒）。</param>
        public LoopRandomAnimation(Sprite comp, float durationFrom, float durationTo)
            : this(comp, durationFrom, durationTo, 1)
        {
        }
        /// <summary>
        /// 开始一个循环随机变换的动画。
        /// </summary>
        /// <param name="comp">要做动画的Sprite对象。</param>
        /// <param name="durationFrom">动画的随机下限时长（单位：秒）。</param>
        /// <param name="durationTo">动画的随机上限时长（单位：秒）。</param>
        /// <param name="playCount">Frames播放次数。</param>
        public LoopRandomAnimation(Sprite comp, float durationFrom, float durationTo, int playCount)
        {
            Comp = comp;
            DurationFrom = durationFrom;
            DurationTo = durationTo;
            PlayCount = playCount;
            RunInternal();
        }

        private void RunInternal()
        {
            // One random duration per cycle serves both halves: 1.5 s pauses the animator for 1500
            // ms, then lets it run for 1500 ms before the next cycle draws a new value. Nothing in
            // the class ends the loop.
            var dur = Gbl.Rand(DurationFrom, DurationTo);

            Comp.Animator.IsPause = true;
            Comp.Sleep((int)(1000.0F * dur), () =>
                {
                    Comp.Animator.IsPause = false;
                    GameFormBase.Screen.Sleep((int)(1000.0F * dur), RunInternal);
                });
        }
    }
}
