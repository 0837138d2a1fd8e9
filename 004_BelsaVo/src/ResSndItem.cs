/*
 * A sound resource item whose data comes either from a WAV file on disk or from text rendered to
 * speech, both wrapped in SoundItemNAudio.
 */
using System;

namespace BelsaVo
{
    public class ResSndItem : ResItem<ISound>
    {
        public ResElm ResElm;

        /// <summary>
        /// 同时记下资源的索引项（ResElm），其 Text 属性是这句声音的文字。
        /// </summary>
        public override void Construct(ResKey rk)
        {
            base.Construct(rk);
            ResElm = GblRes.FindElm(rk);
        }

        /// <summary>
        /// 读取 WAV 文件作为Data；文件不存在时Data为null（SndDocBase.Load 因此返回null）。
        /// </summary>
        protected override ISound Load(string path)
        {
            if (!System.IO.File.Exists(path))
                return null;
            var snd = new SoundItemNAudio();
            // The using block closes the file once Init has read the stream.
            using (var stream = System.IO.File.OpenRead(path))
                snd.Init(stream);
            return snd;
        }

        /// <summary>
        /// 将文本朗读成语音作为Data；不能使用文字语音时Data保持为null。
        /// </summary>
        public void LoadFromText(string txt)
        {
            var ms = SpeechManager.SetOutputToWaveStream(txt);
            if (ms == null)
                return;
            var snd = new SoundItemNAudio();
            snd.Init(ms);
            // Text keeps the spoken words together with the generated sound.
            snd.Text = txt;
            Data = snd;
        }
    }
}
