// Plain stand-in for the game server: WpData (64463) — course authoring: a club's courses (new, rename, hide,
// delete, properties) and courseware (add, change, copy, copy an online game, rename, delete, names count, which
// embedded resources still need uploading; contents go to Store.Uploads, served by Su), and answer statistics over
// the answers q提交答题结果 keeps. State: Store.课程 (Course elements), Store.课件 (Ware elements).
using System;
using System.Linq;
using System.Text;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        /// <summary>Courses: Course elements (丹朱号 = club, 名称 阶段 描述 公开方式 学期 时间 Is隐藏, o作业模板).</summary>
        public readonly List<PkElm> 课程 = new List<PkElm>();
        /// <summary>Courseware: Ware elements (ID 丹朱号 名称 分类 所属课程 i水平 r内容 时间, o杂项).</summary>
        public readonly List<PkElm> 课件 = new List<PkElm>();
        public int next课件 = 1;

        /// <summary>The club an account teaches in (a club's own number is its club).</summary>
        public string 棋院号(string dzid)
        {
            if (Clubs.Any(s => s.Attr("丹朱号") == dzid)) return dzid;
            var a = Find(dzid);
            return a == null ? null : a.Info.Attr("所属棋院");
        }
    }

    public sealed partial class Wp
    {
        PkElm 课件管理(Conn c, PkElm q)
        {
            PkElm rv, w;
            var course = Store.课程.FirstOrDefault(x => x.Attr("丹朱号") == q.Attr("棋院号") && x.Attr("名称") == (q.Attr("名称") ?? q.Attr("课程")));
            switch (q.Doc.Cmd)
            {
                case "n获取课程列表":
                case "n获取课程列表_系统管理员":
                    var admin = q.Doc.Cmd.EndsWith("系统管理员");
                    var club = admin ? q.Attr("棋院号") : Store.棋院号(c.DzID);
                    if (club == null) return Fail(q, "没有登录");
                    rv = Ok(q);
                    if (!admin) rv.SetPacket("l我的围棋文档", 列表("l我的围棋文档", Store.课件.Where(x => x.Attr("丹朱号") == c.DzID && x.Attr("所属课程") == null)));
                    var me = Store.Find(c.DzID);
                    if (!admin) rv.SetPacket("l我的对局", 列表("l我的对局", Enumerable.Range(1, Store.对局棋谱.Count).Where(i => Store.Is对局者(i, me)).Select(对局)));
                    rv.SetPacket("l最近赛事", 列表("l最近赛事", Store.课件.Where(x => x.Attr("所属课程") == "最近赛事")));
                    rv.SetPacket("l棋院课程", 列表("l棋院课程", new[] { 棋院(club, q.Attr("学期"), true, admin) }));
                    rv.SetPacket("l下载课程", 列表("l下载课程", Store.课程.Where(x => x.Attr("丹朱号") != club && x.Attr("公开方式") == "公开" && !x.Bool("Is隐藏"))
                        .Select(x => x.Attr("丹朱号")).Distinct().Select(s => 棋院(s, q.Attr("学期"), false, false))));
                    return rv;
                case "n新建课程":
                    if (q.Attr("名称") == null || Store.Clubs.All(s => s.Attr("丹朱号") != q.Attr("棋院号"))) return Fail(q, "没有这个棋院");
                    if (course != null) return Fail(q, "课程已存在");
                    Store.课程.Add(PkElm.FromCommand("Course", "丹朱号", q.Attr("棋院号"), "名称", q.Attr("名称"), "阶段", q.Attr("阶段"), "描述", q.Attr("描述"),
                        "学期", q.Attr("学期"), "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    rv = Ok(q);
                    rv.SetPacket("l棋院课程", 列表("l棋院课程", new[] { 棋院(q.Attr("棋院号"), q.Attr("学期"), true, true) }));
                    return rv;
                case "n删除课程":
                    if (course == null) return Fail(q, "没有这个课程");
                    Store.课程.Remove(course);
                    Store.课件.RemoveAll(x => x.Attr("丹朱号") == course.Attr("丹朱号") && x.Attr("所属课程") == course.Attr("名称"));
                    return Ok(q);
                case "n修改课程名称":
                    if (course == null) return Fail(q, "没有这个课程");
                    return 改课程名(q, course, q.Attr("新名称")) ?? Ok(q);
                case "n隐藏课程":
                    if (course == null) return Fail(q, "没有这个课程");
                    course.SetBool("Is隐藏", true);
                    return Ok(q);
                case "q修改课程属性":
                    course = Store.课程.FirstOrDefault(x => x.Attr("丹朱号") == q.Attr("丹朱号") && x.Attr("名称") == q.Attr("原名称"));
                    if (course == null) return Fail(q, "没有这个课程");
                    var err = 改课程名(q, course, q.Attr("新名称") ?? q.Attr("原名称"));
                    if (err != null) return err;
                    foreach (var n in new[] { "阶段", "描述", "公开方式" }) course.SetAttr(n, q.Attr(n));
                    course.RemoveChild("o作业模板");
                    if (q.AttrObj("o作业模板") != null) course.SetPacket("o作业模板", q.AttrObj("o作业模板"));
                    return Ok(q);
                case "q校验课件资源": return Ok(q, "需上传的内嵌资源", 缺少(q.Attr("内嵌资源")));
                case "q添加课件":
                case "n复制对局为课件":
                    if (q.Attr("所属课程") != null && q.Attr("所属课程") != "最近赛事" && 课程(q.Attr("丹朱号"), q.Attr("所属课程")) == null) return Fail(q, "没有这个课程");
                    string rid;
                    if (q.Doc.Cmd == "q添加课件") rid = 内容(q);
                    else
                    {
                        int gid = q.Int("对局ID");
                        if (gid < 1 || gid > Store.对局棋谱.Count) return Fail(q, "没有这个对局");
                        var up = new ResUploadText(Res8.Type.Sgf围棋, Store.对局棋谱[gid - 1]);
                        Store.Uploads[up.Id] = Encoding.UTF8.GetBytes(up.文本内容);
                        rid = up.Id;
                    }
                    if (rid == null) return Fail(q, "没有课件内容");
                    w = PkElm.FromCommand("Ware", "ID", Str(Store.next课件++), "丹朱号", q.Attr("丹朱号"), "名称", q.Attr("名称"), "分类", q.Attr("分类"),
                        "所属课程", q.Attr("所属课程"), "i水平", q.Attr("i水平"), "r内容", rid, "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    if (q.AttrObj("o杂项") != null) w.SetPacket("o杂项", q.AttrObj("o杂项"));
                    Store.课件.Add(w);
                    return Ok(q, "ID", w.Attr("ID"));
                case "n复制课件":
                    w = 课件(q.Int("ID"));
                    if (w == null || w.Attr("丹朱号") != q.Attr("源丹朱号")) return Fail(q, "没有这个课件");
                    if (q.Attr("目标课程") != null && 课程(q.Attr("目标丹朱号"), q.Attr("目标课程")) == null) return Fail(q, "没有这个课程");
                    var copy = w.Clone<PkElm>();
                    copy.SetAttrs(new[] { "ID", Str(Store.next课件++), "丹朱号", q.Attr("目标丹朱号"), "名称", q.Attr("目标名称") ?? w.Attr("名称"), "所属课程", q.Attr("目标课程") });
                    Store.课件.Add(copy);
                    if (q.Bool("Is删除原来的课件")) Store.课件.Remove(w);
                    return Ok(q, "ID", copy.Attr("ID"));
                case "q修改课件":
                case "q修改课件名称":
                case "q修改课件属性":
                    w = 课件(q.Int("ID"));
                    if (w == null) return Fail(q, "没有这个课件");
                    if (q.HasAttr("新名称")) w.SetAttr("名称", q.Attr("新名称"));
                    if (q.HasAttr("名称")) w.SetAttr("名称", q.Attr("名称"));
                    if (q.HasAttr("i水平")) w.SetAttr("i水平", q.Attr("i水平"));
                    if (q.AttrObj("o内容") != null) w.SetAttr("r内容", 内容(q));
                    return Ok(q, "需上传的内嵌资源", q.Doc.Cmd == "q修改课件" ? 缺少(q.Attr("内嵌资源")) : null);
                case "q删除课件":
                    var ids = (q.Attr("ID列表") ?? "").Split(',');
                    int removed = Store.课件.RemoveAll(x => Array.IndexOf(ids, x.Attr("ID")) >= 0);
                    return removed == 0 ? Fail(q, "没有这个课件") : Ok(q);
                case "n获取课件名称数量":
                    // Counts the name with the one being added, so 1 means the name is free.
                    var name = q.Attr("名称") ?? "";
                    return Ok(q, "数量", Str(1 + Store.课件.Count(x => x.Attr("丹朱号") == q.Attr("丹朱号") && x.Attr("所属课程") == q.Attr("所属课程")
                        && (x.Attr("名称") == name || (x.Attr("名称") ?? "").StartsWith(name + "(")))));
            }
            return 答题统计(q);
        }

        /// <summary>A finished online game as WpData.DuiJu reads it (ID = index in 对局棋谱 + 1).</summary>
        PkElm 对局(int id)
        {
            var sgf = Store.对局棋谱[id - 1];
            Func<string, string> prop = p => { int i = sgf.IndexOf(p + "["); return i < 0 ? null : sgf.Substring(i + p.Length + 1, sgf.IndexOf(']', i) - i - p.Length - 1); };
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            return PkElm.FromCommand("DuiJu", "ID", Str(id), "编号", Str(id), "日期", today, "时间", today, "状态", prop("RE") ?? "对弈中", "黑方", prop("PB"), "白方", prop("PW"));
        }

        PkElm 课程(string club, string name) { return Store.课程.FirstOrDefault(x => x.Attr("丹朱号") == club && x.Attr("名称") == name); }
        PkElm 课件(int id) { return Store.课件.FirstOrDefault(x => x.Int("ID") == id); }

        PkElm 改课程名(PkElm q, PkElm course, string name)
        {
            if (name == course.Attr("名称")) return null;
            if (string.IsNullOrEmpty(name) || 课程(course.Attr("丹朱号"), name) != null) return Fail(q, "课程名称已存在");
            foreach (var x in Store.课件.Where(x => x.Attr("丹朱号") == course.Attr("丹朱号") && x.Attr("所属课程") == course.Attr("名称"))) x.SetAttr("所属课程", name);
            course.SetAttr("名称", name);
            return null;
        }

        /// <summary>The sent ResUploadText (o内容) kept as a resource; its Id.</summary>
        string 内容(PkElm q)
        {
            var up = q.AttrObj("o内容");
            if (up == null || up.Attr("Id") == null) return null;
            Store.Uploads[up.Attr("Id")] = Encoding.UTF8.GetBytes(up.Attr("文本内容") ?? "");
            return up.Attr("Id");
        }

        /// <summary>Of a comma list of resource keys, those the stand-in does not hold; null when none.</summary>
        string 缺少(string rids)
        {
            var need = (rids ?? "").Split(',').Where(r => r != "" && Store.FindResource(r) == null).ToArray();
            return need.Length == 0 ? null : string.Join(",", need);
        }

        /// <summary>One club as WpData.School reads it: oSchool, its courses (l课程 with l课件) and its loose courseware.</summary>
        PkElm 棋院(string club, string 学期, bool mine, bool hidden)
        {
            var s = Store.Clubs.FirstOrDefault(x => x.Attr("丹朱号") == club);
            var e = PkElm.FromCommand("PkSchool", "丹朱号", club);
            e.SetBool("Is我的棋院", mine);
            e.SetBool("Is只读", !mine);
            e.SetPacket("oSchool", PkElm.FromCommand("School", "丹朱号", club, "简称", s == null ? club : s.Attr("简称")));
            var courses = PkElm.CreateAsEmpty("l课程");
            foreach (var course in Store.课程.Where(x => x.Attr("丹朱号") == club && (hidden || !x.Bool("Is隐藏")) && (mine || x.Attr("公开方式") == "公开")
                && (学期 == null || x.Attr("学期") == null || x.Attr("学期") == 学期)))
            {
                var ce = course.Clone<PkElm>();
                ce.SetPacket("l课件", 列表("l课件", Store.课件.Where(x => x.Attr("丹朱号") == club && x.Attr("所属课程") == course.Attr("名称"))));
                courses.Import(ce);
            }
            e.SetPacket("l课程", courses);
            foreach (var w in Store.课件.Where(x => x.Attr("丹朱号") == club && x.Attr("所属课程") == null)) e.Import(w);
            return e;
        }

        static PkElm 列表(string name, IEnumerable<PkElm> items)
        {
            var list = PkElm.CreateAsEmpty(name);
            foreach (var i in items) list.Import(i);
            return list;
        }

        /// <summary>Answer statistics over Store.Answers (丹朱号 i棋力 r题目 i位置 内容; no 内容 = right); a problem's ID is
        /// its place among the problems answered so far.</summary>
        PkElm 答题统计(PkElm q)
        {
            var keys = Store.Answers.Select(题目).Distinct().ToList();
            Func<Account, bool> ofClub = a => a != null && a.Info.Attr("所属棋院") == q.Attr("棋院");
            var answers = Store.Answers.Select(x => new { x, a = Store.Find(x.Attr("丹朱号")) }).ToList();
            IEnumerable<PkElm> items;
            string list;
            switch (q.Doc.Cmd)
            {
                case "n获取所有题目答题结果":
                case "n获取指定学生答题结果":
                    list = "l题目列表";
                    items = answers.Where(y => ofClub(y.a) && (q.Doc.Cmd.EndsWith("所有题目答题结果") || y.a.DzID == q.Attr("丹朱号")))
                        .GroupBy(y => 题目(y.x)).Select(g => 统计("题目", g.Select(y => y.x), "ID", Str(keys.IndexOf(g.Key) + 1),
                            "r题目", g.First().x.Attr("r题目"), "i位置", g.First().x.Attr("i位置")));
                    break;
                case "n获取所有学生答题结果":
                case "n获取班级学生答题结果":
                    list = q.Doc.Cmd == "n获取所有学生答题结果" ? "l学生列表" : "l班级学生列表";
                    items = answers.Where(y => ofClub(y.a)).GroupBy(y => y.a).Select(g => 统计("学生", g.Select(y => y.x), "丹朱号", g.Key.DzID,
                        "姓名", g.Key.Name, "班级", g.Key.Info.Attr("班级")));
                    break;
                case "n获取指定题目答题结果":
                    int id = q.Int("ID");
                    if (id < 1 || id > keys.Count) return Fail(q, "没有这个题目");
                    list = "l题目列表";
                    items = answers.Where(y => 题目(y.x) == keys[id - 1]).Select(y => PkElm.FromCommand("答题", "丹朱号", y.x.Attr("丹朱号"),
                        "姓名", y.a == null ? null : y.a.Name, "内容", y.x.Attr("内容"), "Is正确", y.x.HasAttr("内容") ? "F" : "T"));
                    break;
                case "n获取答题结果":
                    list = "l错误列表";
                    items = Store.Answers.Where(x => x.Attr("丹朱号") == q.Attr("丹朱号") && x.Attr("r题目") == q.Attr("r题目") && x.HasAttr("内容")
                        && (q.Attr("错题位置") == null || x.Attr("i位置") == q.Attr("错题位置"))).Select(x => PkElm.FromCommand("错误", "i位置", x.Attr("i位置"), "内容", x.Attr("内容")));
                    break;
                default: return null;
            }
            var rv = Ok(q);
            rv.SetPacket(list, 列表(list, items));
            return rv;
        }

        static string 题目(PkElm answer) { return answer.Attr("r题目") + "@" + answer.Attr("i位置"); }

        static PkElm 统计(string node, IEnumerable<PkElm> answers, params string[] attrs)
        {
            var e = PkElm.FromCommand(node, attrs);
            e.SetInt("i答题次数", answers.Count());
            e.SetInt("i错误次数", answers.Count(x => x.HasAttr("内容")));
            return e;
        }
    }
}
