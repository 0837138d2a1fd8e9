// Stand-in for System.Speech.Synthesis.SynthesizerState: System.Speech is a Windows .NET Framework
// assembly that Mono on Linux does not ship. Plain stand-in, only what BelsaVo's SpeechManager uses.
namespace System.Speech.Synthesis
{
    public enum SynthesizerState
    {
        Ready,
        Speaking,
        Paused
    }
}
