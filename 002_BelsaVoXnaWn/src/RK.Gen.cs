/*
 * Maps names used in code to resource key strings, grouped by nested static classes under RK. Each
 * property builds a BelsaVo.ResKey from a literal of the form "Group.Member". Callers read a
 * property such as RK.Wd.Board9 and pass the result to whatever accepts a ResKey. No property
 * holds state, depends on another or needs any call order. Every getter calls ResKey.From again on
 * each read instead of keeping the result in a field, so whether two reads give the same object is
 * up to ResKey.From alone. The group prefix in each literal puts members with the same name, such
 * as Board9 in Wd and WqMisc, on different keys.
 */
namespace BelsaVo.Xna.Wn
{
    public partial class RK
    {
        public static partial class TacticsProblem
        {
            /// <summary>
            /// The leading underscore is needed only because a C# identifier cannot begin with a
            /// digit, and the key drops it, so _02擒贼擒王 gives "TacticsProblem.02擒贼擒王". The numbers
            /// declared here run without a gap from 02 to 36, 35 keys in all, and none is declared
            /// for 01, so a loop that builds names from a counter has to start at 2.
            /// </summary>
            public static global::BelsaVo.ResKey _02擒贼擒王 { get { return global::BelsaVo.ResKey.From("TacticsProblem.02擒贼擒王"); } }
            /// <summary>
            /// The two-digit padding keeps the text order of these keys the same as their numeric
            /// order, so "TacticsProblem.09…" sorts before "TacticsProblem.10…". That holds only
            /// while every number stays below 100.
            /// </summary>
            public static global::BelsaVo.ResKey _03借刀杀人 { get { return global::BelsaVo.ResKey.From("TacticsProblem.03借刀杀人"); } }
            public static global::BelsaVo.ResKey _04关门捉贼 { get { return global::BelsaVo.ResKey.From("TacticsProblem.04关门捉贼"); } }
            public static global::BelsaVo.ResKey _05金蝉脱壳 { get { return global::BelsaVo.ResKey.From("TacticsProblem.05金蝉脱壳"); } }
            /// <summary>
            /// Only the string literal reaches ResKey.From. Renaming a property therefore leaves
            /// its key unchanged, while editing the literal changes which resource is named and
            /// every caller still compiles. A mismatch between name and literal raises no compile
            /// error.
            /// </summary>
            public static global::BelsaVo.ResKey _06假痴不癫 { get { return global::BelsaVo.ResKey.From("TacticsProblem.06假痴不癫"); } }
            public static global::BelsaVo.ResKey _07趁火打劫 { get { return global::BelsaVo.ResKey.From("TacticsProblem.07趁火打劫"); } }
            public static global::BelsaVo.ResKey _08抛砖引玉 { get { return global::BelsaVo.ResKey.From("TacticsProblem.08抛砖引玉"); } }
            public static global::BelsaVo.ResKey _09借尸还魂 { get { return global::BelsaVo.ResKey.From("TacticsProblem.09借尸还魂"); } }
            public static global::BelsaVo.ResKey _10李代桃僵 { get { return global::BelsaVo.ResKey.From("TacticsProblem.10李代桃僵"); } }
            public static global::BelsaVo.ResKey _11无中生有 { get { return global::BelsaVo.ResKey.From("TacticsProblem.11无中生有"); } }
            /// <summary>
            /// Names with three characters after the number, such as _12苦肉计, _14美人计 and _17连环计,
            /// follow the same rule as the four-character ones: the key is "TacticsProblem." plus
            /// the whole member name without its underscore.
            /// </summary>
            public static global::BelsaVo.ResKey _12苦肉计 { get { return global::BelsaVo.ResKey.From("TacticsProblem.12苦肉计"); } }
            public static global::BelsaVo.ResKey _13以逸待劳 { get { return global::BelsaVo.ResKey.From("TacticsProblem.13以逸待劳"); } }
            public static global::BelsaVo.ResKey _14美人计 { get { return global::BelsaVo.ResKey.From("TacticsProblem.14美人计"); } }
            public static global::BelsaVo.ResKey _15暗度陈仓 { get { return global::BelsaVo.ResKey.From("TacticsProblem.15暗度陈仓"); } }
            public static global::BelsaVo.ResKey _16指桑骂槐 { get { return global::BelsaVo.ResKey.From("TacticsProblem.16指桑骂槐"); } }
            public static global::BelsaVo.ResKey _17连环计 { get { return global::BelsaVo.ResKey.From("TacticsProblem.17连环计"); } }
            public static global::BelsaVo.ResKey _18瞒天过海 { get { return global::BelsaVo.ResKey.From("TacticsProblem.18瞒天过海"); } }
            public static global::BelsaVo.ResKey _19笑里藏刀 { get { return global::BelsaVo.ResKey.From("TacticsProblem.19笑里藏刀"); } }
            public static global::BelsaVo.ResKey _20欲擒故纵 { get { return global::BelsaVo.ResKey.From("TacticsProblem.20欲擒故纵"); } }
            public static global::BelsaVo.ResKey _21上楼抽梯 { get { return global::BelsaVo.ResKey.From("TacticsProblem.21上楼抽梯"); } }
            public static global::BelsaVo.ResKey _22声东击西 { get { return global::BelsaVo.ResKey.From("TacticsProblem.22声东击西"); } }
            public static global::BelsaVo.ResKey _23假途伐虢 { get { return global::BelsaVo.ResKey.From("TacticsProblem.23假途伐虢"); } }
            public static global::BelsaVo.ResKey _24隔岸观火 { get { return global::BelsaVo.ResKey.From("TacticsProblem.24隔岸观火"); } }
            public static global::BelsaVo.ResKey _25釜底抽薪 { get { return global::BelsaVo.ResKey.From("TacticsProblem.25釜底抽薪"); } }
            public static global::BelsaVo.ResKey _26调虎离山 { get { return global::BelsaVo.ResKey.From("TacticsProblem.26调虎离山"); } }
            public static global::BelsaVo.ResKey _27围魏救赵 { get { return global::BelsaVo.ResKey.From("TacticsProblem.27围魏救赵"); } }
            public static global::BelsaVo.ResKey _28远交近攻 { get { return global::BelsaVo.ResKey.From("TacticsProblem.28远交近攻"); } }
            public static global::BelsaVo.ResKey _29走为上 { get { return global::BelsaVo.ResKey.From("TacticsProblem.29走为上"); } }
            public static global::BelsaVo.ResKey _30树上开花 { get { return global::BelsaVo.ResKey.From("TacticsProblem.30树上开花"); } }
            public static global::BelsaVo.ResKey _31反间计 { get { return global::BelsaVo.ResKey.From("TacticsProblem.31反间计"); } }
            public static global::BelsaVo.ResKey _32空城计 { get { return global::BelsaVo.ResKey.From("TacticsProblem.32空城计"); } }
            public static global::BelsaVo.ResKey _33偷梁换柱 { get { return global::BelsaVo.ResKey.From("TacticsProblem.33偷梁换柱"); } }
            public static global::BelsaVo.ResKey _34浑水摸鱼 { get { return global::BelsaVo.ResKey.From("TacticsProblem.34浑水摸鱼"); } }
            public static global::BelsaVo.ResKey _35打草惊蛇 { get { return global::BelsaVo.ResKey.From("TacticsProblem.35打草惊蛇"); } }
            /// <summary>
            /// _36顺手牵羊 ends the run, so a counter that reaches 37 has no property to match.
            /// </summary>
            public static global::BelsaVo.ResKey _36顺手牵羊 { get { return global::BelsaVo.ResKey.From("TacticsProblem.36顺手牵羊"); } }
        }

        /// <summary>
        /// Keys here are "Wd." plus the member name unchanged, including the Chinese names. This
        /// class is not partial, unlike TacticsProblem and Effect, so its members are exactly the
        /// ones declared in this block.
        /// </summary>
        public static class Wd
        {
            public static global::BelsaVo.ResKey InternetDuiYi { get { return global::BelsaVo.ResKey.From("Wd.InternetDuiYi"); } }
            /// <summary>
            /// Board9, Board13 and Board19 also exist in WqMisc, but the keys differ: "Wd.Board9"
            /// against "WqMisc.Board9". Swapping RK.Wd for RK.WqMisc at a call site still compiles
            /// but names a different resource.
            /// </summary>
            public static global::BelsaVo.ResKey Board9 { get { return global::BelsaVo.ResKey.From("Wd.Board9"); } }
            public static global::BelsaVo.ResKey Board13 { get { return global::BelsaVo.ResKey.From("Wd.Board13"); } }
            public static global::BelsaVo.ResKey Board19 { get { return global::BelsaVo.ResKey.From("Wd.Board19"); } }
            public static global::BelsaVo.ResKey 结束按钮栏 { get { return global::BelsaVo.ResKey.From("Wd.结束按钮栏"); } }
            public static global::BelsaVo.ResKey 开始按钮栏 { get { return global::BelsaVo.ResKey.From("Wd.开始按钮栏"); } }
            /// <summary>
            /// The key "Wd.InternetDuiYiPlayer" begins with the full text of "Wd.InternetDuiYi".
            /// Any matching of keys by prefix would therefore catch both.
            /// </summary>
            public static global::BelsaVo.ResKey InternetDuiYiPlayer { get { return global::BelsaVo.ResKey.From("Wd.InternetDuiYiPlayer"); } }
            public static global::BelsaVo.ResKey MpxPlayPage { get { return global::BelsaVo.ResKey.From("Wd.MpxPlayPage"); } }
            public static global::BelsaVo.ResKey MySgfPage { get { return global::BelsaVo.ResKey.From("Wd.MySgfPage"); } }
        }

        public static class WqMisc
        {
            public static global::BelsaVo.ResKey Board9 { get { return global::BelsaVo.ResKey.From("WqMisc.Board9"); } }
            public static global::BelsaVo.ResKey Board13 { get { return global::BelsaVo.ResKey.From("WqMisc.Board13"); } }
            public static global::BelsaVo.ResKey Board19 { get { return global::BelsaVo.ResKey.From("WqMisc.Board19"); } }
            public static global::BelsaVo.ResKey Mark { get { return global::BelsaVo.ResKey.From("WqMisc.Mark"); } }
            public static global::BelsaVo.ResKey Qi { get { return global::BelsaVo.ResKey.From("WqMisc.Qi"); } }
            public static global::BelsaVo.ResKey DaChi { get { return global::BelsaVo.ResKey.From("WqMisc.DaChi"); } }
            /// <summary>
            /// Capture5 down to Capture1 are declared in descending order, but declaration order
            /// has no effect on the keys. A caller with a count of 3 gets "WqMisc.Capture3" only by
            /// naming Capture3, because nothing here maps a number to a property.
            /// </summary>
            public static global::BelsaVo.ResKey Capture5 { get { return global::BelsaVo.ResKey.From("WqMisc.Capture5"); } }
            public static global::BelsaVo.ResKey Capture4 { get { return global::BelsaVo.ResKey.From("WqMisc.Capture4"); } }
            public static global::BelsaVo.ResKey Capture3 { get { return global::BelsaVo.ResKey.From("WqMisc.Capture3"); } }
            public static global::BelsaVo.ResKey Capture2 { get { return global::BelsaVo.ResKey.From("WqMisc.Capture2"); } }
            public static global::BelsaVo.ResKey Capture1 { get { return global::BelsaVo.ResKey.From("WqMisc.Capture1"); } }
        }

        /// <summary>
        /// Each key is "DuiYi." followed by the full member name, Chinese text included. The All
        /// counter runs from 01 to 25 without a gap. Changing the text part of a name without
        /// changing the literal keeps the old key in use.
        /// </summary>
        public static class DuiYi
        {
            /// <summary>
            /// Worked example: All01大怪物我弃权 gives "DuiYi.All01大怪物我弃权". Because the counter is
            /// zero-padded, text order follows numeric order across all 25 keys.
            /// </summary>
            public static global::BelsaVo.ResKey All01大怪物我弃权 { get { return global::BelsaVo.ResKey.From("DuiYi.All01大怪物我弃权"); } }
            public static global::BelsaVo.ResKey All02大怪物现在不同意数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All02大怪物现在不同意数棋"); } }
            public static global::BelsaVo.ResKey All03黑白超人不同意数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All03黑白超人不同意数棋"); } }
            public static global::BelsaVo.ResKey All04黑白超人弃权 { get { return global::BelsaVo.ResKey.From("DuiYi.All04黑白超人弃权"); } }
            public static global::BelsaVo.ResKey All05黑白超人我弃权 { get { return global::BelsaVo.ResKey.From("DuiYi.All05黑白超人我弃权"); } }
            public static global::BelsaVo.ResKey All06还有单官没有下完不能数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All06还有单官没有下完不能数棋"); } }
            public static global::BelsaVo.ResKey All07局面还有较多未定因素不能数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All07局面还有较多未定因素不能数棋"); } }
            public static global::BelsaVo.ResKey All08某些棋子不能确定死活不能数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All08某些棋子不能确定死活不能数棋"); } }
            public static global::BelsaVo.ResKey All09目前对局还没结束不能数棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All09目前对局还没结束不能数棋"); } }
            public static global::BelsaVo.ResKey All10这个位置不能下棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All10这个位置不能下棋"); } }
            public static global::BelsaVo.ResKey All11这里不能走棋 { get { return global::BelsaVo.ResKey.From("DuiYi.All11这里不能走棋"); } }
            public static global::BelsaVo.ResKey All12这是违反规则的下法 { get { return global::BelsaVo.ResKey.From("DuiYi.All12这是违反规则的下法"); } }
            public static global::BelsaVo.ResKey All13对弈双方弃权 { get { return global::BelsaVo.ResKey.From("DuiYi.All13对弈双方弃权"); } }
            public static global::BelsaVo.ResKey All14确定认输退出吗 { get { return global::BelsaVo.ResKey.From("DuiYi.All14确定认输退出吗"); } }
            public static global::BelsaVo.ResKey All15对局还没有结束 { get { return global::BelsaVo.ResKey.From("DuiYi.All15对局还没有结束"); } }
            public static global::BelsaVo.ResKey All16对局结束 { get { return global::BelsaVo.ResKey.From("DuiYi.All16对局结束"); } }
            public static global::BelsaVo.ResKey All17大怪物拦住了你的去路 { get { return global::BelsaVo.ResKey.From("DuiYi.All17大怪物拦住了你的去路"); } }
            /// <summary>
            /// All18 and All19 differ by a single character in their text, and the key strings keep
            /// that difference. A slip of that one character in a literal names the other key.
            /// </summary>
            public static global::BelsaVo.ResKey All18围棋之星黑超人 { get { return global::BelsaVo.ResKey.From("DuiYi.All18围棋之星黑超人"); } }
            public static global::BelsaVo.ResKey All19围棋之星白超人 { get { return global::BelsaVo.ResKey.From("DuiYi.All19围棋之星白超人"); } }
            public static global::BelsaVo.ResKey All20黑白超人允许你再来一次对局 { get { return global::BelsaVo.ResKey.From("DuiYi.All20黑白超人允许你再来一次对局"); } }
            public static global::BelsaVo.ResKey All21黑白超人给你最后一次机会 { get { return global::BelsaVo.ResKey.From("DuiYi.All21黑白超人给你最后一次机会"); } }
            public static global::BelsaVo.ResKey All22大怪物允许你再来一次对局 { get { return global::BelsaVo.ResKey.From("DuiYi.All22大怪物允许你再来一次对局"); } }
            public static global::BelsaVo.ResKey All23大怪物给你最后一次机会 { get { return global::BelsaVo.ResKey.From("DuiYi.All23大怪物给你最后一次机会"); } }
            public static global::BelsaVo.ResKey All24教官建议你走这个位置 { get { return global::BelsaVo.ResKey.From("DuiYi.All24教官建议你走这个位置"); } }
            /// <summary>
            /// All25 is the last counter in this group, so no DuiYi key exists for 26 or above.
            /// </summary>
            public static global::BelsaVo.ResKey All25教官建议你弃权一手 { get { return global::BelsaVo.ResKey.From("DuiYi.All25教官建议你弃权一手"); } }
        }

        /// <summary>
        /// The Win keys have no gap: 17 of them, from 01 to 17, so a counter from 1 to 17 matches a
        /// declared key at every step. There are 10 Lost keys, and the highest Lost number is also
        /// 17.
        /// </summary>
        public static class BelsaVoDuiYi
        {
            /// <summary>
            /// The Win and Lost keys follow the pattern "BelsaVoDuiYi." plus the member name. The
            /// Lost numbers are not continuous, so code that builds these names from a counter must
            /// not expect every number in the range to exist here.
            /// </summary>
            public static global::BelsaVo.ResKey Win01 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win01"); } }
            public static global::BelsaVo.ResKey Win02 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win02"); } }
            public static global::BelsaVo.ResKey Win03 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win03"); } }
            public static global::BelsaVo.ResKey Win04 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win04"); } }
            public static global::BelsaVo.ResKey Win05 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win05"); } }
            public static global::BelsaVo.ResKey Win06 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win06"); } }
            public static global::BelsaVo.ResKey Win07 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win07"); } }
            public static global::BelsaVo.ResKey Win08 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win08"); } }
            public static global::BelsaVo.ResKey Win09 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win09"); } }
            public static global::BelsaVo.ResKey Win10 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win10"); } }
            public static global::BelsaVo.ResKey Win11 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win11"); } }
            public static global::BelsaVo.ResKey Win12 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win12"); } }
            public static global::BelsaVo.ResKey Win13 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win13"); } }
            public static global::BelsaVo.ResKey Win14 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win14"); } }
            public static global::BelsaVo.ResKey Win15 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win15"); } }
            public static global::BelsaVo.ResKey Win16 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win16"); } }
            public static global::BelsaVo.ResKey Win17 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Win17"); } }
            /// <summary>
            /// Lost05 is the lowest Lost number. No Lost key is declared for 01 to 04, 06, 10 or
            /// 13.
            /// </summary>
            public static global::BelsaVo.ResKey Lost05 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost05"); } }
            public static global::BelsaVo.ResKey Lost07 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost07"); } }
            public static global::BelsaVo.ResKey Lost08 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost08"); } }
            public static global::BelsaVo.ResKey Lost09 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost09"); } }
            public static global::BelsaVo.ResKey Lost11 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost11"); } }
            public static global::BelsaVo.ResKey Lost12 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost12"); } }
            public static global::BelsaVo.ResKey Lost14 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost14"); } }
            public static global::BelsaVo.ResKey Lost15 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost15"); } }
            public static global::BelsaVo.ResKey Lost16 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost16"); } }
            public static global::BelsaVo.ResKey Lost17 { get { return global::BelsaVo.ResKey.From("BelsaVoDuiYi.Lost17"); } }
        }

        /// <summary>
        /// Keys are "ProblemResult." plus the member name. Fail runs from 01 to 12 and Succ from 01
        /// to 15, each without a gap.
        /// </summary>
        public static class ProblemResult
        {
            public static global::BelsaVo.ResKey Fail01 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail01"); } }
            public static global::BelsaVo.ResKey Fail02 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail02"); } }
            public static global::BelsaVo.ResKey Fail03 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail03"); } }
            public static global::BelsaVo.ResKey Fail04 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail04"); } }
            public static global::BelsaVo.ResKey Fail05 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail05"); } }
            public static global::BelsaVo.ResKey Fail06 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail06"); } }
            public static global::BelsaVo.ResKey Fail07 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail07"); } }
            public static global::BelsaVo.ResKey Fail08 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail08"); } }
            public static global::BelsaVo.ResKey Fail09 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail09"); } }
            public static global::BelsaVo.ResKey Fail10 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail10"); } }
            public static global::BelsaVo.ResKey Fail11 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail11"); } }
            public static global::BelsaVo.ResKey Fail12 { get { return global::BelsaVo.ResKey.From("ProblemResult.Fail12"); } }
            /// <summary>
            /// Succ has three more keys than Fail, so one index shared by both lists has to be
            /// bounded by each list's own count. For example, index 13 exists only as Succ13, and
            /// "ProblemResult.Fail13" has no property.
            /// </summary>
            public static global::BelsaVo.ResKey Succ01 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ01"); } }
            public static global::BelsaVo.ResKey Succ02 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ02"); } }
            public static global::BelsaVo.ResKey Succ03 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ03"); } }
            public static global::BelsaVo.ResKey Succ04 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ04"); } }
            public static global::BelsaVo.ResKey Succ05 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ05"); } }
            public static global::BelsaVo.ResKey Succ06 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ06"); } }
            public static global::BelsaVo.ResKey Succ07 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ07"); } }
            public static global::BelsaVo.ResKey Succ08 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ08"); } }
            public static global::BelsaVo.ResKey Succ09 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ09"); } }
            public static global::BelsaVo.ResKey Succ10 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ10"); } }
            public static global::BelsaVo.ResKey Succ11 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ11"); } }
            public static global::BelsaVo.ResKey Succ12 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ12"); } }
            public static global::BelsaVo.ResKey Succ13 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ13"); } }
            public static global::BelsaVo.ResKey Succ14 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ14"); } }
            public static global::BelsaVo.ResKey Succ15 { get { return global::BelsaVo.ResKey.From("ProblemResult.Succ15"); } }
        }

        /// <summary>
        /// Member names that contain an underscore map to keys with a dot in that place, because a
        /// dot cannot appear in a C# identifier. For example, DirectX_Playback gives
        /// "Global.DirectX.Playback". Everywhere else in the file, the key suffix matches the
        /// member name, apart from the underscore that TacticsProblem drops.
        /// </summary>
        public static class Global
        {
            public static global::BelsaVo.ResKey AreaList { get { return global::BelsaVo.ResKey.From("Global.AreaList"); } }
            /// <summary>
            /// "Global.Microsoft.DirectX" contains two dots. Splitting it on the first dot gives
            /// the group "Global" and the rest "Microsoft.DirectX". Splitting on the last dot gives
            /// "Global.Microsoft" as the group, which is not a class here.
            /// </summary>
            public static global::BelsaVo.ResKey DirectX_Playback { get { return global::BelsaVo.ResKey.From("Global.DirectX.Playback"); } }
            public static global::BelsaVo.ResKey Microsoft_DirectX { get { return global::BelsaVo.ResKey.From("Global.Microsoft.DirectX"); } }
            public static global::BelsaVo.ResKey ScpClient { get { return global::BelsaVo.ResKey.From("Global.ScpClient"); } }
            public static global::BelsaVo.ResKey Windows7_Multitouch { get { return global::BelsaVo.ResKey.From("Global.Windows7.Multitouch"); } }
            public static global::BelsaVo.ResKey Multitouch_WinForms { get { return global::BelsaVo.ResKey.From("Global.Multitouch.WinForms"); } }
            public static global::BelsaVo.ResKey 丹朱棋艺教室 { get { return global::BelsaVo.ResKey.From("Global.丹朱棋艺教室"); } }
            public static global::BelsaVo.ResKey 丹朱围棋教室 { get { return global::BelsaVo.ResKey.From("Global.丹朱围棋教室"); } }
            public static global::BelsaVo.ResKey 丹朱象棋教室 { get { return global::BelsaVo.ResKey.From("Global.丹朱象棋教室"); } }
            public static global::BelsaVo.ResKey 丹朱介绍 { get { return global::BelsaVo.ResKey.From("Global.丹朱介绍"); } }
            public static global::BelsaVo.ResKey Gs6UJt { get { return global::BelsaVo.ResKey.From("Global.Gs6UJt"); } }
            public static global::BelsaVo.ResKey BelsaVo7M { get { return global::BelsaVo.ResKey.From("Global.BelsaVo7M"); } }
            public static global::BelsaVo.ResKey NAudio { get { return global::BelsaVo.ResKey.From("Global.NAudio"); } }
            public static global::BelsaVo.ResKey Loading { get { return global::BelsaVo.ResKey.From("Global.Loading"); } }
            public static global::BelsaVo.ResKey NSpeexWrapper { get { return global::BelsaVo.ResKey.From("Global.NSpeexWrapper"); } }
        }

        /// <summary>
        /// Keys are "BackgroundMusic." plus the name. NetDuiyi2 is declared before NetDuiyi1, which
        /// has no effect on either key. The literal keeps the lowercase "y" of Duiyi, so its text
        /// differs in case from the DuiYi group prefix.
        /// </summary>
        public static class BackgroundMusic
        {
            public static global::BelsaVo.ResKey Introduce { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Introduce"); } }
            public static global::BelsaVo.ResKey Question { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Question"); } }
            public static global::BelsaVo.ResKey Main { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Main"); } }
            public static global::BelsaVo.ResKey NetDuiyi2 { get { return global::BelsaVo.ResKey.From("BackgroundMusic.NetDuiyi2"); } }
            public static global::BelsaVo.ResKey NetDuiyi1 { get { return global::BelsaVo.ResKey.From("BackgroundMusic.NetDuiyi1"); } }
            public static global::BelsaVo.ResKey Emotion { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Emotion"); } }
            public static global::BelsaVo.ResKey Course { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Course"); } }
            public static global::BelsaVo.ResKey History { get { return global::BelsaVo.ResKey.From("BackgroundMusic.History"); } }
            public static global::BelsaVo.ResKey Tao { get { return global::BelsaVo.ResKey.From("BackgroundMusic.Tao"); } }
        }

        /// <summary>
        /// The 21 keys are three numbered runs of six (Teacher1–6, PlayerB1–6 and PlayerG1–6) plus
        /// Cat, Rat and Evvito. These numbers are single digits without padding, so text order and
        /// numeric order agree only while a run stays below 10.
        /// </summary>
        public static class Character
        {
            public static global::BelsaVo.ResKey Teacher1 { get { return global::BelsaVo.ResKey.From("Character.Teacher1"); } }
            public static global::BelsaVo.ResKey Teacher2 { get { return global::BelsaVo.ResKey.From("Character.Teacher2"); } }
            public static global::BelsaVo.ResKey Teacher3 { get { return global::BelsaVo.ResKey.From("Character.Teacher3"); } }
            public static global::BelsaVo.ResKey Teacher4 { get { return global::BelsaVo.ResKey.From("Character.Teacher4"); } }
            public static global::BelsaVo.ResKey Teacher5 { get { return global::BelsaVo.ResKey.From("Character.Teacher5"); } }
            public static global::BelsaVo.ResKey Teacher6 { get { return global::BelsaVo.ResKey.From("Character.Teacher6"); } }
            public static global::BelsaVo.ResKey Cat { get { return global::BelsaVo.ResKey.From("Character.Cat"); } }
            public static global::BelsaVo.ResKey Rat { get { return global::BelsaVo.ResKey.From("Character.Rat"); } }
            public static global::BelsaVo.ResKey Evvito { get { return global::BelsaVo.ResKey.From("Character.Evvito"); } }
            /// <summary>
            /// Worked example: letter B with index 4 gives "Character.PlayerB4" only through the
            /// PlayerB4 property, because nothing here combines a letter and a number into a key.
            /// </summary>
            public static global::BelsaVo.ResKey PlayerB1 { get { return global::BelsaVo.ResKey.From("Character.PlayerB1"); } }
            public static global::BelsaVo.ResKey PlayerB2 { get { return global::BelsaVo.ResKey.From("Character.PlayerB2"); } }
            public static global::BelsaVo.ResKey PlayerB3 { get { return global::BelsaVo.ResKey.From("Character.PlayerB3"); } }
            public static global::BelsaVo.ResKey PlayerB4 { get { return global::BelsaVo.ResKey.From("Character.PlayerB4"); } }
            public static global::BelsaVo.ResKey PlayerB5 { get { return global::BelsaVo.ResKey.From("Character.PlayerB5"); } }
            public static global::BelsaVo.ResKey PlayerB6 { get { return global::BelsaVo.ResKey.From("Character.PlayerB6"); } }
            public static global::BelsaVo.ResKey PlayerG1 { get { return global::BelsaVo.ResKey.From("Character.PlayerG1"); } }
            public static global::BelsaVo.ResKey PlayerG2 { get { return global::BelsaVo.ResKey.From("Character.PlayerG2"); } }
            public static global::BelsaVo.ResKey PlayerG3 { get { return global::BelsaVo.ResKey.From("Character.PlayerG3"); } }
            public static global::BelsaVo.ResKey PlayerG4 { get { return global::BelsaVo.ResKey.From("Character.PlayerG4"); } }
            public static global::BelsaVo.ResKey PlayerG5 { get { return global::BelsaVo.ResKey.From("Character.PlayerG5"); } }
            public static global::BelsaVo.ResKey PlayerG6 { get { return global::BelsaVo.ResKey.From("Character.PlayerG6"); } }
        }

        public static class MainPage
        {
            /// <summary>
            /// Layout appears in both MainPage and StagePage, as "MainPage.Layout" and
            /// "StagePage.Layout". As with Board9, the class chosen at the call site decides which
            /// resource is meant.
            /// </summary>
            public static global::BelsaVo.ResKey Layout { get { return global::BelsaVo.ResKey.From("MainPage.Layout"); } }
            public static global::BelsaVo.ResKey 建筑 { get { return global::BelsaVo.ResKey.From("MainPage.建筑"); } }
            public static global::BelsaVo.ResKey 工具栏 { get { return global::BelsaVo.ResKey.From("MainPage.工具栏"); } }
            public static global::BelsaVo.ResKey TaskDialog { get { return global::BelsaVo.ResKey.From("MainPage.TaskDialog"); } }
            public static global::BelsaVo.ResKey InfoDialog { get { return global::BelsaVo.ResKey.From("MainPage.InfoDialog"); } }
            public static global::BelsaVo.ResKey DyMessageIcon { get { return global::BelsaVo.ResKey.From("MainPage.DyMessageIcon"); } }
            public static global::BelsaVo.ResKey FupanDialog { get { return global::BelsaVo.ResKey.From("MainPage.FupanDialog"); } }
            public static global::BelsaVo.ResKey JJCDialog { get { return global::BelsaVo.ResKey.From("MainPage.JJCDialog"); } }
            public static global::BelsaVo.ResKey OnlineClassDialog { get { return global::BelsaVo.ResKey.From("MainPage.OnlineClassDialog"); } }
        }

        /// <summary>
        /// The chapter numbers 章节1 to 章节11 are not zero-padded, unlike TacticsProblem. Sorted as
        /// text, these keys come out in the order 1, 10, 11, 2, …, 9, because "StagePage.章节10"
        /// sorts before "StagePage.章节2".
        /// </summary>
        public static class StagePage
        {
            public static global::BelsaVo.ResKey Layout { get { return global::BelsaVo.ResKey.From("StagePage.Layout"); } }
            public static global::BelsaVo.ResKey 关卡信息框 { get { return global::BelsaVo.ResKey.From("StagePage.关卡信息框"); } }
            public static global::BelsaVo.ResKey 章节1 { get { return global::BelsaVo.ResKey.From("StagePage.章节1"); } }
            public static global::BelsaVo.ResKey 章节2 { get { return global::BelsaVo.ResKey.From("StagePage.章节2"); } }
            public static global::BelsaVo.ResKey 章节3 { get { return global::BelsaVo.ResKey.From("StagePage.章节3"); } }
            public static global::BelsaVo.ResKey 章节4 { get { return global::BelsaVo.ResKey.From("StagePage.章节4"); } }
            public static global::BelsaVo.ResKey 章节5 { get { return global::BelsaVo.ResKey.From("StagePage.章节5"); } }
            public static global::BelsaVo.ResKey 章节6 { get { return global::BelsaVo.ResKey.From("StagePage.章节6"); } }
            public static global::BelsaVo.ResKey 章节7 { get { return global::BelsaVo.ResKey.From("StagePage.章节7"); } }
            public static global::BelsaVo.ResKey 章节8 { get { return global::BelsaVo.ResKey.From("StagePage.章节8"); } }
            public static global::BelsaVo.ResKey 章节9 { get { return global::BelsaVo.ResKey.From("StagePage.章节9"); } }
            /// <summary>
            /// 章节10 and 章节11 are the only two-digit numbers in this group. They run on from 章节9
            /// without a gap, so 1 to 11 each have a key.
            /// </summary>
            public static global::BelsaVo.ResKey 章节10 { get { return global::BelsaVo.ResKey.From("StagePage.章节10"); } }
            public static global::BelsaVo.ResKey 章节11 { get { return global::BelsaVo.ResKey.From("StagePage.章节11"); } }
        }

        public static partial class Effect
        {
            /// <summary>
            /// The Ef counter runs from 01 to 15 without a gap, followed by English or Chinese
            /// text. The key is "Effect." plus the whole name, so the counter alone cannot rebuild
            /// a key: 7 maps to "Effect.Ef07错误提示" only with its text.
            /// </summary>
            public static global::BelsaVo.ResKey Ef01Capture { get { return global::BelsaVo.ResKey.From("Effect.Ef01Capture"); } }
            /// <summary>
            /// The number after Capture here is separate from the Ef counter: Ef02 goes with 1 and
            /// Ef03 with 2. These keys are also unrelated to WqMisc.Capture1 to Capture5, whose
            /// prefix is different.
            /// </summary>
            public static global::BelsaVo.ResKey Ef02Capture1 { get { return global::BelsaVo.ResKey.From("Effect.Ef02Capture1"); } }
            public static global::BelsaVo.ResKey Ef03Capture2 { get { return global::BelsaVo.ResKey.From("Effect.Ef03Capture2"); } }
            public static global::BelsaVo.ResKey Ef04MouseClick { get { return global::BelsaVo.ResKey.From("Effect.Ef04MouseClick"); } }
            public static global::BelsaVo.ResKey Ef05MouseOn { get { return global::BelsaVo.ResKey.From("Effect.Ef05MouseOn"); } }
            public static global::BelsaVo.ResKey Ef06爆杖声 { get { return global::BelsaVo.ResKey.From("Effect.Ef06爆杖声"); } }
            public static global::BelsaVo.ResKey Ef07错误提示 { get { return global::BelsaVo.ResKey.From("Effect.Ef07错误提示"); } }
            public static global::BelsaVo.ResKey Ef08得到金币 { get { return global::BelsaVo.ResKey.From("Effect.Ef08得到金币"); } }
            public static global::BelsaVo.ResKey Ef09得奖背景音乐 { get { return global::BelsaVo.ResKey.From("Effect.Ef09得奖背景音乐"); } }
            public static global::BelsaVo.ResKey Ef10等级升 { get { return global::BelsaVo.ResKey.From("Effect.Ef10等级升"); } }
            public static global::BelsaVo.ResKey Ef11点击退出按钮 { get { return global::BelsaVo.ResKey.From("Effect.Ef11点击退出按钮"); } }
            public static global::BelsaVo.ResKey Ef12掉 { get { return global::BelsaVo.ResKey.From("Effect.Ef12掉"); } }
            public static global::BelsaVo.ResKey Ef13对弈时信息提示 { get { return global::BelsaVo.ResKey.From("Effect.Ef13对弈时信息提示"); } }
            public static global::BelsaVo.ResKey Ef14鼓掌声 { get { return global::BelsaVo.ResKey.From("Effect.Ef14鼓掌声"); } }
            /// <summary>
            /// Ef15加分 ends the run. With the counter two digits wide, text order follows numeric
            /// order up to Ef99.
            /// </summary>
            public static global::BelsaVo.ResKey Ef15加分 { get { return global::BelsaVo.ResKey.From("Effect.Ef15加分"); } }
        }
    }
}
