using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// Runs action1 and action2 in turn, count calls in all, on the current screen: action1 is
    /// followed by duration1, action2 by duration2, in tenths of a second as in PicBoardData. The
    /// first call comes with the next frame and callback follows the last call.
    /// </summary>
    public class TwinkleManager : ActionManagement
    {
        string Name;
        Action[] Actions;
        float[] Durations;
        int Count, Done;
        float Elapsed;

        public TwinkleManager(string name, Action action1, Action action2, int count, int duration1 = 5, int duration2 = 5, Action callback = null)
            : base(GameFormBase.Screen, float.MaxValue, callback)
        {
            Name = name;
            Actions = new[] { action1, action2 };
            Durations = new[] { duration1 / 10f, duration2 / 10f };
            Count = count;
        }

        protected override void OnUpdate()
        {
            if (IsActionReached)
            {
                return;
            }
            Elapsed += ElapsedGameSeconds;
            if (Done > 0 && Elapsed < Durations[(Done - 1) % 2])
            {
                return;
            }
            Elapsed = 0;
            Actions[Done % 2]();
            if (++Done >= Count)
            {
                OnActionReached();
            }
        }

        public override string ToString()
        {
            return base.ToString() + "," + Name + "," + Done + "/" + Count;
        }
    }

    /// <summary>
    /// A TwinkleManager that shows the wait cursor until it is done.
    /// </summary>
    public class TwinkleManagerWithWaiting : TwinkleManager
    {
        public TwinkleManagerWithWaiting(Action action1, Action action2, int count)
            : base(null, action1, action2, count, 5, 5, GameFormBase.Screen.Page.Cursor.EndWait)
        {
            Comp.Page.Cursor.SetWait();
        }
    }
}
