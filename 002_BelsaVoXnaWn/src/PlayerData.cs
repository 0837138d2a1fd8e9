/*
 * Holds the logged-in player's level, currencies, dates, cards, tasks and gift state, which
 * GetFromPacket fills from a server packet. Each Run method builds request data, often a cloned
 * card list from 拥有卡片.添加卡片, and sends it through WnData.So. Its success callback either reloads
 * every field from the returned o玩家数据 packet or applies a Prize locally through 更新玩家数据. It then
 * fires PrizeDataChanged, DependDataChanged or SchoolDataChanged through Gbl.Call. The shared
 * flags Global.Is提交任务 and Global.Is提交日常任务 link daily, system and school task submissions.
 */
using System;

using BelsaVo;

namespace BelsaVo.Xna.Wn
{
  using Wf = BelsaVo.Wf;
  using Wq=BelsaVo.Wq;

  public class PlayerData : IPacketData
  {
    public HumanUserInfo User { get => BelsaVo.User.Info; }
    public string Name { get => User.Name; }

    public int 等级 { get; private set; }
    public int 经验 { get; private set; } = 0;
    public bool Is未评测 => User.Is未评测;

    public int 等级分
    {
      get => User.等级分;
      set => User.等级分 = value;
    }
    public Wq.Rank 棋力 => Wq.Rank.From等级分(等级分);
    public string 棋力名称 => (棋力.DispMsg ?? "学员");
    public int 金币 { get; private set; }
    public int 钻石 { get; private set; }
    public DateTime 登录时间 { get; private set; }
    public DateTime 注册时间 { get; private set; }
    public DateTime 充值有效日期 { get; private set; }
    /// <summary>
    /// Counts from the login date with its time dropped. For example, an expiry at 00:00 on the
    /// 10th and a login at 15:00 on the 8th give 2; an expiry before the login date gives a
    /// negative value, which makes Is已过期 true.
    /// </summary>
    public int 剩余天数 { get => (充值有效日期 - 登录时间.Date).Days; }
    public bool Is已过期 { get => 剩余天数 < 0; }
    public CardManager 拥有卡片;
    public SysTaskManager 系统任务;
    public DailyTaskManager 日常任务;
    public GsList<SchoolTask> 学校任务;
    public SchoolTask 正在进行的学校任务 { get; set; }
    public bool Is参赛;
    public Match比赛信息 比赛信息;
    public Gift 礼包;

    public bool 存在卡片(string 名称)
    {
      // Matches by name only; 数量 and 状态 are not checked.
      return 拥有卡片.Find(card => { return card.名称 == 名称; }) != null;
    }

    // IPacketData=============================
    public void GetFromPacket(PkElm rv)
    {
      等级 = rv.Int("i等级");
      经验 = rv.Int("i经验");
      金币 = rv.Int("i金币");
      钻石 = rv.Int("i钻石");
      Is参赛 = rv.Bool("Is参赛");
      // DateTime.Parse throws when the attribute is missing or malformed. A missing login time
      // falls back to the expiry date, and a missing registration time falls back to the login
      // time.
      充值有效日期 = DateTime.Parse(rv.Attr("充值有效日期"));
      登录时间 = rv.HasAttr("登录时间") ? DateTime.Parse(rv.Attr("登录时间")) : 充值有效日期;
      注册时间 = rv.HasAttr("注册时间") ? DateTime.Parse(rv.Attr("注册时间")) : 登录时间;
      // Cards, system tasks and gift state are replaced only for a logged-in user; otherwise they
      // keep their earlier values.
      if (BelsaVo.User.Is已登录)
      {
        拥有卡片 = rv.CreateOrEmpty<CardManager>("l拥有卡片");


        系统任务 = rv.CreateOrEmpty<SysTaskManager>("l系统任务");
        // Without an o礼包 attribute, an empty Gift element stands in, so later gift claims have
        // state to update.
        礼包 = rv.HasAttr("o礼包") ? rv.AttrObj("o礼包").ConvertTo<Gift>() : Gift.CreateAsEmpty("Gift");
      }
    }

    // 对弈结束，更新玩家数据=============
    public void 更新玩家数据(Prize prize)
    {
      int 增加的经验 = prize.经验;
      int 增加的等级 = 0;
      // On a level-up the prize's experience is dropped and 经验 is reset. For example, 经验 80 with a
      // prize of 30 gives an increment of -80, which leaves 0 and adds 1 to 等级.
      if (prize.Is等级提升)
      {
        增加的经验 = -经验;
        增加的等级 = 1;
      }

      经验 += 增加的经验;
      等级 += 增加的等级;
      金币 += prize.金币;
      钻石 += prize.钻石;
      // Writes through to User.等级分.
      等级分 += prize.等级分;
    }
    // 提交数据到服务器端=================
    private bool 处理提交数据错误()
    {
      if (Wf.Gbl.ShowRetryCancel(SU.由于网络的原因_目前无法提交数据_需要重试提交数据吗))
      {
        return true;
      }
      else
      {
        GameForm.Screen.Page.Error(SU.由于网络的原因_目前无法提交数据);
        return false;
      }
    }
    public void Run更新玩家等级分(int delta等级分, Action callbackIfSuccess)
    {
      // Applies only the rating change locally, with no server query.
      Prize 奖励 = new Prize("等级分:" + delta等级分);
      更新玩家数据(奖励);
      Gbl.Call(PrizeDataChanged, 奖励, callbackIfSuccess);
    }
    public void Run调整数据(Prize prize, Action callbackIfSuccess)
    {
      WnData.So.Query调整数据(null, prize,
        delegate (WnData.Pk调整数据 rv)
        {
          更新玩家数据(prize);
          Gbl.Call(PrizeDataChanged, prize, callbackIfSuccess);
        },
        null);
    }
    // 对局结束，提交数据=================
    public void Run对弈结束调整数据(Prize prize, int delta等级分, Action callbackIfSuccess)
    {
      // Clearing this flag makes the next system or school task submission take its else branch
      // and set Global.Is提交任务.
      Global.Is提交日常任务 = false;
      if (prize == null)
      {
        // With no prize, only the rating change is applied locally and nothing is sent.
        prize = new Prize("等级分:" + delta等级分);
        更新玩家数据(prize);
        Gbl.Call(PrizeDataChanged, prize, callbackIfSuccess);
        return;
      }

      WnData.So.Query调整数据(null, prize,
        delegate (WnData.Pk调整数据 rv)
        {
          // The server gets the prize without the rating. Once the query succeeds, the prize is
          // rebuilt from its string form with ",等级分:" and the delta appended, so the local update
          // and the listeners see both.
          prize = new Prize(prize + ",等级分:" + delta等级分);
          更新玩家数据(prize);
          Gbl.Call(PrizeDataChanged, prize, callbackIfSuccess);
        },
        null);
    }

    public void Run提交系统任务(SysTask task, Action callbackIfSuccess, Action<string> callbackIfFail = null)
    {
      PkList param完成任务 = 系统任务.CreateSource完成任务(task);
      // Gets null when the task rewards no card.
      PkList param添加卡片 = 拥有卡片.添加卡片(task.奖励.卡片);
      // 日常任务和学校任务一起提交数据，因为以下字段重置会导致“道馆挑战”任务奖励信息丢失
      if (Global.Is提交日常任务)
      {
        // After a daily task, both flags are reset here. Otherwise Is提交任务 stays true until the
        // success callback clears it, and it is not cleared when the query fails.
        Global.Is提交任务 = Global.Is提交日常任务 = false;
      }
      else
      {
        Global.Is提交任务 = true;
      }
      WnData.So.Query提交系统任务(
        task.Name, param完成任务, task.奖励, param添加卡片,
        delegate (WnData.Pk提交系统任务 rv)
        {
          // Reloads the whole player from the server's data instead of adding the reward locally.
          GetFromPacket(rv.AttrObj("o玩家数据"));
          Gbl.Call(PrizeDataChanged, task.奖励, callbackIfSuccess);
          Global.Is提交任务 = false;
        },
        callbackIfFail);
    }
    public void Run购买卡片(string name, int 数量, Action callbackIfSuccess)
    {
      CardInfo cc = WnData.CardRoot.Child(name);
      if (cc == null)
      {
        throw Gbl.Exception("非法卡片名称：" + name);
      }
      // Checks the local balances before sending; on a shortfall it shows an error and sends
      // nothing.
      if (金币 < cc.价格.金币)
      {
        Gbl.Error("金币不足！");
        return;
      }
      if (钻石 < cc.价格.钻石)
      {
        Gbl.Error("钻石不足！");
        return;
      }
      PkList param添加卡片 = 拥有卡片.添加卡片(name);
      int 让利 = cc.价格.钻石;
      if (钻石 < 让利)
      {
        让利 -=  钻石;
      }
      // On success the player is reloaded, and the card's Depend list goes to DependDataChanged.
      WnData.So.Query购买卡片(param添加卡片, cc.价格.金币, 让利,
        delegate (WnData.Pk购买卡片 rv)
        {
          GetFromPacket(rv.AttrObj("o玩家数据"));
          Gbl.Call(DependDataChanged, cc.依赖, callbackIfSuccess);
        },
        null);
    }

    // 充值
    public void Run充值(string pw, Action callbackIfSuccess, Action<string> callbackIfFail = null)
    {
      WnData.So.Query充值(pw, User.DzID,
        delegate (WnData.Pk充值 rv)
        {
          Prize prize = null;
          // Taken before GetFromPacket overwrites 钻石. For example, holding 50 with 150 in the
          // packet gives the prize "钻石:100"; a zero difference leaves the prize null.
          int 钻石Delta = rv.AttrObj("o玩家数据").Int("i钻石") - 钻石;
          if (钻石Delta != 0)
          {
            prize = new Prize("钻石:" + 钻石Delta);
          }
          GetFromPacket(rv.AttrObj("o玩家数据"));
          // The school changes only when the packet names one that differs from the current
          // school.
          if (rv.所属棋院 != null && User.所属棋院 != rv.所属棋院)
          {
            User.所属棋院 = rv.所属棋院;
            Gbl.Call(SchoolDataChanged);
          }
          Gbl.Call(PrizeDataChanged, prize, callbackIfSuccess);
        },
        callbackIfFail);
    }

    public void Run提交日常任务(DailyTask task, Action callbackIfSuccess)
    {
      if (task == null) return;
      // Results are saved first so that task.结果 holds them when the query is sent.
      task.保存任务完成结果();
      PkList param添加卡片 = 拥有卡片.添加卡片(task.奖励.卡片);
      // Set so that a following system or school submission resets both flags instead of setting
      // Is提交任务.
      Global.Is提交日常任务 = true;
      WnData.So.Query提交日常任务(
          System.Convert.ToInt32(task.ID),
          task.结果,
          task.奖励,
          param添加卡片,
          rv =>
          {
            GetFromPacket(rv.AttrObj("o玩家数据"));
            WnData.Player.日常任务 = rv.CreateOrEmpty<DailyTaskManager>("l日常任务");
            Gbl.Call(PrizeDataChanged, task.奖励, callbackIfSuccess);
          }
        , null);
    }
    // 提交学校任务
    public void Run提交学校任务(SchoolTask task, Action callbackIfSuccess)
    {
      PkList param添加卡片 = 拥有卡片.添加卡片(task.奖励.卡片);
      // 日常任务和学校任务一起提交数据，因为以下字段重置会导致“道馆挑战”任务奖励信息丢失
      if (Global.Is提交日常任务)
      {
        Global.Is提交任务 = Global.Is提交日常任务 = false;
      }
      else
      {
        Global.Is提交任务 = true;
      }
      WnData.So.Query提交学校任务(
          task.ID,
          task.结果,
          task.奖励,
          param添加卡片,
          rv =>
          {
            GetFromPacket(rv.AttrObj("o玩家数据"));
            // A null school task list becomes an empty one, and the current school task is
            // cleared.
            WnData.Player.学校任务 = rv.学校任务 ?? new GsList<SchoolTask>();
            WnData.Player.正在进行的学校任务 = null;
            Gbl.Call(PrizeDataChanged, task.奖励, callbackIfSuccess);
            Global.Is提交任务 = false;
          }
        , null);
    }

    // 获取比赛信息
    public void Run获取比赛信息(Action callbackIfSuccess)
    {
      WnData.So.Query获取比赛信息(
          rv =>
          {
            比赛信息 = rv.Create<Match比赛信息>("o参赛信息");
            Gbl.Call(callbackIfSuccess);
          },
          null
      );
    }

    // 领取礼包
    public void Run完善资料(Action callbackIfSuccess, Action callbackIfFail = null)
    {
      // The flag is set on the local gift before cloning, so the sent gift state carries it; it
      // stays set even if the request fails.
      礼包.Is已完善资料 = true;
      PkElm 奖励 = Gift.创建奖励Elm(GiftType.完善资料);
      WnData.So.Query领取礼包(礼包.Clone<PkElm>(), 奖励,
        rv =>
        {
          // The reload and PrizeDataChanged are passed to GiftDialog as its action rather than run
          // here.
          new BelsaVo.Xna.Wn.PlayerInfo.GiftDialog(Wn.GameForm.Screen, GiftType.完善资料,
            () =>
            {
              GetFromPacket(rv.AttrObj("o玩家数据"));
              if (Wn.GameForm.Screen.PlayerInfo != null)
              {
                Wn.GameForm.Screen.PlayerInfo.z角色数据框.z姓名.Text = Wn.WnData.Player.Name;
              }
              Gbl.Call(PrizeDataChanged, Gift.创建Prize(GiftType.完善资料), null);
              // The gift added no days while still expired: the expiry notice again, as MainPage.Layout.Initialize shows it.
              if (Is已过期) 到期Dialog.创建到期通知();
            }
          );
        }, a =>
        {
          // The failure message a is dropped; only the caller's callback runs.
          Gbl.Call(callbackIfFail);
        });
    }
    public void Run领取等级礼包(Action callbackIfSuccess, Action callbackIfFail = null)
    {
      // Needs five levels beyond the last claim. For example, with 已领取等级 5 a player at 等级 9 is
      // refused (10 > 9), while one at 等级 10 passes and 已领取等级 becomes 10.
      if (礼包.已领取等级 + 5 > 等级)
      {
        Gbl.Prompt("等级礼包领取失败，当前等级不符合领取条件！");
        return;
      }
      礼包.已领取等级 += 5;
      PkElm 奖励 = Gift.创建奖励Elm(GiftType.等级礼包);

      WnData.So.Query领取礼包(礼包.Clone<PkElm>(), 奖励,
        rv =>
        {
          new BelsaVo.Xna.Wn.PlayerInfo.GiftDialog(Wn.GameForm.Screen, GiftType.等级礼包,
            () =>
            {
              GetFromPacket(rv.AttrObj("o玩家数据"));
              Gbl.Call(PrizeDataChanged, Gift.创建Prize(GiftType.等级礼包), null);
              if (Is已过期) 到期Dialog.创建到期通知();
            }
          );
        }, a =>
        {
          Gbl.Call(callbackIfFail);
        });
    }
    public void Run领取新手礼包(Action callbackIfSuccess, Action callbackIfFail = null)
    {
      // A second claim is refused locally before any query.
      if (礼包.Is已领取新手礼包)
      {
        Gbl.Prompt("新手礼包已领取！");
        return;
      }
      礼包.Is已领取新手礼包 = true;
      PkElm 奖励 = Gift.创建奖励Elm(GiftType.新手礼包);

      WnData.So.Query领取礼包(礼包.Clone<PkElm>(), 奖励, rv =>
      {
        new BelsaVo.Xna.Wn.PlayerInfo.GiftDialog(Wn.GameForm.Screen, GiftType.新手礼包,
          () =>
          {
            GetFromPacket(rv.AttrObj("o玩家数据"));
            Gbl.Call(PrizeDataChanged, Gift.创建Prize(GiftType.新手礼包), null);
          }
        );
      }, a =>
      {
        Gbl.Call(callbackIfFail);
      });
    }
    // 新手礼包_卡片
    public void Run领取新手礼包_卡片(Action callbackIfSuccess, Action callbackIfFail = null)
    {
      if (礼包.Is已领取新手礼包)
      {
        Gbl.Prompt("新手礼包已领取！");
        return;
      }
      礼包.Is已领取新手礼包 = true;
      PkElm 携带的卡片 = null;
      // Looks under the Packets node for the 新手套装, 启蒙套装 and 入门套装 sets.
      CardInfo PacketRoot = WnData.CardRoot.FindChild(elm => { return elm.NodeName == "Packets"; });
      var 入门套装 = PacketRoot.FindAllChildren(elm => { return elm.Key == "新手套装" || elm.Key == "启蒙套装" || elm.Key == "入门套装"; });
      foreach (CardInfo 套装 in 入门套装)
      {
        foreach (CardInfo 卡片 in 套装.Children)
        {
          // The first card creates the cloned list through 添加卡片. Later cards are counted up in
          // that same copy, so a card that appears in two sets adds 2.
          if (携带的卡片 == null)
          {
            携带的卡片 = 拥有卡片.添加卡片(卡片.Key);
          }
          else
          {
            PkElm elm = 携带的卡片.GetOrAppendChild(卡片.Key);
            elm.SetInt("数量", elm.Int("数量") + 1);
          }
        }
      }

      WnData.So.Query领取卡片(礼包.Clone<PkElm>(), 携带的卡片.Clone<PkList>(), rv =>
      {
        // The success callback only reloads the player; PrizeDataChanged is not fired here.
        GetFromPacket(rv.AttrObj("o玩家数据"));
        Gbl.Call(callbackIfSuccess);
      }, a =>
      {
        Gbl.Call(callbackIfFail);
      });
    }

    /// <summary>
    /// Listeners take the changed data plus the caller's success callback, and are invoked through
    /// Gbl.Call.
    /// </summary>
    public Action<Prize, Action> PrizeDataChanged;
    public Action<NameList, Action> DependDataChanged;
    public Action SchoolDataChanged;

    // 运行时================================
    public override string ToString()
    {
      return Name + "(" + User.DzID + "),等级=" + 等级 + ",等级分=" + 等级分 + "(" + 棋力 + "),金币=" + 金币 + ",经验=" + 经验 + ",钻石=" + 钻石;
    }
  }
}
