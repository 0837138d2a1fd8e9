/*
 * Speaks text through System.Speech with a Chinese voice chosen once at startup, and falls back to
 * a timed wait when no synthesizer is free. InitSSPool fills a static stack of preconfigured
 * SpeechSynthesizer objects that every instance shares. Play borrows one and speaks
 * asynchronously; the completion handler pushes it back before firing the caller's callback.
 * SetOutputToWaveStream and Duration borrow one only briefly, to render text into a wave stream.
 * InitSSPool has to run before instances are built, so that they pick up the chosen rate, and
 * before any speech, because an empty stack means estimated timing only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Speech.Synthesis;
using System.Threading;

namespace BelsaVo
{
    /// <summary>
    /// 文字语音类。
    /// </summary>
    public class SpeechManager : System.ComponentModel.Component, ISound
    {
        /// <summary>
        /// The synthesizer borrowed from SSPool for the current Play, together with the prompt it
        /// is speaking; both are null while idle. The completion handler compares against
        /// currentPrompt so only this exact prompt's completion releases SS.
        /// </summary>
        private SpeechSynthesizer SS;

        private Prompt currentPrompt;
        private Action Callback;
        private bool disposed;
        /// <summary>
        /// Static, so every instance and the static helpers share these synthesizers; each user
        /// pops one and pushes it back when done, and an empty stack switches playback to timed
        /// waits.
        /// </summary>
        static Stack<SpeechSynthesizer> SSPool = new Stack<SpeechSynthesizer>();

        /// <summary>
        /// 是否可以使用文字语音。
        /// </summary>
        public static bool CanSpeech { get { return SSPool.Count > 0; } }
        /// <summary>
        /// Set by InitSSPool, together with BestVoice; both the pool synthesizers and each new
        /// instance's Rate start from this value, so instances built before InitSSPool get 0.
        /// </summary>
        static int SpeakRate;
        static String BestVoice;
        /// <summary>
        /// 初始化语音。
        /// </summary>
        public static void InitSSPool()
        {
            // A null name leaves the pool empty, so CanSpeech stays false. That happens when no
            // enabled zh voice exists or enumeration throws.
            BestVoice = GetSuitableVoiceName(ref SpeakRate);
            if (BestVoice == null)
                return;

            // Adds up to two synthesizers per call; the first one whose SelectVoice or Rate
            // assignment throws ends the loop and is not pooled.
            for (int i = 0; i < 2; i++)
            {
                var ss = new SpeechSynthesizer();
                try
                {
                    ss.SelectVoice(BestVoice);
                    if (SpeakRate != 0)
                    {
                        ss.Rate = SpeakRate;
                    }
                    SSPool.Push(ss);
                }
                catch
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Scores every enabled voice whose culture name starts with "zh" and returns the best,
        /// writing its rate into rate. A culture equal to the current UI culture adds 5; then a
        /// name containing SV.系统语音_MICROSOFT_LILI adds 2 (rate -1),
        /// SV.系统语音_MICROSOFT_SIMPLIFIED_CHINESE adds 1 (rate 4), and any other name adds 3 (rate
        /// 0). Example: in a zh-CN UI, a zh-CN LILI voice scores 7 and an unlisted zh-CN voice 8,
        /// so the latter wins with rate 0. Ties keep the earlier voice; any exception returns null.
        /// </summary>
        static string GetSuitableVoiceName(ref int rate)
        {
            try
            {
                var ss = new SpeechSynthesizer();
                var voiceColl = ss.GetInstalledVoices();
                string ret = null;
                int heighest = 0;
                CultureInfo myCi = System.Threading.Thread.CurrentThread.CurrentUICulture;
                foreach (var voice in voiceColl)
                {
                    if (!voice.Enabled)
                        continue;
                    if (voice.VoiceInfo.Culture.Name.StartsWith("zh"))
                    {
                        var vName = voice.VoiceInfo.Name;
                        int curVal = 0;
                        int curRate = 0;
                        if (voice.VoiceInfo.Culture.Name == myCi.Name)
                            curVal += 5;
                        if (vName.ToUpper().Contains(SV.系统语音_MICROSOFT_LILI))
                        {
                            curVal += 2;
                            curRate = -1;
                        }
                        else if (vName.ToUpper().Contains(SV.系统语音_MICROSOFT_SIMPLIFIED_CHINESE))
                        {
                            curVal++;
                            curRate = 04;
                            if (ret == null)
                            {
                                ret = vName;
                                rate = 1;
                            }
                        }
                        else
                        {
                            curVal += 3;
                            curRate = 0;
                        }

                        if (curVal > heighest)
                        {
                            heighest = curVal;
                            ret = vName;
                            rate = curRate;
                        }
                    }
                }
                return ret;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 生成用于SoundItemNAudio对象初始化的MemoryStream
        /// </summary>
        /// <param name="txt"></param>
        /// <returns>用于SoundItemNAudio对象初始化的MemoryStream</returns>
        public static MemoryStream SetOutputToWaveStream(string txt)
        {
            // Returns null when no synthesizer is idle.
            if (SSPool.Count == 0)
                return null;
            var ms = new MemoryStream();
            var ss = SSPool.Pop();
            ss.Volume = Sound.SpeechVolume;

            // Speaks synchronously into ms, then rewinds it to position 0 so a reader starts at
            // the beginning of the wave data, and detaches the output before the synthesizer goes
            // back to the pool.
            ss.SetOutputToWaveStream(ms);
            ss.Speak(txt);

            ms.Position = 0;
            ss.SetOutputToNull();
            SSPool.Push(ss);
            return ms;
        }

        /// <summary>
        /// 获得文字的模拟朗诵时间。
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static int GetTextDuration(string txt)
        {
            // Estimate in milliseconds, 250 per character plus 600; for example, 4 characters give
            // 4 × 250 + 600 = 1600.
            return (txt.Length * 250 + 600);
        }
        /// <summary>
        /// 要播放的文字。
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 要播放的文字的播放速度。
        /// </summary>
        public int Rate  // 播放速度
        {
            get;
            set;
        }
        /// <summary>
        /// 当前唱读的音量。
        /// </summary>
        public int Volume
        {
            // Reflects only the synthesizer held during playback: it reads 0 and ignores writes
            // while idle. Play overwrites it with Sound.SpeechVolume when it starts.
            get { if (SS != null) return SS.Volume; return 0; }
            set { if (SS != null) SS.Volume = value; }
        }
        /// <summary>
        /// 是否正在活动。
        /// </summary>
        public bool IsPlaying { get; private set; }
        /// <summary>
        /// 是否处于暂停状态。
        /// </summary>
        public bool IsPaused { get { return (SS != null && SS.State == SynthesizerState.Paused); } }
        /// <summary>
        /// 播放结束后是否循环播放。
        /// </summary>
        public bool IsLoop { get; set; }
        /// <summary>
        /// 当前播放的进度。
        /// </summary>
        public int CurrentPosition { get; set; }
        /// <summary>
        /// 当前唱读文字的播放时长。
        /// </summary>
        public int Duration
        {
            get
            {
                // Without free synthesizers this falls back to the estimate. Otherwise it
                // synthesizes the whole text and returns the length SoundItemNAudio measures, so
                // each read performs a full synthesis.
                if (String.IsNullOrEmpty(Text))
                    return 0;

                if (SSPool.Count == 0)
                    return GetTextDuration(Text);

                var ms = SetOutputToWaveStream(Text);
                var snd = new SoundItemNAudio();
                snd.Init(ms);
                return snd.Duration;
            }
        }
        /// <summary>
        /// 构造文字语音类。
        /// </summary>
        /// <param name="txt">要播放的文字。</param>
        public SpeechManager(String txt)
        {
            Text = txt;
            Rate = SpeakRate;
        }
        /// <summary>
        /// 构造文字语音类。
        /// </summary>
        public SpeechManager()
        {
            Rate = SpeakRate;
        }

        #region Play_Async
        /// <summary>
        /// 播放唱读文字。
        /// </summary>
        public void Play()
        {
            Play(null);
        }
        /// <summary>
        /// 播放唱读文字。
        /// </summary>
        /// <param name="callback">播放结束后的回调函数。</param>
        public void Play(Action callback)
        {
            // When restarting while busy, the handler is detached before cancelling, so the
            // cancelled prompt's completion does nothing. The synthesizer returns to the pool at
            // once, and the now-null SS makes Stop call OnCompleted directly.
            if (IsPlaying)
            {
                if (SS != null && currentPrompt != null)
                {
                    SS.SpeakCompleted -= SS_SpeakCompletedAsync;
                    SS.SpeakAsyncCancel(currentPrompt);
                    SSPool.Push(SS);
                    SS = null;
                    currentPrompt = null;
                }
                Stop(); // Stop会触发上一句的Callback。
            }

            // Assigned only after Stop, so the callback Stop fires is the previous one, not this
            // one.
            Callback = callback;
            IsPlaying = true;

            if (SSPool.Count > 0)
            {
                SS = SSPool.Pop();
                SS.Volume = Sound.SpeechVolume;
                SS.Rate = Rate;
                SS.SpeakCompleted += SS_SpeakCompletedAsync;
                currentPrompt = new Prompt(Text);
                SS.SpeakAsync(currentPrompt);
                return;
            }
            // With no idle synthesizer, completion is simulated after the same estimate as
            // GetTextDuration; Text must be non-null here.
            Gbl.Sleep(Text.Length * 250 + 600, OnCompleted);	// 一个字的播放时间是0.25秒，基础时间0.6秒
        }

        /// <summary>
        /// Runs the release inside Invoker.Wait and ignores completions whose prompt is not the
        /// current one. A cancel from Stop also raises SpeakCompleted with the current prompt, so a
        /// stopped playback finishes through this path.
        /// </summary>
        void SS_SpeakCompletedAsync(object sender, SpeakCompletedEventArgs e)
        {
            Invoker.Wait(() =>
            {
                if (e.Prompt != currentPrompt)
                    return;
                SS.SpeakCompleted -= SS_SpeakCompletedAsync;
                currentPrompt = null;
                SSPool.Push(SS);
                SS = null;
                OnCompleted();
            });
        }

        private void OnCompleted()
        {
            // A second completion for the same playback finds IsPlaying false and does nothing.
            if (!IsPlaying)
                return;

            IsPlaying = false;
            if (Callback != null)
            {
                // Callback is cleared before invoking, so a callback that calls Play again keeps
                // the new callback it registers.
                var temp = Callback;
                Callback = null;
                temp.Invoke();
            }
        }
        #endregion

        #region Player_Methon
        /// <summary>
        /// 停止唱读文字。
        /// </summary>
        public void Stop()
        {
            // With live speech, the cancel completes later through SS_SpeakCompletedAsync;
            // otherwise, during a fallback wait or while idle, completion runs immediately.
            if (SS != null && currentPrompt != null)
            {
                SS.SpeakAsyncCancel(currentPrompt);
            }
            else
            {
                OnCompleted();
            }
        }
        /// <summary>
        /// 暂停播放唱读文字。
        /// </summary>
        public void Pause()
        {
            if (SS != null)
            {
                SS.Pause();
            }
        }
        /// <summary>
        /// 恢复播放已暂停的唱读文字。
        /// </summary>
        public void Resume()
        {
            if (SS != null)
            {
                SS.Resume();
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Stops active synthesizer playback on explicit disposal; the disposed flag is set
            // only when a synthesizer was held.
            if (!disposed)
            {
                if (disposing)
                {
                    if (SS != null)
                    {
                        Stop();
                        disposed = true;
                    }
                }
            }
        }
        #endregion
    }

}
