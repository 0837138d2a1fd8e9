using System;
using System.Threading;


namespace BelsaVo
{
    public class Invoker
    {
        /// <summary>
        /// 强制创建一个新的工作线程
        /// </summary>
        public static Thread RunWorker(Action worker)
        {
            var thread = new Thread(new ThreadStart(worker));

            thread.IsBackground = true;
            thread.Start();
            // Sleep(0) yields the rest of the time slice so the new thread can start running.
            Thread.Sleep(0);
            return thread;
        }

        #region 异步调用
        /// <summary>
        /// 如果可以，在当前线程直接调用，否则在主线程中异步执行。注意，异步调用很容易造成协调问题使得你的程序难以控制
        /// </summary>
        public static void Async(Action callback)
        {
            // On the main thread the callback runs at once, in which case a null callback throws
            // before the null check below.
            if (Gbl.Is在主线程中运行)
            {
                callback();
            }
            else
            {
                if (callback == null) return;
                try
                {
                    // BeginInvoke needs a window handle; before the handle exists the call is
                    // dropped without running.
                    if (Gbl.MainForm.IsHandleCreated)
                        Gbl.MainForm.BeginInvoke((Delegate)callback);
                }
                catch (ObjectDisposedException)
                {
                    // 尚未初始化结束，page已经dispose
                }
            }
        }

        public static void Async<T>(Action<T> callback, T t)
        {
            if (Gbl.Is在主线程中运行)
            {
                callback(t);
            }
            else
            {
                if (callback == null) return;
                // Like the non-generic overload, the call is dropped if the handle is missing or
                // the form is disposed.
                try
                {
                    if (Gbl.MainForm.IsHandleCreated)
                        Gbl.MainForm.BeginInvoke((Delegate)callback, new object[] { t });
                }
                catch (ObjectDisposedException)
                {
                    // 尚未初始化结束，page已经dispose
                }
            }
        }
        #endregion

        #region ★同步操作★
        static object InvokeAsyncObject = new object();

        public static void Wait(Action callback)
        {
            if (Gbl.Is在主线程中运行)
            {
                callback();
            }
            else
            {
                if (callback == null) return;
                // The shared lock means only one background thread at a time waits on a blocking
                // Invoke.
                lock (InvokeAsyncObject)
                {
                    try
                    {
                        // BeginInvoke always queues to the form's thread; Mono's Invoke runs the callback on
                        // this thread while the form is still inside CreateHandle (its OnLoad), as the
                        // GameForm's OnLoad is for the whole login.
                        Gbl.MainForm.EndInvoke(Gbl.MainForm.BeginInvoke((Delegate)callback));
                    }
                    catch (ObjectDisposedException)
                    {
                        // 尚未初始化结束，page已经dispose
                    }
                    catch (InvalidOperationException) when (Gbl.MainForm.IsDisposed)
                    {
                        // Mono's BeginInvoke on the closed main form (a socket ending with the program) throws this instead.
                    }
                }
            }
        }

        public static void Wait<T>(Action<T> callback, T t)
        {
            if (Gbl.Is在主线程中运行)
            {
                callback(t);
            }
            else
            {
                if (callback == null) return;
                lock (InvokeAsyncObject)
                {
                    try
                    {
                        Gbl.MainForm.EndInvoke(Gbl.MainForm.BeginInvoke((Delegate)callback, new object[] { t }));
                    }
                    catch (ObjectDisposedException)
                    {
                        // 尚未初始化结束，page已经dispose
                    }
                    catch (InvalidOperationException) when (Gbl.MainForm.IsDisposed)
                    {
                        // Mono's BeginInvoke on the closed main form (a socket ending with the program) throws this instead.
                    }
                }
            }
        }

        public static void Wait<T1, T2>(Action<T1, T2> callback, T1 t1, T2 t2)
        {
            if (Gbl.Is在主线程中运行)
            {
                callback(t1, t2);
            }
            else
            {
                if (callback == null) return;
                lock (InvokeAsyncObject)
                {
                    try
                    {
                        Gbl.MainForm.EndInvoke(Gbl.MainForm.BeginInvoke((Delegate)callback, new object[] { t1, t2 }));
                    }
                    catch (ObjectDisposedException)
                    {
                        // 尚未初始化结束，page已经dispose
                    }
                    catch (InvalidOperationException) when (Gbl.MainForm.IsDisposed)
                    {
                        // Mono's BeginInvoke on the closed main form (a socket ending with the program) throws this instead.
                    }
                }
            }
        }
        #endregion
    }
}
