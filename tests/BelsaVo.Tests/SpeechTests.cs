/*
 * Checks that SpeechManager turns Chinese text into a playable wave stream, and that a sentence
 * started right as the previous one ends keeps its own end callback. The second test runs on the
 * library's main thread through GameServerTests.Run, and the pending end of the first sentence is
 * handled there.
 */
using System;
using System.Threading;
using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    public class SpeechTests
    {
        [Fact]
        public void SpeechManager_speaks_chinese_text_to_a_wave()
        {
            // The pool must be set up before CanSpeech or any synthesis is used.
            SpeechManager.InitSSPool();
            Assert.True(SpeechManager.CanSpeech);

            var ms = SpeechManager.SetOutputToWaveStream("你好，小朋友");
            Assert.True(ms.Length > 10000);
            var snd = new SoundItemNAudio();
            snd.Init(ms);
            Assert.InRange(snd.Duration, 500, 10000);
        }

        [Fact]
        public void Sentence_played_as_the_last_one_ends_keeps_its_own_callback()
        {
            SpeechManager.InitSSPool();
            var speech = new SpeechManager("你好");
            string calls = "";
            var shown = GameServerTests.Run<string>(done =>
            {
                speech.Play(() => calls += "第一句");
                // The first sentence ends meanwhile; its end waits for this thread.
                Thread.Sleep(3000);
                speech.Text = "小朋友们好，今天我们一起来学习围棋的基本规则，黑白双方轮流在棋盘上落子。";
                speech.Play(() => calls += "第二句");
                // BeginInvoke queues the check behind the first sentence's pending end. By then
                // only "第一句" has been appended, while the second sentence is still playing.
                Gbl.MainForm.BeginInvoke(new Action(() => done(calls + (speech.IsPlaying ? "，第二句在读" : ""))));
            });
            // Stops the long second sentence so it does not keep playing after the test.
            speech.Stop();
            Assert.Equal("第一句，第二句在读", shown);
        }
    }
}
