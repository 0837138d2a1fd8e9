using System;

namespace BelsaVo
{
    public class ResSndItem : ResItem<ISound>
    {
        public ResElm ResElm;

        /// <summary>
        /// Always throws; sound data is never loaded through a path.
        /// </summary>
        protected override ISound Load(string path)
        {
            throw Gbl.Exception();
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
    }
}
