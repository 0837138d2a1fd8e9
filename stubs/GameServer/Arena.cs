// Plain stand-in for the game server: WdData (64461), the arena's side of it — a match's online figures, the versus
// match (对抗赛) held from the start with its rounds, check-in, pairing and forfeit.
using System;
using System.Linq;
using System.Threading;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Wd
    {
        /// <summary>The unfinished game of a match that the sender plays in (queries that carry only 赛事ID).</summary>
        Game 进行中(Conn c, int 赛事ID)
        {
            return games.Values.FirstOrDefault(x => x.结果 == null && x.赛事ID == 赛事ID && x.Side(c) != 0);
        }

        readonly Dictionary<int, List<Conn>> 已签到 = new Dictionary<int, List<Conn>>();
        readonly List<Timer> 弃权计时 = new List<Timer>();

        /// <summary>The versus match held from the stand-in's start (kept in the store as Store.对抗赛): three rounds, the
        /// first VERSUS_MINUTES (60 when unset) minutes after the start, then one every 30 minutes. The client keeps its
        /// players from other games in the 15 minutes before a round.</summary>
        PkElm 对抗赛(DateTime start)
        {
            var m = PkElm.FromCommand("Match", "赛事ID", "2", "Type", "对抗赛", "Name", "对抗赛", "棋院号", "201", "棋院", "丹朱棋战队");
            m.SetAttr("Rule:棋盘大小", "19");
            m.SetAttr("Rule:用时限制", "20,30/3");
            m.SetAttr("Rounds:总轮数", "3");
            m.SetAttr("Info:赛事简介", "按轮次定时开赛，到时自动签到；对手两分钟内未进入判对手弃权");
            for (int i = 1; i <= 3; i++) m["Rounds"].Import(PkElm.FromCommand("Round", "轮次", Str(i)));
            int 分钟;
            if (!int.TryParse(Environment.GetEnvironmentVariable("VERSUS_MINUTES"), out 分钟)) 分钟 = 60;
            Store.排轮次(m, start.AddMinutes(分钟), 30 * 60);
            return Store.对抗赛 = m;
        }

        /// <summary>A versus match's next round (one past the last when all have started); 0 for other matches.</summary>
        static int 开赛轮次(PkElm m)
        {
            if (m.Attr("Type") != "对抗赛") return 0;
            return 1 + m["Rounds"].Children.Count(r => DateTime.Parse(r.Attr("日期") + " " + r.Attr("时间")) <= DateTime.Now);
        }

        /// <summary>A round's check-in: two checked-in players are paired; one left alone wins by forfeit after Store.对抗赛弃权秒.</summary>
        PkElm 签到(Conn c, PkElm q)
        {
            var id = q.Int("赛事ID");
            if (!已签到.ContainsKey(id)) 已签到[id] = new List<Conn>();
            var list = 已签到[id];
            var opp = list.FirstOrDefault(x => x != c && !x.IsClosed);
            if (opp != null) { list.Remove(opp); 配对(opp, c, id); return Ok(q); }
            if (!list.Contains(c)) list.Add(c);
            弃权计时.Add(new Timer(_ =>
            {
                lock (Store)
                    if (list.Remove(c)) c.Send(PkElm.FromCommand("s对手已弃权", "赛事ID", Str(id), "服务器当前时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }, null, Store.对抗赛弃权秒 * 1000, Timeout.Infinite));
            return Ok(q);
        }

        /// <summary>A club's short name, as the invitation shows it.</summary>
        string 棋院简称(string dzid)
        {
            var club = Store.Clubs.FirstOrDefault(x => x.Attr("丹朱号") == dzid);
            return club == null ? dzid : club.Attr("简称");
        }

        /// <summary>A match's online figures for the asking player: the hall, his club, and his places by rating
        /// among players who have played (0 = not ranked yet).</summary>
        PkElm 在线信息(Conn c, int 赛事ID)
        {
            var me = Store.Find(c.DzID);
            var club = me == null ? null : me.Info.Attr("所属棋院");
            var 同校 = online.Keys.Select(id => Store.Find(id)).Where(a => a != null && a.Info.Attr("所属棋院") == club).ToList();
            var 在下 = games.Values.Where(g => g.结果 == null).ToList();
            var ranked = Store.Accounts.Values.Where(a => a.胜局数 + a.败局数 > 0).OrderByDescending(a => a.等级分).ToList();
            int 世界 = me == null ? -1 : ranked.IndexOf(me), 学校 = me == null ? -1 : ranked.Where(a => a.Info.Attr("所属棋院") == club).ToList().IndexOf(me);
            return PkElm.FromCommand("在线信息", "赛事ID", Str(赛事ID), "i大厅人数", Str(online.Count), "i对局数", Str(在下.Count),
                "i学校在线人数", Str(同校.Count), "i学校对局数", Str(在下.Count(g => 同校.Any(a => a.DzID == g.Id[1] || a.DzID == g.Id[2]))),
                "i世界排名", Str(世界 + 1), "i学校排名", Str(学校 + 1));
        }
    }

    public sealed partial class Store
    {
        /// <summary>The versus match that Wd holds.</summary>
        internal PkElm 对抗赛;
        /// <summary>Seconds a checked-in player waits for the opponent before the opponent forfeits.</summary>
        internal int 对抗赛弃权秒 = 120;

        /// <summary>For tests only: the versus match's rounds from 首轮, one every 间隔秒, and its forfeit time; announced to
        /// the players who log in to Wd afterwards.</summary>
        public void Set对抗赛轮次(DateTime 首轮, int 间隔秒, int 弃权秒)
        {
            lock (this) { 排轮次(对抗赛, 首轮, 间隔秒); 对抗赛弃权秒 = 弃权秒; }
        }

        internal static void 排轮次(PkElm m, DateTime 首轮, int 间隔秒)
        {
            foreach (var r in m["Rounds"].Children)
            {
                var t = 首轮.AddSeconds(间隔秒 * (r.Int("轮次") - 1));
                r.SetAttr("日期", t.ToString("yyyy-MM-dd"));
                r.SetAttr("时间", t.ToString("HH:mm:ss"));
            }
        }
    }
}
