// Stand-in for System.Speech.Synthesis.Prompt: System.Speech is a Windows .NET Framework assembly that
// Mono on Linux does not ship. Plain stand-in, only what BelsaVo's SpeechManager uses.
namespace System.Speech.Synthesis
{
    public class Prompt
    {
        internal readonly string Text;

        public Prompt(string textToSpeak)
        {
            Text = textToSpeak;
        }
    }
}
