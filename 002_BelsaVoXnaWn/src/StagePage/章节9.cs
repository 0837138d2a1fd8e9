/*
 * Chapter 9's canvas for the chapter-select page. It passes 9 to the 章节Canvas base and binds its
 * background and twenty level positions to the like-named children of its layout element. The
 * nested 关卡Canvas binds the parts of a single level cell in the same way.
 */
using System.Drawing.Drawing2D; 
using System.IO; 
using System.Windows.Forms; 
using BelsaVo; 
namespace BelsaVo.Xna.Wn.StagePage
{
	// 组件:章节9
	public class 章节9 : 章节Canvas , IInitializeItems
	{
		public Sprite z背景;
		/// <summary>
		/// The numbers 61 to 80 are part of the child element names, so each one must match a child
		/// in the layout data exactly.
		/// </summary>
		public DataComponent z关卡位置61;
		public DataComponent z关卡位置62;
		public DataComponent z关卡位置63;
		public DataComponent z关卡位置64;
		public DataComponent z关卡位置65;
		public DataComponent z关卡位置66;
		public DataComponent z关卡位置67;
		public DataComponent z关卡位置68;
		public DataComponent z关卡位置69;
		public DataComponent z关卡位置70;
		public DataComponent z关卡位置71;
		public DataComponent z关卡位置72;
		public DataComponent z关卡位置73;
		public DataComponent z关卡位置74;
		public DataComponent z关卡位置75;
		public DataComponent z关卡位置76;
		public DataComponent z关卡位置77;
		public DataComponent z关卡位置78;
		public DataComponent z关卡位置79;
		public DataComponent z关卡位置80;

		/// <summary>
		/// The base receives the chapter number 9, which agrees with the class name and with the
		/// 章节9 case in Layout's switch.
		/// </summary>
		public 章节9() : base(9)
		{
		}

		/// <summary>
		/// Reads from Elm, so the element given at creation must hold each named child. Layout
		/// supplies it from the loaded StagePage.章节9 resource.
		/// </summary>
		public void InitializeItems()
		{
			this.z背景 = Invoker.Create<Sprite>( this, Elm.Child("背景"));
			this.z关卡位置61 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置61"));
			this.z关卡位置62 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置62"));
			this.z关卡位置63 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置63"));
			this.z关卡位置64 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置64"));
			this.z关卡位置65 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置65"));
			this.z关卡位置66 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置66"));
			this.z关卡位置67 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置67"));
			this.z关卡位置68 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置68"));
			this.z关卡位置69 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置69"));
			this.z关卡位置70 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置70"));
			this.z关卡位置71 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置71"));
			this.z关卡位置72 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置72"));
			this.z关卡位置73 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置73"));
			this.z关卡位置74 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置74"));
			this.z关卡位置75 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置75"));
			this.z关卡位置76 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置76"));
			this.z关卡位置77 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置77"));
			this.z关卡位置78 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置78"));
			this.z关卡位置79 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置79"));
			this.z关卡位置80 = Invoker.Create<DataComponent>( this, Elm.Child("关卡位置80"));
		}


		#region 组件:关卡Canvas
		/// <summary>
		/// The child names 关卡状态0 to 关卡状态2, 课程 and 标题 must exist in the element this canvas is
		/// created from. State 0 is bound as a plain sprite, while states 1 and 2 are bound as
		/// buttons.
		/// </summary>
		public class 关卡Canvas : Canvas , IInitializeItems
		{
			public Sprite z关卡状态0;
			public Button z关卡状态1;
			public Button z关卡状态2;
			public Sprite z课程;
			public TextBox z标题;

			public void InitializeItems()
			{
				this.z关卡状态0 = Invoker.Create<Sprite>( this, Elm.Child("关卡状态0"));
				this.z关卡状态1 = Invoker.Create<Button>( this, Elm.Child("关卡状态1"));
				this.z关卡状态2 = Invoker.Create<Button>( this, Elm.Child("关卡状态2"));
				this.z课程 = Invoker.Create<Sprite>( this, Elm.Child("课程"));
				this.z标题 = Invoker.Create<TextBox>( this, Elm.Child("标题"));
			}


		}
		#endregion
	}
}
