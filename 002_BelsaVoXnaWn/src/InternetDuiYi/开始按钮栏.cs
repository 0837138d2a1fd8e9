/*
 * A canvas that binds named child elements of its layout to typed fields: twenty Sprite layers and
 * five Button items, 问候1 through 问候5. InitializeItems creates each one with Invoker.Create from
 * Elm.Child. The element is found by the string literal, which is the field name without its z
 * prefix. Renaming a field therefore leaves its binding unchanged, while changing the string
 * changes which element it gets.
 */
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public class 开始按钮栏 : Canvas, IInitializeItems
	{
		/// <summary>
		/// Each sprite field pairs with the element whose name is the field name minus the leading
		/// z, as passed in InitializeItems.
		/// </summary>
		public Sprite z图层151副本10;
		public Sprite z图层152副本2;
		public Sprite z图层151副本15;
		public Sprite z图层155副本2;
		public Sprite z图层151副本11;
		public Sprite z图层156副本2;
		public Sprite z图层151副本12;
		public Sprite z图层157副本2;
		public Sprite z图层151副本13;
		public Sprite z图层158副本2;
		public Sprite z图层151副本;
		public Sprite z图层152副本;
		public Sprite z图层151副本2;
		public Sprite z图层155副本;
		public Sprite z图层151副本3;
		public Sprite z图层156副本;
		public Sprite z图层151副本4;
		public Sprite z图层157副本;
		public Sprite z图层151副本9;
		public Sprite z图层158副本;
		/// <summary>
		/// Buttons bound to the layout elements 问候5 down to 问候1; this class attaches no click
		/// handlers to them.
		/// </summary>
		public Button z问候5;
		public Button z问候4;
		public Button z问候3;
		public Button z问候2;
		public Button z问候1;

		/// <summary>
		/// Every field stays null until this method assigns it, so it has to run before any field
		/// is read.
		/// </summary>
		public void InitializeItems()
		{
			z图层151副本10 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本10"));
			z图层152副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层152副本2"));
			z图层151副本15 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本15"));
			z图层155副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层155副本2"));
			z图层151副本11 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本11"));
			z图层156副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层156副本2"));
			z图层151副本12 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本12"));
			z图层157副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层157副本2"));
			z图层151副本13 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本13"));
			z图层158副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层158副本2"));
			z图层151副本 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本"));
			z图层152副本 = Invoker.Create<Sprite>(this, Elm.Child("图层152副本"));
			z图层151副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本2"));
			z图层155副本 = Invoker.Create<Sprite>(this, Elm.Child("图层155副本"));
			z图层151副本3 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本3"));
			z图层156副本 = Invoker.Create<Sprite>(this, Elm.Child("图层156副本"));
			z图层151副本4 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本4"));
			z图层157副本 = Invoker.Create<Sprite>(this, Elm.Child("图层157副本"));
			z图层151副本9 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本9"));
			z图层158副本 = Invoker.Create<Sprite>(this, Elm.Child("图层158副本"));
			z问候5 = Invoker.Create<Button>(this, Elm.Child("问候5"));
			z问候4 = Invoker.Create<Button>(this, Elm.Child("问候4"));
			z问候3 = Invoker.Create<Button>(this, Elm.Child("问候3"));
			z问候2 = Invoker.Create<Button>(this, Elm.Child("问候2"));
			z问候1 = Invoker.Create<Button>(this, Elm.Child("问候1"));
		}
	}
}
