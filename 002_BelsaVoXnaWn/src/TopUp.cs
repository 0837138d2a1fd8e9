/*
 * Recharge-card dialog. 启动充值界面 creates it from the TopUp layout and flies it from a given screen
 * point to the centre while it scales up. Construct shows the school name and expiry date and
 * wires an on-screen keypad. The 15-digit card password goes into three 5-character FocusTextBox
 * fields: focus moves forward automatically as each fills, and backspace moves back across them.
 * 确定 submits the joined password through Run充值 and refreshes the display on success. FocusTextBox
 * keeps one static focused box and blinks a cursor in it.
 */
namespace BelsaVo.Xna.Wn {
  using System;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using BelsaVo.Xna;

  public partial class TopUp : GsDialog, IInitializeItems {
    public Button z退格;
    public Sprite z背景;
    public Button z数字9;
    public Button z网址;
    public TextBox z月;
    public Button z数字8;
    public Button z数字7;
    public Button z数字6;
    public Button z数字5;
    public Button z数字4;
    public Button z数字3;
    public Button z数字2;
    public Button z数字1;
    public FocusTextBox z密码3;
    public Button z数字0;
    public FocusTextBox z密码1;
    public TextBox z棋院名称;
    public FocusTextBox z密码2;
    public TextBox z日;
    public Button z确定;
    public TextBox z年;
    public Button z关闭;

    /// <summary>
    /// Static, so the close animation shrinks back to the point the latest dialog was opened from.
    /// </summary>
    private static PointF StartV2 = PointF.Empty;

    public static void 启动充值界面(PointF v2) {
      StartV2 = v2;
      var q = Invoker.Create<TopUp>(GameForm.Screen, GameForm.Screen.Page.Res.LoadPnx(RK.Misc.TopUp).Root);
      const float iniScale = 0.05f;
      const float time = 0.4f;
      // Centres the dialog. For example, a screen 800 wide and a dialog 400 wide give x = (800 -
      // 400) / 2 = 200.
      q.Move(v2, new PointF((Scrn.Width - q.Width) / 2f, (Scrn.Height - q.Height) / 2f), time, null);
      // Scales from 0.05 to 1 over the same 0.4 s as the move, so the dialog grows out of the
      // start point.
      q.ScaleTo(iniScale, 1, time, null);
    }

    public void InitializeItems() {
      z背景 = Invoker.Create<Sprite>(this, this.Elm.Child("背景"));
      z确定 = Invoker.Create<Button>(this, this.Elm.Child("确定"));
      z网址 = Invoker.Create<Button>(this, this.Elm.Child("网址"));
      z密码3 = Invoker.Create<FocusTextBox>(this, this.Elm.Child("密码3"));
      z密码2 = Invoker.Create<FocusTextBox>(this, this.Elm.Child("密码2"));
      z密码1 = Invoker.Create<FocusTextBox>(this, this.Elm.Child("密码1"));
      z年 = Invoker.Create<TextBox>(this, this.Elm.Child("年"));
      z月 = Invoker.Create<TextBox>(this, this.Elm.Child("月"));
      z日 = Invoker.Create<TextBox>(this, this.Elm.Child("日"));
      z棋院名称 = Invoker.Create<TextBox>(this, this.Elm.Child("棋院名称"));
      z关闭 = Invoker.Create<Button>(this, this.Elm.Child("关闭"));
      z退格 = Invoker.Create<Button>(this, this.Elm.Child("退格"));
      z数字0 = Invoker.Create<Button>(this, this.Elm.Child("数字0"));
      z数字1 = Invoker.Create<Button>(this, this.Elm.Child("数字1"));
      z数字2 = Invoker.Create<Button>(this, this.Elm.Child("数字2"));
      z数字3 = Invoker.Create<Button>(this, this.Elm.Child("数字3"));
      z数字4 = Invoker.Create<Button>(this, this.Elm.Child("数字4"));
      z数字5 = Invoker.Create<Button>(this, this.Elm.Child("数字5"));
      z数字6 = Invoker.Create<Button>(this, this.Elm.Child("数字6"));
      z数字7 = Invoker.Create<Button>(this, this.Elm.Child("数字7"));
      z数字8 = Invoker.Create<Button>(this, this.Elm.Child("数字8"));
      z数字9 = Invoker.Create<Button>(this, this.Elm.Child("数字9"));
    }

    public override void Construct(Sprite cntr, PnxElm e) {
      base.Construct(cntr, e);


      z棋院名称.Text = WnData.Player.User.所属棋院.名称;
      z年.Text = WnData.Player.充值有效日期.Year.ToString();
      z月.Text = WnData.Player.充值有效日期.Month.ToString("00");
      z日.Text = WnData.Player.充值有效日期.Day.ToString("00");
      // An expired player cannot dismiss the dialog. Close is re-enabled only after a successful
      // recharge leaves the account unexpired.
      if ( WnData.Player.Is已过期) {
        z关闭.Enabled = false;
      }

      // Keypad digits go only into the focused box, so the first box must hold focus from the
      // start.
      z密码1.Focus();

      z数字0.Click += On数字_Click;
      z数字1.Click += On数字_Click;
      z数字2.Click += On数字_Click;
      z数字3.Click += On数字_Click;
      z数字4.Click += On数字_Click;
      z数字5.Click += On数字_Click;
      z数字6.Click += On数字_Click;
      z数字7.Click += On数字_Click;
      z数字8.Click += On数字_Click;
      z数字9.Click += On数字_Click;
      z退格.Click += On退格_Click;
      z网址.Click += a => Gbl.ConnectUrl(DzData.HttpUrl棋战队);


      z关闭.Click += z关闭_Click;
      z确定.Click += On确定按钮_Click;
    }

    /// <summary>
    /// Mirrors the opening: shrinks back to the point it was started from, then disposes.
    /// </summary>
    private void z关闭_Click(Sprite s) {
      // Dispose runs as the move's completion callback, so the dialog is removed only after it has
      // shrunk back.
      MoveTo(StartV2, 0.4f, Dispose);
      ScaleTo(0.05f, 0.4f, null);
    }

    private void On确定按钮_Click(Sprite s) {
      // In C# a null Text adds nothing to the joined string, so an unfilled box just shortens the
      // length checked below.
      string pwd = this.z密码1.Text + this.z密码2.Text + this.z密码3.Text;
      if ( pwd == null || pwd.Length != 15) {
        DialogService.Show("充值卡密码为15位数字，请确认后重新输入！");
        return;
      }
      // The button stays disabled while the request is pending and is turned back on in both
      // callbacks; on failure, that happens when the message dialog closes.
      this.z确定.Enabled = false;
      WnData.Player.Run充值(pwd, () => {
        this.z确定.Enabled = true;
        this.z棋院名称.Text = WnData.Player.User.所属棋院.名称;
        this.z年.Text = WnData.Player.充值有效日期.Year.ToString();
        this.z月.Text = WnData.Player.充值有效日期.Month.ToString("00");
        this.z日.Text = WnData.Player.充值有效日期.Day.ToString("00");
        // All three boxes are cleared after success, ready for another card.
        this.z密码3.Text = this.z密码2.Text = this.z密码1.Text = null;

        // A success panel is created from the "充值成功" child; its own 确定 button disposes it.
        var d = Invoker.Create<充值成功Canvas>(this, this.Elm.Child("充值成功"));
        d.z确定.Click += a => d.Dispose();

        z关闭.Enabled = !WnData.Player.Is已过期;
      },
        (str) => DialogService.Show(str, () => this.z确定.Enabled = true )
        );
    }

    private FocusTextBox focusTextBox {
      get {
        // Because focus is tracked in one static field, at most one FocusTextBox is focused at any
        // time.
        return Items.OfType<FocusTextBox>().FirstOrDefault(f => f.Focused);
      }
    }

    private void On数字_Click(Sprite s) {
      // The digit is the last character of the button name, e.g. "数字7" gives "7".
      var n = s.Name.Substring(s.Name.Length - 1);

      if ( this.focusTextBox == null)
        return;

      // Each box holds at most 5 characters; a null Text counts as empty, and appending to null
      // yields the digit alone.
      if ( this.focusTextBox.Text == null || this.focusTextBox.Text.Length < 5 ) {
        this.focusTextBox.Text += n;

        // A box that just reached 5 passes focus on: 密码1 to 密码2, 密码2 to 密码3; 密码3 keeps focus.
        if (this.focusTextBox.Text.Length == 5) {
          if ( this.focusTextBox.Name == "密码1")
            this.z密码2.Focus();
          else if ( this.focusTextBox.Name == "密码2")
            this.z密码3.Focus();
        }
      }
    }

    private void On退格_Click(Sprite s) {
      if ( focusTextBox == null)
        return;

      var t = this.focusTextBox.Text;
      if (t != null)
        this.focusTextBox.Text = t.Substring(0, t.Length - 1);

      // When the focused box was empty, focus moves back one box. If that box is full, its last
      // character is removed too, so one press both steps back and deletes. After Focus,
      // focusTextBox already refers to the new box.
      if (t == null) {
        if (this.focusTextBox.Name == "密码3") {
          this.z密码2.Focus();
          t = this.focusTextBox.Text;
          if (t != null && t.Length == 5) {
            this.focusTextBox.Text = t.Substring(0, t.Length - 1);
          }
        }
        else if (this.focusTextBox.Name == "密码2") {
          this.z密码1.Focus();
          t = this.focusTextBox.Text;
          if (t != null && t.Length == 5) {
            this.focusTextBox.Text = t.Substring(0, t.Length - 1);
          }
        }
      }
    }

    public class 充值成功Canvas : Canvas, IInitializeItems {
      public Sprite z背景;
      public Button z确定;

      public void InitializeItems() {
        z背景 = Invoker.Create<Sprite>(this, this.Elm.Child("背景"));
        z确定 = Invoker.Create<Button>(this, this.Elm.Child("确定"));
      }
    }

    /// <summary>
    /// A clickable password field: an inner TextBox built from a copy of this element, plus a
    /// blinking input cursor.
    /// </summary>
    public class FocusTextBox : Canvas, IClick, IMouseOn {

      private const float 显示时间 = 0.3f;
      private const float 隐藏时间 = 0.2f;

      /// <summary>
      /// Shared by all instances, so focusing any box clears the previously focused one, even in
      /// another dialog.
      /// </summary>
      private static FocusTextBox CurrFocusTextBox;

      private bool focused;
      public bool Focused {
        get { return focused; }
        private set {
          if ( focused == value)
            return;

          if (value) {
            if (CurrFocusTextBox != null) {
              // The old box's field is changed directly rather than through the setter, so
              // CurrFocusTextBox is not reset to null.
              CurrFocusTextBox.focused = false;
              CurrFocusTextBox.输入光标.Visible = false;
            }
            CurrFocusTextBox = this;
          } else {
            CurrFocusTextBox = null;
          }

          输入光标.Visible = focused = value;
          // Restarting the timer shows the cursor for a full 0.3 s after every focus change.
          t = 显示时间;
        }
      }

      private Sprite 输入光标;
      private TextBox 密码框;

      public override string Text {
        get {
          return 密码框.Text;
        }
        set {
          密码框.Text = value;
        }
      }

      public override void Construct(Sprite cntr, PnxElm e) {
        base.Construct(cntr, e);

        // The XML copy is placed at 0,0 inside this canvas, and its Type is cleared so the copy is
        // not created as the same type as this element.
        var e_text = BelsaVo.ElmBase<PnxElm.PnxDoc, PnxElm>.FromXml(((BelsaVo.SimpleElmBase)e).OuterXml);
        e_text.SetAttr("V2", "0,0");
        e_text.SetAttr("Type", null);

        密码框 = Invoker.Create(this, e_text) as TextBox;

        // The cursor comes from the container's "输入光标" child and starts hidden, 2 px from the left
        // and centred vertically.
        输入光标 = Invoker.Create(this, cntr.Elm.Child("输入光标"));
        输入光标.V2 = new PointF(2, ( this.Height - 输入光标.Height) / 2f);
        输入光标.Visible = false;
      }

      private float t = 显示时间;
      public override void Update() {
        base.Update();
        if ( Focused) {
          // Blink cycle: t counts down; on expiry the cursor toggles, staying visible 0.3 s and
          // hidden 0.2 s.
          t -= ActionManagement.ElapsedGameSeconds;
          if ( t < 0) {
            输入光标.Visible = ! 输入光标.Visible;
            t = 输入光标.Visible ? 显示时间 : 隐藏时间;
          }
          
          if ( 输入光标.Visible) {
            // The cursor follows the end of the text at MapWidth, or sits at x = 2 while the text
            // has no bitmap.
            输入光标.V2 = new PointF(密码框.Bmp == null ? 2 : 密码框.MapWidth, ( this.Height - 输入光标.Height) / 2f);
          }
        }
      }

      public void Focus() {
        this.Focused = true;
      }

      public override void OnClick() {
        base.OnClick();
        this.Focused = true;
      }
    }
  }
}
