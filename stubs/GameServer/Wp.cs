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
                case "n发布任务": return School.发布任务(Store, q);
                case "n获取学生的对局": return School.Wp学生的对局(Store, q);
                case "n获取课程列表": case "n获取课程列表_系统管理员": case "n新建课程": case "n删除课程": case "n修改课程名称": case "n隐藏课程":
                case "q修改课程属性": case "q校验课件资源": case "q添加课件": case "n复制对局为课件": case "n复制课件": case "q修改课件":
                case "q修改课件名称": case "q修改课件属性": case "q删除课件": case "n获取课件名称数量": case "n获取所有题目答题结果":
                case "n获取指定学生答题结果": case "n获取所有学生答题结果": case "n获取班级学生答题结果": case "n获取指定题目答题结果": case "n获取答题结果":
                    return 课件管理(c, q);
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
