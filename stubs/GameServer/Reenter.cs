// Plain stand-in for the game server: WdData (64461), re-entering a dropped game whose side the opponent's computer
// took over — the dropped player's new login is told so, the opponent is asked to hand the game back, and on its
// consent the dropped player gets the game at its position.
using System.Collections.Generic;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Wd
    {
        /// <summary>Games whose dropped side the opponent's computer plays (q对手断线电脑接管).</summary>
        readonly HashSet<string> 电脑接管 = new HashSet<string>();

        /// <summary>The login reply for a dropped game that the computer took over; the opponent is asked to hand it back.</summary>
        bool 通知电脑接管(PkElm rv, Game cut, string dzid)
        {
            if (!电脑接管.Contains(cut.编号)) return false;
            rv.SetAttrs(new[] { "Type", "通知断线对局_电脑接管", "对局号", cut.编号 });
            Push(cut.方[cut.Id[1] == dzid ? 2 : 1], "s对手请求接管对局", "对局号", cut.编号, "对手丹朱号", dzid);
            return true;
        }

        /// <summary>q对手断线电脑接管 marks the game; q同意对手接管对局 hands it to the dropped player's new connection.</summary>
        PkElm 接管(PkElm q, Game g, int side)
        {
            if (q.Doc.Cmd == "q对手断线电脑接管") { 电脑接管.Add(g.编号); return Ok(q); }
            Conn to;
            if (!电脑接管.Remove(g.编号) || !online.TryGetValue(g.Id[3 - side], out to) || to.IsClosed) return Fail(q, "对方已离开");
            var pk = PkElm.FromCommand("s接管对局信息", "赛事ID", Str(g.赛事ID), "i本方颜色", Str(3 - side));
            pk.SetPacket("o对局", 对局(g));
            Push(to, pk);
            return Ok(q);
        }
    }
}
