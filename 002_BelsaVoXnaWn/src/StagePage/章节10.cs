/*
 * Declares the chapter 10 page: a background sprite and twenty level slots, 关卡位置81 to 关卡位置100,
 * each bound in InitializeItems to the child of Elm with the same name minus the z prefix. A
 * nested 关卡Canvas type describes one level with a state sprite, two state buttons, a course sprite
 * and a title box, bound by its own InitializeItems in the same way.
 */
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.StagePage
{
//====================================================================================================
//<<<Classes Start>>>
//<<<<Canvas Chapter10>>>
	public class 章节10 : 章节Canvas,IInitializeItems
	{
		#region Control
		
		//<<<Item_Default>>>
		public Sprite z背景;

		/// <summary>
		/// Twenty slots, 81 to 100, continue the level numbering shared by all chapter pages shown;
		/// chapter 11 picks up at 101.
		/// </summary>
		public DataComponent z关卡位置81;

		public DataComponent z关卡位置82;

		public DataComponent z关卡位置83;

		public DataComponent z关卡位置84;

		public DataComponent z关卡位置85;

		public DataComponent z关卡位置86;

		public DataComponent z关卡位置87;

		public DataComponent z关卡位置88;

		public DataComponent z关卡位置89;

		public DataComponent z关卡位置90;

		public DataComponent z关卡位置91;

		public DataComponent z关卡位置92;

		public DataComponent z关卡位置93;

		public DataComponent z关卡位置94;

		public DataComponent z关卡位置95;

		public DataComponent z关卡位置96;

		public DataComponent z关卡位置97;

		public DataComponent z关卡位置98;

		public DataComponent z关卡位置99;

		public DataComponent z关卡位置100;

		/// <summary>
		/// Passes 10 to the 章节Canvas base, the same numeral as the class name.
		/// </summary>
		public 章节10()
			: base(10)
		{
		}

		public void InitializeItems()
		{
			// Child names are looked up in Elm by exact string, so a renamed element in the layout
			// needs the matching string here; each field is that name with a z prefix.
			z背景 = Invoker.Create<Sprite>(this,Elm.Child("背景"));
			z关卡位置81 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置81"));
			z关卡位置82 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置82"));
			z关卡位置83 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置83"));
			z关卡位置84 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置84"));
			z关卡位置85 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置85"));
			z关卡位置86 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置86"));
			z关卡位置87 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置87"));
			z关卡位置88 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置88"));
			z关卡位置89 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置89"));
			z关卡位置90 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置90"));
			z关卡位置91 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置91"));
			z关卡位置92 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置92"));
			z关卡位置93 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置93"));
			z关卡位置94 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置94"));
			z关卡位置95 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置95"));
			z关卡位置96 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置96"));
			z关卡位置97 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置97"));
			z关卡位置98 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置98"));
			z关卡位置99 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置99"));
			z关卡位置100 = Invoker.Create<DataComponent>(this,Elm.Child("关卡位置100"));
		}

		
		#endregion

		#region Child
		
		#region Canvas 关卡Canvas
		/// <summary>
		/// Same level layout as in 章节1, but declared separately inside each chapter, so a change to
		/// the level template has to be repeated in each chapter class that declares one.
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
				// Created in state order 0, 1, 2; 章节1 creates the same children in reverse order.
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
