/*
 * Covers the school features end to end through the client classes SrData, WpData and WnData. Q
 * wraps GameServerTests.Run so that a refused query comes back as null, and the tests assert
 * success or refusal with NotNull or Null. The first test registers a school, a teacher and a
 * student, puts the student in a class and publishes a task to that class. It then checks that
 * every school list and the student's own task view reflect this, and finally deletes the class
 * and removes the student. The second test checks that password recovery needs the mail address
 * that was registered.
 */
using System;
using System.Linq;
using BelsaVo;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The school side of the library (SrData, WpData n发布任务) against the stand-in, through the library's own
    /// client classes on a UI thread as GameServerTests does.
    /// </summary>
    public class SchoolTests
    {
        /// <summary>
        /// The failure callback calls done with null, so a refusal ends the wait with a null result
        /// instead of hanging.
        /// </summary>
        static T Q<T>(Action<Action<T>, Action<string>> query) where T : class
        {
            return GameServerTests.Run<T>(done => query(done, e => done(null)));
        }

        static SrData.Pk用户信息 用户(string kind, string school, string name)
        {
            // The address is built from the name, so the recovery test can rebuild it. IsTeacher
            // is "T" only for a teacher and null for a student.
            return PkElm.FromCommand(kind, "所属棋院", school, "姓名", name, "性别", "女", "省份", "广东省", "地区", "广州市",
                "邮箱", name + "@mail.example", "密码", "pass12", "IsTeacher", kind == "TeacherInfo" ? "T" : null).Clone<SrData.Pk用户信息>();
        }

        [Fact]
        public void School_makes_a_class_and_a_task_published_to_it_reaches_its_student()
        {
            var sr = GameServerTests.New(() => new SrData(null));
            var wp = GameServerTests.New(() => new WpData(null));
            // Registers a school and keeps its 丹朱号, which every later query uses to name the
            // school.
            var school = Q<SrData.Pk注册棋院账号>((ok, fail) => sr.Query注册棋院账号("广东省", "广州市", "太阳围棋", "太阳", "sun123",
                null, null, null, "sun.example", null, null, ok, fail)).棋院信息.Attr("丹朱号");
            // The teacher and the student both belong to the school just registered.
            var teacher = Q<SrData.Pk注册新账号>((ok, fail) => sr.Query注册新账号(用户("TeacherInfo", school, "李老师"), ok, fail)).用户信息.丹朱号;
            var student = Q<SrData.Pk注册新账号>((ok, fail) => sr.Query注册新账号(用户("StudentInfo", school, "小芳"), ok, fail)).用户信息.丹朱号;
            Assert.Equal(6, teacher.Length);

            // The teacher's number is passed alongside the class, which is created with that
            // teacher's name.
            Assert.NotNull(Q<SrData.Pk添加班级>((ok, fail) => sr.Query添加班级(school, null, "三班", "李老师", teacher, ok, fail)));
            Assert.NotNull(Q<PkElm>((ok, fail) => sr.Query修改学生所属班级(student, "三班", ok, fail)));
            var task = PkElm.FromCommand("Info", "Page", "Problem:Homework", "标题", "吃子作业", "r内容", "DbhpLb3X");
            // The task is published to the class that now holds the student.
            Assert.NotNull(Q<PkElm>((ok, fail) => wp.Query发布任务(school, "题目", "三班", task, ok, fail)));
            // A class the school doesn't have gets no task.
            Assert.Null(Q<PkElm>((ok, fail) => wp.Query发布任务(school, "题目", "四班", task, ok, fail)));

            // One class, holding the one student moved into it.
            var classes = Q<SrData.Pk获取班级列表>((ok, fail) => sr.Query获取班级列表(school, null, ok, fail)).班级列表;
            Assert.Equal("三班:1", string.Join(",", classes.Cast<PkElm>().Select(c => c.Attr("名称") + ":" + c.Attr("i学生数"))));
            var students = Q<SrData.Pk获取学生列表>((ok, fail) => sr.Query获取学生列表(school, null, ok, fail)).学生列表;
            Assert.Equal(student + ":三班", string.Join(",", students.Cast<PkElm>().Select(x => x.Attr("丹朱号") + ":" + x.Attr("班级"))));
            Assert.Equal("李老师", Q<SrData.Pk获取老师列表>((ok, fail) => sr.Query获取老师列表(school, ok, fail)).老师列表.Cast<PkElm>().Single().Attr("姓名"));
            // The published task also appears as the school's notice, under its 标题.
            Assert.Equal("吃子作业", Q<SrData.Pk获取公告>((ok, fail) => sr.Query获取公告(school, null, ok, fail)).公告列表.Cast<PkElm>().Single().Attr("标题"));

            // A separate WnData client asks for the student's tasks and closes itself inside the
            // success callback.
            var tasks = GameServerTests.Run<BelsaVo.Xna.Wn.WnData.Pk获取学校任务>(done =>
            {
                var wn = GameServerTests.New(() => new BelsaVo.Xna.Wn.WnData(null));
                wn.Query获取学校任务(student, rv => { wn.Close(); done(rv); }, e => done(null));
            }).学校任务;
            // The student's task carries its title, the publishing school's name and the resource
            // key given in r内容.
            Assert.Equal("吃子作业|太阳|DbhpLb3X", string.Join(",", tasks.Select(t => t.标题 + "|" + t.棋院.名称 + "|" + t.r内容.RID)));

            // Deleting the class leaves its student in the school without a class; removing the student takes it out.
            Assert.NotNull(Q<PkElm>((ok, fail) => sr.Query删除班级(school, null, "三班", ok, fail)));
            // Removing the student after the class is gone leaves the school with no students and
            // no classes.
            Assert.NotNull(Q<PkElm>((ok, fail) => sr.Query移除学生(student, ok, fail)));
            // A list that comes back null counts as zero.
            Assert.Equal(0, Q<SrData.Pk获取学生列表>((ok, fail) => sr.Query获取学生列表(school, null, ok, fail)).学生列表?.Cast<PkElm>().Count() ?? 0);
            Assert.Equal(0, Q<SrData.Pk获取班级列表>((ok, fail) => sr.Query获取班级列表(school, null, ok, fail)).班级列表?.Cast<PkElm>().Count() ?? 0);
        }

        [Fact]
        public void Password_recovery_needs_the_registered_mail()
        {
            var sr = GameServerTests.New(() => new SrData(null));
            var student = Q<SrData.Pk注册新账号>((ok, fail) => sr.Query注册新账号(用户("StudentInfo", "201", "小丽"), ok, fail)).用户信息.丹朱号;
            // A mail address other than the registered one is refused, so the result is null.
            Assert.Null(Q<PkElm>((ok, fail) => sr.Query找回用户密码(student, "other@mail.example", ok, fail)));
            Assert.NotNull(Q<PkElm>((ok, fail) => sr.Query找回用户密码(student, "小丽@mail.example", ok, fail)));
            Assert.Equal("小丽", Q<SrData.Pk获取用户信息>((ok, fail) => sr.Query获取用户信息(student, ok, fail)).用户信息.姓名);
        }
    }
}
