/*
 * Chapter 8 of the stage pages passes 8 to its 章节Canvas base and holds a background plus twenty
 * DataComponent slots, for positions 41 to 60. InitializeItems fills each field by creating a
 * control from the child element of this canvas's Elm whose name matches the field without its "z"
 * prefix, so every one of those names must exist in the layout data. The nested 关卡Canvas binds one
 * stage entry the same way.
 */
namespace BelsaVo.Xna.Wn.StagePage
{
	public class 章节8 : 章节Canvas, IInitializeItems
	{
		public  Sprite		z背景;
		public  DataComponent		z关卡位置41;
		public  DataComponent		z关卡位置42;
		public  DataComponent		z关卡位置43;
		public  DataComponent		z关卡位置44;
		public  DataComponent		z关卡位置45;
		public  DataComponent		z关卡位置46;
		public  DataComponent		z关卡位置47;
		public  DataComponent		z关卡位置48;
		public  DataComponent		z关卡位置49;
		public  DataComponent		z关卡位置50;
		public  DataComponent		z关卡位置51;
		public  DataComponent		z关卡位置52;
		public  DataComponent		z关卡位置53;
		public  DataComponent		z关卡位置54;
		public  DataComponent		z关卡位置55;
		public  DataComponent		z关卡位置56;
		public  DataComponent		z关卡位置57;
		public  DataComponent		z关卡位置58;
		public  DataComponent		z关卡位置59;
		public  DataComponent		z关卡位置60;


		#region Construct

		/// <summary>
		/// Fields are assigned in layout order. A field whose child element is absent gets whatever
		/// Invoker.Create returns for that element, so code using the slots depends on the layout
		/// supplying all twenty positions.
		/// </summary>
		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z关卡位置41 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置41"));
			z关卡位置42 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置42"));
			z关卡位置43 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置43"));
			z关卡位置44 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置44"));
			z关卡位置45 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置45"));
			z关卡位置46 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置46"));
			z关卡位置47 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置47"));
			z关卡位置48 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置48"));
			z关卡位置49 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置49"));
			z关卡位置50 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置50"));
			z关卡位置51 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置51"));
			z关卡位置52 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置52"));
			z关卡位置53 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置53"));
			z关卡位置54 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置54"));
			z关卡位置55 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置55"));
			z关卡位置56 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置56"));
			z关卡位置57 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置57"));
			z关卡位置58 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置58"));
			z关卡位置59 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置59"));
			z关卡位置60 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置60"));
		}

		/// <summary>
		/// Only the chapter number goes to the base; the slot numbers 41–60 come from the field and
		/// element names, not from this value.
		/// </summary>
		public 章节8() : base(8)
		{

		}
		#endregion
		#region class 关卡Canvas
		public class 关卡Canvas : Canvas, IInitializeItems
		{
			public  Sprite		z关卡状态0;
			public  Button		z关卡状态1;
			public  Button		z关卡状态2;
			public  Sprite		z课程;
			public  TextBox		z标题;


			#region Construct
			/// <summary>
			/// Binds the stage entry's three state views, its course sprite and its title by
			/// element name. State 0 is created as a plain Sprite, while states 1 and 2 are
			/// Buttons.
			/// </summary>
			public void InitializeItems()
			{
				z关卡状态0 = Invoker.Create<Sprite>(this, Elm.Child("关卡状态0"));
				z关卡状态1 = Invoker.Create<Button>(this, Elm.Child("关卡状态1"));
				z关卡状态2 = Invoker.Create<Button>(this, Elm.Child("关卡状态2"));
				z课程 = Invoker.Create<Sprite>(this, Elm.Child("课程"));
				z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
			}
			#endregion
		}
		#endregion
	}
}
