// Plain stand-in for the game server: SuData (64432) — resources by key in the old (q获取资源: text as 文本内容) and
// new form, uploads of text and bytes into Store.Uploads, which of a list still need uploading, system-resource
// synchronisation (Store.系统资源: name -> RID, moved on by a client that holds the new content on the server), and
// the feedback questions Store.Feedback keeps (ID = place + 1): counts, lists, my submitted ones, answering one.
using System.Linq;
using System.Text;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        public readonly Dictionary<string, string> 系统资源 = new Dictionary<string, string>();
    }

    public sealed partial class Su
    {
        PkElm 资源与问题(Conn c, PkElm q)
        {
            PkElm rv, list;
            switch (q.Doc.Cmd)
            {
                case "q获取资源New": return 资源(q);
                case "q获取资源":
                    rv = 资源(q);
                    if (rv.HasAttr("r文本内容")) { rv.SetAttr("文本内容", rv.Attr("r文本内容")); rv.RemoveAttr("r文本内容"); }
                    return rv;
                case "q上传文本资源":
                case "q上传字节资源":
                    var rid = q.Attr("Rid");
                    if (rid == null) return Fail(q, "没有资源标识");
                    var data = q.Doc.Cmd == "q上传文本资源" ? Encoding.UTF8.GetBytes(q.Attr("内容") ?? "") : q.GetBinary("a内容");
                    if (data == null) return Fail(q, "没有资源内容");
                    // Bytes of the zipped kinds come zipped (字节压缩内容); kept plain, as 资源 zips them again.
                    Store.Uploads[rid] = q.Doc.Cmd == "q上传字节资源" && Res8.Is需要压缩(rid) ? Gbl.UnZip(data) : data;
                    return Ok(q, "Rid", rid);
                case "q校验需上传的资源":
                    list = PkElm.CreateAsEmpty("l资源列表");
                    foreach (var r in (q.Attr("资源列表") ?? "").Split(',').Where(r => r != "" && Store.FindResource(r) == null))
                        list.Import(PkElm.FromCommand("资源", "Rid", r));
                    rv = Ok(q);
                    rv.SetPacket("l资源列表", list);
                    return rv;
                case "q同步系统资源":
                    list = PkElm.CreateAsEmpty("l已更改的系统资源");
                    foreach (var e in q.AttrList("l系统资源") == null ? new PkElm[0] : q.AttrList("l系统资源").Children.ToArray())
                    {
                        string name = e.Attr("Name"), now;
                        if (name == null) continue;
                        if (e.Attr("RID") != null && Store.FindResource(e.Attr("RID")) != null) Store.系统资源[name] = e.Attr("RID");
                        else if (Store.系统资源.TryGetValue(name, out now) && now != e.Attr("RID"))
                            list.Import(PkElm.FromCommand(e.NodeName, "Name", name, "RID", now));
                    }
                    rv = Ok(q);
                    rv.SetPacket("l已更改的系统资源", list);
                    return rv;
                case "n获取问题数":
                    var all = 问题(q).ToList();
                    return Ok(q, "i已提交", Str(all.Count(x => x.Attr("提交人") == q.Attr("提交人") && !x.HasAttr("解答内容"))),
                        "i未解决", Str(all.Count(x => !x.HasAttr("解答内容"))), "i所有问题", Str(all.Count));
                case "n获取问题列表":
                    return 问题列表(q, 问题(q).Where(x => q.Bool("Is获取所有问题") || x.HasAttr("解答内容")));
                case "n获取已提交问题列表":
                    return 问题列表(q, 问题(q).Where(x => x.Attr("提交人") == q.Attr("提交人") && !x.HasAttr("解答内容")));
                case "n解答问题":
                    int id = q.Int("问题ID");
                    if (id < 1 || id > Store.Feedback.Count) return Fail(q, "没有这个问题");
                    foreach (var n in new[] { "处理方式", "解答内容", "操作员" }) Store.Feedback[id - 1].SetAttr(n, q.Attr(n));
                    return Ok(q);
            }
            return null;
        }

        /// <summary>The kept questions of the asked product (all when none is named), as 问题 elements with 问题ID.</summary>
        IEnumerable<PkElm> 问题(PkElm q)
        {
            for (int i = 0; i < Store.Feedback.Count; i++)
            {
                var f = Store.Feedback[i];
                if (q.Attr("产品名称") != null && f.Attr("产品名称") != q.Attr("产品名称")) continue;
                var e = PkElm.FromCommand("问题", "问题ID", Str(i + 1));
                foreach (var n in new[] { "产品名称", "套账", "相关页面", "问题文本", "提交人", "处理方式", "解答内容", "操作员" }) e.SetAttr(n, f.Attr(n));
                yield return e;
            }
        }

        static PkElm 问题列表(PkElm q, IEnumerable<PkElm> items)
        {
            var list = PkElm.CreateAsEmpty("l问题列表");
            foreach (var x in items) list.Import(x);
            var rv = Ok(q);
            rv.SetPacket("l问题列表", list);
            return rv;
        }
    }
}
