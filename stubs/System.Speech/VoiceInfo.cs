// Stand-in for System.Speech.Synthesis.VoiceInfo: System.Speech is a Windows .NET Framework assembly that
// Mono on Linux does not ship. Plain stand-in, only what BelsaVo's SpeechManager uses.
using System.Globalization;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string name, CultureInfo culture)
        {
            Name = name;
            Culture = culture;
        }

        /// <summary>The espeak-ng voice name, passed on with -v.</summary>
        public string Name { get; private set; }

        public CultureInfo Culture { get; private set; }
    }
}
