/*
 * Shows a Game's board without the duiyi background. Either SetGame overload stores the game and
 * initialises the board at its size.
 */
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;

namespace BelsaVo.Xna
{
	public class CourseBoardComponent : BoardBase, ISetGame
	{
		public override Board Board { get { return Game.Board; } }

		public CourseBoardComponent()
			: base(true)
		{
			UseDuiyiBackground = false;
		}
		int 表情动作Frame = -1;
		/// <summary>
		/// The frame starts at -1 and advances every 300 ms through 0 to 4. At 4 it waits 1200 ms
		/// times Gbl.Rand(1, 6), then resets to 0 and repeats.
		/// </summary>
		private void Start表情动作Frame()
		{
			Sleep(300, delegate
			{
				表情动作Frame++;
				if (表情动作Frame < 4)
					Start表情动作Frame();
				else
					Sleep(1200 * Gbl.Rand(1, 6), delegate
					{
						表情动作Frame = 0;
						Start表情动作Frame();
					});
			});
		}


		public void SetGame(Wq.Wp.Game game)
		{
			Game = game;
			Initialize(Game.BoardSize);
		}

		public void SetGame(Wq.Wd.Game game)
		{
			Game = game;
			Initialize(Game.BoardSize);
		}
	}
}
