/*
 * Exposes one card's static definition read from element attributes, and derives its price,
 * prerequisite text and affordability from them. 依赖 parses the Depend attribute into a name list:
 * its 金币 and 钻石 entries are costs, and every other key is a card that must already be owned. 价格
 * merges those costs into the 价格 attribute. Is允许购买 checks each Depend entry against WnData.Player.
 */
using System;

using BelsaVo;

namespace BelsaVo.Xna.Wn
{
  public class CardInfo : ElmBase<CardInfo>
  {
    public enum ClassType
    {
      新手,
      启蒙,
      入门,
      初级,
      中级,
      高级,
      精英
    };
    public enum SubClassType
    {
      套装,
      棋具
    };
    public enum ObtainType
    {
      购买,
      任务,
      奖励,
      随机
    };

    public string 名称 { get => Key; }
    public ClassType 分类 { get => Enum<ClassType>("分类"); }
    public SubClassType 子分类 { get => Enum<SubClassType>("子分类"); }
    public NameList 依赖 { get => new NameList(Attr("Depend")); }     // 兑换所需要的物品
    public ObtainType 获得途径 { get => Enum<ObtainType>("获得途径"); }     // 购买、奖励

    public class Price : NameList
    {
      public Price(string val) : base(val) { }
      public override string ToString()
      {
        return "金币=" + 金币 + ",钻石=" + 钻石;
      }
      private int _金币;
      private int _钻石;
      /// <summary>
      /// When the 价格 attribute gives a positive amount, that amount wins; otherwise the value
      /// copied in from Depend is returned.
      /// </summary>
      public int 金币 { get => Int("金币") > 0 ? Int("金币") : _金币; set => _金币 = value; }
      public int 钻石 { get => Int("钻石") > 0 ? Int("钻石") : _钻石; set => _钻石 = value; }
    }
    private Price _价格;
    public Price 价格
    {
      get
      {
        // A new Price is built on every read, so both attributes are parsed again each time and
        // nothing is cached between reads.
        _价格 = new Price(Attr("价格"));
        foreach (string key in 依赖.Keys)
        {
          switch (key)
          {
            case "金币":
              _价格.金币 = 依赖.Int(key);
              break;
            case "钻石":
              _价格.钻石 = 依赖.Int(key);
              break;
          }
        }
        return _价格;
      }
    }
    public string 效果 => Attr("效果");
    public int 增加智慧 => Int("增加智慧");
    public ResKey 图标 => (ResKey)Attr("r图标");

    public string 返回价格()
    {
      // Stays null when neither cost is positive.
      string msg = null;
      if (价格.金币 > 0)
      {
        msg += 价格.金币;
      }
      if (价格.钻石 > 0)
      {
        msg += 价格.钻石;
      }

      return msg;
    }

    public string 返回价值单位()
    {
      // Returns 钻石 whenever the gold cost is zero or below, even if the diamond cost is also zero.
      if (价格.金币 <= 0) return "钻石";
      return "金币";
    }

    public static CardInfo.ClassType 分类转换(string type)
    {
      // Enum.Parse throws for null or for a name that is not a ClassType member.
      return (CardInfo.ClassType)System.Enum.Parse(typeof(CardInfo.ClassType), type);
    }

    public override string ToString()
    {
      return 名称 + ",分类=" + 分类 + ",价格={" + 价格 + "}"; ;
    }

    /// <summary>
    /// 依赖的卡片
    /// </summary>
    public string 依赖的卡片
    {
      get
      {
        // Each non-currency key adds a line; the result is null when Depend lists only currencies
        // or nothing.
        string msg = null; ;
        foreach (string key in 依赖.Keys)
        {
          if (key != "金币" && key != "钻石")
            msg += "拥有 " + key + "；" + System.Environment.NewLine;
        }
        return msg;
      }
    }

    // 能否购买该卡片
    public bool Is允许购买
    {
      get
      {
        // Starts true, so an empty Depend list allows the purchase.
        bool res = true;
        int 额度;
        foreach (string key in 依赖.Keys)
        {
          switch (key)
          {
            case "金币":
              额度 = 依赖.Int(key);
              // A cost equal to the player's balance still passes; only a cost above the balance
              // fails.
              res = res && !(额度 > Wn.WnData.Player.金币);
              break;
            case "钻石":
              额度 = 依赖.Int(key);
              res = res && !(额度 > Wn.WnData.Player.钻石);
              break;
            default:
              // Any other key is a card that the player must hold.
              res = res && Wn.WnData.Player.存在卡片(key);
              break;
          }
        }
        return res;
      }
    }
  }
}
