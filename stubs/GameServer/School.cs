// Plain stand-in for the game server: the school side. SrData (64435): school accounts, classes, teachers, students,
// enquiries, announcements, password recovery, a user's information; WpData (64463) n发布任务: a task published to
// students or to a class becomes each student's school task (Wn n获取学校任务); WdData/WpData n获取学生的对局: the
// stand-in's finished games the student played. Nothing is mailed or sent anywhere: the console log says what would be.
using System;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public sealed partial class Store
    {
        /// <summary>School accounts' passwords by 丹朱号; the School elements themselves are in Clubs.</summary>
        public readonly Dictionary<string, string> 棋院密码 = new Dictionary<string, string>();
        /// <summary>班级 elements: 名称, 分校 (the school's 丹朱号), 套账, 任课老师, 操作员.</summary>
        public readonly List<PkElm> 班级 = new List<PkElm>();
        /// <summary>Enquiries (咨询登记), announcements (公告, one per published task) and finished school tasks.</summary>
        public readonly List<PkElm> 咨询登记 = new List<PkElm>(), 公告 = new List<PkElm>(), 已完成学校任务 = new List<PkElm>();
        internal int nextSchool = 202, next学校任务 = 1;

        /// <summary>The student's task leaves the open list (n获取学校任务) and is kept, with its results, as done.</summary>
        public void 完成学校任务(Account a, PkElm t)
        {
            a.学校任务.Remove(t);
            t.SetAttr("丹朱号", a.DzID);
            已完成学校任务.Add(t);
        }
    }

    public static class School
    {
        static PkElm Ok(PkElm q, params string[] namesAndValues) { return Service.Ok(q, namesAndValues); }
        static PkElm Fail(PkElm q, string error) { return Service.Fail(q, error); }

        static PkElm 列表(PkElm rv, string name, IEnumerable<PkElm> items)
        {
            var list = PkElm.CreateAsEmpty(name);
            foreach (var e in items) list.Import(e);
            rv.SetPacket(name, list);
            return rv;
        }

        static PkElm 棋院(Store s, string dzid) { return dzid == null ? null : s.Clubs.FirstOrDefault(x => x.Attr("丹朱号") == dzid); }
        static PkElm 棋院信息(PkElm rv, PkElm club) { rv.SetPacket("o棋院信息", club.Clone<PkElm>()); return rv; }
        static bool IsTeacher(Account a) { return a.Info.NodeName == "TeacherInfo"; }
        static IEnumerable<Account> 成员(Store s, string 分校, bool teacher)
        {
            return s.Accounts.Values.Where(a => IsTeacher(a) == teacher && a.Info.Attr("所属棋院") == 分校);
        }
        static PkElm 班级(Store s, string 分校, string 套账, string 名称)
        {
            return s.班级.FirstOrDefault(x => x.Attr("分校") == 分校 && x.Attr("套账") == 套账 && x.Attr("名称") == 名称);
        }
        static PkElm 班级列表(Store s, PkElm rv, string 分校, string 套账)
        {
            return 列表(rv, "l班级列表", s.班级.Where(x => x.Attr("分校") == 分校 && x.Attr("套账") == 套账).Select(x =>
            {
                var e = x.Clone<PkElm>();
                e.SetInt("i学生数", 成员(s, 分校, false).Count(a => a.Info.Attr("班级") == x.Attr("名称")));
                return e;
            }));
        }

        /// <summary>SrData's school commands; null for any other command.</summary>
        public static PkElm Sr(Store s, Conn c, PkElm q)
        {
            PkElm club, cls;
            Account a;
            switch (q.Doc.Cmd)
            {
                case "q注册棋院账号":
                    if (string.IsNullOrEmpty(q.Attr("名称")) || string.IsNullOrEmpty(q.Attr("密码"))) return Fail(q, "注册资料不完整");
                    if (s.Clubs.Any(x => x.Attr("名称") == q.Attr("名称"))) return Fail(q, "棋院名称已经存在");
                    club = s.AddClub((s.nextSchool++).ToString(), q.Attr("名称"), q.Attr("省份"), q.Attr("地区"));
                    foreach (var n in new[] { "简称", "地址", "QQ", "OpenId", "网站", "邮箱" })
                        if (q.HasAttr(n)) club.SetAttr(n, q.Attr(n));
                    if (q["o杂项"] != null) club.SetPacket("o杂项", q.AttrObj("o杂项").Clone<PkElm>());
                    s.棋院密码[club.Attr("丹朱号")] = q.Attr("密码");
                    return 棋院信息(Ok(q), club);
                case "q获取棋院信息":
                    club = 棋院(s, q.Attr("丹朱号"));
                    return club == null ? Fail(q, "没有这个棋院") : 棋院信息(Ok(q), club);
                case "q修改棋院资料":
                    club = 棋院(s, q.Attr("丹朱号"));
                    if (club == null) return Fail(q, "没有这个棋院");
                    foreach (var n in new[] { "名称", "省份", "地区", "电话", "邮箱", "QQ" })
                        if (q.HasAttr(n)) club.SetAttr(n, q.Attr(n));
                    return 棋院信息(Ok(q), club);
                case "n获取班级列表": return 班级列表(s, Ok(q), q.Attr("分校"), q.Attr("套账"));
                case "q添加班级":
                    if (棋院(s, q.Attr("分校")) == null) return Fail(q, "没有这个棋院");
                    if (string.IsNullOrEmpty(q.Attr("名称"))) return Fail(q, "班级名称不能为空");
                    if (班级(s, q.Attr("分校"), q.Attr("套账"), q.Attr("名称")) != null) return Fail(q, "班级已经存在");
                    s.班级.Add(PkElm.FromCommand("班级", "名称", q.Attr("名称"), "分校", q.Attr("分校"), "套账", q.Attr("套账"),
                        "任课老师", q.Attr("任课老师"), "操作员", q.Attr("操作员")));
                    return 班级列表(s, Ok(q), q.Attr("分校"), q.Attr("套账"));
                case "q删除班级":
                    cls = 班级(s, q.Attr("分校"), q.Attr("套账"), q.Attr("名称"));
                    if (cls == null) return Fail(q, "没有这个班级");
                    s.班级.Remove(cls);
                    foreach (var x in 成员(s, q.Attr("分校"), false).Where(x => x.Info.Attr("班级") == q.Attr("名称"))) x.Info.RemoveAttr("班级");
                    return Ok(q);
                case "n获取老师列表": return 列表(Ok(q), "l老师列表", 成员(s, q.Attr("分校"), true).Select(x => x.Info));
                case "q添加老师":
                    a = s.Find(q.Attr("编号"));
                    if (a == null || !IsTeacher(a)) return Fail(q, "没有这个老师");
                    if (棋院(s, q.Attr("分校")) == null) return Fail(q, "没有这个棋院");
                    a.Info.SetAttr("所属棋院", q.Attr("分校"));
                    a.Info.SetAttr("所属组", q.Attr("所属组"));
                    return Ok(q);
                case "q获取学生列表": return 列表(Ok(q), "l学生列表", 成员(s, q.Attr("分校"), false).Select(x => x.Info));
                case "n修改学生所属班级":
                    a = s.Find(q.Attr("丹朱号"));
                    if (a == null || IsTeacher(a)) return Fail(q, "没有这个学生");
                    if (!s.班级.Any(x => x.Attr("分校") == a.Info.Attr("所属棋院") && x.Attr("名称") == q.Attr("班级"))) return Fail(q, "没有这个班级");
                    a.Info.SetAttr("班级", q.Attr("班级"));
                    return Ok(q);
                case "q移除学生":
                    // The student leaves the school and its class for the stand-in's own club, where every account starts.
                    a = s.Find(q.Attr("丹朱号"));
                    if (a == null || IsTeacher(a)) return Fail(q, "没有这个学生");
                    a.Info.SetAttr("所属棋院", s.Clubs[0].Attr("丹朱号"));
                    if (a.Info.HasAttr("班级")) a.Info.RemoveAttr("班级");
                    return Ok(q);
                case "q咨询登记":
                    s.咨询登记.Add(PkElm.FromCommand("咨询", "丹朱号", q.Attr("丹朱号"), "操作员", q.Attr("操作员"), "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    Console.WriteLine("(Sr) 咨询登记 " + q.Attr("丹朱号") + " by " + q.Attr("操作员"));
                    return Ok(q);
                case "q获取公告": return 列表(Ok(q), "l公告列表", s.公告.Where(x => x.Attr("棋院号") == q.Attr("棋院号")));
                case "q找回用户密码":
                    a = s.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "丹朱号不存在");
                    if (string.IsNullOrEmpty(a.Info.Attr("邮箱")) || a.Info.Attr("邮箱") != q.Attr("邮箱")) return Fail(q, "邮箱与注册时的不一致");
                    Console.WriteLine("(Sr) 找回用户密码: the password of " + a.DzID + " would be mailed to " + q.Attr("邮箱"));
                    return Ok(q);
                case "q获取用户信息":
                    a = s.Find(q.Attr("丹朱号"));
                    return a == null ? Fail(q, "丹朱号不存在") : Sd.用户信息(Ok(q), s, a);
                default: return null;
            }
        }

        /// <summary>
        /// WpData n发布任务: 学生列表 holds students' 丹朱号 or names of the school's classes, comma-separated; each student
        /// gets a SchoolTask built from o内容 (Page, Name, 标题, r内容, Prize, 描述…), and the school an announcement.
        /// </summary>
        public static PkElm 发布任务(Store s, PkElm q)
        {
            var club = 棋院(s, q.Attr("棋院号"));
            if (club == null) return Fail(q, "没有这个棋院");
            var 内容 = q.AttrObj("o内容");
            if (内容 == null || q.Attr("学生列表") == null) return Fail(q, "任务内容不完整");
            var students = new List<Account>();
            foreach (var x in q.Attr("学生列表").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                var a = s.Find(x);
                var 班 = 成员(s, club.Attr("丹朱号"), false).Where(m => m.Info.Attr("班级") == x).ToList();
                if (a != null && !IsTeacher(a)) 班.Add(a);
                if (班.Count == 0) return Fail(q, "没有这个学生或班级：" + x);
                students.AddRange(班.Where(m => !students.Contains(m)));
            }
            int id = s.next学校任务++;
            var 学生 = PkElm.CreateAsEmpty("l学生");
            foreach (var a in students)
            {
                var t = PkElm.FromCommand("SchoolTask", "ID", id.ToString(), "类型", q.Attr("类型"), "Title", 内容.Attr("标题"));
                t.SetPacket("o内容", 内容.Clone<PkElm>());
                t.SetPacket("o棋院", PkElm.FromCommand("School", "丹朱号", club.Attr("丹朱号"), "名称", club.Attr("名称"), "简称", club.Attr("简称"), "网站", club.Attr("网站")));
                t.SetPacket("o杂项", PkElm.FromCommand("Misc", "发布时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                a.学校任务.Add(t);
                学生.AppendChild("学生").SetAttr("丹朱号", a.DzID);
            }
            s.公告.Add(PkElm.FromCommand("公告", "棋院号", club.Attr("丹朱号"), "标题", 内容.Attr("标题"), "内容", 内容.Attr("描述"),
                "时间", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            var rv = Ok(q, "ID", id.ToString());
            rv.SetPacket("l学生", 学生);
            return rv;
        }

        /// <summary>The stand-in's finished games (Store.对局棋谱) with the student's name as black or white, newest first.</summary>
        static IEnumerable<string> 学生的对局(Store s, string dzid)
        {
            var a = s.Find(dzid);
            if (a == null) return new string[0];
            return s.对局棋谱.Where(g => g.Contains("PB[" + a.Name + "]") || g.Contains("PW[" + a.Name + "]")).Reverse();
        }

        static string 棋手(string sgf, string tag)
        {
            int p = sgf.IndexOf(tag + "[");
            return p < 0 ? null : sgf.Substring(p + 3, sgf.IndexOf(']', p) - p - 3);
        }

        /// <summary>WdData n获取学生的对局 (丹朱号, 每页数量, 起始行ID: the ID after which the page starts); IDs count from 1.</summary>
        public static PkElm Wd学生的对局(Store s, PkElm q)
        {
            var games = 学生的对局(s, q.Attr("丹朱号")).Select((g, i) => new { ID = i + 1, Sgf = g }).ToList();
            var page = games.Where(g => g.ID > q.Int("起始行ID")).Take(q.Int("每页数量") > 0 ? q.Int("每页数量") : games.Count);
            return 列表(Ok(q, "总数量", games.Count.ToString()), "l学生的对局", page.Select(g => PkElm.FromCommand("棋谱", "ID", g.ID.ToString(), "Sgf", g.Sgf)));
        }

        /// <summary>WpData n获取学生的对局 (学生): l对局 as DuiJu reads it; the SGF goes as its content text (r内容).</summary>
        public static PkElm Wp学生的对局(Store s, PkElm q)
        {
            // The stand-in keeps no time with a finished game: the date and time are the query's.
            var now = DateTime.Now;
            Func<string, string> 棋院简称 = name =>
            {
                var a = s.Accounts.Values.FirstOrDefault(x => x.Name == name);
                var club = a == null ? null : 棋院(s, a.Info.Attr("所属棋院"));
                return club == null ? null : club.Attr("简称");
            };
            return 列表(Ok(q), "l对局", 学生的对局(s, q.Attr("学生")).Select((g, i) => PkElm.FromCommand("对局", "ID", (i + 1).ToString(), "编号", (i + 1).ToString(),
                "日期", now.ToString("yyyy-MM-dd"), "时间", now.ToString("yyyy-MM-dd HH:mm:ss"), "状态", "已结束",
                "黑方", 棋手(g, "PB"), "白方", 棋手(g, "PW"), "黑方棋院", 棋院简称(棋手(g, "PB")), "白方棋院", 棋院简称(棋手(g, "PW")), "r内容", g)));
        }
    }
}
