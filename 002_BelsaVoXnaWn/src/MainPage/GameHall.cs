/*
 * Binds the game-hall dialog's parts: InitializeItems creates each z field from the child element
 * of the same name. The nested countdown canvas binds its background and its hour, minute and
 * second boxes the same way.
 */
using BelsaVo.Wq.Wd;

namespace BelsaVo.Xna.Wn.MainPage
{
  public class GameHall : GsDialog, IInitializeItems
  {
    public Sprite z背景;
    public GameHall.倒计时Canvas z倒计时;
    public SpeakingTextBox z提示;
    public Sprite z赛事信息;
    public Sprite z等待;
    public TextBox z比赛时间;
    public TextBox z赛事名称;
    public Button z关闭;

    /// <summary>
    /// Each lookup uses the field name without its z prefix, so renaming a config child means
    /// renaming the matching lookup here.
    /// </summary>
    public void InitializeItems()
    {
      this.z背景 = Invoker.Create<Sprite>(this,  base.Elm.Child("背景"));
      this.z倒计时 = Invoker.Create<GameHall.倒计时Canvas>(this,  base.Elm.Child("倒计时"));
      this.z提示 = Invoker.Create<SpeakingTextBox>(this,  base.Elm.Child("提示"));
      this.z赛事信息 = Invoker.Create<Sprite>(this,  base.Elm.Child("赛事信息"));
      this.z等待 = Invoker.Create<Sprite>(this,  base.Elm.Child("等待"));
      this.z比赛时间 = Invoker.Create<TextBox>(this,  base.Elm.Child("比赛时间"));
      this.z赛事名称 = Invoker.Create<TextBox>(this,  base.Elm.Child("赛事名称"));
      this.z关闭 = Invoker.Create<Button>(this,  base.Elm.Child("关闭"));
    }
    public class 倒计时Canvas : Canvas, IInitializeItems
    {
      public Sprite z背景;
      public TextBox z秒;
      public TextBox z分钟;
      public TextBox z小时;

      /// <summary>
      /// Binds against the countdown canvas's own element, not the hall's.
      /// </summary>
      public void InitializeItems()
      {
        this.z背景 = Invoker.Create<Sprite>(this,  base.Elm.Child("背景"));
        this.z秒 = Invoker.Create<TextBox>(this,  base.Elm.Child("秒"));
        this.z分钟 = Invoker.Create<TextBox>(this,  base.Elm.Child("分钟"));
        this.z小时 = Invoker.Create<TextBox>(this,  base.Elm.Child("小时"));
      }
    }
  }
}
