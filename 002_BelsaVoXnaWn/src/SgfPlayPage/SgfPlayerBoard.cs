using BelsaVo.Wq;
using BelsaVo.Wq.Wd;

namespace BelsaVo.Xna.Wn.SgfPlayPage
{
    /// <summary>
    /// Browse-only board of the SGF player page; the browse manager hands it the loaded game.
    /// </summary>
    public class SgfPlayerBoard : BoardBase, ISetGame
    {
        public override Board Board { get { return Game.Board; } }

        public void SetGame(BelsaVo.Wq.Wd.Game game)
        {
            Game = game;
            Initialize(game.BoardSize);
        }
    }
}
