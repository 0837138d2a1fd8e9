using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// Like SleepManager, but runs on the current screen, so it needs no sprite.
    /// </summary>
    public class WaitManager : ActionManagement
    {
        public WaitManager(int ms, Action callback)
            : base(GameFormBase.Screen, ms / 1000f, callback)
        {
        }

        protected override void OnUpdate()
        {
        }
    }
}
