/*
 * Holds a page's runtime services (message box, config, cursor, resources, query layer, sound) in
 * a Container and routes page messages. Each message method sends to MessageUI when it is set and
 * otherwise falls back to Gbl or the console. Add sorts disposables into the container's
 * components or a private list. Dispose tears all of them down once, by queuing the teardown
 * through Invoker.Async the first time it runs while Gbl.RunTime is true.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace BelsaVo
{
    /// <summary>
    /// 页面运行时的数据容器
    /// </summary>
    /// <remarks>
    /// Page 属性集合表达了页面运行时需要的静态数据服务。
    /// 如果需要动态数据，请参见<typeparamref name="BelsaVo.Xna.StateCanvas"/>类。
    /// </remarks>
    /// <seealso cref="System.ComponentModel.Container" />
    public abstract class PageServiceBase : System.ComponentModel.Container
    {
        /// <summary>
        /// 消息显示框
        /// </summary>
        public IDisplayBox MessageUI;

        /// <summary>
        /// 发出 Debug 级别消息文本的方法
        /// </summary>
        /// <param name="msg">The MSG.</param>
        [Conditional("DEBUG")]
        public void Debug(string msg)
        {
            // Without a MessageUI the debug text goes to the console with the same [Debug] prefix.
            if (MessageUI != null)
                MessageUI.Display("[Debug]" + msg);
            else
                System.Console.WriteLine("[Debug]" + msg);
        }

        /// <summary>
        /// Like Debug, calls to this method are dropped from callers compiled without the DEBUG
        /// symbol; unlike Debug it does nothing when MessageUI is null.
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugOK(string lastMsg)
        {
            if (MessageUI != null)
                MessageUI.DisplayOK(lastMsg);
        }

        /// <summary>
        /// Prompt, PromptOK and Error stay in every build and fall back to the Gbl method of the
        /// same name when no MessageUI is set.
        /// </summary>
        public void Prompt(string msg)
        {
            if (MessageUI != null)
                MessageUI.Display(msg);
            else
                Gbl.Prompt(msg);
        }

        public void PromptOK(string lastMsg)
        {
            if (MessageUI != null)
                MessageUI.DisplayOK(lastMsg);
            else
                Gbl.PromptOK(lastMsg);
        }

        public void Error(string msg)
        {
            if(MessageUI != null)
                MessageUI.DisplayError(msg);
            else
                Gbl.Error(msg);
        }

        /// <summary>
        /// Passes the Error call to Invoker.Async instead of running it on the caller's path.
        /// </summary>
        public void InvokeError(string msg)
        {
            Invoker.Async(() =>
            {
                Error(msg);
            });
        }

        public void Add(System.IDisposable disposableItem)
        {
            // Components go into the Container so that its own disposal disposes them; any other
            // IDisposable goes into DisposableItems, which the queued teardown disposes.
            var cptnItem = disposableItem as System.ComponentModel.IComponent;
            if (cptnItem != null)
            {
                base.Add(cptnItem);
                return;
            }

            DisposableItems.AddCore(disposableItem);
        }

        public bool IsDisposed { get; set; }
        public event System.EventHandler Disposed;

        protected override void Dispose(bool disposing)
        {
            System.Action act = null;

            if (!IsDisposed && Gbl.RunTime)
            {
                // Set before queuing because base.Dispose() inside the queued action re-enters
                // this override through Dispose(true); the flag makes that nested call skip
                // straight to base.Dispose(disposing).
                IsDisposed = true;

                if (act == null)
                {
                    act = () =>
                    {
                        if (Disposed != null)
                            Disposed(this, System.EventArgs.Empty);

                        base.Dispose();

                        foreach (var item in DisposableItems)
                        {
                            item.Dispose();
                        }

                        if (Res != null)
                        {
                            // Disposes resource items from last to first; an index walk from the
                            // end stays valid even if an item's Dispose removes it from Res.Items.
                            for (var i = Res.Items.Count - 1; i >= 0; i--)
                            {
                                var item = Res.Items[i];
                                item.Dispose();
                            }

                            Res.Items.Clear();
                        }
                        
                        if (Snd != null)
                            Snd.Dispose();
                        
                        //强制回收内存
                        System.GC.Collect();
                    };
                }

                Invoker.Async(act);
            }
            
            // Runs on every call, including repeat calls and calls made while Gbl.RunTime is
            // false, which do no other teardown.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 游戏元素名称<br />
        /// /Pnx/PageMenu/Item@Name/School<br />
        /// 例如：School
        /// </summary>
        public virtual string Name { get; protected set; }

        /// <summary>
        /// 本地用户数据
        /// <remarks>不推荐直接操作 Root 去保存、读取数据。 应该用相应的 PageProxy 属性名替代 Root.Child("xxxx")</remarks>
        /// </summary>
        public LocalConfigElm LocalRoot { get; protected set; }

        /// <summary>
        /// 配置信息
        /// <remarks>不推荐直接操作 Root 去保存、读取数据。 应该用相应的 PageProxy 属性名替代 Root.Child("xxxx")</remarks>
        /// </summary>
        public PageConfigElm Config;

        /// <summary>
        /// Page 使用的光标管理器
        /// </summary>
        /// <value>
        /// The cursor.
        /// </value>
        public CursorManagerBase Cursor;

        /// <summary>
        /// Page 加载的资源集合
        /// </summary>
        /// <value>
        /// The cache.
        /// </value>
        public ResService Res;

        GsListBase<System.IDisposable> DisposableItems = new GsListBase<System.IDisposable>();

        /// <summary>
        /// The layer.
        /// </summary>
        public IQueryingLayer Layer;

        /// <summary>
        /// The snd.
        /// </summary>
        public SndDocBase Snd;
    }
}
