/*
 * Provides the base for page services: a component container that also owns plain IDisposable
 * objects, sends debug, prompt and error text to MessageUI when one is set and to Gbl otherwise,
 * and holds the page's shared services (config, cursor, resources, query layer, sound). Disposal
 * has two stages. Dispose sets IsDisposed and queues the real cleanup through Invoker.Async. The
 * queued cleanup raises Disposed, disposes owned items and resource items, and forces a garbage
 * collection.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using BelsaVo.Wf;

namespace BelsaVo
{
    /// <summary>
    /// Page服务的抽象根类。
    /// </summary>
    public abstract class PageServiceBase
        : Container
    {
        /// <summary>
        /// 调试中用于操作显示的界面。
        /// </summary>
        public IDisplayBox MessageUI;
        /// <summary>
        /// 输出调试信息。
        /// </summary>
        [Conditional("DEBUG")]
        public void Debug(string msg)
        {
            // Calls to Debug are removed at compile time when DEBUG is not defined. When they run,
            // output goes to MessageUI if it is set, otherwise to the console.
            if (MessageUI != null)
            {
                MessageUI.Display("[Debug]" + msg);
            }
            else Console.WriteLine("[Debug]" + msg);
        }
        /// <summary>
        /// 输出调试信息|OK
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugOK(string lastMsg)
        {
            // Unlike Debug, this has no fallback: with no MessageUI the OK marker is dropped.
            if (MessageUI != null)
            {
                MessageUI.DisplayOK(lastMsg);
            }
        }
        /// <summary>
        /// 显示信息。
        /// </summary>
        public void Prompt(string msg)
        {
            if (MessageUI != null)
            {
                MessageUI.Display(msg);
            }
            else Gbl.Prompt(msg);
        }
        /// <summary>
        /// 显示信息|OK
        /// </summary>
        public void PromptOK(string lastMsg)
        {
            if (MessageUI != null)
            {
                MessageUI.DisplayOK(lastMsg);
            }
            else Gbl.PromptOK(lastMsg);
        }
        /// <summary>
        /// 显示信息，会阻塞脚本运行。
        /// </summary>
        public void Error(string msg)
        {
            // Uses the same MessageUI-first routing as Prompt, through the display's error
            // channel.
            if (MessageUI != null)
            {
                MessageUI.DisplayError(msg);
            }
            else Gbl.Error(msg);
        }

        /// <summary>
        /// 异步方式显示错误信息，不会阻塞调用线程的运行，如果当前不在主UI线程上则执行跨线程调用。
        /// </summary>
        public void InvokeError(string msg)
        {
            // The lambda captures msg, so the queued call shows the same text after the caller
            // moves on, and it still goes through Error's MessageUI or Gbl routing when it runs.
            Invoker.Async(() => Error(msg));
        }

        /// <summary>
        /// 加入组件，组件由本对象负责释放
        /// </summary>
        public void Add(IDisposable disposableItem)
        {
            // Components go into the Container, which disposes them itself. Everything else goes
            // into DisposableItems and is disposed in the queued cleanup in Dispose. For example,
            // a Windows Forms Timer lands in the container and a FileStream lands in
            // DisposableItems.
            var com = disposableItem as IComponent;
            if (com != null) { base.Add(com); return; }
            DisposableItems.AddCore(disposableItem);
        }
        GsListBase<IDisposable> DisposableItems = new GsListBase<IDisposable>();

        /// <summary>
        /// 表示当前页面是否已经释放了资源。
        /// </summary>
        public bool IsDisposed { get; set; }

        public event EventHandler Disposed;
        protected override void Dispose(bool disposing)
        {

            // The flag makes the cleanup queue only once. When Gbl.RunTime is false, no cleanup is
            // queued and IsDisposed stays false, but the base container disposal below still runs.
            if (!IsDisposed && Gbl.RunTime)
            {
                IsDisposed = true;
                Action actDisp = () =>
                {
                    if (Disposed != null) Disposed.Invoke(this, EventArgs.Empty);
                    // base.Dispose() re-enters this override with disposing set to true. Because
                    // IsDisposed is already set, that inner call only reaches base.Dispose(true).
                    base.Dispose();

                    foreach (var itm in DisposableItems)
                    {
                        itm.Dispose();
                    }
                    if (Res != null)
                    {
                        //倒着可以移除掉某些资源
                        for (int i = Res.Items.Count - 1; i >= 0; i--)
                        {
                            var item = Res.Items[i];
                            item.Dispose();
                        }
                        // Clear runs after the loop, so the list ends up empty even if an item's
                        // Dispose left it in place.
                        Res.Items.Clear();
                    }
                    GC.Collect();
                };
                // The cleanup is handed to Invoker.Async, so it can run after Dispose has
                // returned. Inside it, Disposed is raised before any owned item is disposed.
                Invoker.Async(actDisp);
            }
            // This runs on every call, whether or not cleanup was queued.
            base.Dispose(disposing);
        }
        /// <summary>
        /// 名称，以便识别实例。
        /// </summary>
        public virtual string Name { get; protected set; }
        /// <summary>
        /// 页面配置
        /// </summary>
        public PageConfigElm Config;
        /// <summary>
        /// 本地目录的配置树。
        /// </summary>
        public LocalConfigElm LocalRoot { get; protected set; }
        /// <summary>
        /// 鼠标样式管理器。
        /// </summary>
        public CursorManagerBase Cursor;
        /// <summary>
        /// 资源提供对象。
        /// </summary>
        public ResService Res;
        /// <summary>
        /// 查询服务。
        /// </summary>
        public IQueryingLayer Layer;
        /// <summary>
        /// 声音服务。
        /// </summary>
        public SndDocBase Snd;
    }
}
