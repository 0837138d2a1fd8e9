/*
 * SysID hands out fixed ID strings for system players, and SysRK builds resource keys for system
 * pictures and teams. Each SysRK member returns a "Prefix.Name" string that the implicit operator
 * turns into a new ResKey through ResKey.From, so its RID is only looked up in the GblRes index on
 * first read.
 */
using BelsaVo;

namespace BelsaVo
{
    #region SysID & SysRK

    public static class SysID
    {
        public static string 丹朱棋艺教室
        {
            get { return "100"; }
        }

        public static string 教官(int id)
        {
            // A worked case: 教官(5) gives "100005".
            return (100000 + id).ToString();
        }

        /// <summary>
        ///   黑超人ID
        /// </summary>
        public static string 黑超人
        {
            get { return "1000001"; }
        }

        /// <summary>
        ///   白超人ID
        /// </summary>
        public static string 白超人
        {
            get { return "1000002"; }
        }
    }

    public static class SysRK
    {
        public static ResKey 丹朱棋艺教室
        {
            get { return "Global.丹朱棋艺教室"; }
        }

        public static ResKey 教官(int id)
        {
            // The "00" format pads to two digits, so 教官(7) gives Name "教官07", while 123 gives
            // "教官123".
            return "PlayerLogo.教官" + id.ToString("00");
        }

        public static ResKey 男形象(int id)
        {
            return "PlayerLogo.男形象" + id.ToString("00");
        }

        public static ResKey 男脸部(int id)
        {
            return 男脸部(id, "");
        }

        public static ResKey 男脸部(int id, string 状态)
        {
            // 状态 follows the padded number directly, and a null 状态 concatenates as empty, so
            // 男脸部(3) and 男脸部(3, null) both give "PlayerLogo.男脸部03".
            return "PlayerLogo.男脸部" + id.ToString("00") + 状态;
        }

        public static ResKey 女形象(int id)
        {
            return "PlayerLogo.女形象" + id.ToString("00");
        }

        public static ResKey 女脸部(int id)
        {
            return 女脸部(id, "");
        }

        public static ResKey 女脸部(int id, string 状态)
        {
            return "PlayerLogo.女脸部" + id.ToString("00") + 状态;
        }

        public static ResKey 黑超人
        {
            get { return "PlayerLogo.黑超人"; }
        }

        public static ResKey 白超人
        {
            get { return "PlayerLogo.白超人"; }
        }


        /// <summary>
        ///   丹朱教官联盟
        /// </summary>
        public static ResKey 丹朱教官联盟
        {
            get { return "SysTeam.丹朱教官联盟"; }
        }
        /// <summary>
        ///   围棋之星超人战队
        /// </summary>
        public static ResKey 围棋之星超人战队
        {
            get { return "SysTeam.围棋之星超人战队"; }
        }
        /// <summary>
        ///   围棋魔兽战队
        /// </summary>
        public static ResKey 围棋魔兽战队
        {
            get { return "SysTeam.围棋魔兽战队"; }
        }

        public static ResKey 棋战队(string 地区)
        {
            // From splits at the first dot, so Prefix stays "AreaTeam" even if 地区 holds a dot.
            return "AreaTeam." + 地区 + "丹朱棋战队";
        }
    }

    #endregion
}
