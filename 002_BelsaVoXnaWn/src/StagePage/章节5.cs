/*
 * Declares chapter 5 of the stage page, which holds a background sprite and sixteen data
 * components for level positions 67 through 82. Each one is bound by its child element name in
 * InitializeItems. The nested 关卡Canvas binds the parts of a single level.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wn.StagePage {
public class 章节5 : 章节Canvas, IInitializeItems {
	public Sprite z章节5背景;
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
	public DataComponent z关卡位置81;
	public DataComponent z关卡位置82;
	/// <summary>
	/// Each field name is the child name with a z prefix, so a renamed element must be changed in
	/// both places.
	/// </summary>
	public void InitializeItems() {
		z章节5背景 = Invoker.Create<Sprite>(this, Elm.Child("章节5背景"));
		z关卡位置67 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置67"));
		z关卡位置68 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置68"));
		z关卡位置69 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置69"));
		z关卡位置70 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置70"));
		z关卡位置71 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置71"));
		z关卡位置72 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置72"));
		z关卡位置73 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置73"));
		z关卡位置74 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置74"));
		z关卡位置75 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置75"));
		z关卡位置76 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置76"));
		z关卡位置77 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置77"));
		z关卡位置78 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置78"));
		z关卡位置79 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置79"));
		z关卡位置80 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置80"));
		z关卡位置81 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置81"));
		z关卡位置82 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置82"));
	}
	/// <summary>
	/// The chapter number 5 is passed to the base canvas.
	/// </summary>
	public 章节5() : base(5) { }
	/// <summary>
	/// Binds one level's parts: a sprite for state 0, buttons for states 1 and 2, a course sprite
	/// and a title text box.
	/// </summary>
	public class 关卡Canvas : Canvas, IInitializeItems {
		public Sprite z关卡状态0;
		public Button z关卡状态1;
		public Button z关卡状态2;
		public Sprite z课程;
		public TextBox z标题;
		public void InitializeItems() {
			z关卡状态0 = Invoker.Create<Sprite>(this, Elm.Child("关卡状态0"));
			z关卡状态1 = Invoker.Create<Button>(this, Elm.Child("关卡状态1"));
			z关卡状态2 = Invoker.Create<Button>(this, Elm.Child("关卡状态2"));
			z课程 = Invoker.Create<Sprite>(this, Elm.Child("课程"));
			z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
		}
	}
}
}
