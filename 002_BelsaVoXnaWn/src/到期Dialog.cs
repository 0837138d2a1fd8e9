/*
 * Account-expiry notice. 创建到期通知 creates the dialog at 0.05 scale at the screen centre, moves it so
 * its background is centred, and scales it to 1. Construct picks the date text from the days
 * remaining, fills the gift descriptions, shows each gift's active button or placeholder, and
 * wires the clicks. Every action runs 关闭按钮_Click, which animates back to the centre, disposes the
 * dialog and clears Global.提示即将到期. The profile and recharge actions then open their follow-up
 * after Sleep(200).
 */
namespace BelsaVo.Xna.Wn {
  using System;
  using System.Drawing;
  using System.Linq;
  using System.Xml.Serialization;
  using BelsaVo.Xna;
  using BelsaVo.Xna.Wn;

  public class 到期Dialog : GsDialog, IInitializeItems {

    /// <summary>
    /// Used by the close animation; 创建到期通知 sets the opening scale with its own 0.05 literal.
    /// </summary>
    private float minScale = 0.05f;
    private float animationDuration = 0.4f;

    public static void 创建到期通知() {
      // 在屏幕中央实例化 到期Dialog, 并缓慢地放大到 1.0
      var 到期提示 = GameForm.Screen["到期Dialog"] as 到期Dialog;
      到期提示 = Invoker.Create<到期Dialog>(GameForm.Screen, (PnxElm)null);
      到期提示.Scale = 0.05f;
      // The target is centred on the 背景 child's size, not the dialog's own size.
      到期提示.Move(Global.屏幕中点,
                 new PointF((Scrn.Width - 到期提示["背景"].Width) / 2f,
                            (Scrn.Height - 到期提示["背景"].Height) / 2f),
                 到期提示.animationDuration, null);
      // The scale-up runs alongside the move with the same duration.
      new Display缩放Manager(到期提示, 1.0f, 到期提示.animationDuration, null);
    }

    public override void Construct(Sprite cntr, PnxElm e) {
      base.Construct(cntr, cntr.GetElm(RK.Dialog.到期提示框, null));

      z姓名.Text = WnData.Player.User.Name;
      z续期描述.Visible = true;
      z到期描述.Visible = false;
      // More than 3 days shows the full date. 1 to 3 days shows a count, e.g. 2 gives "2天后". 0
      // shows "今天后". A negative value shows the date and swaps the renewal text for the expired
      // text.
      if ( WnData.Player.剩余天数 > 3) {
        z日期.Text = WnData.Player.充值有效日期.ToString(Def.DateDataTypeFormat);
      }
      else if ( WnData.Player.剩余天数 > 0) {
        z日期.Text = string.Concat(WnData.Player.剩余天数, "天后");
      }
      else if ( WnData.Player.剩余天数 == 0) {
        z日期.Text = "今天后";
      }
      else {
        z日期.Text = WnData.Player.充值有效日期.ToString(Def.DateDataTypeFormat);
        z到期描述.Visible = true;
        z续期描述.Visible = false;
      }

      z资料描述.Text = Gift.Get描述("完善资料礼包");
      z充值描述.Text = Gift.Get描述("充值礼包");
      z等级描述.Text = Gift.Get描述("等级礼包");

      // Each gift has a clickable Button and a placeholder Sprite, always shown with opposite
      // visibility.
      z等级礼包按钮.z等级礼包.Visible = WnData.Player.礼包.Is允许领取等级礼包;
      z等级礼包按钮.z等级礼包0.Visible = !z等级礼包按钮.z等级礼包.Visible;
      z完善资料按钮.z完善资料.Visible = !WnData.Player.礼包.Is已完善资料;
      z完善资料按钮.z完善资料0.Visible = !z完善资料按钮.z完善资料.Visible;
      z等级礼包按钮.z等级礼包.Click += z等级礼包_Click;
      z立即充值.Click += z立即充值_Click;
      z完善资料按钮.z完善资料.Click += z完善资料_Click;

      // Close is offered only while the renewal text is shown, i.e. 剩余天数 >= 0. An expired player
      // must leave through one of the actions.
      z关闭.Visible =  z续期描述.Visible;

      z关闭.Click += s => 关闭按钮_Click();
    }

    private void z完善资料_Click(Sprite obj) {
      关闭按钮_Click();
      // The close animation starts first; the profile form opens after the Sleep(200) delay.
      Sleep(200, () => new Wf.完善资料Form(Page.Owner).ShowDialog());
    }

    private void z立即充值_Click(Sprite obj) {
      关闭按钮_Click();
      // Passing the cursor position makes the recharge dialog grow out of the point that was
      // clicked.
      Sleep(200, () =>TopUp.启动充值界面(GameForm.Screen.GetCursorV2()));
    }

    private void z等级礼包_Click(Sprite obj) {
      关闭按钮_Click();
      WnData.Player.Run领取等级礼包(null);
    }

    public override void OnDraw(ScrnData sd) {
      // Hovering the locked level-gift placeholder rewrites its tooltip with the next multiple of
      // 5 above the current level. Level 7 gives 7 + 5 - 2 = 10; level 10 gives 15.
      if ( z等级礼包按钮.z等级礼包0.Visible && z等级礼包按钮.z等级礼包0.MouseOn && Tips.Current != null) {
        // Finds the TipsInfo config entry whose key resolves to this placeholder and updates its
        // 内容 text before drawing.
        Tips.Current.Page.Config["TipsInfo"].FindChild(n => GameForm.Screen[n.Key] == z等级礼包按钮.z等级礼包0).Child("内容").SetAttr("Text", "本次等级礼包需要达到 " + ( WnData.Player.等级 + 5 - WnData.Player.等级 % 5) + "级才能领取，您还差一步之遥。请继续努力。");
      }
      base.OnDraw(sd);
    }

    private void 关闭按钮_Click() {
      var ptFrom = Global.屏幕中点;
      this.MoveTo(ptFrom, animationDuration, () => Dispose());
      new Display缩放Manager(this, minScale, animationDuration, null);
      // Clearing this flag records that the expiry notice has been handled.
      Global.提示即将到期 = false;
    }
    public void InitializeItems() {
      this.z背景 = Invoker.Create<Sprite>(this, this.Elm.Child("背景"));
      this.z到期通知 = Invoker.Create<Sprite>(this, this.Elm.Child("到期通知"));
      this.z资料描述 = Invoker.Create<TextBox>(this, this.Elm.Child("资料描述"));
      this.z资料日期 = Invoker.Create<TextBox>(this, this.Elm.Child("资料日期"));
      this.z等级描述 = Invoker.Create<TextBox>(this, this.Elm.Child("等级描述"));
      this.z等级日期 = Invoker.Create<TextBox>(this, this.Elm.Child("等级日期"));
      this.z充值描述 = Invoker.Create<TextBox>(this, this.Elm.Child("充值描述"));
      this.z充值日期 = Invoker.Create<TextBox>(this, this.Elm.Child("充值日期"));
      this.z姓名 = Invoker.Create<TextBox>(this, this.Elm.Child("姓名"));
      this.z日期 = Invoker.Create<TextBox>(this, this.Elm.Child("日期"));
      this.z信息 = Invoker.Create<Sprite>(this, this.Elm.Child("信息"));
      this.z续期描述 = Invoker.Create<Sprite>(this, this.Elm.Child("续期描述"));
      this.z到期描述 = Invoker.Create<Sprite>(this, this.Elm.Child("到期描述"));
      this.z完善资料按钮 = Invoker.Create<到期Dialog.完善资料按钮Canvas>(this, this.Elm.Child("完善资料按钮"));
      this.z等级礼包按钮 = Invoker.Create<到期Dialog.等级礼包按钮Canvas>(this, this.Elm.Child("等级礼包按钮"));
      this.z立即充值 = Invoker.Create<Button>(this, this.Elm.Child("立即充值"));
      this.z礼包1 = Invoker.Create<Sprite>(this, this.Elm.Child("礼包1"));
      this.z礼包2 = Invoker.Create<Sprite>(this, this.Elm.Child("礼包2"));
      this.z礼包3 = Invoker.Create<Sprite>(this, this.Elm.Child("礼包3"));
      this.z关闭 = Invoker.Create<Button>(this, this.Elm.Child("关闭"));
    }

    public Sprite z背景;
    public Sprite z到期通知;
    public TextBox z资料描述;
    public TextBox z资料日期;
    public TextBox z等级描述;
    public TextBox z等级日期;
    public TextBox z充值描述;
    public TextBox z充值日期;
    public TextBox z姓名;
    public TextBox z日期;
    public Sprite z信息;
    public Sprite z续期描述;
    public Sprite z到期描述;
    public 到期Dialog.完善资料按钮Canvas z完善资料按钮;
    public 到期Dialog.等级礼包按钮Canvas z等级礼包按钮;
    public Button z立即充值;
    public Sprite z礼包1;
    public Sprite z礼包2;
    public Sprite z礼包3;
    public Button z关闭;

    [Serializable] public class 完善资料按钮Canvas : Canvas, IInitializeItems {
      public void InitializeItems() {
        this.z完善资料 = Invoker.Create<Button>(this, this.Elm.Child("完善资料"));
        this.z完善资料0 = Invoker.Create<Sprite>(this, this.Elm.Child("完善资料0"));
      }
      public Button z完善资料;
      public Sprite z完善资料0;
    }

    [Serializable] public class 等级礼包按钮Canvas : Canvas, IInitializeItems {
      public void InitializeItems() {
        this.z等级礼包 = Invoker.Create<Button>(this, this.Elm.Child("等级礼包"));
        this.z等级礼包0 = Invoker.Create<Sprite>(this, this.Elm.Child("等级礼包0"));
      }
      public Button z等级礼包;
      public Sprite z等级礼包0;
    }
  }
}
