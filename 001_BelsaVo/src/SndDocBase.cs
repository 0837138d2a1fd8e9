using System;
using System.Collections.Generic;
using System.Linq;

#if XNA
using System.Windows.Forms;
using BelsaVo.Xna;
#else
#endif

namespace BelsaVo
{
    /// <summary>
    /// 管理一个页面所有音效资源的类
    /// <para>正常用法：SpeakRk(new ResKey("对方棋力2", Path0.Mp3普通话男声));
    /// 只要第二参数是如上效果，其它不用改</para>
    /// </summary>
    public abstract class SndDocBase : List<ResSndItem>, IDisposable
    {
        public abstract ISndPlayer Speaker { get; }

        public void Dispose()
        {
            foreach (ResSndItem mr in this)
            {
                mr.Dispose();
            }
        }

        /// <summary>
        /// 使用资源构建SoundItem，加载到集合并返回；已加载的直接返回
        /// </summary>
        public ResSndItem Load(ResKey rk)
        {
            if (rk == null)
                return null;

            ResSndItem ret = this.OfType<ResSndItem>().SingleOrDefault(e => e.Match(rk));
            if (ret != null)
                return ret;

            ret = new ResSndItem();
            ret.Construct(rk);
            if (ret.Data == null)
                return null; //资源文件不存在时返回null

            Add(ret);
            return ret;
        }

        /// <summary>
        /// 使用文本构建SoundItem。如果该语音已缓冲仍会找出返回
        /// </summary>
        public ResSndItem LoadFromText(string txt)
        {
            if (string.IsNullOrEmpty(txt))
                return null;
            ResSndItem ret = this.OfType<ResSndItem>().SingleOrDefault(e => !(e.Data is SoundItemDx) && e.Data.Text == txt);
            if (ret != null)
                return ret;
            ret = new ResSndItem();
            ret.LoadFromText(txt);
            if (ret.Data == null)
                return null;
            Add(ret);
            return ret;
        }

        /// <summary>
        /// 批量加载multi配置文件中列出的资源
        /// </summary>
        public void LoadMultiple(ResKey rkm)
        {
            foreach (ResElm elm in ResElm.FromMultiple(rkm))
            {
                Load((ResKey)elm);
            }
        }

        /// <summary>
        /// 播放某一句Item所含的语音
        /// </summary>
        public void SpeakItem(ResSndItem sndItem, Action callback = null)
        {
            Speaker.Play(sndItem, callback);
        }

        /// <summary>
        /// 播放一段文本的语音
        /// </summary>
        public void SpeakText(string txt, Action callback = null)
        {
            Speaker.PlayText(txt, callback);
        }

        /// <summary>
        /// 播放某个资源
        /// </summary>
        public void SpeakRK(ResKey rk, Action callback = null)
        {
            SpeakItem(Load(rk), callback);
        }
        /// <summary>
        /// 播放某一句文本：先找已加载的资源，再找全局资源，都没有时朗读文本
        /// </summary>
        public virtual void Speak(string txt, Action callback = null)
        {
            var sndItem = this.OfType<ResSndItem>().FirstOrDefault(e => e.ResElm != null && e.ResElm.Attr("Text") == txt);
            if (sndItem != null)
            {
                SpeakItem(sndItem, callback);
                return;
            }

            foreach (var part in GblRes.Parts)
            {
                var e = part.FindChild(r => r.Attr("Text") == txt);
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
