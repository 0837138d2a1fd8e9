/*
 * Counts down a fixed number of completions and runs one callback when the count reaches zero, and
 * optionally also after a time limit on a worker thread. Both paths pass Callback to Gbl.Call
 * under the same lock and then clear it, so whichever path runs first hands the callback over and
 * later attempts find it already null.
 */
using System;

namespace BelsaVo
{
    /// <summary>
    /// 多个Action完成后的回调
    /// </summary>
    public class ActionCallBackHelper
    {
        /// <summary>
        /// Remaining completions, decremented atomically, so extra calls can push it below zero.
        /// </summary>
        int Times;
        Action Callback;
        object AsynObject = new object();
        public ActionCallBackHelper(int times, Action callback)
        {
            Times = times;
            Callback = callback;
        }
        public ActionCallBackHelper(int times, int maxDuration, Action callback) : this(times, callback)
        {
            if (Callback != null)
            {
                // The worker sleeps maxDuration milliseconds and then fires, even if the count
                // never reached zero.
                Invoker.RunWorker(() =>
                    {
                        System.Threading.Thread.Sleep(maxDuration);
                        lock (AsynObject)
                        {
                            Gbl.Call(Callback);
                            Callback = null;
                        }
                    }
                    );
            }
        }

        public void TryCall()
        {
            计数并尝试回调();
        }

        public bool 计数并尝试回调()
        {
            var times = System.Threading.Interlocked.Decrement(ref Times);
            // Example: with times 3, the first two calls return false and the third returns true;
            // every later call also returns true.
            if (times > 0) { return false; }
            lock (AsynObject)
            {
                Gbl.Call(Callback);
                Callback = null;
            }
            return true;
        }

    }
}
