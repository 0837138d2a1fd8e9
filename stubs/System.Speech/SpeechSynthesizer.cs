// Stand-in for System.Speech.Synthesis.SpeechSynthesizer: System.Speech is a Windows .NET Framework
// assembly that Mono on Linux does not ship. Plain stand-in holding only the members BelsaVo's
// SpeechManager calls; the speaking is handed on to the espeak-ng program (Mandarin voice "cmn").
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        const int SIGCONT = 18, SIGSTOP = 19;

        [DllImport("libc")]
        static extern int kill(int pid, int sig);

        string voice = "cmn";
        /// <summary>Target of Speak; null speaks to the sound device.</summary>
        Stream output;
        bool outputToNull;
        /// <summary>espeak-ng process of the running SpeakAsync, and its prompt.</summary>
        Process process;
        Prompt prompt;

        /// <summary>SAPI scale -10..10, 0 = espeak-ng's default speed.</summary>
        public int Rate { get; set; }

        /// <summary>0..100, passed on as espeak-ng's amplitude (100 = its default).</summary>
        public int Volume { get; set; } = 100;

        public SynthesizerState State { get; private set; }

        public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;

        /// <summary>The espeak-ng Mandarin voice when it is installed, as culture zh-CN.</summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            var psi = new ProcessStartInfo("espeak-ng", "--voices=cmn") { UseShellExecute = false, RedirectStandardOutput = true };
            string list;
            using (var p = Process.Start(psi))
            {
                list = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            var voices = new InstalledVoice[0];
            if (list.Contains(" cmn "))
                voices = new[] { new InstalledVoice(new VoiceInfo("cmn", new CultureInfo("zh-CN"))) };
            return new ReadOnlyCollection<InstalledVoice>(voices);
        }

        public void SelectVoice(string name)
        {
            voice = name;
        }

        public void SetOutputToWaveStream(Stream audioDestination)
        {
            output = audioDestination;
            outputToNull = false;
        }

        public void SetOutputToNull()
        {
            output = null;
            outputToNull = true;
        }

        /// <summary>Blocks until the text is spoken, or written as WAV into the output stream.</summary>
        public void Speak(string textToSpeak)
        {
            using (var p = Start(textToSpeak, output != null, null))
            {
                if (output != null)
                {
                    long start = output.CanSeek ? output.Position : -1;
                    p.StandardOutput.BaseStream.CopyTo(output);
                    if (start >= 0)
                        FixWaveSizes(start);
                }
                p.WaitForExit();
            }
        }

        /// <summary>Speaks to the sound device (or nowhere after SetOutputToNull); SpeakCompleted is
        /// raised when espeak-ng ends.</summary>
        public void SpeakAsync(Prompt prompt)
        {
            lock (this)
            {
                // The exit handler waits on this lock, so it finds process already set.
                process = Start(prompt.Text, false, (s, e) => Completed((Process)s, false));
                this.prompt = prompt;
                State = SynthesizerState.Speaking;
            }
        }

        /// <summary>Stops espeak-ng and raises SpeakCompleted as cancelled before returning.</summary>
        public void SpeakAsyncCancel(Prompt prompt)
        {
            Process p;
            lock (this)
            {
                if (this.prompt != prompt)
                    return;
                p = process;
            }
            Completed(p, true);
        }

        public void Pause()
        {
            lock (this)
            {
                if (process != null && State == SynthesizerState.Speaking)
                {
                    kill(process.Id, SIGSTOP);
                    State = SynthesizerState.Paused;
                }
            }
        }

        public void Resume()
        {
            lock (this)
            {
                if (process != null && State == SynthesizerState.Paused)
                {
                    kill(process.Id, SIGCONT);
                    State = SynthesizerState.Speaking;
                }
            }
        }

        /// <summary>Raises SpeakCompleted once per SpeakAsync: on espeak-ng's exit or on cancel,
        /// whichever comes first.</summary>
        void Completed(Process p, bool cancelled)
        {
            Prompt done;
            lock (this)
            {
                if (p == null || process != p)
                    return;
                done = prompt;
                process = null;
                prompt = null;
                State = SynthesizerState.Ready;
            }
            if (cancelled)
            {
                try { p.Kill(); } catch (InvalidOperationException) { }
            }
            var handler = SpeakCompleted;
            if (handler != null)
                handler(this, new SpeakCompletedEventArgs(done, cancelled));
        }

        Process Start(string text, bool toStream, EventHandler exited)
        {
            // SAPI's -10..10 spans about a third to three times the normal speed; espeak-ng takes
            // 80..450 words a minute, 175 by default.
            int speed = (int)Math.Round(175 * Math.Pow(3, Rate / 10.0));
            speed = Math.Max(80, Math.Min(450, speed));
            string args = "-v " + voice + " -s " + speed + " -a " + Volume + " --stdin"
                + (toStream ? " --stdout" : outputToNull ? " -q" : "");
            var p = new Process();
            p.StartInfo = new ProcessStartInfo("espeak-ng", args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = toStream };
            if (exited != null)
            {
                p.EnableRaisingEvents = true;
                p.Exited += exited;
            }
            p.Start();
            // The text goes in as UTF-8 bytes; espeak-ng reads it all up to the end of input.
            var bytes = new UTF8Encoding(false).GetBytes(text);
            var stdin = p.StandardInput.BaseStream;
            stdin.Write(bytes, 0, bytes.Length);
            stdin.Close();
            return p;
        }

        /// <summary>espeak-ng writes placeholder sizes into the RIFF and data headers when its output
        /// is a pipe; the real sizes are put in once the whole WAV is in the stream.</summary>
        void FixWaveSizes(long start)
        {
            long end = output.Position;
            if (end - start < 44)
                return;
            output.Position = start + 4;
            output.Write(BitConverter.GetBytes((int)(end - start - 8)), 0, 4);
            output.Position = start + 40;
            output.Write(BitConverter.GetBytes((int)(end - start - 44)), 0, 4);
            output.Position = end;
        }
    }
}
