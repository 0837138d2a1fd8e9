// Plain stand-in for the game server: WdData (64461), the arena's side of it — a match's online figures.
using System.Linq;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Wd
    {
        /// <summary>The unfinished game of a match that the sender plays in (queries that carry only 赛事ID).</summary>
        Game 进行中(Conn c, int 赛事ID)
        {
            return games.Values.FirstOrDefault(x => x.结果 == null && x.赛事ID == 赛事ID && x.Side(c) != 0);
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
}
