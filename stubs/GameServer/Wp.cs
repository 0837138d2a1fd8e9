// Plain stand-in for the game server: WpData (64463) — answer submissions and problem-error reports.
using BelsaVo;

namespace GameServer
{
    public sealed partial class Wp : Service
    {
        public Wp(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            switch (q.Doc.Cmd)
            {
                case "q提交答题结果":
                    if (Store.Find(q.Attr("丹朱号")) == null) return Fail(q, "没有这个丹朱号");
                    Store.Answers.Add(q.Clone<PkElm>());
                    return Ok(q);
                case "q提交错题反馈意见":
                    Store.ErrorReports.Add(q.Clone<PkElm>());
                    return Ok(q);
                default: return null;
            }
        }
    }
}
