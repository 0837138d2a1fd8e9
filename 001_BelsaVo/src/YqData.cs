/*
 * Equivalent rank titles for amateur levels 15k–1k and professional levels 1p–3p, with the integer
 * values used when ranks are compared or computed.
 */
namespace BelsaVo
{
    public class YqData
    {
        /// <summary>
        /// 15k-1k各级的称号对应。同一行是一些等价称号。
        /// </summary>
        public static string[][] 业余级别称号 = new string[][]
        {
            new string[] {"15级", "1", "15k", "15K", "启蒙阶段 - 15级"},
            new string[] {"14级", "2", "14k", "14K", "启蒙阶段 - 14级","启蒙阶段"},
            new string[] {"13级", "3", "13k", "13K", "入门阶段 - 13级"},
            new string[] {"12级", "4", "12k", "12K", "入门阶段 - 12级","入门阶段"},
            new string[] {"11级", "5", "11k", "11K", "初级阶段 - 11级"},
            new string[] {"10级", "6", "10k", "10K", "初级阶段 - 10级","初级阶段"},
            new string[] {"9级",  "7", "9k", "9K", "中级阶段 - 9级"},
            new string[] {"8级",  "8", "8k", "8K", "中级阶段 - 8级","中级阶段"},
            new string[] {"7级",  "9", "7k", "7K", "高级阶段 - 7级"},
            new string[] {"6级",  "10", "6k", "6K", "高级阶段 - 6级","高级阶段"},
            new string[] {"5级",  "11", "5k", "5K", "精英阶段 - 5级","精英阶段"},
            new string[] {"4级",  "12", "4k", "4K", "精英阶段 - 4级"},
            new string[] {"3级",  "3级棋士", "13", "3k","3K",  "精英阶段 - 3级棋士"},
            new string[] {"2级",  "2级棋士", "14", "2k","2K",  "精英阶段 - 2级棋士"},
            new string[] {"1级",  "1级棋士", "15", "1k", "1K", "精英阶段 - 1级棋士"},
        };

        /// <summary>
        /// 1p-3p各级的称号对应。同一行是一些等价称号。
        /// </summary>
        public static string[][] 专业级别称号 = new string[][]
        {
            new string[] { "专业大师","101", "1p", "1P", "职业初段","专业阶段" },
            new string[] { "特级大师","102", "2p", "2P", "职业二段" },
            new string[] { "国际特级大师","103",  "3p", "3P", "职业三段" },
        };

        /// <summary>
        /// 等级的数值对应关系。使用数字的进位数学计算一律使用该数值。
        /// </summary>
        public static int 业余最低等级值 = 1;
        /// <summary>
        /// Amateur values run 1–15 in row order of 业余级别称号: the 15级 row is 1 and the 1级 row is 15.
        /// The numeric title sits at index 1 in most rows and at index 2 from the 3级 row on.
        /// </summary>
        public static int 业余最高等级值 = 15;
        /// <summary>
        /// Professional values 101–103 match the numeric titles in 专业级别称号, and every one of them is
        /// larger than every amateur value.
        /// </summary>
        public static int 专业最低等级值 = 101;
        public static int 专业最高等级值 = 103;

        /// <summary>
        /// Six problem type labels.
        /// </summary>
        public static string[] ProblemTypes = new string[]
        {
            "规则","知识","布局","中盘","残局", "其他"
        };
    }
}
