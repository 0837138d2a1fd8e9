// Plain stand-in for the game server: SuData (64432) — update check, resources, feedback.
using System.IO;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Su : Service
    {
        public Su(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            switch (q.Doc.Cmd)
            {
                case "q获取资源": case "q获取资源New": case "q上传文本资源": case "q上传字节资源": case "q校验需上传的资源": case "q同步系统资源":
                case "n获取问题数": case "n获取问题列表": case "n获取已提交问题列表": case "n解答问题":
                    return 资源与问题(c, q);
                // The stand-in has no update packages: every version is current.
                case "q更新检测": return Ok(q, "Type", "没有文件", "Version", q.Attr("ProductVersion"));
                case "q获取更新包": return Fail(q, "没有更新包");
                case "q获取资源8": return 资源(q);
                case "n问题反馈":
                case "q问题反馈":
                    Store.Feedback.Add(q.Clone<PkElm>());
                    return Ok(q);
                default: return null;
            }
        }

        /// <summary>Text resources (type letter below K) go back as r文本内容, the rest as a字节内容, zipped for M,N,O,P,Q,U.</summary>
        PkElm 资源(PkElm q)
        {
            var rid = q.Attr("ResKey");
            var data = rid == null ? null : Store.FindResource(rid);
            if (data == null) return Fail(q, "没有找到资源 " + rid);
            var rv = Ok(q, "Rid", rid, "Rk", rid);
            if (Res8.Is文本(rid)) rv.SetAttr("r文本内容", new StreamReader(new MemoryStream(data), true).ReadToEnd());
            else rv.SetBinary("a字节内容", Res8.Is需要压缩(rid) ? Gbl.Zip(data) : data);
            return rv;
        }
    }
}
