/*
 * Holds static Go rank data. The amateur table has one row per rank: display name, rank value as a
 * string, short kyu/dan forms in both cases, a stage label and, on the last row of each stage, a
 * band label. The professional table lists values 101 to 109, and the inclusive value limits and
 * problem-type names sit beside them. GetPos folds a rank value into one of six bands whose edges
 * match those band labels. GetBossName and GetTeacherName use that band to index name arrays held
 * in DzData, and XqData holds two private title lists for Chinese chess.
 */
using BelsaVo;

namespace BelsaVo
{
    #region 数据类

    /// <summary>
    ///   围棋之星中使用的数据。
    /// </summary>
    public class WqData
    {
        /// <summary>
        ///   根据等级值，取得等级位置：6， 5...
        /// </summary>
        /// <param name="rankVal"> 等级值 </param>
        /// <returns> 等级位置：6， 5... </returns>
        private static int GetPos(int rankVal)
        {
            #region 获取等级位置

            // Values down to -19 (25 to 20 kyu) give band 1, with anything below -24 falling here
            // too. Values -18 to -14 give 2, -13 to -9 give 3, -8 to -4 give 4, and -3 to 0 (4 to
            // 1 kyu) give 5. For example, -20 gives 1 and -4 (5 kyu) gives 4.
            if (rankVal <= -19)
            {
                return 1;
            }
            if (rankVal <= -14)
            {
                return 2;
            }
            if (rankVal <= -9)
            {
                return 3;
            }
            if (rankVal <= -4)
            {
                return 4;
            }
            if (rankVal <= 0)
            {
                return 5;
            }
            // Every positive value lands here, dan ranks 1 to 7 and professional values 101 to 109
            // alike, so all of them share band 6.
            return 6;

            #endregion
        }

        public static string GetBossName(int rankVal)
        {
            // GetPos never returns 0, so element 0 of DzData.BossNames is never read through this
            // method, and band 6 requires the array to hold at least seven elements.
            return DzData.BossNames[GetPos(rankVal)];
        }

        public static string GetTeacherName(int rankVal)
        {
            // Uses the same banding as GetBossName, applied to DzData.TeacherNames. For example,
            // rank value 3 (3 dan) reads index 6.
            return DzData.TeacherNames[GetPos(rankVal)];
        }

        #region Indexer

        /// <summary>
        ///   级别无别名称
        /// </summary>
        public static string[][] 业余级别称号 =
        {
            #region Dec

            new[] { "25级", "-24", "25k", "25K", "启蒙阶段 - 25级" },
            new[] { "24级", "-23", "24k", "24K", "启蒙阶段 - 24级" },
            new[] { "23级", "-22", "23k", "23K", "启蒙阶段 - 23级" },
            new[] { "22级", "-21", "22k", "22K", "启蒙阶段 - 22级" },
            new[] { "21级", "-20", "21k", "21K", "启蒙阶段 - 21级" },
            new[] { "20级", "-19", "20k", "20K", "启蒙阶段 - 20级", "启蒙阶段(20-25级)" },
            new[] { "19级", "-18", "19k", "19K", "入门阶段 - 19级" },
            new[] { "18级", "-17", "18k", "18K", "入门阶段 - 18级" },
            new[] { "17级", "-16", "17k", "17K", "入门阶段 - 17级" },
            new[] { "16级", "-15", "16k", "16K", "入门阶段 - 16级" },
            new[] { "15级", "-14", "15k", "15K", "入门阶段 - 15级", "入门阶段(15-19级)" },
            new[] { "14级", "-13", "14k", "14K", "初级阶段 - 14级" },
            new[] { "13级", "-12", "13k", "13K", "初级阶段 - 13级" },
            new[] { "12级", "-11", "12k", "12K", "初级阶段 - 12级" },
            new[] { "11级", "-10", "11k", "11K", "初级阶段 - 11级" },
            new[] { "10级", "-9", "10k", "10K", "初级阶段 - 10级", "初级阶段(10-14级)" },
            new[] { "9级", "-8", "9k", "9K", "中级阶段 - 9级" },
            new[] { "8级", "-7", "8k", "8K", "中级阶段 - 8级" },
            new[] { "7级", "-6", "7k", "7K", "中级阶段 - 7级" },
            new[] { "6级", "-5", "6k", "6K", "中级阶段 - 6级" },
            new[] { "5级", "-4", "5k", "5K", "中级阶段 - 5级", "中级阶段(5-9级)" },
            new[] { "4级", "-3", "4k", "4K", "高级阶段 - 4级" },
            new[] { "3级", "-2", "3k", "3K", "高级阶段 - 3级" },
            new[] { "2级", "-1", "2k", "2K", "高级阶段 - 2级" },
            new[] { "1级", "0", "1k", "1K", "高级阶段 - 1级", "高级阶段(1-4级)" },
            new[] { "1段", "1", "1d", "1D", "精英阶段 - 1段" },
            new[] { "2段", "2", "2d", "2D", "精英阶段 - 2段" },
            new[] { "3段", "3", "3d", "3D", "精英阶段 - 3段" },
            new[] { "4段", "4", "4d", "4D", "精英阶段 - 4段" },
            new[] { "5段", "5", "5d", "5D", "精英阶段 - 5段" },
            new[] { "6段", "6", "6d", "6D", "精英阶段 - 6段" },
            new[] { "7段", "7", "7d", "7D", "精英阶段 - 7段" }

            #endregion
        };

        /// <summary>
        ///   级别无别名称
        /// </summary>
        public static string[][] 专业级别称号 =
        {
            #region Const

            new[] { "专业初段", "101", "1p", "1P", "职业初段", "专业阶段" },
            new[] { "专业二段", "102", "2p", "2P", "职业二段" },
            new[] { "专业三段", "103", "3p", "3P", "职业三段" },
            new[] { "专业四段", "104", "4p", "4P", "职业四段" },
            new[] { "专业五段", "105", "5p", "5P", "职业五段" },
            new[] { "专业六段", "106", "6p", "6P", "职业六段" },
            new[] { "专业七段", "107", "7p", "7P", "职业七段" },
            new[] { "专业八段", "108", "8p", "8P", "职业八段" },
            new[] { "专业九段", "109", "9p", "9P", "职业九段" }

            #endregion
        };

        #endregion

        #region 常量

        /// <summary>
        ///   业余级位分等级的最低值（包含）
        /// </summary>
        public static int 业余最低等级值 = -24;

        /// <summary>
        ///   业余段位分等级的最高值（包含）
        /// </summary>
        public static int 业余最高等级值 = 7;

        /// <summary>
        ///   专业段位分等级的最低值（包含）
        /// </summary>
        public static int 专业最低等级值 = 101;

        /// <summary>
        ///   专业段位分等级的最高值（包含）
        /// </summary>
        public static int 专业最高等级值 = 109;

        /// <summary>
        ///   问题类型
        /// </summary>
        public static string[] ProblemTypes = new[] { "布局", "对杀", "死活", "官子", "基础", "手筋", "其他" };

        #endregion
    }

    /// <summary>
    ///   象棋之星中使用的数据。
    /// </summary>
    public class XqData
    {
        #region Indexer

        /// <summary>
        ///   级别名称
        /// </summary>
        private static string[] 高级别称号_象棋 = { "1级", "初级棋士", "中级棋士", "高级棋士", 
            "三级大师", "二级大师", "一级大师" };

        /// <summary>
        ///   级别名称
        /// </summary>
        private static string[] 专业级别称号_象棋 = { "专业大师", "特级大师" };

        #endregion
    }

    #endregion
}
