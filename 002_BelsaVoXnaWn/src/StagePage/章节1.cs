/*
 * Declares the chapter 1 page: a background sprite and seventeen level slots, 关卡位置1 to 关卡位置17,
 * each assigned in InitializeItems from the like-named child of Elm. The page also nests a
 * 关卡Canvas type for one level, holding two state buttons, a state sprite, a course sprite and a
 * title box, bound the same way by its own InitializeItems.
 */
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.StagePage
{
//====================================================================================================
//<<<Classes Start>>>
//<<<<Canvas Chapter1>>>
	public class 章节1 : 章节Canvas,IInitializeItems
	{
		#region Control
		
		//<<<Item_Default>>>
		public Sprite z章节1背景;

		/// <summary>
		/// Slot numbers run across chapters, not per chapter: this page holds 1 to 17, while 章节10
		/// starts at 81.
		/// </summary>
		public DataComponent z关卡位置1;

		public DataComponent z关卡位置2;

		public DataComponent z关卡位置3;

		public DataComponent z关卡位置4;

		public DataComponent z关卡位置5;

		public DataComponent z关卡位置6;

		public DataComponent z关卡位置7;

		public DataComponent z关卡位置8;

		public DataComponent z关卡位置9;

		public DataComponent z关卡位置10;

		public DataComponent z关卡位置11;

		public DataComponent z关卡位置12;

		public DataComponent z关卡位置13;

		public DataComponent z关卡位置14;

		public DataComponent z关卡位置15;

		public DataComponent z关卡位置16;

		public DataComponent z关卡位置17;

		/// <summary>
		/// The argument 1 given to the 章节Canvas base matches the numeral in the class name; the
		/// other chapter pages pass their own.
		/// </summary>
		public 章节1()
			: base(1)
		{
		}

		public void InitializeItems()
		{
			// Each string is a child element's name inside Elm, and its field is that name with a
			// z prefix; the background child here is 章节1背景, not the plain 背景 used by 章节10 and
			// 章节11.
			z章节1背景 = Invoker.Create<Sprite>(this,Elm.Child("章节1背景"));
			z关卡位置1 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置1"));
			z关卡位置2 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置2"));
			z关卡位置3 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置3"));
			z关卡位置4 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置4"));
			z关卡位置5 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置5"));
			z关卡位置6 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置6"));
			z关卡位置7 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置7"));
			z关卡位置8 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置8"));
			z关卡位置9 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置9"));
			z关卡位置10 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置10"));
			z关卡位置11 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置11"));
			z关卡位置12 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置12"));
			z关卡位置13 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置13"));
			z关卡位置14 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置14"));
			z关卡位置15 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置15"));
			z关卡位置16 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置16"));
			z关卡位置17 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置17"));
		}

		
		#endregion

		#region Child
		
		#region Canvas 关卡Canvas
		/// <summary>
		/// Nested template for one level: states 1 and 2 are Buttons and state 0 is a Sprite.
		/// </summary>
		public class 关卡Canvas : Canvas,IInitializeItems
		{
			#region Control

			//<<<Item_Default>>>
			public Button z关卡状态2;

			public Button z关卡状态1;

			public Sprite z关卡状态0;

			public Sprite z课程;

			public TextBox z标题;

			public void InitializeItems()
			{
				z关卡状态2 = Invoker.Create<Button>(this,Elm.Child("关卡状态2"));
				z关卡状态1 = Invoker.Create<Button>(this,Elm.Child("关卡状态1"));
				z关卡状态0 = Invoker.Create<Sprite>(this,Elm.Child("关卡状态0"));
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
