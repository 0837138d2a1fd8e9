/*
 * Concrete page container: the constructor binds a cursor, a ResService and a SndDoc to the page,
 * and Snd re-exposes the base sound field as SndDoc. GetPnxElement finds a loaded PNX resource by
 * key and element name, and loads and registers the resource when none matches. The static bitmap
 * helpers create, clone and release Bitmaps through the list of the page held by
 * GameFormBase.Screen.Page, so that page's Dispose frees them along with its sounds and disposable
 * resources.
 */
using System.Linq;
using System.Collections.Generic;
using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// 页面运行时的数据容器
    /// </summary>
    /// <remarks>
    /// PageProxy 提供了页面运行时需要的静态数据服务。
    /// 如果需要动态数据，请参见<typeparamref name="BelsaVo.Xna.StateCanvas"/>类。
    /// </remarks>
    /// <seealso cref="BelsaVo.PageServiceBase" />
    public class PageService : PageServiceBase
    {
        List<System.Drawing.Bitmap> Bitmaps = new List<System.Drawing.Bitmap>();

        internal PageService(PageBase owner, IDisplayBox messageUI)
        {
            Owner = owner;

            Cursor = new Cursor(this);

            Res = new ResService(this);

            Snd = new SndDoc(this);
        }

        public PageBase Owner { get; private set; }

        public SndDoc Snd
        {
            // Casts the base field; a non-SndDoc value stored through the base would make this
            // getter throw.
            get { return (SndDoc)base.Snd; }
            set { base.Snd = value; }
        }

        public void Speak(string txt, Action callback = null)
        {
            Snd.Speak(txt, callback);
            Prompt(txt);
        }

        public void InvaCursorSprite()
        {
            ((Cursor)Cursor).InvaCursorSprite();
        }

        protected override void Dispose(bool disposing)
        {
            // On the first run the base call queues its own teardown through Invoker.Async; the
            // steps below run immediately, on every call.
            base.Dispose(disposing);

            if (Snd.Background != null)
                Snd.Background.Stop();
            if (Snd.Speaker != null)
                Snd.Speaker.Stop();
            if (Snd.Effect != null)
                Snd.Effect.Stop();

            // ToArray takes a snapshot, so a Dispose that edits the source collection does not
            // break the loop.
            foreach (var pnx in Res.Items.OfType<System.IDisposable>().ToArray())
            {
                pnx.Dispose();
            }

            foreach (var snd in Snd.ToArray())
            {
                snd.Dispose();
            }

            foreach (var bmp in Bitmaps.ToArray())
            {
                bmp.Dispose();
            }
        }

        /// <summary>
        /// 获取PNX游戏元素对象。
        /// </summary>
        /// <param name="rk">包含游戏元素的PNX资源名</param>
        /// <param name="name">游戏元素的名称（如未在PNX文件里重命名，则指Type值）</param>
        /// <returns>指定的XML对象，如果名称为null，则返回根节点</returns>
        /// <exception cref="System.NullReferenceException">Resouce is not loaded!</exception>
        public PnxElm GetPnxElement(ResKey rk, string name)
        {
            PnxElm rt = null;
            ResPnxItem pnxRes;

            // Query filter that rejects items whose prefix differs (when the key has a prefix)
            // and, as a side effect, stores the root or the named child in rt, accepting the item
            // only when that is found.
            bool findPnx(ResPnxItem item)
            {
                if (rk.Prefix != null && rk.Prefix != item.Prefix)
                    return false;

                if (name == null)
                {
                    rt = item.Root;
                    return true;
                }

                rt = item.Root.Child(name);

                return rt != null;
            }
            
            // The query runs lazily, so the first accepted item returns the rt that findPnx set
            // for it; the selected Root value itself is not used.
            foreach (var item in
                from i in Res.Items.OfType<ResPnxItem>()
                where i.Name == rk.Name
                where findPnx(i)
                select i.Root
                )
            {
                return rt;
            }

            // Reached when no loaded item matched, including a same-named PNX that lacks the
            // child; the new item is added to Res.Items so later lookups find it, and the named
            // child may still be null.
            pnxRes = ResItem.Create<ResPnxItem>(rk);
            Res.Items.Add(pnxRes);

            if (name != null)
                return pnxRes.Root.Child(name);

            return pnxRes.Root;
        }

        /// <summary>
        /// 将Bitmap对像添加到列表中。
        /// </summary>
        public static void AddBitmap(System.Drawing.Bitmap bmp)
        {
            // Registers on whichever page GameFormBase.Screen holds at the time of the call.
            GameFormBase.Screen.Page.Bitmaps.Add(bmp);
        }

        /// <summary>
        /// 建立一个新的Bitmap对像。
        /// </summary>
        /// <returns>新建立的对像。</returns>
        public static System.Drawing.Bitmap CreateBitmap(int width, int height)
        {
            var rt = new System.Drawing.Bitmap(width, height);
            AddBitmap(rt);
            return rt;
        }

        /// <summary>
        /// 建立一个新的Bitmap对像。
        /// </summary>
        public static void CreateBitmap(ref System.Drawing.Bitmap obj, int width, int height)
        {
            AddBitmap(obj = new System.Drawing.Bitmap(width, height));
        }

        /// <summary>
        /// 复制一个Bitmap对像。
        /// </summary>
        /// <returns>复制的对像。</returns>
        public static System.Drawing.Bitmap CloneBitmap(System.Drawing.Bitmap src)
        {
            var rt = new System.Drawing.Bitmap(src);
            AddBitmap(rt);
            return rt;
        }

        /// <summary>
        /// 复制一个Bitmap对像。
        /// </summary>
        public static void CloneBitmap(ref System.Drawing.Bitmap obj, System.Drawing.Bitmap src)
        {
            // The previous bitmap in obj is released first, if it is registered, before obj
            // receives the copy.
            DisposeBitmap(obj);
            AddBitmap(obj = new System.Drawing.Bitmap(src));
        }



        /// <summary>
        /// 释放一个指定的Bitmap对像。
        /// </summary>
        public static void DisposeBitmap(System.Drawing.Bitmap bmp)
        {
            if (bmp == null)
                return;

            // Only bitmaps registered on the current page are disposed; null and unregistered ones
            // are left alone.
            if (GameFormBase.Screen.Page.Bitmaps.Remove(bmp))
                bmp.Dispose();
        }
    }
}
