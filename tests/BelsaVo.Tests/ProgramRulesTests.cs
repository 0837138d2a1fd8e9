/*
 * Checks the program's rules without a screen or server by building the data the way it arrives:
 * PlayerData from an attribute string, the stage catalogue from XML, and results and daily tasks
 * from packets. Several tests share the static WnData.Player and WnData.SysTaskInfoRoot that the
 * task rules read, so each test sets them first, through LoadTasks or directly. The stage tests
 * then change results with SetAttr and read the derived stars, gold, locks and saved strings.
 */
using System;
using System.Linq;
using BelsaVo;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// Rules of the program BelsaVo.Xna.Wn that need neither a screen nor a server: the data comes
    /// in as packets and task catalogues, the way the server and WnData.Initialize hand it over.
    /// </summary>
    public class ProgramRulesTests
    {
        /// <summary>
        /// Three lines of stages: 题目A has four stages and a title template, 题目B's first stage
        /// depends on 题目A stage 2, and 题目C's only stage depends on player level 11.
        /// </summary>
        const string Tasks =
            "<SysTaskInfo>" +
            "<Line Name='题目A' Title='入门' 章节='1' Prize='金币:10' 标题='{Name}-{Lv}'>" +
            "<T Lv='1'/><T Lv='2'/><T Lv='3'/><T Lv='4'/></Line>" +
            "<Line Name='题目B' Title='提高' 章节='2' Prize='钻石:1'>" +
            "<T Lv='1' Depend='题目A:2'/><T Lv='2'/></Line>" +
            "<Line Name='题目C' 章节='2'><T Lv='1' Depend='等级:11'/></Line>" +
            "</SysTaskInfo>";

        static PlayerData Player(string attrs)
        {
            // Wraps the attributes in an o玩家数据 element so Create reads them as the packet's player
            // record.
            return PkElm.FromXml("<r><o玩家数据><P " + attrs + "/></o玩家数据></r>").Create<PlayerData>("o玩家数据");
        }

        // As WnData.Initialize and Login leave them.
        static SysTask LoadTasks()
        {
            // Level 10 sets the gold scaling checked below and keeps 题目C, which needs level 11,
            // locked.
            WnData.Player = Player("i等级='10' 充值有效日期='2030-01-01'");
            WnData.SysTaskInfoRoot = SysTask.FromXml(Tasks);
            // Without this step the {Name}-{Lv} template stays unexpanded, and 标题 would not read
            // 题目A-2.
            WnData.SysTaskInfoRoot.调整大括号的内容();
            return WnData.SysTaskInfoRoot;
        }

        [Fact]
        public void Experience_a_level_needs_grows_with_every_level()
        {
            // What InfoDialog shows as 经验 x / need and PrizeElm.Is等级提升 compares with.
            var need = DzData.等级Need经验Table;
            // Each entry must be strictly greater than the one before it; equal neighbours fail
            // too.
            for (int i = 1; i < need.Length; i++)
                Assert.True(need[i] > need[i - 1], "level " + (i + 1) + " needs " + need[i] + ", level " + i + " " + need[i - 1]);
        }

        [Fact]
        public void Card_code_is_15_digits_in_five_groups_summing_to_456_mod_1000()
        {
            Assert.True(AuthenService.VerifyInputingActiveCode15("123456789012345"));
            Assert.False(AuthenService.VerifyInputingActiveCode15("12345678901234"));
            Assert.False(AuthenService.VerifyInputingActiveCode15("12345678901234x"));

            // Five groups of three digits: 100+100+100+100+056 = 456.
            Assert.True(AuthenService.CheckCode15("100100100100056"));   // 456
            // 999+457+000+000+000 = 1456, and 1456 mod 1000 = 456.
            Assert.True(AuthenService.CheckCode15("999457000000000"));   // 1456
            Assert.False(AuthenService.CheckCode15("100100100100057"));
            // Fourteen digits fail even though the groups would still sum to 456.
            Assert.False(AuthenService.CheckCode15("10010010010005"));
            Assert.False(AuthenService.CheckCode15("1001001001000x6"));
        }

        [Fact]
        public void Account_past_its_top_up_date_is_expired()
        {
            var past = Player("充值有效日期='2024-05-01' 登录时间='2024-05-02 09:30:00'");
            // The top-up date 05-01 minus the login date 05-02 gives −1 day, which counts as
            // expired.
            Assert.Equal(-1, past.剩余天数);
            Assert.True(past.Is已过期);

            var lastDay = Player("充值有效日期='2024-05-02' 登录时间='2024-05-02 23:59:00'");
            // On the last valid day the count is 0, and the account is not yet expired.
            Assert.Equal(0, lastDay.剩余天数);
            Assert.False(lastDay.Is已过期);

            // Counted from the login date, not the login time.
            Assert.Equal(1, Player("充值有效日期='2024-05-03' 登录时间='2024-05-02 09:30:00'").剩余天数);
        }

        [Fact]
        public void Stage_stars_and_prize_threshold()
        {
            var a = LoadTasks().Child("题目A");
            var lv2 = a.FindChild(t => t.Lv == 2);
            var lv4 = a.FindChild(t => t.Lv == 4);
            Assert.Equal("题目A-2", lv2.标题);

            Assert.Equal(完成度State.未完成, lv2.完成度);
            // One star is lost for each B: five A's give three stars, while three B's leave the
            // stage unfinished.
            foreach (var c in new[] { Tuple.Create("AAAAA", 完成度State.三星), Tuple.Create("AAAAB", 完成度State.二星),
                Tuple.Create("AAABB", 完成度State.一星), Tuple.Create("AABBB", 完成度State.未完成) })
            {
                lv2.SetAttr("结果", c.Item1);
                Assert.Equal(c.Item2, lv2.完成度);
            }

            // Gold is scaled by the player's level 10: +1/4, and a cost by 1/2.
            lv2.SetAttr("结果", "AAABB");
            // 金币:10 for the player's level 10 gives 10 + 10/4 = 12.5, which comes out as 12; the
            // cost −100 becomes −100 − 50 = −150.
            Assert.Equal(12, lv2.奖励.金币);
            Assert.Equal(-150, new Prize("金币:-100").金币);
            lv4.SetAttr("结果", "AAAAB");
            // Two stars are enough to earn the prize on stage 2 but not on stage 4, which pays
            // only at three stars.
            Assert.Equal(0, lv4.奖励.金币);
            lv4.SetAttr("结果", "AAAAA");
            Assert.Equal(12, lv4.奖励.金币);
            lv4.SetAttr("旧结果", "AAAAA");
            // Once 旧结果 already holds three stars, replaying the stage pays nothing more.
            Assert.Equal(0, lv4.奖励.金币);
        }

        [Fact]
        public void Stages_unlock_by_previous_stage_other_line_and_player_level()
        {
            var root = LoadTasks();
            var a = root.Child("题目A").Children.ToList();
            var b1 = root.Child("题目B").FirstChild;
            var c1 = root.Child("题目C").FirstChild;

            // A stage with no Depend of its own depends on the stage before it in its line.
            Assert.Equal("题目A:1", a[1].依赖);
            Assert.True(a[0].Is允许);
            Assert.False(a[1].Is允许);
            Assert.False(b1.Is允许);
            Assert.False(c1.Is允许);

            a[0].SetAttr("结果", "AAA");
            a[1].SetAttr("结果", "AAA");
            Assert.True(a[1].Is允许);
            Assert.True(a[0].Is允许下一级);
            // 题目B stage 1 opens because 题目A stage 2 now has a result.
            Assert.True(b1.Is允许);
            string depend = null;
            // The first stage without a result is returned, here 题目A stage 3.
            Assert.True(a[2] == SysTask.Has未完成关卡(ref depend));

            WnData.Player = Player("i等级='11' 充值有效日期='2030-01-01'");
            Assert.True(c1.Is允许);
        }

        [Fact]
        public void Stage_locked_by_a_card_names_the_card_to_buy()
        {
            WnData.Player = Player("i等级='10' 充值有效日期='2030-01-01'");
            // An empty card set, so the Card: dependency cannot be met and its message names the
            // card.
            WnData.Player.拥有卡片 = new CardManager();   // as a login without cards leaves it
            WnData.SysTaskInfoRoot = SysTask.FromXml("<SysTaskInfo><Line Name='题目D' Title='精英' 章节='1'><T Lv='1' Depend='Card:提示卡'/></Line></SysTaskInfo>");
            WnData.SysTaskInfoRoot.调整大括号的内容();
            string depend = null;
            Assert.NotNull(SysTask.Has未完成关卡(ref depend));
            Assert.Equal("需要购买提示卡，才能执行此任务。", depend);
        }

        [Fact]
        public void System_task_results_load_by_level_and_a_replay_keeps_the_better_result()
        {
            var root = LoadTasks();
            var tasks = PkElm.FromXml("<r><l系统任务><题目A 结果='AAAAA,AAB'/></l系统任务></r>")
                .CreateOrEmpty<SysTaskManager>("l系统任务");
            var a = root.Child("题目A").Children.ToList();

            Assert.Equal(2, tasks.Count);
            // Results are split on commas, in stage order: the second entry belongs to stage 2.
            Assert.Equal("AAB", a[1].结果);
            Assert.Equal(2, tasks.MaxSetion);   // chapter 1 done, so chapter 2 opens

            a[1].SetAttr("结果", "AAA");
            // AAA beats the saved AAB and replaces it.
            Assert.Equal("AAAAA,AAA", tasks.CreateSource完成任务(a[1])["题目A"].Attr("结果"));
            a[1].SetAttr("结果", "ABB");
            // ABB is worse than AAB, so the saved result is kept.
            Assert.Equal("AAAAA,AAB", tasks.CreateSource完成任务(a[1])["题目A"].Attr("结果"));
            a[2].SetAttr("结果", "AB");
            // A result for a stage past the list's end is appended.
            Assert.Equal("AAAAA,AAB,AB", tasks.CreateSource完成任务(a[2])["题目A"].Attr("结果"));
        }

        [Fact]
        public void Daily_task_is_done_after_its_allowed_completions_on_its_own_date()
        {
            string today = DateTime.Today.ToString(Def.DateDataTypeFormat);
            string yesterday = DateTime.Today.AddDays(-1).ToString(Def.DateDataTypeFormat);
            var list = PkElm.FromXml("<r><l日常任务>" +
                "<T ID='1' 日期='" + today + "'><o内容><C Name='网络对弈' 允许次数='2'/></o内容></T>" +
                "<T ID='2' 日期='" + today + "'><o内容><C Name='题目闯关' 允许次数='2'/></o内容>" +
                "<l结果><Result 时间='" + yesterday + " 10:00:00'/></l结果></T>" +
                "</l日常任务></r>").CreateOrEmpty<DailyTaskManager>("l日常任务");

            Assert.False(list.Is过期);
            // Yesterday's result does not count for a task dated today, so both tasks stay
            // unfinished.
            Assert.Equal(2, list.未完成日常任务数量);
            var duiyi = list.当前日常任务("网络对弈");
            duiyi.保存任务完成结果();
            Assert.Equal(1, duiyi.完成次数);
            // Until its 允许次数 of 2 is reached, the same task object is returned again.
            Assert.Same(duiyi, list.当前日常任务("网络对弈"));
            duiyi.保存任务完成结果();
            Assert.True(duiyi.Is全部完成);
            Assert.Null(list.当前日常任务("网络对弈"));
            Assert.Equal(1, list.未完成日常任务数量);

            // Yesterday's result counts only for a task dated yesterday, and that list is stale;
            // a result saved today for it is stamped with its own date.
            var stage = list.当前日常任务("题目闯关");
            Assert.Equal(0, stage.完成次数);
            stage.SetAttr("日期", yesterday);
            // A single task dated yesterday makes the whole list stale.
            Assert.True(list.Is过期);
            Assert.Equal(1, stage.完成次数);
            stage.保存任务完成结果();
            Assert.True(stage.Is全部完成);
        }
    }
}
