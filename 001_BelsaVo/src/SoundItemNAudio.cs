using System;
using System.IO;
using System.Media;

namespace BelsaVo
{
    /// <summary>
    /// Plays a WAV sound held in memory, such as speech rendered by SpeechManager. Duration (ms)
    /// comes from the WAV header; the callback runs when that time is up, unless stopped before.
    /// The player cannot set a volume or pause mid-sound: Pause stops, Resume starts again.
    /// </summary>
    public class SoundItemNAudio : ISound
    {
        SoundPlayer Player;
        int PlayId;

        public void Init(Stream stream)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            var bytes = data.ToArray();
            // Byte rate sits at offset 28 and the data size at 40 in a plain 44-byte WAV header.
            int byteRate = BitConverter.ToInt32(bytes, 28);
            Duration = (int)(BitConverter.ToInt32(bytes, 40) * 1000L / byteRate);
            data.Position = 0;
            Player = new SoundPlayer(data);
        }

        public int Volume { get; set; }
        public int CurrentPosition { get; set; }
        public int Duration { get; private set; }
        public string Text { get; set; }
        public bool IsPlaying { get; private set; }
        public bool IsPaused { get; private set; }
        public bool IsLoop { get; set; }

        public void Play()
        {
            Play(null);
        }

        public void Play(Action callback)
        {
            IsPlaying = true;
            IsPaused = false;
            int id = ++PlayId;
            if (IsLoop)
            {
                Player.PlayLooping();
                return;
            }
            Player.Play();
            Gbl.Sleep(Duration, delegate
            {
                if (id != PlayId) return;
                IsPlaying = false;
                Gbl.Call(callback);
            });
        }

        public void Stop()
        {
            PlayId++;
            Player.Stop();
            IsPlaying = IsPaused = false;
        }

        public void Pause()
        {
            Stop();
            IsPaused = true;
        }

        public void Resume()
        {
            Play();
        }
    }
}
