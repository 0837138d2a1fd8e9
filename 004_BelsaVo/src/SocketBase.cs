/*
 * Base for socket connections that report messages to an attached display box or, without one, to
 * global prompts, and that can queue them through Invoker.Async. Status orders connection states
 * so the Is… properties compare ranges. A nested base pools SocketAsyncEventArgs under a lock on
 * its queue. Dispose runs CloseCore at most once per arming of CloseCalled, then marks the socket
 * 已销毁.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace BelsaVo
{
    public abstract class SocketBase : Component
    {
        #region 字段变量
        //1、消息状态，显示状态行信息
        private IDisplayBox messageUI;
        public SocketState Status;  //注——不能用UI属性控制显示，因为在串口中。
        /// <summary>
        /// Starts at 1. Dispose calls CloseCore only when it finds 0 here and swaps in 1, so the
        /// close runs at most once each time the field is set back to 0.
        /// </summary>
        protected int CloseCalled = 1;
        protected abstract void CloseCore(string reason);
        #endregion

        #region 属性 - 窗体接口
        public static string DzMainUrl
        {
            get
            {
                if (!DzProduct.Is内部测试版)
                    return "server-main.example";
                else
                    return "server-test.example";
            }
        }
        public IDisplayBox MessageUI
        {
            get => messageUI;
            set
            {
                // Attaching a display box that is also an IContainer adds this component to it.
                // When the component already has a container, debug builds only assert that it is
                // this same one.
                if (messageUI == value) return;

                messageUI = value;
                var uiComp = messageUI as System.ComponentModel.IContainer;
                if (uiComp is null) return;

                if (Container == null)
                    uiComp.Add(this);
                else
                    System.Diagnostics.Debug.Assert(BelsaVo.Component.Equals(Container, uiComp));
            }
        }
        public void PromptOK(string lastMsg)
        {
            if (MessageUI != null)
                MessageUI.DisplayOK(lastMsg);
            else
                Gbl.PromptOK(lastMsg);
        }
        public void Prompt(string msg)
        {
            if (MessageUI != null)
                MessageUI.Display(msg);
            else
                Gbl.Prompt(msg);
        }
        public void Error(string msg)
        {
            if (MessageUI == null)
                Gbl.Error(msg);
            else
                MessageUI.DisplayError(msg);
        }
        /// <summary>
        /// Invoke and InvokeError do not display directly; they hand the display call to
        /// Invoker.Async.
        /// </summary>
        public void Invoke(string msg)
        {
            Invoker.Async(new Action(() => { Prompt(msg); }));
        }
        public void InvokeError(string msg)
        {
            Invoker.Async(new Action(() => { Error(msg); }));
        }
        /// <summary>
        /// Conditional("DEBUG") removes calls to these three methods from non-DEBUG builds,
        /// argument evaluation included.
        /// </summary>
        [Conditional("DEBUG")]
        public void Debug(string msg)
        {
            System.Console.WriteLine("[Debug]" + msg);
        }
        [Conditional("DEBUG")]
        public void DebugOK(string lastMsg)
        {
            System.Console.WriteLine("[Debug]" + lastMsg + "OK");
        }
        [Conditional("DEBUG")]
        public void InvokeDebug(string msg)
        {
            Invoker.Async(new Action(() => { Prompt("[Debug]" + msg); }));
        }
        #endregion

        #region 属性
        /// <summary>
        /// These checks rely on SocketState member order: states from 已连接 upward count as
        /// connected, and those at or below 已关闭 count as closed.
        /// </summary>
        public bool Is已连接  => Status >= SocketState.已连接;
        public bool Is正在连接 => Status == SocketState.正在连接;
        public bool Is已登录 => Status >= SocketState.已登录;
        public bool Is关闭 => Status <= SocketState.已关闭;
        public bool Is销毁 => Status == SocketState.已销毁;
        #endregion

        #region 发送和接收数据
        public static int BufferLength = 8192;
        protected abstract class SendArgManagerbase
        {
            /// <summary>
            /// Idle argument objects; the queue is also the lock object for every pool operation.
            /// </summary>
            protected Queue<SocketAsyncEventArgs> UsableInstances =
                new Queue<SocketAsyncEventArgs>();

            /// <summary> 完成回调函数 </summary>
            protected abstract void SendArgManager_Completed(object sender, SocketAsyncEventArgs e);
            /// <summary>
            /// Disposes only the objects waiting in the queue; ones handed out are not tracked
            /// here.
            /// </summary>
            public void Dispose()
            {
                lock (UsableInstances)
                {
                    while (UsableInstances.Count > 0)
                    {
                        var e2 = UsableInstances.Dequeue();
                        e2.Dispose();
                    }
                }
            }
            protected void AddFreeInstance(
                SocketAsyncEventArgs item
                )
            {
                lock (UsableInstances)
                {
                    if (UsableInstances.Contains(item))
                        Gbl.Error("重用 SocketAsyncEventArgs 时，item已存在于列表中！");

                    // UserToken is cleared so a reused object carries no state from its previous
                    // send.
                    item.UserToken = null;
                    UsableInstances.Enqueue(item);
                }
            }
            protected SocketAsyncEventArgs GetFreeInstance()
            {
                lock (UsableInstances)
                {
                    if (UsableInstances.Count > 0)
                    {
                        var saea = UsableInstances.Dequeue();
                        return saea;
                    }
                    else
                    {
                        // An empty pool creates a new object and subscribes
                        // SendArgManager_Completed only here, so an object is not subscribed again
                        // when it is reused.
                        var saea = new SocketAsyncEventArgs();
                        saea.Completed += SendArgManager_Completed;
                        return saea;
                    }
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            Action closeCore = null;
            if (disposing)
            {
                // Only the caller that finds 0 and stores 1 runs CloseCore(null) through
                // Invoker.Wait; repeated or concurrent Dispose calls skip it.
                if (Interlocked.CompareExchange(ref CloseCalled, 1, 0) == 0)
                {
                    closeCore ??= new Action(() =>
                    {
                        CloseCore(null);
                    });

                    Invoker.Wait(closeCore);
                }
                // Status becomes 已销毁 on every disposing call, even when CloseCore was skipped.
                Status = SocketState.已销毁;
            }
            base.Dispose(disposing);
        }
    }
}
