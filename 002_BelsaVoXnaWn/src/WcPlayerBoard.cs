using BelsaVo.Wq;

namespace BelsaVo.Xna.Wn
{
	/// <summary>
	/// Course player board: shows the course record on the Wd board pictures the course pages
	/// load; drawing follows the course's current node.
	/// </summary>
	public class WcPlayerBoard : BoardBase, ISetCourse
	{
		public override Board Board { get { return Game.Board; } }

		public void SetGame(Course game)
		{
			Game = game;
			Initialize(game.BoardSize);
		}
	}
}
