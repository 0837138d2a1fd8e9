namespace BelsaVo
{
    /// <summary>
    /// A sound played from a resource file, as opposed to speech rendered from text; a text lookup
    /// in SndDocBase skips these.
    /// </summary>
    public class SoundItemDx : SoundItemNAudio
    {
    }
}
