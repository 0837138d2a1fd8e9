/*
 * Draws one player's panel in an online game: photo, name with rank, school icon, stone colour,
 * captured stones, main time and byoyomi. Construct merges this type's resource element with the
 * one passed in and names the canvas after its key. SetGame then fills the panel and subscribes to
 * the game's timing and capture events. The side a panel shows is worked out from its Name and the
 * human player's colour, and the time handlers act only for events about that side.
 */
using System.Drawing;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Wq.Wd;
using AStatus = BelsaVo.Xna.Wn.InternetDuiYi.InternetDuiYiPlayer.棋子State;

namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public class InternetDuiYiPlayer : Canvas, IInitializeItems, ISetGame
	{
		public Sprite z背景;
		public Sprite z头像框;
		public Sprite z头像;
		public Sprite z读秒;
		public Sprite z提子;
		public Sprite z剩余;
		public TextBox z提子文本;
		public TextBox z读秒文本;
		public TextBox z剩余文本;
		public TextBox z名称;
		public Sprite zLOGO框;
		public 棋子StateCanvas z棋子;
		public Sprite z学校图标;

		/// <summary>
		/// Saved in Construct so timer events can turn the byoyomi text red and later restore it.
		/// </summary>
		Color 读秒文本OrgColor;

		public enum 棋子State { 白, 黑 }
		public class 棋子StateCanvas : StateCanvas
		{
			/// <summary>
			/// Stored as a string in the base class and parsed back into the enum when read.
			/// </summary>
			public AStatus Status
			{
				get { return Parser.ToEnum<AStatus>(base.Status); }
				set { base.Status = value.ToString(); }
			}
		}

		/// <summary>
		/// Each field is created from the child element of the same name; Construct reads z读秒文本
		/// right after base.Construct, so the items must exist by then.
		/// </summary>
		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z头像框 = Invoker.Create<Sprite>(this, Elm.Child("头像框"));
			z头像 = Invoker.Create<Sprite>(this, Elm.Child("头像"));
			z读秒 = Invoker.Create<Sprite>(this, Elm.Child("读秒"));
			z提子 = Invoker.Create<Sprite>(this, Elm.Child("提子"));
			z剩余 = Invoker.Create<Sprite>(this, Elm.Child("剩余"));
			z提子文本 = Invoker.Create<TextBox>(this, Elm.Child("提子文本"));
			z读秒文本 = Invoker.Create<TextBox>(this, Elm.Child("读秒文本"));
			z剩余文本 = Invoker.Create<TextBox>(this, Elm.Child("剩余文本"));
			z名称 = Invoker.Create<TextBox>(this, Elm.Child("名称"));
			zLOGO框 = Invoker.Create<Sprite>(this, Elm.Child("LOGO框"));
			z棋子 = Invoker.Create<棋子StateCanvas>(this, Elm.Child("棋子"));
			z学校图标 = Invoker.Create<Sprite>(this, Elm.Child("学校图标"));
		}

		/// <summary>
		/// A hard cast, so reading it throws when the owner is not a Layout; the event handlers
		/// check the owner type first.
		/// </summary>
		Layout Parent { get { return (Layout)Page.Owner; } }
		Wq.Wd.OlGame Dj { get { return Parent.Og; } }
		HumanUser User { get { return 颜色 == ColorType.黑 ? Dj.黑方用户 : Dj.白方用户; } }
		/// <summary>
		/// Name 玩家 with the human on 黑 gives 黑 (true == true); another name gives 白 (false ==
		/// true). With the human on 白 the results swap.
		/// </summary>
		public ColorType 颜色 { get { return (Name == "玩家") == (((GameInfoDuiYiBase)Game.Info).HumanPlay == ColorType.黑) ? ColorType.黑 : ColorType.白; } }
		Wq.Wd.Game Game { get { return Parent.Game; } }
		GameProcessingInfo ProcessingInfo { get { return Parent.Gpm.ProcessingInfo; } }
		School School { get { return 颜色 == ColorType.黑 ? Dj.黑方棋院 : Dj.白方棋院; } }

		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, cntr.GetElm(RK.Wd.InternetDuiYiPlayer).Merge(e));

			读秒文本OrgColor = z读秒文本.Color;
			// Name is set only here, and 颜色 depends on it.
			this.Name = e.Key;
		}

		public void SetGame(Game game)
		{
			// The photo arrives through the callback, so z头像 stays unchanged until loading
			// finishes.
			Page.Res.Load<ResBmpItem>(this.User.r照片, bmp => { z头像.Bmp = bmp; });
			z棋子.Status = 颜色 == ColorType.黑 ? AStatus.黑 : AStatus.白;
			
			// A missing 杂项 gives a rating of 0; if the rank has no display text, the name shows
			// SJ.学员 instead.
			int 等级分 = (Dj.杂项 == null) ? 0 : (颜色 == ColorType.黑 ? Dj.杂项.黑方等级分 : Dj.杂项.白方等级分);
			z名称.Text = User.Name + "(" + (Wq.Rank.From等级分(等级分).DispMsg ?? SJ.学员) + ")";
			z读秒文本.Color = 读秒文本OrgColor;
			Page.Res.Load<ResBmpItem>(School.r图标, bmp => { z学校图标.Bmp = bmp; });
			
			// Each call adds these handlers again.
			ProcessingInfo.ValueChanged用时信息 += ProcessingInfo_ValueChanged用时信息;
			ProcessingInfo.ValueChanged提子信息 += ProcessingInfo_ValueChanged提子信息;
			ProcessingInfo.TimerEventOccupied += ProcessingInfo_TimerEventOccupied;
			Game.StatusChanged += Game_ModeChanged;
		}

		void ProcessingInfo_TimerEventOccupied(GameProcessingInfo.TimerEvent ev)
		{
			if (!(Page.Owner is Layout)) return;
			// Only the side whose turn it is reacts.
			if (Game.NextColor != 颜色) return;
			Page.Prompt("[提示]" + ev.ToString());
			// Events with values from 1 to 19 are also spoken; others are only prompted.
			if ((int)ev > 0 && (int)ev < 20) Page.Speak(ev.ToString());
			if (ev >= GameProcessingInfo.TimerEvent.开始读秒)
			{
				Page.Snd.Effect.读秒();
				z读秒文本.Color = Color.Red;
				// Only the panel named 玩家 reports a timeout, so it runs once and not for both
				// panels.
				if (ev == GameProcessingInfo.TimerEvent.已经超时 && Name == "玩家")
				{
					Parent.Np.Run我方超时();
				}
			}
			else
				z读秒文本.Color = 读秒文本OrgColor;
		}

		void ProcessingInfo_ValueChanged提子信息()
		{
			z提子文本.Text = (颜色 == ColorType.黑 ? ProcessingInfo.BlackPrisoner : ProcessingInfo.WhitePrisoner) + "子";
		}
		void ProcessingInfo_ValueChanged用时信息(ColorType who)
		{
			if (!(Page.Owner is Layout)) return;
			// Both panels receive every time update, and only the matching colour shows it.
			if (颜色 != who) return;
			z剩余文本.Text = ProcessingInfo.GetMainTimeMessage(who);
			z读秒文本.Text = ProcessingInfo.GetBjojomiTimeMessage(who);
		}
		void Game_ModeChanged(BelsaVo.Wq.GameState newMode)
		{
		}
	}
}
