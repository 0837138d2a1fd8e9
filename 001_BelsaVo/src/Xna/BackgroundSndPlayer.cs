namespace BelsaVo.Xna
{
    /// <summary>
    /// Plays a page's background music in a loop at the background volume.
    /// </summary>
    public class BackgroundSndPlayer : SndPlayer
    {
        public BackgroundSndPlayer(ResSndItem sndItem)
            : base(null)
        {
            Snd = sndItem == null ? null : sndItem.Data;
        }

        /// <summary>
        /// Starts the music again from where it stands; no sound, or sound switched off, plays
        /// nothing.
        /// </summary>
        public void Play()
        {
            if (Snd == null || !HasSound) return;
            Snd.IsLoop = true;
            Snd.Volume = Sound.BackgroundVolume;
            Snd.Play();
        }
    }
}
