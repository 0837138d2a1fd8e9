using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    public class SpeechTests
    {
        [Fact]
        public void SpeechManager_speaks_chinese_text_to_a_wave()
        {
            SpeechManager.InitSSPool();
            Assert.True(SpeechManager.CanSpeech);

            var ms = SpeechManager.SetOutputToWaveStream("你好，小朋友");
            Assert.True(ms.Length > 10000);
            var snd = new SoundItemNAudio();
            snd.Init(ms);
            Assert.InRange(snd.Duration, 500, 10000);
        }
    }
}
