/*
 * Binds each public field of Layout and of its nested canvases to the child element of the same
 * name in the layout description, using Invoker.Create(this, Elm.Child(name)). Every field stays
 * null until its owner's InitializeItems has run. 地域StateCanvas keeps the string Status of
 * StateCanvas but exposes it as the 地域State enum, so the stored strings and the enum member names
 * have to match.
 */
using BelsaVo;
using BelsaVo.Xna.Wn;
using BelsaVo.Xna.Wn.InternetDuiYi;
namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		/// <summary>
		/// The field types and the child names below have to match the layout resource, because
		/// each field is bound only by the name passed to Elm.Child.
		/// </summary>
		public Sprite z背景;
		public DuiYiBoard z棋盘;
		public Layout.对局条件Canvas z对局条件;
		public InternetDuiYiPlayer z对手;
		public InternetDuiYiPlayer z玩家;
		public DataComponent z对手停一招位置;
		public DataComponent z玩家停一招位置;
		public DataComponent z玩家停一招开始位置;
		public Layout.胜利失败标志Canvas z胜利失败标志;
		public Button z再来一局;
		public Button z数棋;
		public Button z退出;
		public Button z认输;
		public Button z停一招;
		public Layout.地域StateCanvas z地域;

		public void InitializeItems()
		{
			// Each Create call passes this as the owner and looks up the child by its literal
			// name, so renaming an element in the layout means changing the string here as well.
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z棋盘 = Invoker.Create<DuiYiBoard>(this, Elm.Child("棋盘"));
			z对局条件 = Invoker.Create<Layout.对局条件Canvas>(this, Elm.Child("对局条件"));
			z对手 = Invoker.Create<InternetDuiYiPlayer>(this, Elm.Child("对手"));
			z玩家 = Invoker.Create<InternetDuiYiPlayer>(this, Elm.Child("玩家"));
			z对手停一招位置 = Invoker.Create<DataComponent>(this, Elm.Child("对手停一招位置"));
			z玩家停一招位置 = Invoker.Create<DataComponent>(this, Elm.Child("玩家停一招位置"));
			z玩家停一招开始位置 = Invoker.Create<DataComponent>(this, Elm.Child("玩家停一招开始位置"));
			z胜利失败标志 = Invoker.Create<Layout.胜利失败标志Canvas>(this, Elm.Child("胜利失败标志"));
			z再来一局 = Invoker.Create<Button>(this, Elm.Child("再来一局"));
			z数棋 = Invoker.Create<Button>(this, Elm.Child("数棋"));
			z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));
			z认输 = Invoker.Create<Button>(this, Elm.Child("认输"));
			z停一招 = Invoker.Create<Button>(this, Elm.Child("停一招"));
			z地域 = Invoker.Create<Layout.地域StateCanvas>(this, Elm.Child("地域"));

		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 对局条件Canvas : Canvas, IInitializeItems
		{
			public Sprite z背景;
			public TextBox z对局条件文字;
			public Sprite z对局条件;

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z对局条件文字 = Invoker.Create<TextBox>(this, Elm.Child("对局条件文字"));
				z对局条件 = Invoker.Create<Sprite>(this, Elm.Child("对局条件"));

			}
		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 胜利失败标志Canvas : Canvas, IInitializeItems
		{
			public Sprite z胜利;
			public DataComponent z对手位置;
			public Sprite z失败;
			public DataComponent z玩家位置;

			public void InitializeItems()
			{
				z胜利 = Invoker.Create<Sprite>(this, Elm.Child("胜利"));
				z对手位置 = Invoker.Create<DataComponent>(this, Elm.Child("对手位置"));
				z失败 = Invoker.Create<Sprite>(this, Elm.Child("失败"));
				z玩家位置 = Invoker.Create<DataComponent>(this, Elm.Child("玩家位置"));

			}
		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 断线对话框Canvas : Canvas, IInitializeItems
		{
			public Sprite z背景;
			/// <summary>
			/// The child names 接受, 等待 and 退出 are also the result strings that the disconnect dialog
			/// callback in Layout.cs compares against.
			/// </summary>
			public Button z接受;
			public Button z等待;
			public Button z退出;

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z接受 = Invoker.Create<Button>(this, Elm.Child("接受"));
				z等待 = Invoker.Create<Button>(this, Elm.Child("等待"));
				z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));

			}
		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 对手断线Canvas : Canvas, IInitializeItems
		{
			public Sprite z背景;
			public TextBox z等待信息;

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z等待信息 = Invoker.Create<TextBox>(this, Elm.Child("等待信息"));

			}
		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 是否对话框Canvas : Canvas, IInitializeItems
		{
			public Sprite z背景;
			public TextBox z信息;
			/// <summary>
			/// The dialog callback in AskYesNo treats only a result equal to the button name 按钮是 as
			/// a yes.
			/// </summary>
			public Button z按钮否;
			public Button z按钮是;

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z信息 = Invoker.Create<TextBox>(this, Elm.Child("信息"));
				z按钮否 = Invoker.Create<Button>(this, Elm.Child("按钮否"));
				z按钮是 = Invoker.Create<Button>(this, Elm.Child("按钮是"));

			}
		}
	}
}


namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout : DuiYiBase, IInitializeItems
	{
		public partial class 地域StateCanvas : StateCanvas
		{
			/// <summary>
			/// This hides the base string Status, so code that holds the object as a StateCanvas
			/// still reads and writes the raw string.
			/// </summary>
			public new 地域State Status
			{
				// Parses the base string into the enum; for example, "打钩" becomes 地域State.打钩.
				get { return Parser.ToEnum<地域State>(base.Status); }
				// Writes the enum member name, so the base canvas must have states named exactly
				// 打钩 and 正常.
				set { base.Status = value.ToString(); }
			}
		}

		/// <summary>
		/// The member names are the state strings stored in StateCanvas, so renaming a member
		/// changes which canvas state gets selected.
		/// </summary>
		public enum 地域State
		{
			打钩,
			正常
		}
	}
}
