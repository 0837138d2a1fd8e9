
/*
 * Game sequence whose read-only state comes from its manager and whose typed GameInfo is created
 * in the constructor. Initialize runs the base setup, adds starting stones or handicap setup from
 * the info, and then resets the board.
 */
namespace BelsaVo.Wq.Wd
{
	/// <summary>对局类</summary>
	public class Game : GameSequence
	{
		public GameManager GameManager { get; set; }

		public override bool ReadOnly
		{
			get
			{
				return GameManager != null && GameManager.ReadOnly;
			}
		}

		public new GameInfo Info
		{
			get
			{
				return (GameInfo)base.Info;
			}
		}

		public Game()
		{
			base.Info = new GameInfo(this);
		}

		public override void Initialize()
		{
			base.Initialize();
			#region Initialize
			//吃子游戏，创建吃子让子
			//其他对局，创建让子信息
			Initialize开局设置(true);

			ResetBoard();
			#endregion
		}

		#region 开局设置
		private void Initialize开局设置(bool 自动添加让子数)
		{
			// A 吃子游戏 starts with four crossed stones: black on (5,5) and (6,6), white on (5,6) and
			// (6,5).
			if (Info.Is吃子游戏)
			{
				if (自动添加让子数)
				{
					Root.AddSetup(new XY(5, 5), ST.Black);
					Root.AddSetup(new XY(6, 6), ST.Black);
					Root.AddSetup(new XY(5, 6), ST.White);
					Root.AddSetup(new XY(6, 5), ST.White);
				}
			}
			else if (Info.Handicap > 1)
			{
				RootNode.FirstPlayer = ColorType.白;
				if (自动添加让子数)
				{
					int i = Info.Handicap;
					// Handicap above 9 is capped at 9 unless the board size is 19; for example,
					// size 13 with handicap 12 places 9.
					if (BoardSize != 19 && i > 9)
					{
						i = 9;
					}
					RootNode.根据让子数创建Setup棋子(BoardSize, i);
				}
			}
		}
		#endregion

		#region 对象方法
		public override string ToString()
		{
			return "对局状态:" + Status + "(" + Info + ")(" + base.ToString() + ")";
		}
		#endregion
	}
}
