// Plain stand-in for the game server: SrData (64435) — competition sign-up (for the competitions Wd's q添加比赛
// keeps), SMS (recorded in the log and Store.短信, sent nowhere), and the licence, purchase and card calls, which
// the stand-in always refuses (no activation code, receipt or card binding exists here).
using System;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        /// <summary>Sign-ups: 报名 elements (比赛名称 丹朱号 姓名 组别 棋院号 时间).</summary>
        public readonly List<PkElm> 报名 = new List<PkElm>();
        /// <summary>SMS the stand-in was asked to send: 短信 elements (手机号码 内容 时间).</summary>
        public readonly List<PkElm> 短信 = new List<PkElm>();
    }

    public sealed partial class Sr
    {
        PkElm 比赛报名(Conn c, PkElm q)
        {
            var 名称 = q.Attr("比赛名称");
            var mine = Store.报名.FirstOrDefault(x => x.Attr("比赛名称") == 名称 && x.Attr("丹朱号") == q.Attr("丹朱号"));
            PkElm rv;
            switch (q.Doc.Cmd)
            {
                case "q比赛报名":
                    var a = Store.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "丹朱号不存在");
                    if (!Store.比赛.Any(m => m.Attr("Name") == 名称)) return Fail(q, "没有这个比赛");
                    if (mine != null) return Fail(q, "已经报名");
                    Store.报名.Add(PkElm.FromCommand("报名", "比赛名称", 名称, "丹朱号", a.DzID, "姓名", a.Name, "组别", q.Attr("组别"),
                        "棋院号", a.Info.Attr("所属棋院"), "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    return Ok(q);
                case "q修改报名信息":
                    if (mine == null) return Fail(q, "没有报名");
                    mine.SetAttr("组别", q.Attr("组别"));
                    return Ok(q);
                case "n取消报名":
                    if (mine == null) return Fail(q, "没有报名");
                    Store.报名.Remove(mine);
                    return Ok(q);
                case "n获取报名信息":
                    // The club's newest competition; the club's sign-ups and their count by group.
                    var m0 = Store.比赛.LastOrDefault(m => m.Attr("棋院号") == q.Attr("棋院号"));
                    if (m0 == null) return Fail(q, "没有比赛");
                    var club = Store.报名.Where(x => x.Attr("比赛名称") == m0.Attr("Name") && x.Attr("棋院号") == q.Attr("棋院号")).ToList();
                    rv = Ok(q, "比赛名称", m0.Attr("Name"), "比赛开始日期", m0.Attr("比赛开始日期"), "比赛结束日期", m0.Attr("比赛结束日期"));
                    rv.SetPacket("o比赛内容", m0);
                    rv.SetPacket("o报名内容", PkElm.FromCommand("报名内容", "棋院号", q.Attr("棋院号"), "i人数", Str(club.Count)));
                    rv.SetPacket("o报名人数", PkElm.FromCommand("报名人数", "i总数", Str(club.Count),
                        "n组别", string.Join(",", club.GroupBy(x => x.Attr("组别")).Select(g => g.Key + ":" + g.Count()))));
                    return rv;
                case "n获取报名明细":
                    var list = PkElm.CreateAsEmpty("l报名明细");
                    foreach (var x in Store.报名.Where(x => x.Attr("比赛名称") == 名称 && (q.Attr("棋院号") == null || x.Attr("棋院号") == q.Attr("棋院号"))
                        && (q.Attr("组别") == null || x.Attr("组别") == q.Attr("组别"))))
                        list.Import(x);
                    rv = Ok(q);
                    rv.SetPacket("l报名明细", list);
                    return rv;
                case "n发送短信":
                    Console.WriteLine("(Sr) 短信 " + q.Attr("手机号码") + ": " + q.Attr("内容") + " (not sent: stand-in)");
                    Store.短信.Add(PkElm.FromCommand("短信", "手机号码", q.Attr("手机号码"), "内容", q.Attr("内容"), "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    return Ok(q);
                // Licence, purchase and cards: refused, never a code, a receipt or a binding.
                case "q注册产品": return Fail(q, "激活码无效");
                case "q购买产品": return Fail(q, "收据无效");
                case "q验证充值卡卡号":
                case "q充值卡绑定丹朱号": return Fail(q, "充值卡卡号不存在");
            }
            return null;
        }
    }
}
