/*
 * Keeps one page's cache of resource items, looked up by RID or, for system resources, by name and
 * prefix. The Load methods return the item Find locates. Otherwise they build a new item through
 * LoadCore, which calls Construct and then adds the item to Items, so later loads of the same key
 * reuse it. The static Load builds a standalone item whose subclass is chosen from the resource
 * type and puts it in no list.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo
{
    public class ResService : IContainer<ResService, ResItem>
    {
        private PageServiceBase Page;

        public ComponentList<ResService, ResItem> Items { get; private set; }

        public ResService(PageServiceBase page)
        {
            this.Page = page;
            this.Items = new ComponentList<ResService, ResItem>(this);
        }

        /// <summary>
        /// SingleOrDefault throws if two items match, so name-plus-prefix pairs and RIDs must stay
        /// unique in Items. A system resource not found by name falls back to the RID lookup.
        /// </summary>
        public ResItem Find(ResKey re)
        {
            if (re.Is系统资源)
            {


                ResItem item = this.Items.SingleOrDefault(e => e.Name == re.Name && e.Prefix == re.Prefix);
                if (item != null)
                {
                    return item;
                }
            }

            return this.Items.SingleOrDefault(e => e.RID == re.RID);
        }

        private T LoadCore<T>(ResKey re) where T : ResItem, new()
        {
            T ret = new T();
            ret.Construct(re);
            this.Items.Add(ret);

            return ret;
        }


        /// <summary>
        /// A cached item of another ResItem subclass makes the cast throw InvalidCastException
        /// rather than loading a new T.
        /// </summary>
        public T Load<T>(ResKey re) where T : ResItem, new()
        {
            ResItem item = this.Find(re);
            if (item != default(T))
            {
                return (T)item;
            }

            return LoadCore<T>(re);
        }

        public ResPnxItem LoadPnx(ResKey rk)
        {
            return Load<ResPnxItem>(rk);
        }

        /// <summary>
        /// 页面的布局 Pnx，由 LoadPnxLayout 装载。
        /// </summary>
        public ResPnxItem PnxLayoutItem { get; private set; }

        public void LoadPnxLayout(ResKey rk)
        {
            PnxLayoutItem = LoadPnx(rk);
        }

        /// <summary>
        /// A null key skips the lookup. When the item is neither cached nor reported by
        /// GblRes.IsExists, the callback is never called.
        /// </summary>
        public void Load<T>(ResKey rk, Action<T> callback) where T : ResItem, new()
        {
            ResItem item = rk == null ? null : this.Find(rk);
            if (item != default(T))
            {
                Gbl.Call(callback, (T)item);
                return;
            }

            if (GblRes.IsExists(rk))
            {
                T ret = LoadCore<T>(rk);
                Gbl.Call(callback, ret);
            }
        }

        public void Load<T>(ResKey re, ILoadRes<T> loadResObj) where T : ResItem, new()
        {
            ResItem item = this.Find(re);
            if (item != default(T))
            {
                Gbl.Call(loadResObj.OnLoadRes, (T)item);
                return;
            }

            if (GblRes.IsExists(re))
            {
                T ret = this.Load<T>(re);
                Gbl.Call(loadResObj.OnLoadRes, ret);
                return;
            }

            // For a system resource that does not exist, the caller receives a new T with only
            // Name set, and that item is not added to Items. Execution then continues into the
            // callback overload, which repeats the lookup and existence check with the same key.
            if (re.Is系统资源)
            {
                Gbl.Call(loadResObj.OnLoadRes, new T() { Name = re.Name });
            }

            this.Load<T>(re, (T item) =>
            {
                loadResObj.OnLoadRes(item);
            });
        }

        public static ResItem Load(string rid)
        {
            ResItem item = ResService.LoadCore(rid);
            item.Construct((ResKey)rid);

            return item;
        }

        /// <summary>
        /// Both SGF types share ResSgfItem, and both PNG and GIF share ResBmpItem. Any other type
        /// throws.
        /// </summary>
        private static ResItem LoadCore(string rid)
        {
            switch (Res8.GetType(rid))
            {
                case Res8.Type.Xml配置: return new ResXmlItem();
                case Res8.Type.Sgf围棋:
                case Res8.Type.Sgf故事: return new ResSgfItem();
                case Res8.Type.Png图像: return new ResBmpItem();
                case Res8.Type.Gif图像: return new ResBmpItem();
            }
            throw Gbl.Exception();
        }
    }

    public class ResBmpItem : ResItem<System.Drawing.Bitmap>
    {
        /// <summary>
        /// Image.FromFile keeps the file open until the bitmap is disposed.
        /// </summary>
        protected override System.Drawing.Bitmap Load(string path)
        {
            return (System.Drawing.Bitmap)System.Drawing.Image.FromFile(path);
        }
    }
    public class ResXmlItem : ResItem<PkElm> 
    {
        protected override PkElm Load(string path)
        {
            return PkDoc.LoadAsReadOnly(path).Root;
        }
    }
    public class ResSgfItem : ResItem<string>
    {
        protected override string Load(string path)
        {
            return System.IO.File.ReadAllText(path);
        }
    }

    public class ResWmvItem : ResItem<byte[]>
    {
        protected override byte[] Load(string path)
        {
            return System.IO.File.ReadAllBytes(path);
        }
    }
}
