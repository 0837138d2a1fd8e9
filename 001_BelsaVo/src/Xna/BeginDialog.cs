/*
 * Shows an intro banner in which two side sprites slide in, then a series line and the content
 * text appear. The first and third Show return the callback at once, with no dialog, when the text
 * is missing. Otherwise, each Show builds the dialog and speaks a config element, the message, or
 * a given sound item. On completion it sleeps 2000, fades the dialog out, disposes it and calls
 * the callback, unless the page owner is disposing. Disposing also stops the main page's sound.
 */
using System;
using System.Drawing;

namespace BelsaVo.Xna
{
  public class BeginDialog : GsDialog, IClick, IMouseOn
  {
    public static void Show(Canvas cntr, Action callback)
    {
      // Reads the Title child of the BeginDialog config node, and Serial falls back to the
      // parent's attribute.
      PageConfigElm e = BelsaVo.Gbl.MainPage.Snd.Root.FindChild(i => i.NodeName == "BeginDialog")["Title"];
      string s = e.HasAttr("Serial") ? e.Attr("Serial") : e.ParentAttr("Serial");
      string c = e.Attr("Text");
      if (c == null)
      {
        BelsaVo.Gbl.Call(callback);
        return;
      }
      BeginDialog dlg = new BeginDialog(cntr, c);
      if (s == null)
        dlg.内容文字.Y -= 20;
      else
        dlg.显示系列内容(s);
      Action a = () =>
        dlg.Sleep(2000, () =>
        {
          new Display渐显Manager(dlg, Display渐显Type.透明渐隐, 1f, () =>
          {
            // Skips disposal and the callback while the page owner is itself disposing.
            if (!cntr.Page.Owner.IsDisposing)
            {
              dlg.Dispose();
              BelsaVo.Gbl.Call(callback);
            }
          });
        });
      // With an RK attribute the element itself is spoken; otherwise its Text goes through
      // SpeakText.
      if (e.HasAttr("RK"))
        BelsaVo.Gbl.MainPage.Snd.Speak(e, a);
      else
        BelsaVo.Gbl.MainPage.Snd.SpeakText(c, a);
    }
    public static void Show(Canvas cntr, string serial, string msg, Action callback)
    {
      BeginDialog dlg = new BeginDialog(cntr, msg);
      if (serial == null)
        dlg.内容文字.Y -= 20;
      else
        dlg.显示系列内容(serial);
      // A click while the text is shown and narration plays stops the speaker.
      dlg.Click += (a) =>
      {
        if (dlg.内容文字.Visible && cntr.Page.Snd.Speaker.IsPlaying)
          cntr.Page.Snd.Speaker.Stop();
      };
      Action cb = () =>
        dlg.Sleep(2000, () =>
        {
          new Display渐显Manager(dlg, Display渐显Type.透明渐隐, 1f, () =>
          {
            if (!cntr.Page.Owner.IsDisposing)
            {
              dlg.Dispose();
              BelsaVo.Gbl.Call(callback);
            }
          });
        });
      cntr.Page.Snd.Speak(msg, cb);
    }
    public static void Show(Canvas cntr, string serial, ResSndItem snd, Action callback)
    {
      string c = snd.ResElm.Attr("Text");
      if (c == null)
      {
        BelsaVo.Gbl.Call(callback);
        return;
      }
      BeginDialog dlg = new BeginDialog(cntr, c);
      if (serial == null)
        dlg.内容文字.Y -= 20;
      else
        dlg.显示系列内容(serial);
      Action a = () =>
        dlg.Sleep(2000, () =>
        {
          new Display渐显Manager(dlg, Display渐显Type.透明渐隐, 1f, () =>
          {
            if(!dlg.Page.Owner.IsDisposing)
            {
              dlg.Dispose();
              BelsaVo.Gbl.Call(callback);
            }
          });
        });
      cntr.Page.Snd.SpeakItem(snd, a);
    }
    public override void Dispose()
    {
      // Also stops the main page's sound, so narration does not outlive the banner.
      base.Dispose();
      BelsaVo.Gbl.MainPage.Snd.Stop();
    }
    float time = 0.8f;
    Sprite dlgLeft, dlgRight;
    TextBox 系列文字, 内容文字;
    /// <summary>
    /// Breaks text longer than 20 characters after the 20th with CRLF, narrates the element, and
    /// then fades and disposes itself with no callback.
    /// </summary>
    public BeginDialog(Canvas cntr, PageConfigElm e)
    {
      Construct(cntr, cntr.GetElm((ResKey)"Dialog.BeginDialog", null));
      Y = 205;
      dlgLeft = this["左"];
      dlgRight = this["右"];
      string text = e.Attr("Text");
      系列文字 = (TextBox)this["系列文字"];
      内容文字 = (TextBox)this["内容文字"];
      if (text.Length > 20)
        text = text.Substring(0, 20) + "\r\n" + text.Substring(20);
      内容文字.Text = text;
      内容文字.Visible = false;
      显示效果();
      BelsaVo.Gbl.MainPage.Snd.Speak(e, () => new Display渐显Manager(this, Display渐显Type.透明渐隐,
        1f, () => Dispose()));
    }
    BeginDialog(Canvas cntr, string text)
    {
      Construct(cntr, cntr.GetElm((ResKey)"Dialog.BeginDialog", null));
      Y = 205;
      dlgLeft = this["左"];
      dlgRight = this["右"];
      系列文字 = (TextBox)this["系列文字"];
      内容文字 = (TextBox)this["内容文字"];
      显示文字内容(text);
      内容文字.Visible = false;
      显示效果();
    }
    void 显示系列内容(string text)
    {
      if (text.Length > 20)
      {
        系列文字.AlignType = TextAlignType.中间自动缩小;
        系列文字.Font = Fonts.LargeBold;
      }
      系列文字.Text = text;
    }
    void 显示文字内容(string text)
    {
      // Text over 20 characters gets the XLarge font, a break after character 20 and a glow of 4.
      // Shorter text of up to 6 characters is spaced out first, then gets 48 px bold if 12 or
      // fewer characters remain, otherwise 36: "ABCD" becomes "A B C D" (7 characters), so 48.
      if (text.Length > 20)
      {
        内容文字.Font = Fonts.XLarge;
        text = text.Substring(0, 20) + "\r\n" + text.Substring(20);
        内容文字.OuterGlowWidth = 4;
      }
      else
      {
        if (text.Length <= 6)
          text = 字距加空格(text);
        float wid = text.Length <= 12 ? 48 : 36;
        内容文字.Font = new Font("黑体", wid, FontStyle.Bold, GraphicsUnit.Pixel);
      }
      内容文字.Text = text;
    }
    /// <summary>
    /// Joins the characters with one space when the text has more than 3 characters and with two
    /// otherwise, so "ABC" becomes "A  B  C"; empty text returns null.
    /// </summary>
    string 字距加空格(string text)
    {
      string _return = null;
      foreach (char ch in text)
      {
        if (_return != null)
          _return += text.Length > 3 ? " " : "  ";
        _return += ch.ToString();
      }
      return _return;
    }
    void 显示效果()
    {
      // The left sprite slides in from half a screen off the left to the origin and the right one
      // from the right edge to its configured V2, both over time; the content text appears only
      // when the right slide finishes.
      dlgLeft.Move(new PointF(-Scrn.Width / 2, 0), new PointF(0, 0), time, null);
      dlgRight.Move(new PointF(Scrn.Width, 0), dlgRight.Elm.V2, time, () => { 内容文字.Visible = true; });
    }
  }
}
