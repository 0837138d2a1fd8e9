// Plain stand-in for the game server: WnData (64455) — player data, tasks, cards, gifts, top-up, small-game SGF.
using System;
using System.IO;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed class Wn : Service
    {
        public Wn(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            var a = Store.Find(c.DzID);
            if (a == null && q.Doc.Cmd != "q获取找不同游戏棋谱") return Fail(q, "没有这个丹朱号");
            PkElm rv, t;
            switch (q.Doc.Cmd)
            {
                case "q玩家登录时获取数据": return 玩家数据(Ok(q), a);
                case "n获取学校任务": return 任务(Ok(q), "l学校任务", a.学校任务);
                case "n获取日常任务": return 任务(Ok(q), "l日常任务", 今日任务(a));
                case "q调整数据":
                    // An entry fee (a negative amount) is refused when the account can't pay it.
                    var 调整 = new NameList(q.Attr("nPrize"));
                    if (a.金币 + 调整.Int("金币") < 0) return Fail(q, "金币不足");
                    if (a.钻石 + 调整.Int("钻石") < 0) return Fail(q, "钻石不足");
                    奖励(a, q.Attr("nPrize"));
                    return Ok(q);
                case "q提交系统任务":
                    if (q["l内容"] != null) a.系统任务 = 列表(q, "l内容", "l系统任务");
                    提交(a, q);
                    return 玩家数据(Ok(q), a);
                case "q提交日常任务":
                case "q提交学校任务":
                    var daily = q.Doc.Cmd == "q提交日常任务";
                    var tasks = daily ? 今日任务(a) : a.学校任务;
                    t = tasks.FirstOrDefault(x => x.Int("ID") == q.Int("ID"));
                    if (t == null) return Fail(q, "没有这个任务");
                    if (t["l结果"] != null) t.RemoveAttr("l结果");
                    t.SetPacket("l结果", 列表(q, "l结果", "l结果"));
                    提交(a, q);
                    if (!daily) Store.完成学校任务(a, t);
                    return 任务(玩家数据(Ok(q), a), daily ? "l日常任务" : "l学校任务", tasks);
                case "q购买卡片":
                    int 金币 = q.Int("i金币"), 钻石 = q.Int("i钻石");
                    if (金币 < 0 || 钻石 < 0) return Fail(q, "价格错误");
                    if (a.金币 < 金币) return Fail(q, "金币不足");
                    if (a.钻石 < 钻石) return Fail(q, "钻石不足");
                    // A card bought (its count grown) needs the cards its Depend names owned, as CardInfo.xml (the client's own) has it.
                    foreach (var e in 列表(q, "l新列表", "l新列表"))
                        if (e.Int("数量") > (a.拥有卡片[e.NodeName] == null ? 0 : a.拥有卡片[e.NodeName].Int("数量")))
                            foreach (var key in 依赖的卡片(e.NodeName))
                                if (a.拥有卡片[key] == null) return Fail(q, "您需要拥有 " + key + " 才能购买此物品！");
                    a.金币 -= 金币; a.钻石 -= 钻石;
                    a.拥有卡片 = 列表(q, "l新列表", "l拥有卡片");
                    return 玩家数据(Ok(q), a);
                case "q领取卡片":
                    if (!领取(a, q.AttrObj("o礼包"))) return Fail(q, "礼包已领取");
                    a.拥有卡片 = 列表(q, "l新列表", "l拥有卡片");
                    return 玩家数据(Ok(q), a);
                case "q领取礼包":
                    if (!领取(a, q.AttrObj("o礼包"))) return Fail(q, "礼包已领取");
                    // Coins and diamonds of the gift are given; its days (i天数) are not: the stand-in sells no time.
                    var prize = q.AttrObj("o奖励");
                    if (prize != null) { a.金币 += Math.Max(0, prize.Int("i金币")); a.钻石 += Math.Max(0, prize.Int("i钻石")); }
                    return 玩家数据(Ok(q), a);
                // No top-up card is valid on the stand-in.
                case "q充值": return Fail(q, "充值卡密码错误");
                case "q获取找不同游戏棋谱":
                    var list = PkElm.CreateAsEmpty("lSgf");
                    foreach (var sgf in Store.对局棋谱.Concat(资源棋谱()).Where(x => x.Contains("SZ[9]")))  // the game lays them on 9×9 boards
                        list.AppendChild("Sgf").SetAttr("Sgf", sgf);
                    rv = Ok(q);
                    rv.SetPacket("lSgf", list);
                    return rv;
                case "q获取排行信息":
                    var top = PkElm.CreateAsEmpty("l排行List");
                    foreach (var x in Store.Accounts.Values.Where(x => x.Info.Attr("省份") == q.Attr("省份") && x.Info.Attr("地区") == q.Attr("地区")).OrderByDescending(x => x.等级分).Take(50))
                        top.AppendChild("排行").SetAttrs(new[] { "丹朱号", x.DzID, "姓名", x.Name, "i分数", Str(x.等级分) });
                    rv = Ok(q, "i分数", Str(a.等级分));
                    rv.SetPacket("l排行List", top);
                    return rv;
                default: return null;
            }
        }

        /// <summary>o玩家数据. Unpaid: 充值有效日期 is the day before this login unless a test set a paid-until date.</summary>
        public static PkElm 玩家数据(PkElm rv, Account a)
        {
            var now = DateTime.Now;
            var p = PkElm.FromCommand("PlayerData", "i等级", Str(a.等级), "i经验", Str(a.经验), "i金币", Str(a.金币), "i钻石", Str(a.钻石),
                "充值有效日期", (a.充值有效日期 ?? now.Date.AddDays(-1)).ToString("yyyy-MM-dd"),
                "登录时间", now.ToString("yyyy-MM-dd HH:mm:ss"), "注册时间", a.注册时间.ToString("yyyy-MM-dd HH:mm:ss"));
            p.SetPacket("l拥有卡片", a.拥有卡片);
            p.SetPacket("l系统任务", a.系统任务);
            p.SetPacket("o礼包", a.礼包);
            rv.SetPacket("o玩家数据", p);
            return rv;
        }

        /// <summary>The cards a card's Depend names in the resource folder's CardInfo.xml (coins and diamonds are its price).</summary>
        IEnumerable<string> 依赖的卡片(string card)
        {
            var f = Path.Combine(Store.ResourceDir, "CardInfo.xml");
            var info = File.Exists(f) ? PkElm.FromXml(File.ReadAllText(f)).Child(card) : null;
            return info == null ? new string[0] : new NameList(info.Attr("Depend")).Keys.Cast<string>().Where(k => k != "金币" && k != "钻石");
        }

        static PkElm 任务(PkElm rv, string name, List<PkElm> tasks)
        {
            var list = PkElm.CreateAsEmpty(name);
            foreach (var t in tasks) list.Import(t);
            rv.SetPacket(name, list);
            return rv;
        }

        /// <summary>Today's daily tasks: copies of the templates, made at the first request of the day.</summary>
        List<PkElm> 今日任务(Account a)
        {
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            if (a.日常任务.Count == 0 || a.日常任务[0].Attr("日期") != today)
            {
                a.日常任务.Clear();
                int id = 1;
                foreach (var t in Store.日常任务模板)
                {
                    var x = t.Clone<PkElm>();
                    x.SetAttr("ID", Str(id++));
                    x.SetAttr("日期", today);
                    a.日常任务.Add(x);
                }
            }
            return a.日常任务;
        }

        static PkElm 列表(PkElm q, string from, string name)
        {
            var list = PkElm.CreateAsEmpty(name);
            var src = q[from];
            if (src != null) foreach (var e in src) list.Import(e);
            return list;
        }

        void 提交(Account a, PkElm q)
        {
            奖励(a, q.Attr("nPrize"));
            if (q["l拥有卡片"] != null) a.拥有卡片 = 列表(q, "l拥有卡片", "l拥有卡片");
        }

        /// <summary>Applies a prize ("金币:20,经验:5,…") the way the client does: a level-up clears experience.</summary>
        static void 奖励(Account a, string prize)
        {
            if (prize == null) return;
            foreach (var kv in prize.Split(',').Select(s => s.Split(':')).Where(s => s.Length == 2))
            {
                int v;
                if (!int.TryParse(kv[1], out v)) continue;
                switch (kv[0])
                {
                    case "金币": a.金币 += v; break;
                    case "钻石": a.钻石 += v; break;
                    case "等级分": a.等级分 += v; break;
                    case "经验":
                        if (a.等级 + 1 < DzData.等级Need经验Table.Length && a.经验 + v >= DzData.等级Need经验Table[a.等级]) { a.等级++; a.经验 = 0; }
                        else a.经验 += v;
                        break;
                }
            }
        }

        /// <summary>Takes the gift flags the client claims; refused when it claims nothing new.</summary>
        static bool 领取(Account a, PkElm gift)
        {
            if (gift == null) return false;
            bool 新 = gift.Int("i已领取等级") > a.礼包.Int("i已领取等级")
                || new[] { "Is已领取新手礼包", "Is已完善资料" }.Any(n => gift.Bool(n) && !a.礼包.Bool(n));
            if (新) a.礼包 = PkElm.FromCommand("Gift", "Is已领取新手礼包", gift.Bool("Is已领取新手礼包") || a.礼包.Bool("Is已领取新手礼包") ? "T" : "F",
                "Is已完善资料", gift.Bool("Is已完善资料") || a.礼包.Bool("Is已完善资料") ? "T" : "F",
                "i已领取等级", Str(Math.Max(gift.Int("i已领取等级"), a.礼包.Int("i已领取等级"))));
            return 新;
        }

        System.Collections.Generic.IEnumerable<string> 资源棋谱()
        {
            // The games of its 找不同 folder: the other SGF files there are problems, not games.
            var dir = Store.ResourceDir == null ? null : Path.Combine(Store.ResourceDir, "找不同");
            if (dir == null || !Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*.sgf").OrderBy(f => f).Select(File.ReadAllText);
        }
    }
}
