/*
 * Declares the chapter 11 page: a background sprite and twenty level slots, 关卡位置101 to 关卡位置120,
 * each bound in InitializeItems to the child of Elm whose name is the field name without the z
 * prefix. A nested 关卡Canvas type describes one level with a state sprite, two state buttons, a
 * course sprite and a title box, which its own InitializeItems binds from named children.
 */
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.StagePage
{
//====================================================================================================
//<<<Classes Start>>>
//<<<<Canvas Chapter11>>>
	public class 章节11 : 章节Canvas,IInitializeItems
	{
		#region Control
		
		//<<<Item_Default>>>
		public Sprite z背景;

		/// <summary>
		/// Slots 101 to 120, twenty of them, follow chapter 10's 81 to 100 in the same shared
		/// numbering.
		/// </summary>
		public DataComponent z关卡位置101;

		public DataComponent z关卡位置102;

		public DataComponent z关卡位置103;

		public DataComponent z关卡位置104;

		public DataComponent z关卡位置105;

		public DataComponent z关卡位置106;

		public DataComponent z关卡位置107;

		public DataComponent z关卡位置108;

		public DataComponent z关卡位置109;

		public DataComponent z关卡位置110;

		public DataComponent z关卡位置111;

		public DataComponent z关卡位置112;

		public DataComponent z关卡位置113;

		public DataComponent z关卡位置114;

		public DataComponent z关卡位置115;

		public DataComponent z关卡位置116;

		public DataComponent z关卡位置117;

		public DataComponent z关卡位置118;

		public DataComponent z关卡位置119;

		public DataComponent z关卡位置120;

		/// <summary>
		/// Passes 11 to the 章节Canvas base, just as 章节10 passes 10 and 章节1 passes 1.
		/// </summary>
		public 章节11()
			: base(11)
		{
		}

		public void InitializeItems()
		{
			// The background child here is 背景, as in 章节10; each remaining line binds one slot to
			// the child of Elm whose name is the field name without the z prefix.
			z背景 = Invoker.Create<Sprite>(this,Elm.Child("背景"));
			z关卡位置101 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置101"));
			z关卡位置102 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置102"));
			z关卡位置103 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置103"));
			z关卡位置104 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置104"));
			z关卡位置105 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置105"));
			z关卡位置106 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置106"));
			z关卡位置107 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置107"));
			z关卡位置108 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置108"));
			z关卡位置109 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置109"));
			z关卡位置110 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置110"));
			z关卡位置111 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置111"));
			z关卡位置112 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置112"));
			z关卡位置113 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置113"));
			z关卡位置114 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置114"));
			z关卡位置115 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置115"));
			z关卡位置116 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置116"));
			z关卡位置117 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置117"));
			z关卡位置118 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置118"));
			z关卡位置119 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置119"));
			z关卡位置120 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置120"));
		}

		
		#endregion

		#region Child
		
		#region Canvas 关卡Canvas
		/// <summary>
		/// A type separate from the like-named 关卡Canvas in 章节1 and 章节10 despite identical members,
		/// so code outside must qualify it with the enclosing chapter class.
		/// </summary>
		public class 关卡Canvas : Canvas,IInitializeItems
		{
			#region Control

			//<<<Item_Default>>>
			public Sprite z关卡状态0;

			public Button z关卡状态1;

			public Button z关卡状态2;

			public Sprite z课程;

			public TextBox z标题;

			public void InitializeItems()
			{
				// The course sprite and title box follow the three state children, in the same
				// order as in 章节10.
				z关卡状态0 = Invoker.Create<Sprite>(this,Elm.Child("关卡状态0"));
				z关卡状态1 = Invoker.Create<Button>(this,Elm.Child("关卡状态1"));
				z关卡状态2 = Invoker.Create<Button>(this,Elm.Child("关卡状态2"));
				z课程 = Invoker.Create<Sprite>(this,Elm.Child("课程"));
				z标题 = Invoker.Create<TextBox>(this,Elm.Child("标题"));
			}
			
			#endregion
		}
		
		#endregion
		
		#endregion
	}
//<<<Classes End>>>
//====================================================================================================
}
