/*
 * Puts the user's school logo on screen and opens a website when it is clicked.
 * LogoWithoutBackground swaps in the school icon once it has loaded, and its Click calls
 * Logo.RunClick. RunClick opens the school's site if one is set, otherwise a built-in fallback
 * URL.
 */
namespace BelsaVo.Xna.Wn {
  using System.Drawing;

  public class LogoWithoutBackground : Button {

    public override void Construct(Sprite cntr, BelsaVo.PnxElm e) {
      base.Construct(cntr, cntr.GetElm(RK.Misc.Logo, "进入网站").Merge(e));

      // The icon loads through a callback, so until it arrives bmpNormal stays null and OnDraw
      // keeps the element's own bitmap.
      Page.Res.Load<ResBmpItem>(User.Info.所属棋院.r图标, (ResBmpItem bmp) => bmpNormal = bmp.Data);

      this.Click += a => Logo.RunClick();
    }

    public override void OnDraw(ScrnData sd) {
      // The school icon is skipped while hovered, so the base hover image still shows.
      if ( bmpNormal != null && !MouseOn) {
        sd.Bmp = bmpNormal;
      }
      base.OnDraw(sd);
    }

    private Bitmap bmpNormal;
  }

  public class Logo : Canvas {
    public static void RunClick() {

      string url = User.Info.所属棋院.网站;
      if ( url == null)
        url = User.Info.Is学生 ? DzData.Url棋战队 : DzData.Url棋友会;
      // Only the two built-in fallback URLs get a trailing slash; a school's own site is passed on
      // unchanged.
      if ( url == DzData.Url棋战队 || url == DzData.Url棋友会) {
        if (!url.EndsWith("/"))
          url += "/";
      }
      Gbl.ConnectUrl(url);
    }

    public bool ShowBackground {
      get { return this["边框"].Visible; }
      set { this["边框"].Visible = value; }
    }

    public override void Construct(Sprite cntr, PnxElm e) {
      base.Construct(cntr, cntr.GetElm((ResKey)"Misc.Logo", null).Merge(e));
      this.DrawOrder = 100;
    }
  }
}
