// Plain stand-in for the game server: WdData (64461) — the game-record library (棋谱), my online games and recent
// events (finished online games, 最近赛事 = those whose notes name a 比赛), competitions held by a club, closing a
// player's connection and clearing a dropped game. State: Store.棋谱, Store.比赛, Store.对局杂项.
using System;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        /// <summary>Game records: 棋谱 elements (ID Sgf 备注 时间 丹朱号 所属老师, o杂项).</summary>
        public readonly List<PkElm> 棋谱 = new List<PkElm>();
        /// <summary>Competitions as their o比赛内容 (MatchElm) with 赛事ID added.</summary>
        public readonly List<PkElm> 比赛 = new List<PkElm>();
        /// <summary>Notes (o杂项) of finished online games, by game ID (index in 对局棋谱 + 1).</summary>
        public readonly Dictionary<int, PkElm> 对局杂项 = new Dictionary<int, PkElm>();
        public int next棋谱 = 1, next赛事 = 101;

        /// <summary>A finished online game as a record item (its ID = index in 对局棋谱 + 1).</summary>
        public PkElm 对局项(int id)
        {
            var e = PkElm.FromCommand("棋谱", "ID", id.ToString(), "Sgf", 对局棋谱[id - 1], "时间", DateTime.Today.ToString("yyyy-MM-dd"));
            PkElm misc;
            if (对局杂项.TryGetValue(id, out misc)) e.SetPacket("o杂项", misc);
            return e;
        }

        /// <summary>Whether an online game's SGF names the account as black or white.</summary>
        public bool Is对局者(int id, Account a)
        {
            var sgf = 对局棋谱[id - 1];
            return a != null && (sgf.Contains("PB[" + a.Name + "]") || sgf.Contains("PW[" + a.Name + "]"));
        }
    }

    public sealed partial class Wd
    {
        /// <summary>Record library, online games, competitions, connections.</summary>
        PkElm 棋谱中心(Conn c, PkElm q)
        {
            var me = Store.Find(c.DzID);
            var 对局 = Enumerable.Range(1, Store.对局棋谱.Count);
            PkElm rv;
            switch (q.Doc.Cmd)
            {
                case "q获取棋谱列表":
                    rv = Ok(q, "i我的棋谱", Str(Store.棋谱.Count(r => r.Attr("丹朱号") == c.DzID)),
                        "i最近赛事", Str(对局.Count(最近赛事)), "i我的网络对局", Str(对局.Count(i => Store.Is对局者(i, me))));
                    var students = PkElm.CreateAsEmpty("l学生的对局");
                    foreach (var s in Store.Accounts.Values.Where(x => x.Info.NodeName == "StudentInfo" && x.Info.Attr("所属棋院") == q.Attr("登录棋院")))
                        students.Import(PkElm.FromCommand("学生", "丹朱号", s.DzID, "姓名", s.Name, "i对局数", Str(对局.Count(i => Store.Is对局者(i, s)))));
                    rv.SetPacket("l学生的对局", students);
                    return rv;
                case "q获取我的棋谱": return 分页(q, "l我的棋谱", Store.棋谱.Where(r => r.Attr("丹朱号") == c.DzID));
                case "q获取最近赛事": return 分页(q, "l最近赛事", 对局.Where(最近赛事).Select(Store.对局项));
                case "q获取我的网络对局": return 分页(q, "l我的网络对局", 对局.Where(i => Store.Is对局者(i, me)).Select(Store.对局项));
                case "q添加棋谱":
                    if (me == null) return Fail(q, "没有登录");
                    var r0 = PkElm.FromCommand("棋谱", "ID", Str(Store.next棋谱++), "Sgf", q.Attr("Sgf"), "备注", q.Attr("备注"),
                        "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "丹朱号", me.DzID, "所属老师", q.Attr("所属老师"));
                    Store.棋谱.Add(r0);
                    return Ok(q, "ID", r0.Attr("ID"));
                case "q保存棋谱":
                case "q修改棋谱备注信息":
                    var r = Store.棋谱.FirstOrDefault(x => x.Int("ID") == q.Int("ID") && x.Attr("丹朱号") == c.DzID);
                    if (r == null) return Fail(q, "没有这个棋谱");
                    if (q.HasAttr("Sgf")) r.SetAttr("Sgf", q.Attr("Sgf"));
                    if (q.Doc.Cmd == "q修改棋谱备注信息") r.SetAttr("备注", q.Attr("备注"));
                    return Ok(q);
                case "q删除棋谱":
                    var ids = (q.Attr("棋谱ID列表") ?? "").Split(',');
                    var n = Store.棋谱.RemoveAll(x => x.Attr("丹朱号") == c.DzID && Array.IndexOf(ids, x.Attr("ID")) >= 0);
                    return n == 0 ? Fail(q, "没有这个棋谱") : Ok(q, "i数量", Str(n));
                case "q保存对局":
                case "q修改对局信息":
                    int id = q.Int("ID");
                    if (id < 1 || id > Store.对局棋谱.Count) return Fail(q, "没有这个对局");
                    if (q.HasAttr("Sgf")) Store.对局棋谱[id - 1] = q.Attr("Sgf");
                    if (q.AttrObj("o杂项") != null) Store.对局杂项[id] = q.AttrObj("o杂项").Clone<PkElm>();
                    return Ok(q);
                case "q关闭指定连接":
                    // The connection of the player listed with TerminalID 连接ID.
                    Conn to;
                    if (!online.TryGetValue(q.Attr("连接ID") ?? "", out to) || to.IsClosed) return Fail(q, "没有这个连接");
                    to.Close();
                    return Ok(q);
                case "q添加比赛":
                case "q保存比赛":
                    var content = q.AttrObj("o比赛内容");
                    if (content == null) return Fail(q, "没有比赛内容");
                    content = content.Clone<PkElm>();
                    var old = Store.比赛.FindIndex(m => m.Int("赛事ID") == q.Int("赛事ID"));
                    if (q.Doc.Cmd == "q保存比赛" && old < 0) return Fail(q, "没有这个赛事");
                    content.SetAttr("赛事ID", old < 0 ? Str(Store.next赛事++) : q.Attr("赛事ID"));
                    if (old < 0) Store.比赛.Add(content); else Store.比赛[old] = content;
                    return Ok(q, "赛事ID", content.Attr("赛事ID"));
                case "q获取举办赛事信息":
                    var list = PkElm.CreateAsEmpty("l赛事列表");
                    foreach (var m in Store.比赛.Where(m => m.Attr("棋院号") == q.Attr("棋院号")))
                        list.Import(PkElm.FromCommand("比赛", "ID", m.Attr("赛事ID"), "Name", m.Attr("Name"), "分类", m.Attr("Type"),
                            "举办棋院号", m.Attr("棋院号"), "i轮次", m.Attr("Rounds:总轮数")));
                    rv = Ok(q);
                    rv.SetPacket("l赛事列表", list);
                    return rv;
                case "c清除断线对局":
                    foreach (var g in games.Values.Where(x => x.结果 == null && x.Id[1] == q.Attr("黑方") && x.Id[2] == q.Attr("白方")
                        && (x.方[1].IsClosed || x.方[2].IsClosed)).ToList())
                        games.Remove(g.编号);
                    return null;
            }
            return null;
        }

        bool 最近赛事(int id)
        {
            PkElm misc;
            return Store.对局杂项.TryGetValue(id, out misc) && misc.HasAttr("比赛");
        }

        /// <summary>Newest first; 起始行ID continues after that row; 总数量 counts them all.</summary>
        static PkElm 分页(PkElm q, string name, IEnumerable<PkElm> items)
        {
            var all = items.OrderByDescending(x => x.Int("ID")).ToList();
            var list = PkElm.CreateAsEmpty(name);
            var from = q.HasAttr("起始行ID") ? q.Int("起始行ID") : int.MaxValue;
            foreach (var x in all.Where(x => x.Int("ID") < from).Take(q.Int("每页数量", int.MaxValue))) list.Import(x);
            var rv = Ok(q, "总数量", Str(all.Count));
            rv.SetPacket(name, list);
            return rv;
        }
    }
}
