/*
 * Drives scripted narration from a page configuration tree. SetRoot loads the tree, and a
 * LocateFirstSpeakingElement call points Current at the deepest first descendant.
 * SpeakCurrentWithLoop then speaks Current and moves to its next sibling after each node finishes,
 * or immediately for Async nodes. Speaking a node can switch the page part, start a character's
 * speech and play the RK sound. The loop ends at a null Current or a StopLoop node and raises
 * SpeakLoopFinished.
 */
using System;
using System.Linq;

namespace BelsaVo.Xna
{
    /// <summary>
    /// 页面的语音管理：按配置节点顺序讲解并播放音效
    /// </summary>
    public class SndDoc : SndDocBase
    {
        public PageService Page { get; private set; }
        SndPlayer speaker;
        public override ISndPlayer Speaker { get { return speaker; } }
        /// <summary>
        /// Remembers the last speaking character so that the end of RK playback can call Stop on
        /// it.
        /// </summary>
        private string CurrentCharactor { get; set; }

        public void SetRoot(string Path, string NodeName = null)
        {
            Root = ElmBase<PageConfigElm.PageConfigDoc, PageConfigElm>.LoadAsReadOnly(AppData.GetProductPath(Path));
            if (NodeName != null)
            {
                // With NodeName given, Root is replaced by the first matching node found under the
                // loaded root.
                Root = Root.FindChild(e => e.NodeName == NodeName);
            }
        }
        public PageConfigElm Current { get; private set; }
        /** Root根节点 **/
        public PageConfigElm Root;
        public PageConfigElm MiscRoot;

        /// <summary>
        /// 从Root开始定位到第一个最深的子节点
        /// </summary>
        public void LocateFirstSpeakingElement()
        {
            // Follows FirstChild until a node has no children. For Root → A → A1, Current ends at
            // A1.
            Current = Root;
            while (true)
            {
                PageConfigElm c = Current.FirstChild;
                if (c == null)
                    break;
                Current = c;
            }
        }

        /// <summary>
        /// 从指定节点开始定位到第一个最深的子节点
        /// </summary>
        /// <param name="root"></param>
        public void LocateFirstSpeakingElement(PageConfigElm root)
        {
            Current = root;
            while (true)
            {
                PageConfigElm c = Current.FirstChild;
                if (c == null)
                    break;
                Current = c;
            }
        }

        /// <summary>
        /// 从指定名称的节点开始定位到第一个最深的子节点
        /// </summary>
        /// <param name="NodeName"></param>
        public void LocateFirstSpeakingElement(string NodeName)
        {
            Current = Root.FindChild(e => e.NodeName == NodeName);
            while (true)
            {
                PageConfigElm c = Current.FirstChild;
                if (c == null)
                    break;
                Current = c;
            }
        }

        public void Speak(PageConfigElm e, Action callback = null)
        {
            // On a disposed page the callback is never called, so a loop waiting on it stops here.
            if (Page.IsDisposed)
                return;
            // Page switching and character speech happen before the sound starts.
            SpeakInternal(e, callback);
            // For nodes without RK and Text, SpeakInternal has already scheduled the callback
            // after its Sleep; returning here keeps it from being called twice.
            if (!e.HasAttr("RK") && !e.HasAttr("Text"))
                return;
            Page.Snd.SpeakRK((ResKey)e.Attr("RK"),
                () =>
                {
                    // RK语音文字播放完后切换闲置状态
                    if (CurrentCharactor != null && GameFormBase.Screen[CurrentCharactor] is ICharactor)
                    {
                        ((ICharactor)GameFormBase.Screen[CurrentCharactor]).Stop();
                    }
                    // Runs only after the RK sound has finished and the character has been
                    // stopped.
                    Gbl.Call(callback);
                });
        }

        // 处理除了声音文字以外的，比如页面，动作改变，播放动作等
        private void SpeakInternal(PageConfigElm e, Action callback)
        {
            if (Page.IsDisposed)
                return;

            if (e.HasAttr("Page"))
            {
                Page.Owner.Part = e.Int("Page");
            }

            if (!e.HasAttr("RK") && !e.HasAttr("Text"))
            {
                // A node with neither RK nor Text acts as a pause of Sleep seconds (1 when the
                // attribute is absent) and then calls callback.
                Gbl.Sleep(e.Int("Sleep", 1), callback);
                return;
            }

            // Only Speak nodes can start a character's speech.
            if (e.NodeName != "Speak")
                return;

            if (e.HasAttr("Charactor"))
            {
                CurrentCharactor = e.Charactor;
                Page.Owner.OnSpeaking(e.Charactor, e.SpeakingText);
            }
        }

        /// <summary>
        /// 如果当前讲解项目循环结束，触发的事件。
        /// </summary>
        public event Action SpeakLoopFinished;

        /// <summary>
        /// 讲解当前节点
        /// </summary>
        public void SpeakCurrent(Action callback)
        {
            Speak(Current, callback);
        }
        /// <summary>
        /// 从当前节点开始循环讲解
        /// </summary>
        public void SpeakCurrentWithLoop()
        {
            // Setting this flag to false from outside stops the loop once the current node's
            // callback has run.
            ShouldContinueSpeakingLoop = true;
            SpeakCurrentWithLoopInternal();
        }
        /// <summary>
        /// 讲解当前节点，完成后移到下一个节点继续
        /// </summary>
        private void SpeakCurrentWithLoopInternal()
        {
            if (Current == null || Current.HasAttr("StopLoop"))
            {
                OnSpeakingLoopFinished();
                return;
            }
            // An Async node is started without waiting, and the loop recurses right away. A run of
            // Async nodes is therefore started in a single synchronous chain.
            if (Current.Bool("Async"))
            {
                Speak(Current, null);
                MoveNext();
                SpeakCurrentWithLoopInternal();
            }
            else
            {
                // 由此可知，回调函数不能监听Async及下一个元素的状态
                Speak(Current, () =>
                {
                    // Current advances before the flag is checked, so a stopped loop later resumes
                    // at the following node.
                    MoveNext();
                    if (ShouldContinueSpeakingLoop)
                        SpeakCurrentWithLoopInternal();
                });
            }
        }
        /// <summary>
        /// 结束讲解了
        /// </summary>
        private void OnSpeakingLoopFinished()
        {
            if (SpeakLoopFinished != null)
            {
                SpeakLoopFinished();
            }
        }

        /// <summary>
        /// 移动到当前配置节点的后兄弟
        /// </summary>
        /// <returns></returns>
        public PageConfigElm MoveNext()
        {
            // At the last sibling this returns null, which ends the loop on its next pass.
            return Current = Current.NextSibling;
        }

        public void Stop()
        {
            Speaker.Stop();
        }

        /// <summary>
        /// 背景音乐
        /// </summary>
        public BackgroundSndPlayer Background { get; private set; }

        /// <summary>
        /// 加载背景音乐
        /// </summary>
        public void LoadBackground(ResKey rk)
        {
            // Load returns null when the resource file is missing, and that null is handed to the
            // player.
            Background = new BackgroundSndPlayer(Load(rk));
        }
        public bool ShouldContinueSpeakingLoop;
        public EffectSndPlayer Effect;
        public SndDoc(PageService page)
        {
            Page = page;
            // Each page gets its own speech and effect players.
            speaker = new SndPlayer(page);
            Effect = new EffectSndPlayer(page);
        }

        /// <summary>
        /// 在基类的查找之外，再查找当前节点的兄弟节点
        /// </summary>
        public override void Speak(string txt, Action callback = null)
        {
            // Here SingleOrDefault throws if two loaded items share the same Text.
            var sndItem = this.OfType<ResSndItem>().SingleOrDefault(e => e.ResElm.Attr("Text") == txt);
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

            // The third lookup checks Current's siblings. A match is spoken through
            // Speak(PageConfigElm), so its page and character handling also runs.
            if (Current != null)
            {
                // 本元素的兄弟
                PageConfigElm e = Current.Parent.Children.SingleOrDefault(e2 => e2.Attr("Text") == txt);
                if (e != null)
                {
                    Speak(e, callback);
                    return;
                }
            }
            // If nothing matched, the text itself is spoken.
            SpeakText(txt, callback);
        }
    }
}
