/*
 * Shows a two-panel banner whose halves slide in from both screen edges, reveals a content line
 * once they meet, speaks that text, then fades the banner out and runs a caller's callback. Each
 * Show overload takes its text from a different source: a page config element, a plain string or a
 * sound resource item. Each one lays out an optional serial line and builds the same completion
 * chain: speech end, a Sleep(2000) pause, a transparency fade with 1f, then Dispose and the
 * callback. The chain skips both of those steps when the page owner is already disposing.
 */
using BelsaVo;
using System;
using System.Drawing;

namespace BelsaVo.Xna.Wn
{
  public class BeginDialog : GsDialog, IClick, IMouseOn
  {
    private Sprite dlgLeft;
    private Sprite dlgRight;
    private TextBox 系列文字;
    private TextBox 内容文字;
    private float time;

    public static void Show(Canvas cntr, Action callback)
    {
      // Finds the Title child of the config node named BeginDialog; the serial falls back to the
      // Title's parent attribute when Title has none of its own.
      PageConfigElm child = Gbl.MainPage.Snd.Root.FindChild((Func<PageConfigElm, bool>) (i => i.NodeName == "BeginDialog"))["Title"];
      string str1 = child.HasAttr("Serial") ? child.Attr("Serial") : child.ParentAttr("Serial");
      string str2 = child.Attr("Text");
      // With no Text there is nothing to show or speak, so no dialog is created and the callback
      // runs at once.
      if (str2 == null)
      {
        Gbl.Call(callback);
      }
      else
      {
        BeginDialog dlg = new BeginDialog(cntr, str2);
        // Without a serial line the content text moves up 20 into the freed space.
        if (str1 == null)
          dlg.内容文字.Y -= 20f;
        else
          dlg.显示系列内容(str1);
        Action action = (Action) (() => dlg.Sleep(2000, (Action) (() => new Display渐显Manager((Sprite) dlg, Display渐显Type.透明渐隐, 1f, (Action) (() =>
        {
          if (cntr.Page.Owner.IsDisposing)
            return;
          dlg.Dispose();
          Gbl.Call(callback);
        })))));
        // An RK attribute makes the element speak through its own resource; otherwise the plain
        // text is spoken.
        if (child.HasAttr("RK"))
          Gbl.MainPage.Snd.Speak(child, action);
        else
          Gbl.MainPage.Snd.SpeakText(str2, action);
      }
    }

    public static void Show(Canvas cntr, string serial, string msg, Action callback)
    {
      BeginDialog dlg = new BeginDialog(cntr, msg);
      BelsaVo.SpeechManager speech = new BelsaVo.SpeechManager(msg);
      if (serial == null)
        dlg.内容文字.Y -= 20f;
      else
        dlg.显示系列内容(serial);
      // A click stops the speech, but only once the content text is visible, that is, after the
      // slide-in has finished.
      dlg.Click += (Action<Sprite>) (a =>
      {
        if (!dlg.内容文字.Visible || !speech.IsPlaying)
          return;
        speech.Stop();
      });
      Action action = (Action) (() => dlg.Sleep(2000, (Action) (() => new Display渐显Manager((Sprite) dlg, Display渐显Type.透明渐隐, 1f, (Action) (() =>
      {
        if (cntr.Page.Owner.IsDisposing)
          return;
        dlg.Dispose();
        Gbl.Call(callback);
      })))));
      speech.Play(action);
    }

    public static void Show(Canvas cntr, string serial, ResSndItem snd, Action callback)
    {
      string s = snd.ResElm.Attr("Text");
      if (s == null)
      {
        Gbl.Call(callback);
      }
      else
      {
        BeginDialog dlg = new BeginDialog(cntr, s);
        if (serial == null)
          dlg.内容文字.Y -= 20f;
        else
          dlg.显示系列内容(serial);
        Action action = (Action) (() => dlg.Sleep(2000, (Action) (() => new Display渐显Manager((Sprite) dlg, Display渐显Type.透明渐隐, 1f, (Action) (() =>
        {
          if (dlg.Page.Owner.IsDisposing)
            return;
          dlg.Dispose();
          Gbl.Call(callback);
        })))));
        cntr.Page.Snd.SpeakItem(snd, action);
      }
    }

    public override void Dispose()
    {
      base.Dispose();
      // Stops main-page sound so a dialog disposed mid-speech does not keep talking.
      Gbl.MainPage.Snd.Stop();
    }

    public BeginDialog(Canvas cntr, PageConfigElm e)
    {
      // time is the slide duration that 显示效果 reads, so it is set before that call.
      this.time = 0.8f;
      this.Construct(cntr, cntr.GetElm(RK.Dialog.BeginDialog, null));
      this.Y = 205f;
      this.dlgLeft = this["左"];
      this.dlgRight = this["右"];
      string text = e.Attr("Text");
      this.系列文字 = (TextBox) this["系列文字"];
      this.内容文字 = (TextBox) this["内容文字"];
      // Text over 20 characters is split onto a second line after the 20th character.
      if (text.Length > 20)
        text = text.Substring(0, 20) + "\r\n" + text.Substring(20);
      this.内容文字.Text = text;
      this.内容文字.Visible = false;
      this.显示效果();
      SndDoc snd = Gbl.MainPage.Snd;
      // This form removes itself with no callback: once the element's speech ends, it fades out
      // and disposes.
      snd.Speak(e, (Action) (() => new Display渐显Manager(this, Display渐显Type.透明渐隐, 1f, (Action) (() => this.Dispose()))));
    }

    private BeginDialog(Canvas cntr, string text)
    {
      this.time = 0.8f;
      this.Construct(cntr, cntr.GetElm(RK.Dialog.BeginDialog, null));
      this.Y = 205f;
      this.dlgLeft = this["左"];
      this.dlgRight = this["右"];
      this.系列文字 = (TextBox) this["系列文字"];
      this.内容文字 = (TextBox) this["内容文字"];
      this.显示文字内容(text);
      // Content stays hidden until the right panel finishes sliding in.
      this.内容文字.Visible = false;
      this.显示效果();
    }

    private void 显示系列内容(string text)
    {
      // Serials longer than 20 characters are centred and set in LargeBold.
      if (text.Length > 20)
      {
        this.系列文字.AlignType = BelsaVo.TextAlignType.中间;
        this.系列文字.Font = Fonts.LargeBold;
      }
      this.系列文字.Text = text;
    }

    private void 显示文字内容(string text)
    {
      // Font choice depends on length. Over 30 characters uses XLarge with glow 4. Up to 6
      // characters is spaced out first. The rest use 48px bold if the spaced text has at most 12
      // characters, else 36px. For example, 2 characters become 4 and get 48px, while 20
      // characters get 36px.
      if (text.Length > 30)
      {
        this.内容文字.Font = Fonts.XLarge;
        this.内容文字.OuterGlowWidth = 4;
      }
      else
      {
        if (text.Length <= 6)
          text = this.字距加空格(text);
        this.内容文字.Font = new Font("黑体", text.Length <= 12 ? 48f : 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
      }
      this.内容文字.Text = text;
      TextBox textBox = this.内容文字;
      // Centres the text vertically by shifting it half the gap between DisplayRange.Y and the
      // rendered MapHeight; for example, 100 and 48 move it down 26.
      textBox.Y = textBox.Y + (float) (((double) this.内容文字.DisplayRange.Y - (double) this.内容文字.MapHeight) / 2.0);
    }

    private string 字距加空格(string text)
    {
      // A separator goes before every character except the first: one space for 4 or more
      // characters, two for 3 or fewer, so "ABC" becomes "A  B  C" and "ABCD" becomes "A B C D".
      // An empty input yields null.
      string str = null;
      foreach (char ch in text)
      {
        if (str != null)
          str += text.Length > 3 ? " " : "  ";
        str += ch.ToString();
      }
      return str;
    }

    private void 显示效果()
    {
      // The left half slides from half a screen past the left edge to x 0, and the right half from
      // the right edge to mid-screen, so they meet at the centre.
      this.dlgLeft.Move(new PointF((float) (-Scrn.Width / 2), 0.0f), new PointF(0.0f, 0.0f), this.time, (Action) null);
      this.dlgRight.Move(new PointF((float) Scrn.Width, 0.0f), new PointF((float) (Scrn.Width / 2), 0.0f), this.time, (Action) (() => this.内容文字.Visible = true));
    }
  }
}
