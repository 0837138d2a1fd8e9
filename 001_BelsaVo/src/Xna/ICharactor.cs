namespace BelsaVo.Xna
{
    /// <summary>
    /// A page character (Cat, Rat, Evvito) that is animated while its line is spoken.
    /// </summary>
    public interface ICharactor
    {
        void Speak();
        void Stop();
    }
}
