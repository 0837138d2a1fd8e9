/*
 * Binds twenty sprite fields and five button fields of this canvas to child elements of Elm, one
 * Invoker.Create call per field, inside InitializeItems from the IInitializeItems interface.
 * Nothing shown here sets the fields earlier, so they stay null until InitializeItems has run.
 */
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;


namespace BelsaVo.Xna.Wn.InternetDuiYi {
	/// <summary>
	/// Goodbye button bar for the online game room; every field is bound to a same-named child
	/// element.
	/// </summary>
	public class 结束按钮栏 : Canvas,BelsaVo.Xna.IInitializeItems {
		/// <summary>
		/// The sprites come in ten pairs, each a 图层151副本 layer (numbers 14 and 16 through 24)
		/// followed by one of 图层159 to 163, first the 副本2 set and then the 副本 set.
		/// </summary>
		public Sprite z图层151副本14;
		public Sprite z图层159副本2;
		public Sprite z图层151副本16;
		public Sprite z图层160副本2;
		public Sprite z图层151副本17;
		public Sprite z图层161副本2;
		public Sprite z图层151副本18;
		public Sprite z图层162副本2;
		public Sprite z图层151副本19;
		public Sprite z图层163副本2;
		public Sprite z图层151副本20;
		public Sprite z图层159副本;
		public Sprite z图层151副本21;
		public Sprite z图层160副本;
		public Sprite z图层151副本22;
		public Sprite z图层161副本;
		public Sprite z图层151副本23;
		public Sprite z图层162副本;
		public Sprite z图层151副本24;
		public Sprite z图层163副本;
		/// <summary>
		/// The button fields are numbered 1 to 5 to match child elements 道别1 to 道别5.
		/// </summary>
		public Button z道别1;
		public Button z道别2;
		public Button z道别3;
		public Button z道别4;
		public Button z道别5;
		/// <summary>
		/// Each child name must exist under Elm; the field name is the element name with a "z"
		/// prefix.
		/// </summary>
		public void InitializeItems() {
			// Child names are plain strings, so the compiler cannot check them against the element
			// tree; renaming a field or an element means editing both the field and the string
			// here.
			z图层151副本14 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本14"));
			z图层159副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层159副本2"));
			z图层151副本16 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本16"));
			z图层160副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层160副本2"));
			z图层151副本17 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本17"));
			z图层161副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层161副本2"));
			z图层151副本18 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本18"));
			z图层162副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层162副本2"));
			z图层151副本19 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本19"));
			z图层163副本2 = Invoker.Create<Sprite>(this, Elm.Child("图层163副本2"));
			z图层151副本20 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本20"));
			z图层159副本 = Invoker.Create<Sprite>(this, Elm.Child("图层159副本"));
			z图层151副本21 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本21"));
			z图层160副本 = Invoker.Create<Sprite>(this, Elm.Child("图层160副本"));
			z图层151副本22 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本22"));
			z图层161副本 = Invoker.Create<Sprite>(this, Elm.Child("图层161副本"));
			z图层151副本23 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本23"));
			z图层162副本 = Invoker.Create<Sprite>(this, Elm.Child("图层162副本"));
			z图层151副本24 = Invoker.Create<Sprite>(this, Elm.Child("图层151副本24"));
			z图层163副本 = Invoker.Create<Sprite>(this, Elm.Child("图层163副本"));
			// The five goodbye buttons are created after the sprites.
			z道别1 = Invoker.Create<Button>(this, Elm.Child("道别1"));
			z道别2 = Invoker.Create<Button>(this, Elm.Child("道别2"));
			z道别3 = Invoker.Create<Button>(this, Elm.Child("道别3"));
			z道别4 = Invoker.Create<Button>(this, Elm.Child("道别4"));
			// Adding a sixth button takes a new field above and a matching line here.
			z道别5 = Invoker.Create<Button>(this, Elm.Child("道别5"));
		}
	}
}
