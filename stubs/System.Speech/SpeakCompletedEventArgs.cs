// Stand-in for System.Speech.Synthesis.SpeakCompletedEventArgs: System.Speech is a Windows .NET Framework
// assembly that Mono on Linux does not ship. Plain stand-in, only what BelsaVo's SpeechManager uses.
using System.ComponentModel;

namespace System.Speech.Synthesis
{
    public class SpeakCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SpeakCompletedEventArgs(Prompt prompt, bool cancelled)
            : base(null, cancelled, prompt)
        {
            Prompt = prompt;
        }

        public Prompt Prompt { get; private set; }
    }
}
