/*
 * Adds one button to the bar for each Gift child of the product file.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wn.MainPage
{
  class 礼包栏 : Canvas
  {
    public void 创建礼包()
    {
      PkElm packets = AppData.LoadProductFile("Gift");
      int i = 0;
      礼包 elm;

      foreach (PkElm elm礼包 in packets.Child("Gift"))
      {
        elm = Invoker.Create<礼包>(this, null);
        Items.Add(elm);
        // Each button sits 60 units left of the previous one (X = 0, -60, -120…) and takes the
        // bar's Y.
        elm.X = -i * 60;
        i++;
        elm.Y = Y;
      }
    }

    class 礼包 : Button
    {
      public override void Construct(Sprite cntr, PnxElm e)
      {
        // Ignores e and builds every button from the same logo element.
        base.Construct(cntr, cntr.GetElm(RK.Misc.Logo, "进入网站"));
      }
      public enum 类型
      {
        公告,
        礼包
      }
    }
  }
}
