/*
 * Board for problem games. SetGame turns off the next-move prompt and uses board sequence 2 once
 * the level has passed the beginner stage, otherwise 0. A finished game ignores clicks and shows
 * the default cursor.
 */
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;

namespace BelsaVo.Xna
{
	public class ProblemBoard : BoardBase, ISetGame
	{
		public override Board Board { get { return Game.Board; } }

		public ProblemBoard()
			: base(true)
		{
			UseDuiyiBackground = false;

		}

		public void SetGame(Game game)
		{
			Game = game;
			Game.BoardNextPrompt = BoardNextPromptType.不提示;
			Game.BoardSequence = (BoardSequenceType)(game.Info.ProblemLevel.Is越过入门阶段后 ? 2 : 0);
			Initialize(Game.BoardSize);
		}

		public override void OnMouseEnter()
		{
			base.OnMouseEnter();
			if (Game != null && Game.MainStatus == GameMainState.Finish)
			{
				Page.Cursor.SetDefault();
			}
		}

		public override void OnClick()
		{
			if (Game == null || Game.MainStatus == GameMainState.Finish)
				return;

			base.OnClick();
		}
	}

}
