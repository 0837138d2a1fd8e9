// Plain stand-in for the game server: SdData (64431) — account login, card lookup, messages.
using System;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Sd : Service
    {
        public Sd(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            Account a;
            记录连接(c);
            switch (q.Doc.Cmd)
            {
                case "q发布新信息": case "qOpenID登录": return 信息(c, q);
                case "q账户登录":
                case "q验证丹朱号和密码":
                    a = Store.Find(q.Attr(q.HasAttr("丹朱号或邮箱") ? "丹朱号或邮箱" : "丹朱号"));
                    if (a == null) return Fail(q, "丹朱号不存在");
                    if (a.密码 != q.Attr("密码")) return Fail(q, "密码错误");
                    c.DzID = a.DzID;
                    return 用户信息(Ok(q), Store, a);
                case "q获取用户资料":
                    a = Store.Find(q.Attr("丹朱号"));
                    return a == null ? Fail(q, "丹朱号不存在") : 用户信息(Ok(q), Store, a);
                // No top-up card exists on the stand-in.
                case "q获取充值卡绑定丹朱号": return Ok(q, "Type", "充值卡密码错误");
                case "q获取信息数量":
                    a = Store.Find(c.DzID);
                    if (a == null) return Fail(q, "没有登录");
                    int read = a.信息.Count(m => m.Bool("Is已阅读"));
                    return Ok(q, "未阅读数量", Str(a.信息.Count - read), "已阅读数量", Str(read));
                case "q获取信息":
                    a = Store.Find(c.DzID);
                    if (a == null) return Fail(q, "没有登录");
                    // 未阅读: the unread ones; 已阅读7天, 已阅读1个月, 已阅读全部: the read ones of that time.
                    var way = q.Attr("o查看方式");
                    var since = way == "已阅读7天" ? DateTime.Now.AddDays(-7) : way == "已阅读1个月" ? DateTime.Now.AddMonths(-1) : DateTime.MinValue;
                    var list = PkElm.CreateAsEmpty("l信息列表");
                    foreach (var m in a.信息)
                        if (m.Bool("Is已阅读") == (way != "未阅读") && DateTime.Parse(m.Attr("时间")) >= since) list.Import(m);
                    var rv = Ok(q);
                    rv.SetPacket("l信息列表", list);
                    return rv;
                case "c已查看信息":
                    a = Store.Find(c.DzID);
                    var msg = a == null ? null : a.信息.FirstOrDefault(m => m.Attr("信息ID") == q.Attr("信息ID"));
                    if (msg != null) { msg.SetBool("Is已阅读", true); 已查看(c, a); }
                    return null;
                default: return null;
            }
        }

        /// <summary>Adds o用户信息 (the stored profile with its club as o所属棋院) to a reply.</summary>
        public static PkElm 用户信息(PkElm rv, Store store, Account a)
        {
            var info = a.Info.Clone<PkElm>();
            var club = store.Clubs.FirstOrDefault(s => s.Attr("丹朱号") == info.Attr("所属棋院"));
            if (club != null)
            {
                var school = PkElm.FromCommand("School", "丹朱号", club.Attr("丹朱号"), "简称", club.Attr("简称"), "网站", club.Attr("网站"));
                info.SetPacket("o所属棋院", school);
            }
            rv.SetPacket("o用户信息", info);
            return rv;
        }
    }
}
