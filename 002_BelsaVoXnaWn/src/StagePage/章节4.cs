/*
 * Chapter 4 stage page, built from the "章节4/P04-01" layout and passed chapter number 4 for its
 * base. InitializeItems binds one background sprite and sixteen level-position components, 关卡位置51
 * to 关卡位置66, to the child elements of the same names. The nested 关卡Canvas binds the parts of a
 * single level entry the same way: a state sprite, two state buttons, a course sprite and a title
 * text box.
 */
namespace BelsaVo.Xna.Wn.StagePage {
  using System;

  /// <summary>章节4的关卡配置页面。
  /// </summary>
  [MadeFrom("章节4/P04-01")]
  public class 章节4 : 章节Canvas, IInitializeItems {

    /// <summary>
    /// Each lookup uses the exact child name from the layout. Renaming an element in the layout
    /// means changing the matching string here.
    /// </summary>
    public void InitializeItems() {
            this.z章节4背景 = Invoker.Create<Sprite>(this, this.Elm.Child("章节4背景"));
            this.z关卡位置51 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置51"));
            this.z关卡位置52 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置52"));
            this.z关卡位置53 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置53"));
            this.z关卡位置54 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置54"));
            this.z关卡位置55 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置55"));
            this.z关卡位置56 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置56"));
            this.z关卡位置57 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置57"));
            this.z关卡位置58 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置58"));
            this.z关卡位置59 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置59"));
            this.z关卡位置60 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置60"));
            this.z关卡位置61 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置61"));
            this.z关卡位置62 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置62"));
            this.z关卡位置63 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置63"));
            this.z关卡位置64 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置64"));
            this.z关卡位置65 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置65"));
            this.z关卡位置66 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置66"));
    }
  public Sprite z章节4背景;
  /// <summary>
  /// Each field is named after its layout child with a z prefix, e.g. z关卡位置51 for child "关卡位置51",
  /// numbered 51 to 66 for this chapter.
  /// </summary>
  public DataComponent z关卡位置51;
  public DataComponent z关卡位置52;
  public DataComponent z关卡位置53;
  public DataComponent z关卡位置54;
  public DataComponent z关卡位置55;
  public DataComponent z关卡位置56;
  public DataComponent z关卡位置57;
  public DataComponent z关卡位置58;
  public DataComponent z关卡位置59;
  public DataComponent z关卡位置60;
  public DataComponent z关卡位置61;
  public DataComponent z关卡位置62;
  public DataComponent z关卡位置63;
  public DataComponent z关卡位置64;
  public DataComponent z关卡位置65;
  public DataComponent z关卡位置66;

    /// <summary>
    /// The chapter number 4 goes to 章节Canvas, which handles the behaviour shared by the chapter
    /// pages.
    /// </summary>
    public 章节4() : base(4) { }

    /// <summary>
    /// One level entry. Fields are filled only when InitializeItems runs, in the same name-to-child
    /// way as the page itself.
    /// </summary>
    [Serializable] public class 关卡Canvas : Canvas, IInitializeItems {
      public void InitializeItems() {
      this.z关卡状态0 = Invoker.Create<Sprite>(this, this.Elm.Child("关卡状态0"));
      this.z关卡状态1 = Invoker.Create<Button>(this, this.Elm.Child("关卡状态1"));
      this.z关卡状态2 = Invoker.Create<Button>(this, this.Elm.Child("关卡状态2"));
      this.z课程 = Invoker.Create<Sprite>(this, this.Elm.Child("课程"));
      this.z标题 = Invoker.Create<TextBox>(this, this.Elm.Child("标题"));
      }
      public Sprite z关卡状态0;
      public Button z关卡状态1;
      public Button z关卡状态2;
      public Sprite z课程;
      public TextBox z标题;
    }
  }
}
