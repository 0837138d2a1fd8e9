/*
 * Fires a callback once a countdown ends: each TryCall or 计数并尝试回调 decrements Times atomically, and
 * the timed constructor also fires it from a worker after maxDuration milliseconds. Either path
 * passes Callback to Gbl.Call under AsynObject's lock, then clears it.
 */
using System;
using System.Threading;

namespace BelsaVo
{
    public class ActionCallBackHelper
    {
        int Times;
        Action Callback;
        object AsynObject = new object();

        public ActionCallBackHelper(int times, Action callback)
        {
            Times = times;
            Callback = callback;
        }

        public ActionCallBackHelper(int times, int maxDuration, Action callback)
            : this(times, callback)
        {
            if (null != Callback)
                Invoker.RunWorker(() =>
                {
                    Thread.Sleep(maxDuration);

                    lock (AsynObject)
                    {
                        Gbl.Call(Callback);
                        Callback = null;
                    }
                });
        }

        public void TryCall()
        {
            计数并尝试回调();
        }

        public bool 计数并尝试回调()
        {
            // With times 2 the second call reaches 0 and fires; every later call also returns
            // true, passing the cleared field.
            if (Interlocked.Decrement(ref Times) > 0)
                return false;

            lock (AsynObject)
            {
                Gbl.Call(Callback);
                Callback = null;
            }

            return true;
        }
    }
}
