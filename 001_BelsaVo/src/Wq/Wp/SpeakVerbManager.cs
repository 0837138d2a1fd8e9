/*
 * Turns a speech verb and its text into a page prompt plus a sound, using a recorded sound
 * resource when one exists and text-to-speech otherwise. The callback is passed through so it runs
 * when playback or the pause ends. Verbs that carry a resource key expect text of the form
 * key,display text.
 */
using System;
using System.Linq;
namespace BelsaVo.Wq.Wp
{
    public class SpeakVerbManager
    {
        PageServiceBase Page;

        public SpeakVerbManager(PageServiceBase page)
        {
            Page = page;
        }

        //读取SpeakVerb，朗读SpeakText的内容，SpeakSound播放声音
        public void Speak(SpeakVerb v, string text, Action callback)
        {
            switch (v)
            {
                case SpeakVerb.Sleep:
                    // The text is a number of seconds: for example 1.5 gives a 1500 ms pause, and
                    // non-numeric text makes float.Parse throw FormatException.
                    Gbl.Sleep((int)(1000 * float.Parse(text)), callback);
                    break;
                case SpeakVerb.Text:
                    SpeakCore(text, callback);
                    break;
                case SpeakVerb.Text允许劫:
                    SpeakCore(text, text + "(允许劫)", callback);
                    break;
                case SpeakVerb.Rk:
                    SpeakRk(text, callback);
                    break;
                case SpeakVerb.Rk允许劫:
                    SpeakRk允许劫(text, callback);
                    break;
                case SpeakVerb.题目错误:
                    // A trailing full-width comma is dropped because the message template already
                    // places one right after the text.
                    if (text.EndsWith("，")) text = text.Substring(0, text.Length - 1);
                    var message = $"题目摆放规则不正确，{text}，请咨询该题目内容的提供者以解决此问题";
                    Page.Error(message);
                    Gbl.Call(callback);
                    break;
                case SpeakVerb.走子非法:
                    SpeakCore("这里不能走棋！", callback);
                    break;
                case SpeakVerb.走子离题:
                    SpeakCore("这步棋离题了，再想一下！", callback);
                    break;
            }
        }

        void SpeakCore(string text, Action callback)
        {
            SpeakCore(text, text, callback);
        }

        void SpeakCore(string speakText, string dispText, Action callback)
        {
            // Looks for a resource of type 围棋题目声音 whose text equals the spoken text; when there is
            // none, the text goes to speech synthesis.
            var element = GblRes.Enum(p => p.Attr("Type") == "围棋题目声音" , i => i.Text == speakText).FirstOrDefault();
            if (element == null)
            {
                Page.Prompt(dispText);
                Page.Snd.Speak(speakText, callback);
            }
            else
            {
                // The element ID serves as the sound key; if that sound fails to load, the text is
                // spoken instead.
                var rk = element.ID;
                Page.Prompt(dispText);
                var key = (ResKey)rk;
                var pnxItem = Page.Snd.Load(key);
                if (pnxItem == null) { Page.Snd.SpeakText(speakText, callback); }
                else { Page.Snd.SpeakItem(pnxItem, callback); }
            }
        }

        void SpeakRk(string text, Action callback)
        {
            // Everything before the first comma is the key and the rest is shown and spoken; text
            // without a comma makes IndexOf return -1, and Substring then throws.
            int i = text.IndexOf(',');
            string rk = text.Substring(0, i);
            text = text.Substring(i + 1);
            Page.Prompt(text);
            var key = (ResKey)rk;
            ResSndItem sndItem = Page.Snd.Load(key);
            if (sndItem == null) { Page.Snd.SpeakText(text, callback); }
            else { Page.Snd.SpeakItem(sndItem, callback); }
        }

        void SpeakRk允许劫(string text, Action callback)
        {
            int i = text.IndexOf(',');
            string rk = text.Substring(0, i);
            text = text.Substring(i + 1);
            // The allowed-ko note appears only in the displayed prompt; the fallback speech uses
            // the bare text.
            Page.Prompt(text + "(允许劫)");
            var key = (ResKey)rk;
            ResSndItem sndItem = Page.Snd.Load(key);
            if (sndItem == null) { Page.Snd.SpeakText(text, callback); }
            else { Page.Snd.SpeakItem(sndItem, callback); }
        }
    }
}
