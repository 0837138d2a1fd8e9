// Plain stand-in for the game server: WpData (64463) — answer submissions and problem-error reports.
using BelsaVo;

namespace GameServer
{
    public sealed class Wp : Service
    {
        public Wp(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            switch (q.Doc.Cmd)
            {
                case "n发布任务": return School.发布任务(Store, q);
                case "n获取学生的对局": return School.Wp学生的对局(Store, q);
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
