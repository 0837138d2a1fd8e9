// Plain stand-in for the game server: WdData (64461) — play login, player list, points-match sign-up and pairing
// (two clients, or a client and the program's NPC connection), moves relayed, pass, resign, counting, watching, ratings.
using System;
using System.Linq;
using BelsaVo;
using BelsaVo.Wq;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Wd : Service
    {
        /// <summary>One game: side 1 black, 2 white; moves in SGF coordinates ("" = pass).</summary>
        sealed class Game
        {
            public string 编号, 用时限制; public int 赛事ID, 棋盘大小;
            public readonly Conn[] 方 = new Conn[3];
            public readonly string[] Id = new string[3], 用时 = new string[3];
            public readonly PkElm[] 用户 = new PkElm[3];
            public readonly int[] 等级分 = new int[3];
            public readonly bool[] 准备 = new bool[3], 就绪 = new bool[3], 再来 = new bool[3], 同意数棋 = new bool[3];
            public readonly List<string> Moves = new List<string>();
            public readonly List<Conn> 观众 = new List<Conn>();
            public string 结果;
            /// <summary>The sender's side; a reconnected player (same 丹朱号, old connection closed) keeps his.</summary>
            public int Side(Conn c)
            {
                for (int s = 1; s <= 2; s++) if (方[s] == c || c.DzID != null && Id[s] == c.DzID && 方[s].IsClosed) return s;
                return 0;
            }
        }

        readonly List<PkElm> matches = new List<PkElm>();
        readonly Dictionary<string, Conn> online = new Dictionary<string, Conn>();
        readonly Dictionary<int, List<Conn>> waiting = new Dictionary<int, List<Conn>>();
        readonly Dictionary<string, Game> games = new Dictionary<string, Game>();
        readonly HashSet<Conn> 玩家列表订阅 = new HashSet<Conn>(), 对局列表订阅 = new HashSet<Conn>();
        readonly Dictionary<string, int> 邀请 = new Dictionary<string, int>();   // "邀请方|对手" -> 赛事ID
        readonly Random rand = new Random();
        int nextGame = 1, nextNpc = 1;

        /// <summary>Counting requests relayed to the opponent; true = agreement that ends the game with the sent result.</summary>
        static readonly Dictionary<string, KeyValuePair<string, bool>> 数棋 = new Dictionary<string, KeyValuePair<string, bool>>
        {
            { "q非强制局面请求数棋", P("s非强制局面对手请求数棋", false) }, { "q非强制局面同意数棋", P("s非强制局面对手已同意数棋", true) },
            { "q非强制局面拒绝数棋", P("s非强制局面对手已拒绝数棋", false) }, { "q强制局面请求数棋", P("s强制局面对手请求数棋", false) },
            { "q强制局面同意数棋", P("s强制局面对手已同意数棋", true) }, { "q强制局面拒绝数棋", P("s强制局面对手已拒绝数棋", false) },
            { "q强制局面对手拒绝数棋时同意继续对局", P("s强制局面对手已同意继续对局", false) },
            { "q强制局面对手拒绝数棋时强制数棋", P("s强制局面对手已强制数棋", true) },
            { "q双方PASS同意数棋", P("s双方PASS对手已同意数棋", false) }, { "q双方PASS拒绝数棋", P("s双方PASS对手已拒绝数棋", false) },
        };
        static KeyValuePair<string, bool> P(string s, bool b) { return new KeyValuePair<string, bool>(s, b); }

        public Wd(Store store) : base(store)
        {
            var m = PkElm.FromCommand("Match", "赛事ID", "1", "Type", "积分赛", "Name", "积分赛", "棋院号", "201", "棋院", "丹朱棋战队");
            m.SetAttr("Rule:棋盘大小", "19");
            m.SetAttr("Rule:用时限制", "20,30/3");
            m.SetAttr("Info:赛事简介", "随时报名，自动配对对手");
            matches.Add(m);
            matches.Add(对抗赛(DateTime.Now));
        }

        public override PkElm Handle(Conn c, PkElm q)
        {
            var cmd = q.Doc.Cmd;
            Game g = q.HasAttr("对局号") ? (games.ContainsKey(q.Attr("对局号")) ? games[q.Attr("对局号")] : null) : q.HasAttr("赛事ID") ? 进行中(c, q.Int("赛事ID")) : null;
            int side = g == null ? 0 : g.Side(c);
            Conn other = side == 0 ? null : g.方[3 - side];
            Account a;
            if (数棋.ContainsKey(cmd))
            {
                if (side == 0) return Fail(q, "没有找到对局");
                Push(other, 数棋[cmd].Key, "对局号", g.编号, "结果", q.Attr("结果"));
                g.同意数棋[side] = cmd == "q双方PASS同意数棋";
                if (数棋[cmd].Value || g.同意数棋[1] && g.同意数棋[2]) 结束(g, q.Attr("结果"), "数棋结束");
                return Ok(q);
            }
            switch (cmd)
            {
                case "n获取学生的对局": return School.Wd学生的对局(Store, q);
                case "q获取棋谱列表": case "q获取我的棋谱": case "q获取最近赛事": case "q获取我的网络对局": case "q添加棋谱": case "q保存棋谱":
                case "q修改棋谱备注信息": case "q删除棋谱": case "q保存对局": case "q修改对局信息": case "q关闭指定连接":
                case "q添加比赛": case "q保存比赛": case "q获取举办赛事信息": case "c清除断线对局":
                    return 棋谱中心(c, q);
                case "q对弈登录":
                    a = Store.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "没有这个丹朱号");
                    c.DzID = a.DzID;
                    online[a.DzID] = c;
                    foreach (var m in matches)
                        c.Send(比赛内容(m));     // before the reply: a dropped game's match must be known when the reply is read
                    玩家改变("添加", a.DzID);
                    var rv = Ok(q);
                    rv.SetPacket("o玩家", 玩家(a.DzID, "玩家"));
                    var cut = games.Values.FirstOrDefault(x => x.结果 == null && (x.Id[1] == a.DzID && x.方[1].IsClosed || x.Id[2] == a.DzID && x.方[2].IsClosed));
                    if (cut != null && !通知电脑接管(rv, cut, a.DzID))
                    {
                        rv.SetAttrs(new[] { "Type", "通知断线对局", "对局号", cut.编号, "i本方颜色", Str(cut.Id[1] == a.DzID ? 1 : 2) });
                        rv.SetPacket("o对局", 对局(cut));
                    }
                    return rv;
                case "q调整等级分":
                    a = Store.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "没有这个丹朱号");
                    // A rated player's test sends the change of rating; before the first rating it is the rating.
                    a.等级分 = a.Info.Bool("Is已评测") ? a.等级分 + q.Int("i等级分") : q.Int("i等级分");
                    a.Info.SetBool("Is已评测", true);
                    玩家改变("修改", a.DzID);
                    return Ok(q);
                case "q玩家列表":
                case "q对局列表":
                    var subs = cmd == "q玩家列表" ? 玩家列表订阅 : 对局列表订阅;
                    if (q.Attr("操作") == "取消接收" || q.Attr("操作") == "停止") { subs.Remove(c); return Ok(q); }
                    subs.Add(c);
                    if (cmd == "q玩家列表") Push(c, 列表改变("s玩家列表改变", online.Keys.Select(id => 玩家(id, "添加"))));
                    else Push(c, 列表改变("s对局列表改变", games.Values.Where(x => x.结果 == null).Select(x => 对局项(x, "添加"))));
                    return Ok(q);
                case "q在线信息":
                    if (q.Attr("操作") != "取消接收" && q.Attr("操作") != "停止")
                    {
                        var pk = PkElm.FromCommand("s在线信息改变", "赛事ID", q.Attr("赛事ID"));
                        pk.SetPacket("o内容", 在线信息(c, q.Int("赛事ID")));
                        Push(c, pk);
                    }
                    return Ok(q);
                case "q报名":
                    if (!matches.Any(m => m.Int("赛事ID") == q.Int("赛事ID"))) return Fail(q, "没有这个赛事");
                    var list = 等待(q.Int("赛事ID"));
                    var opp = list.FirstOrDefault(x => x != c && x.DzID != c.DzID && !x.IsClosed);
                    if (opp == null) { if (!list.Contains(c)) list.Add(c); 玩家改变("修改", c.DzID); }
                    else 配对(opp, c, q.Int("赛事ID"));
                    return Ok(q);
                case "q签到": return 签到(c, q);
                case "q匹配过程取消对弈":
                    等待(q.Int("赛事ID")).Remove(c);
                    玩家改变("修改", c.DzID);
                    return Ok(q);
                case "q获取NPC登录ID": return Ok(q, "丹朱号", "10001" + (nextNpc++).ToString("000"));
                case "q对弈登录NPC自动匹配当前玩家":
                    var target = waiting.FirstOrDefault(w => w.Value.Any(x => x.DzID == q.Attr("目标丹朱号") && !x.IsClosed));
                    if (target.Value == null) return Fail(q, "对方已离开");
                    c.DzID = q.Attr("丹朱号");
                    配对(target.Value.First(x => x.DzID == q.Attr("目标丹朱号")), c, target.Key);
                    return Ok(q);
                case "q对弈请求指定玩家":
                    if (!online.ContainsKey(q.Attr("对手") ?? "") || online[q.Attr("对手")].IsClosed) return Fail(q, "对方已离开");
                    邀请[c.DzID + "|" + q.Attr("对手")] = q.Int("赛事ID");
                    a = Store.Find(c.DzID);
                    Push(online[q.Attr("对手")], "s对弈请求指定玩家_邀请你对弈", "赛事ID", q.Attr("赛事ID"), "邀请方姓名", a == null ? c.DzID : a.Name,
                        "邀请方丹朱号", c.DzID, "所属棋院", a == null ? null : 棋院简称(a.Info.Attr("所属棋院")), "对弈方式", q.Attr("对弈方式"));
                    return Ok(q);
                case "q对弈请求指定玩家_同意对局":
                case "q对弈请求指定玩家_拒绝对局":
                    var key = q.Attr("邀请方") + "|" + c.DzID;
                    Conn inviter;
                    if (!邀请.Remove(key) || !online.TryGetValue(q.Attr("邀请方"), out inviter) || inviter.IsClosed) return Ok(q, "Type", "对方已离开");
                    if (cmd.EndsWith("拒绝对局")) { Push(inviter, "s对弈请求指定玩家_对方已拒绝", "赛事ID", q.Attr("赛事ID"), "对手", c.DzID); return Ok(q); }
                    Push(inviter, "s对弈请求指定玩家_对方已同意", "赛事ID", q.Attr("赛事ID"));
                    配对(inviter, c, q.Int("赛事ID"));
                    return Ok(q);
                case "q观看对局":
                    if (g == null) return Ok(q, "Type", "没有找到对局");
                    rv = Ok(q, "i本方颜色", "0");
                    rv.SetPacket("o对局", 对局(g));
                    return rv;
                case "q开始观看对局":
                    if (g == null) return Ok(q, "Type", "没有找到对局");
                    if (!g.观众.Contains(c)) g.观众.Add(c);
                    玩家改变("修改", c.DzID);
                    return Ok(q, "Sgf", Sgf(g));
                case "q取消观看对局":
                    if (g != null) g.观众.Remove(c);
                    玩家改变("修改", c.DzID);
                    return Ok(q);
            }
            // Everything below acts on a game the sender plays in.
            if (side == 0) return cmd.StartsWith("q") && q.HasAttr("对局号") ? Fail(q, "没有找到对局") : null;
            switch (cmd)
            {
                case "q我方已准备":
                case "q我方已就绪":
                    var 就绪 = cmd == "q我方已就绪";
                    (就绪 ? g.就绪 : g.准备)[side] = true;
                    Push(other, 就绪 ? "s对手已就绪" : "s对手已准备", "赛事ID", Str(g.赛事ID));
                    if (就绪 && g.就绪[1] && g.就绪[2]) { Push(g.方[1], "s开始对局", "对局号", g.编号); Push(g.方[2], "s开始对局", "对局号", g.编号); }
                    return Ok(q);
                case "q走子":
                    var xy = q.Attr("位置");
                    g.Moves.Add(xy == null || xy == "*" ? "" : xy);
                    g.用时[g.Moves.Count % 2 == 1 ? 1 : 2] = q.Attr("用时");   // the computer's moves for a dropped side come from the opponent
                    g.同意数棋[1] = g.同意数棋[2] = false;
                    foreach (var to in g.观众.Concat(new[] { other }))
                        Push(to, "s对手已走子", "对局号", g.编号, "位置", xy, "实际用时", q.Attr("用时"), "Is吃子游戏已获胜", q.Attr("Is吃子游戏已获胜"));
                    return Ok(q);
                case "q认输":
                    Push(other, "s对手已认输", "对局号", g.编号, "i认输方", Str(side));
                    结束(g, (side == 1 ? "W" : "B") + "+R", (side == 1 ? "黑方" : "白方") + "认输");
                    return Ok(q);
                case "q超时":
                    Push(other, "s对手已超时", "对局号", g.编号, "i超时方", Str(side));
                    结束(g, (side == 1 ? "W" : "B") + "+T", (side == 1 ? "黑方" : "白方") + "超时");
                    return Ok(q);
                case "q对手断线放弃继续对局":
                case "q对手断线已超时":
                case "q对手断线次数已超额":
                case "q拒绝重新进入对局":
                    var loser = cmd == "q拒绝重新进入对局" ? side : 3 - side;
                    结束(g, (loser == 1 ? "W" : "B") + "+R", (loser == 1 ? "黑方" : "白方") + "断线");
                    return Ok(q);
                case "q同意重新进入对局":
                    g.方[side] = c;
                    Push(other, "s对手已重新进入对局", "对局号", g.编号);
                    var rv2 = Ok(q, "对局号", g.编号, "i本方颜色", Str(side));
                    rv2.SetPacket("o对局", 对局(g));
                    return rv2;
                case "q邀请对方再来一盘":
                    g.再来[side] = true;
                    if (!g.再来[3 - side]) { Push(other, "s对手请求再来一盘", "对局号", g.编号); return Ok(q); }
                    var ng = 新对局(g.方[2], g.Id[2], g.用户[2], g.等级分[2], g.方[1], g.Id[1], g.用户[1], g.等级分[1], g.赛事ID);
                    ng.准备[1] = ng.准备[2] = ng.就绪[1] = ng.就绪[2] = true;
                    for (int s = 1; s <= 2; s++)
                    {
                        var pk = PkElm.FromCommand("s与相同对手重新开始对局", "i本方颜色", Str(s));
                        pk.SetPacket("o对局", 对局(ng));
                        Push(ng.方[s], pk);
                    }
                    return Ok(q);
                case "q取消邀请对方再来一盘":
                    g.再来[side] = false;
                    return Ok(q);
                case "q对局结束_离开":
                    Push(other, "s对手已离开", "对局号", g.编号);
                    return Ok(q);
                case "q对手断线电脑接管":
                case "q同意对手接管对局":
                    return 接管(q, g, side);
                default: return null;
            }
        }

        public override void Closed(Conn c)
        {
            foreach (var w in waiting.Values) w.Remove(c);
            玩家列表订阅.Remove(c); 对局列表订阅.Remove(c);
            foreach (var g in games.Values.Where(x => x.结果 == null && x.Side(c) != 0).ToList())
            {
                var other = g.方[3 - g.Side(c)];
                if (g.就绪[1] && g.就绪[2]) Push(other, "s对手已断线", "对局号", g.编号);
                else { Push(other, "s对手已取消对局", "赛事ID", Str(g.赛事ID)); games.Remove(g.编号); }
            }
            foreach (var g in games.Values) g.观众.Remove(c);
            if (c.DzID != null && online.ContainsKey(c.DzID) && online[c.DzID] == c)
            {
                online.Remove(c.DzID);
                Push列表(玩家列表订阅, "s玩家列表改变", 玩家(c.DzID, "删除"));
            }
        }

        List<Conn> 等待(int id)
        {
            if (!waiting.ContainsKey(id)) waiting[id] = new List<Conn>();
            return waiting[id];
        }

        /// <summary>Pairs two signed-up connections: the lower rating takes black; both get 对手已签到 and 创建对局.</summary>
        void 配对(Conn x, Conn y, int 赛事ID)
        {
            foreach (var w in waiting.Values) { w.Remove(x); w.Remove(y); }
            PkElm ux = 用户(x.DzID), uy = 用户(y.DzID);
            int rx = 等级分(x.DzID, y.DzID), ry = 等级分(y.DzID, x.DzID);
            var g = rx <= ry ? 新对局(x, x.DzID, ux, rx, y, y.DzID, uy, ry, 赛事ID) : 新对局(y, y.DzID, uy, ry, x, x.DzID, ux, rx, 赛事ID);
            for (int s = 1; s <= 2; s++)
            {
                Push(g.方[s], "s对手已签到", "赛事ID", Str(赛事ID));
                var pk = PkElm.FromCommand("s创建对局", "赛事ID", Str(赛事ID), "i本方颜色", Str(s));
                pk.SetPacket("o对局", 对局(g));
                Push(g.方[s], pk);
            }
        }

        Game 新对局(Conn b, string bid, PkElm bu, int br, Conn w, string wid, PkElm wu, int wr, int 赛事ID)
        {
            var m = matches.FirstOrDefault(x => x.Int("赛事ID") == 赛事ID);
            var g = new Game { 编号 = Str(nextGame++), 赛事ID = 赛事ID, 棋盘大小 = m == null ? 19 : m.Int("Rule:棋盘大小", 19), 用时限制 = m == null ? null : m.Attr("Rule:用时限制") };
            g.方[1] = b; g.Id[1] = bid; g.用户[1] = bu; g.等级分[1] = br;
            g.方[2] = w; g.Id[2] = wid; g.用户[2] = wu; g.等级分[2] = wr;
            games[g.编号] = g;
            Push列表(对局列表订阅, "s对局列表改变", 对局项(g, "添加"));
            玩家改变("修改", bid); 玩家改变("修改", wid);
            return g;
        }

        /// <summary>Ends a game: ratings move by the Elo rule (K 20; NPCs have none), both players and the watchers are told.</summary>
        void 结束(Game g, string 结果, string 信息)
        {
            if (g.结果 != null) return;
            g.结果 = 结果;
            int winner = 结果.StartsWith("B") ? 1 : 结果.StartsWith("W") ? 2 : 0;
            for (int s = 1; s <= 2; s++)
            {
                double expect = 1 / (1 + Math.Pow(10, (g.等级分[3 - s] - g.等级分[s]) / 400.0));
                int delta = (int)Math.Round(20 * ((winner == 0 ? 0.5 : winner == s ? 1 : 0) - expect));
                var a = Store.Find(g.Id[s]);
                if (a != null)
                {
                    a.等级分 += delta;
                    if (winner == s) a.胜局数++; else if (winner != 0) a.败局数++;
                }
                Push(g.方[s], "s对局结束", "对局号", g.编号, "信息", 信息, "i等级分", Str(a == null ? 0 : delta));
                // A versus round's game is over: its players are told of the match anew, with its next round.
                if (g.赛事ID == Store.对抗赛.Int("赛事ID")) Push(g.方[s], 比赛内容(Store.对抗赛));
            }
            foreach (var to in g.观众) Push(to, "s对局结束_观众", "对局号", g.编号, "结果", 结果, "信息", 信息);
            Store.对局棋谱.Add(Sgf(g));
            Push列表(对局列表订阅, "s对局列表改变", 对局项(g, "删除"));
            玩家改变("修改", g.Id[1]); 玩家改变("修改", g.Id[2]);
        }

        /// <summary>A match as s比赛内容 tells it: its content, a versus match's next round and the server's time.</summary>
        static PkElm 比赛内容(PkElm m)
        {
            var pk = PkElm.FromCommand("s比赛内容", "赛事ID", m.Attr("赛事ID"), "i开赛轮次", Str(开赛轮次(m)), "服务器当前时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            pk.SetPacket("o比赛内容", m);
            return pk;
        }

        PkElm 用户(string dzid)
        {
            var a = Store.Find(dzid);
            if (a == null) return PkElm.FromCommand("Student", "丹朱号", dzid, "姓名", "电脑棋手" + dzid.Substring(Math.Max(0, dzid.Length - 3)), "性别", "男");
            return PkElm.FromCommand(a.Info.NodeName == "TeacherInfo" ? "Teacher" : "Student", "丹朱号", a.DzID, "姓名", a.Name, "性别", a.Info.Attr("性别"), "r照片", a.Info.Attr("r照片"));
        }

        /// <summary>An account's rating; an NPC takes its opponent's.</summary>
        int 等级分(string dzid, string opp)
        {
            var a = Store.Find(dzid) ?? Store.Find(opp);
            return a == null ? 0 : a.等级分;
        }

        string Sgf(Game g)
        {
            var sgf = "(;GM[1]FF[4]CA[UTF-8]SZ[" + g.棋盘大小 + "]KM[7.5]" + (g.用时限制 == null ? null : "TM[" + g.用时限制 + "]") + "PB[" + g.用户[1].Attr("姓名") + "]PW[" + g.用户[2].Attr("姓名") + "]"
                + (g.结果 == null ? null : "RE[" + g.结果 + "]");
            for (int i = 0; i < g.Moves.Count; i++) sgf += ";" + (i % 2 == 0 ? "B" : "W") + "[" + g.Moves[i] + "]";
            return sgf + ")";
        }

        PkElm 对局(Game g)
        {
            var og = PkElm.FromCommand("OlGame", "赛事ID", Str(g.赛事ID), "编号", g.编号, "Sgf", Sgf(g));
            og.SetPacket("o黑方用户", g.用户[1]);
            og.SetPacket("o白方用户", g.用户[2]);
            for (int s = 1; s <= 2; s++)
            {
                var a = Store.Find(g.Id[s]);
                var club = Store.Clubs.FirstOrDefault(x => x.Attr("丹朱号") == (a == null ? "201" : a.Info.Attr("所属棋院"))) ?? Store.Clubs[0];
                og.SetPacket(s == 1 ? "o黑方棋院" : "o白方棋院", PkElm.FromCommand("School", "丹朱号", club.Attr("丹朱号"), "简称", club.Attr("简称")));
            }
            var 初始 = g.用时限制 == null ? null : BelsaVo.Wq.Wd.ProcessingTimeData.From时限信息(g.用时限制).FullMessage;
            og.SetPacket("o杂项", PkElm.FromCommand("X", "i黑方等级分", Str(g.等级分[1]), "i白方等级分", Str(g.等级分[2]),
                "黑方用时", g.用时[1] ?? 初始, "白方用时", g.用时[2] ?? 初始));
            return og;
        }

        PkElm 玩家(string dzid, string change)
        {
            var a = Store.Find(dzid);
            int r = a == null ? 0 : a.等级分, won = a == null ? 0 : a.胜局数, lost = a == null ? 0 : a.败局数;
            Conn c;
            // The arena offers 邀请 for 已登录 and 观看, 观看 (of 对局编号) for the others.
            var 在下 = games.Values.FirstOrDefault(g => g.结果 == null && (g.Id[1] == dzid || g.Id[2] == dzid));
            online.TryGetValue(dzid, out c);
            var 状态 = 在下 != null ? "对弈中" : c != null && games.Values.Any(g => g.观众.Contains(c)) ? "观看"
                : c != null && waiting.Values.Any(w => w.Contains(c)) ? "等待对局" : "已登录";
            return PkElm.FromCommand("玩家", "ListChangedType", change, "TerminalID", dzid, "丹朱号", dzid, "大厅人员", a == null ? 用户(dzid).Attr("姓名") : a.Name,
                "棋力", Rank.From等级分(r).DispMsg, "i等级分", Str(r), "i积分", Str(r), "i胜局数", Str(won), "i败局数", Str(lost),
                "i对局数", Str(won + lost), "状态", 状态, "对局编号", 在下 == null ? null : 在下.编号);
        }

        PkElm 对局项(Game g, string change)
        {
            return PkElm.FromCommand("对局", "ListChangedType", change, "TerminalID", g.编号, "赛事ID", Str(g.赛事ID),
                "黑方", g.用户[1].Attr("姓名"), "白方", g.用户[2].Attr("姓名"), "状态", g.结果 ?? "对弈中");
        }

        void 玩家改变(string change, string dzid)
        {
            if (dzid != null && online.ContainsKey(dzid)) Push列表(玩家列表订阅, "s玩家列表改变", 玩家(dzid, change));
        }

        static PkElm 列表改变(string cmd, IEnumerable<PkElm> items)
        {
            var list = PkElm.CreateAsEmpty("l更改记录");
            foreach (var i in items) list.Import(i);
            var pk = PkElm.FromCommand(cmd);
            pk.SetPacket("l更改记录", list);
            return pk;
        }

        void Push列表(IEnumerable<Conn> subs, string cmd, PkElm item)
        {
            foreach (var c in subs.ToList()) Push(c, 列表改变(cmd, new[] { item }));
        }
    }
}
