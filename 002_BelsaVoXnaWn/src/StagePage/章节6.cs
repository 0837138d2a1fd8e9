/*
 * Binds the parts of a stage-info dialog and of 章节6 to their config elements, each InitializeItems
 * creating its z fields from the children of the same name. The stage-info canvas nests three
 * state canvases whose string Status is exposed as a two-value enum, 正常 or 禁止. 章节6 passes 6 to its
 * 章节Canvas base and holds twenty stage position slots. Its nested stage canvas binds three
 * stage-state parts, a course sprite and a title.
 */
namespace BelsaVo.Xna.Wn.StagePage
{
  public class 关卡信息框 : GsDialog, IInitializeItems
  {
    public Sprite z底框;
    public Button z关闭;
    public TextBox z标题;
    /// <summary>
    /// Four position slots, bound from 关卡信息4位置 down to 关卡信息1位置, in the same order as they are
    /// declared.
    /// </summary>
    public DataComponent z关卡信息4位置;
    public DataComponent z关卡信息3位置;
    public DataComponent z关卡信息2位置;
    public DataComponent z关卡信息1位置;

    public void InitializeItems()
    {
      // Each lookup name must exactly match a child of this dialog's own element.
      this.z底框 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("底框"));
      this.z关闭 = Invoker.Create<Button>((Sprite) this,  base.Elm.Child("关闭"));
      this.z标题 = Invoker.Create<TextBox>((Sprite) this,  base.Elm.Child("标题"));
      this.z关卡信息4位置 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡信息4位置"));
      this.z关卡信息3位置 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡信息3位置"));
      this.z关卡信息2位置 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡信息2位置"));
      this.z关卡信息1位置 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡信息1位置"));
    }
    /// <summary>
    /// Per-stage card: a 花 icon, three star sprites over a star background, lock and completed
    /// markers, and coin and diamond counts with their icons.
    /// </summary>
    public class 关卡信息Canvas : Canvas, IInitializeItems
    {
      public 关卡信息框.关卡信息Canvas.花StateCanvas z花;
      public Sprite z星背景;
      public Sprite z星星1;
      public Sprite z星星2;
      public Sprite z星星3;
      public Sprite z锁;
      public Sprite z完成;
      public 关卡信息框.关卡信息Canvas.金币图标StateCanvas z金币图标;
      public 关卡信息框.关卡信息Canvas.钻石图标StateCanvas z钻石图标;
      public TextBox z金币;
      public TextBox z钻石;

      public void InitializeItems()
      {
        // 花 and the two currency icons are created as their typed StateCanvas subclasses so their
        // Status can be set as an enum.
        this.z花 = Invoker.Create<关卡信息框.关卡信息Canvas.花StateCanvas>((Sprite) this,  base.Elm.Child("花"));
        this.z星背景 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("星背景"));
        this.z星星1 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("星星1"));
        this.z星星2 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("星星2"));
        this.z星星3 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("星星3"));
        this.z锁 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("锁"));
        this.z完成 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("完成"));
        this.z金币图标 = Invoker.Create<关卡信息框.关卡信息Canvas.金币图标StateCanvas>((Sprite) this,  base.Elm.Child("金币图标"));
        this.z钻石图标 = Invoker.Create<关卡信息框.关卡信息Canvas.钻石图标StateCanvas>((Sprite) this,  base.Elm.Child("钻石图标"));
        this.z金币 = Invoker.Create<TextBox>((Sprite) this,  base.Elm.Child("金币"));
        this.z钻石 = Invoker.Create<TextBox>((Sprite) this,  base.Elm.Child("钻石"));
      }
      public class 花StateCanvas : StateCanvas
      {
        /// <summary>
        /// Wraps the string Status of StateCanvas: setting writes the enum member's name, and
        /// getting parses the stored string back with Parser.ToEnum. The underlying state names
        /// must therefore match the enum member names.
        /// </summary>
        public 关卡信息框.关卡信息Canvas.花State Status
        {
          get
          {
            return BelsaVo.Parser.ToEnum<关卡信息框.关卡信息Canvas.花State>(base.Status);
          }
          set
          {
            base.Status = ((object) value).ToString();
          }
        }
      }
      public class 金币图标StateCanvas : StateCanvas
      {
        /// <summary>
        /// Same string-to-enum wrapper as 花StateCanvas, typed to 金币图标State.
        /// </summary>
        public 关卡信息框.关卡信息Canvas.金币图标State Status
        {
          get
          {
            return BelsaVo.Parser.ToEnum<关卡信息框.关卡信息Canvas.金币图标State>(base.Status);
          }
          set
          {
            base.Status = ((object) value).ToString();
          }
        }
      }
      public class 钻石图标StateCanvas : StateCanvas
      {
        /// <summary>
        /// Same wrapper, typed to 钻石图标State.
        /// </summary>
        public 关卡信息框.关卡信息Canvas.钻石图标State Status
        {
          get
          {
            return BelsaVo.Parser.ToEnum<关卡信息框.关卡信息Canvas.钻石图标State>(base.Status);
          }
          set
          {
            base.Status = ((object) value).ToString();
          }
        }
      }
      /// <summary>
      /// The member names are the stored status strings: 正常 writes "正常" and 禁止 writes "禁止", so
      /// renaming a member changes what is stored.
      /// </summary>
      public enum 花State
      {
        正常,
        禁止,
      }
      public enum 金币图标State
      {
        正常,
        禁止,
      }
      public enum 钻石图标State
      {
        正常,
        禁止,
      }
    }
  }
  public class 章节6 : 章节Canvas, IInitializeItems
  {
    public Sprite z背景;
    /// <summary>
    /// Twenty stage position slots, bound in order from 1 to 20.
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
    public DataComponent z关卡位置18;
    public DataComponent z关卡位置19;
    public DataComponent z关卡位置20;

    public void InitializeItems()
    {
      // Binds the background first, then each 关卡位置N slot from the child of the same name.
      this.z背景 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("背景"));
      this.z关卡位置1 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置1"));
      this.z关卡位置2 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置2"));
      this.z关卡位置3 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置3"));
      this.z关卡位置4 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置4"));
      this.z关卡位置5 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置5"));
      this.z关卡位置6 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置6"));
      this.z关卡位置7 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置7"));
      this.z关卡位置8 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置8"));
      this.z关卡位置9 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置9"));
      this.z关卡位置10 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置10"));
      this.z关卡位置11 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置11"));
      this.z关卡位置12 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置12"));
      this.z关卡位置13 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置13"));
      this.z关卡位置14 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置14"));
      this.z关卡位置15 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置15"));
      this.z关卡位置16 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置16"));
      this.z关卡位置17 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置17"));
      this.z关卡位置18 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置18"));
      this.z关卡位置19 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置19"));
      this.z关卡位置20 = Invoker.Create<DataComponent>((Sprite) this,  base.Elm.Child("关卡位置20"));
    }

    /// <summary>
    /// Passes 6 to the 章节Canvas base constructor.
    /// </summary>
    public 章节6()
      : base(6)
    {
    }

    /// <summary>
    /// Stage canvas with three stage-state parts, a course sprite and a title box. State 0 is a
    /// plain sprite, while states 1 and 2 are buttons.
    /// </summary>
    public class 关卡Canvas : Canvas, IInitializeItems
    {
      public Sprite z关卡状态0;
      public Button z关卡状态1;
      public Button z关卡状态2;
      public Sprite z课程;
      public TextBox z标题;

      public void InitializeItems()
      {
        // Each lookup name must exactly match a child of this canvas's own element.
        this.z关卡状态0 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("关卡状态0"));
        this.z关卡状态1 = Invoker.Create<Button>((Sprite) this,  base.Elm.Child("关卡状态1"));
        this.z关卡状态2 = Invoker.Create<Button>((Sprite) this,  base.Elm.Child("关卡状态2"));
        this.z课程 = Invoker.Create<Sprite>((Sprite) this,  base.Elm.Child("课程"));
        this.z标题 = Invoker.Create<TextBox>((Sprite) this,  base.Elm.Child("标题"));
      }
    }
  }
}
