/*
 * Builds the player's owned-card list from a packet and prepares edited copies of that packet for
 * sending card changes. Each child element becomes a Card whose static data is looked up in
 * WnData.CardRoot by node name. CardManager keeps the source packet so that 添加卡片 and 使用卡片 can
 * clone it, change one card's 数量 and return the copy, while the list itself stays unchanged.
 */
using System;
using System.Collections.Generic;
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
  public class Card : IPacketData
  {
    public enum State
    {
      拥有,
      领取实物,
      冻结,
      未拥有
    }

    public CardInfo Info { get; private set; }
    public string 名称 { get => Info.名称; }
    public int 数量 { get; private set; }
    public State 状态 { get; private set; }

    void IPacketData.GetFromPacket(PkElm rv)
    {
      Info = WnData.CardRoot.Child(rv.NodeName);
      数量 = rv.Int("数量");
      状态 = rv.Enum<State>("状态");
    }

    public override string ToString()
    {
      // A null middle part concatenates as empty, so an owned card prints as "名称,数量=2" and a
      // frozen one as "名称,冻结,数量=2".
      return 名称 + (状态 != State.拥有 ? ("," + 状态) : null) + ",数量=" + 数量;
    }
  }
  public class CardManager : List<Card>, IPacketData
  {
    PkElm Source;
    void IPacketData.GetFromPacket(PkElm rv)
    {
      Source = rv;
      foreach (PkElm elm in rv)
      {
        Add(elm.Create<Card>());
      }
    }
    // 添加卡片，设置卡片可以使用
    public PkList 添加卡片(string name)
    {
      if (name == null) return null;
      // Works on a clone, or on a new empty l拥有卡片 list when no packet has been read yet, so Source
      // is never edited.
      PkElm allCards = Source == null ? PkElm.CreateAsEmpty("l拥有卡片") : Source.Clone<PkElm>();
      PkElm card = allCards.GetOrAppendChild(name);
      card.SetInt("数量", card.Int("数量") + 1);
      return allCards.Clone<PkList>();
    }
    // 使用卡片
    public PkList 使用卡片(string name)
    {
      if (name == null) return null;
      PkElm allCards = Source == null ? PkElm.CreateAsEmpty("l拥有卡片") : Source.Clone<PkElm>();
      if (!allCards.HasAttr(name)) return null;

      PkElm card = allCards.GetOrAppendChild(name);
      if (Is可以使用(name))
      {
        card.SetInt("数量", card.Int("数量") - 1);
      }
      else
      {
        return null;
      }

      return allCards.ConvertTo<PkList>();
    }

    // 可以使用指定卡片，前提拥有所有依赖的卡片
    public bool Is可以使用(string name)
    {
      // Returns false when no held card has this name.
      if (!this.Exists((c) => { return c.名称 == name; }))
        return false;
      CardInfo ci = this.Find((c) => { return c.名称 == name; }).Info;
      if (ci.依赖 == null)
        return true;

      foreach (string key in ci.依赖.Keys)
      {
        Is可以使用(key);
      }
      return true;
    }
  }
}
