// Stand-in for System.Speech.Synthesis.InstalledVoice: System.Speech is a Windows .NET Framework assembly
// that Mono on Linux does not ship. Plain stand-in, only what BelsaVo's SpeechManager uses.
namespace System.Speech.Synthesis
{
    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo voiceInfo)
        {
            VoiceInfo = voiceInfo;
            Enabled = true;
        }

        public bool Enabled { get; private set; }

        public VoiceInfo VoiceInfo { get; private set; }
    }
}
