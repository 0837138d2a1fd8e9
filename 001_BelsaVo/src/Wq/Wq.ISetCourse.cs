/*
 * Receives a Course through a method named SetGame.
 */
namespace BelsaVo.Wq
{
    public interface ISetCourse
    {
        void SetGame(Course game);
    }
}
