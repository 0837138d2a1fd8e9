using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// Calls back after ms milliseconds on the sprite's clock; the callback is dropped when the
    /// sprite is disposed or the screen changes first.
    /// </summary>
    public class SleepManager : ActionManagement
    {
        public SleepManager(Sprite comp, int ms, Action callback)
            : base(comp, ms / 1000f, callback)
        {
        }

        protected override void OnUpdate()
        {
        }
    }
}
