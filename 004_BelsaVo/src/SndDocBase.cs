/*
 * Caches loaded sound items and plays them through the subclass's Speaker. Speak picks a source in
 * this order: an item already loaded whose resource Text equals the text; then the first element
 * across GblRes.Parts with that Text, loaded by key; and finally speech generated from the text
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo
{
    public abstract class SndDocBase : List<ResSndItem>, IDisposable
    {
        public abstract ISndPlayer Speaker
        {
            get;
        }

        public void Dispose()
        {
            // Disposes the items but leaves them in the list.
            foreach (var item in this)
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// 载入指定路径的声音文件。如果已经载入则直接返回。如果出现异常则返回 null
        /// </summary>
        public ResSndItem Load(ResKey rk)
        {
            if (rk == null)
                return null;
            // SingleOrDefault throws if two cached items match; Load itself adds an item only when
            // none matched.
            ResSndItem item = (from e in this.OfType<ResSndItem>()
                           where e.Match(rk)
                           select e).SingleOrDefault();
            if (item != null)
                return item;
            item = new ResSndItem();
            item.Construct(rk);
            // Items without data are not cached, so a missing file is looked up again on the next
            // call.
            if (item.Data == null)
                return null;
            this.Add(item);
            return item;
        }

        public void LoadMultiple(ResKey rkm)
        {
            // Each key in the multiple key is loaded into the cache, and failures are dropped
            // silently.
            foreach (var r in ResElm.FromMultiple(rkm))
            {
                Load((ResKey)r);
            }
        }

        public void SpeakItem(ResSndItem sndItem, Action callback = null)
        {
            Speaker.Play(sndItem, callback);
        }

        public void SpeakText(string txt, Action callback = null)
        {
            Speaker.PlayText(txt, callback);
        }

        public void SpeakRK(ResKey rk, Action callback = null)
        {
            SpeakItem(Load(rk), callback);
        }

        public virtual void Speak(string txt, Action callback = null)
        {
            var sltItem = (from e in this.OfType<ResSndItem>()
                           where e.ResElm != null && e.ResElm.Attr("Text") == txt
                           select e).FirstOrDefault();
            if (sltItem != null)
            {
                SpeakItem(sltItem, callback);
                return;
            }

            foreach (var rp in GblRes.Parts)
            {
                var e = rp.FindChild(r => r.Attr("Text") == txt);
                if (e != null)
                {
                    SpeakRK((ResKey)e, callback);
                    return;
                }
            }

            SpeakText(txt, callback);
        }
    }
}
