using System;

namespace BelsaVo
{
    public class ResSndItem : ResItem<ISound>
    {
        public ResElm ResElm;

        /// <summary>
        /// A WAV file on the path; a missing file leaves Data null (SndDocBase.Load then returns null).
        /// </summary>
        protected override ISound Load(string path)
        {
            if (!System.IO.File.Exists(path))
                return null;
            var snd = new SoundItemNAudio();
            using (var fs = System.IO.File.OpenRead(path))
                snd.Init(fs);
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
            snd.Text = txt;
            Data = snd;
        }

        /// <summary>
        /// An indexed sound keeps its index entry (SndDoc.Speak looks sounds up by its Text).
        /// </summary>
        public override void Construct(ResKey rk)
        {
            if (rk.Is系统资源) ResElm = GblRes.FindElm(rk);
            base.Construct(rk);
        }
    }
}
