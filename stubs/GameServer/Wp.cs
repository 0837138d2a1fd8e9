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
                case "q提交答题结果":
                    if (Store.Find(q.Attr("丹朱号")) == null) return Fail(q, "没有这个丹朱号");
                    Store.Answers.Add(q.Clone<PkElm>());
                    return Ok(q);
                case "q提交错题反馈意见":
                    Store.ErrorReports.Add(q.Clone<PkElm>());
                    System.Console.WriteLine("(Wp) 错题反馈：题目 " + q.Attr("题目Rid") + " 第 " + q.Int("i位置") + " 题，" + q.Attr("答题结果") + "，" + q.Attr("反馈意见"));
                    return Ok(q);
                default: return null;
            }
        }
    }
}
