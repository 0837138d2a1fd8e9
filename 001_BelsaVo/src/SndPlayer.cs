/*
 * Plays one sound at a time for a page. Play takes a loaded sound resource and PlayText builds
 * speech from text; each stops a sound still playing, stores the new one in Snd and starts it at
 * Sound.SpeechVolume. The state queries, Stop, Pause and Resume delegate to Snd and do nothing, or
 * report false, when it is null.
 */
using System;
using System.ComponentModel;

namespace BelsaVo
{
    /// <summary>
    /// 发声器
    /// </summary>
    /// <seealso cref="System.ComponentModel.Component" />
    /// <seealso cref="BelsaVo.ISndPlayer" />
    public class SndPlayer : System.ComponentModel.Component, ISndPlayer
    {
        #region ISndPlayer

        public ISound Snd { get; set; }

        public bool IsPlaying { get { return Snd != null && Snd.IsPlaying; } }
        public bool IsPaused { get { return Snd != null && Snd.IsPaused; } }

        /// <summary>
        /// Reflects the global Gbl.SoundOff switch, not whether Snd holds anything.
        /// </summary>
        public bool HasSound { get { return !Gbl.SoundOff; } }

        public virtual void Stop()
        {
            if (Snd != null)
                Snd.Stop();
        }

        public virtual void Pause()
        {
            if (Snd != null && Snd.IsPlaying)
                Snd.Pause();
        }

        public virtual void Resume()
        {
            if (Snd != null && Snd.IsPaused)
                Snd.Resume();
        }

        #endregion

        public SndPlayer(PageServiceBase page = null)
        {
            // PageServiceBase.Add puts this component into the page container, so disposing the
            // page disposes the player.
            if (page != null)
                page.Add(this);
        }

        public void Play(ResSndItem sndItem, Action callback = null)
        {
            if (sndItem == null || sndItem.Data == null)
            {
                // With nothing to play, the callback is still handed to Gbl.Sleep with 2000
                // instead of being dropped.
                Gbl.Sleep(2000, callback);
                return;
            }

            if (Snd != null && Snd.IsPlaying)
                Snd.Stop();

            Snd = sndItem.Data;
            Snd.Volume = Sound.SpeechVolume;
            Snd.Play(callback);
        }

        public void PlayText(string txt, Action callback = null)
        {
            if (Snd != null && Snd.IsPlaying)
                Snd.Stop();

            Snd = new SpeechManager(txt);
            Snd.Volume = Sound.SpeechVolume;
            Snd.Play(callback);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && Snd != null)
            {
                // Only a sound that is also a Component is disposed here.
                var sndCptn = Snd as System.ComponentModel.Component;
                if (sndCptn != null)
                    sndCptn.Dispose();
            }
        }
    }
}
