// Plain stand-in for the game server: SdData (64431) — publishing a message (q发布新信息) into the receivers'
// Account.信息, with the s新信息 push to their open Sd connections; s查看信息成功 after a message is read; OpenID login
// (an account whose profile carries that OpenId, else unknown).
using System;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        public int next信息 = 1;
    }

    public sealed partial class Sd
    {
        /// <summary>Sd connections seen; a connection speaks for the account it logged in as (Conn.DzID).</summary>
        readonly List<Conn> 连接 = new List<Conn>();

        void 记录连接(Conn c) { if (!连接.Contains(c)) 连接.Add(c); }

        public override void Closed(Conn c) { 连接.Remove(c); }

        PkElm 信息(Conn c, PkElm q)
        {
            Account a;
            switch (q.Doc.Cmd)
            {
                case "q发布新信息":
                    var open = 连接.Where(x => !x.IsClosed && x.DzID != null).ToList();
                    IEnumerable<string> to;
                    switch (q.Attr("发送用户类型"))
                    {
                        case "本机": to = new[] { c.DzID }; break;
                        case "所有在线用户": to = open.Select(x => x.DzID); break;
                        case "除本机外在线用户": to = open.Where(x => x != c).Select(x => x.DzID); break;
                        default:
                            var list = q.AttrList("l接收列表");
                            to = list == null ? new string[0] : list.Children.Select(x => x.Attr("丹朱号") ?? x.Attr("Name")); break;
                    }
                    var receivers = to.Distinct().Select(Store.Find).Where(x => x != null).ToList();
                    if (receivers.Count == 0) return Fail(q, "没有接收用户");
                    foreach (var r in receivers)
                    {
                        var m = PkElm.FromCommand("信息", "信息ID", Str(Store.next信息++), "发布人", q.Attr("发布人"), "标题", q.Attr("标题"), "内容", q.Attr("内容"),
                            "Is系统信息", q.Bool("Is系统信息") ? "T" : "F", "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "Is已阅读", "F");
                        r.信息.Add(m);
                        foreach (var x in open.Where(x => x.DzID == r.DzID))
                            Push(x, "s新信息", "发布人", m.Attr("发布人"), "标题", m.Attr("标题"), "内容", m.Attr("内容"), "Is系统信息", m.Attr("Is系统信息"));
                    }
                    return Ok(q, "i数量", Str(receivers.Count));
                case "qOpenID登录":
                    a = Store.Accounts.Values.FirstOrDefault(x => x.Info.HasAttr("OpenId") && x.Info.Attr("OpenId") == q.Attr("OpenID"));
                    if (a == null) return Fail(q, "OpenID不存在");
                    c.DzID = a.DzID;
                    return 用户信息(Ok(q), Store, a);
            }
            return null;
        }

        /// <summary>After c已查看信息: the reader's counts.</summary>
        void 已查看(Conn c, Account a)
        {
            int read = a.信息.Count(m => m.Bool("Is已阅读"));
            Push(c, "s查看信息成功", "未阅读数量", Str(a.信息.Count - read), "已阅读数量", Str(read));
        }
    }
}
