/*
 * Two board-game players. HumanPlayer puts its move-finished callback in the container's black
 * slot, or in the white slot for any other colour. EmptyComputerPlayer does nothing except
 * CanPlay, which tests whether the point is empty.
 */
using System;
using System.Drawing;

namespace BelsaVo.Wq.Wd
{
	public class HumanPlayer : Player
	{
		public HumanPlayer(IHumanPlayerContainer cntr, ColorType clr)
		{
			Type = PlayerType.玩家;
			Color = clr;
			if (Color == ColorType.黑)
			{
                cntr.MoveGenerated_Black = this.On思考完毕Callback;
			}
			else
			{
                cntr.MoveGenerated_White = this.On思考完毕Callback;
			}
		}
	}

	public class EmptyComputerPlayer : ComputerPlayer
	{
		private Game game;
		public void SetGame(Game game)
		{
			this.game = game;
		}

		public EmptyComputerPlayer()
		{
			Player = new Player();
		}

		public Player Player { get; private set; }

		public void SetLevel(Rank rank) { }


		/// <summary>
		/// SetGame must be called first; game starts null.
		/// </summary>
		public bool CanPlay(XY xy, ColorType bw)
		{
			return game.Board[xy] == ST.空;
		}

		public void PlayMoveAndMakePrisoner(Move move) { }

		public void CalcTerritory(System.Action<object> callback) { }
		public void CalcTerritoryAgain(XY xy, BoardData<int> bd) { }
		public void GetJosekiPoint(BoardData<int> black, BoardData<int> white) { }
		public void Dispose() { }

		public bool DoTest(int code)
		{
			// Always throws.
			throw Gbl.Exception((string)null);
		}
	}

}
