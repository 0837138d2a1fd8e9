/*
 * Holds static defaults in a nested class marked with BelsaVoConfig: computer level count and
 * level, board size, rule, komi, and the default human and network player names.
 */
namespace BelsaVo.Wq
{
    public class Gbl : BelsaVo.Gbl
    {
        [BelsaVoConfig]
        public class Def //部分定义只是为UI编辑，另一些是用于保存到零时文件
        {
            public static int ComputerLevelCount = 5;

            public static Rank ComputerLevel = Rank.From(1);
            public static int BoardSize = 19;
            public static RuleType Rule = RuleType.中国;
            public static float Komi = 7.5f;
            public static string HumanName = SV.人;
            public static string NetName = SV.网络;
        }
    }
}
