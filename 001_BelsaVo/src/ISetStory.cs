/*
 * Lets a component be handed the Story it should work on.
 */
namespace BelsaVo
{
    public interface ISetStory
    {
        void SetGame(Story game);
    }
}
