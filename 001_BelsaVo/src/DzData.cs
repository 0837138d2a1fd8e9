/*
 * Static settings and lookup tables for the current game type 项目. The text properties are rebuilt
 * from 项目 each time they are read, so changing that one field changes them all. Alongside these
 * sit three name tables indexed from 1, a set of message prefixes, and a per-level experience
 * table.
 */
using System.Drawing;

namespace BelsaVo
{
    public class DzData
    {
        /// <summary>
        /// 当前棋种。
        /// </summary>
        [BelsaVoConfig]
        public static string 项目 = "围棋";

        public static string 项目Full
        {
            // Only "国象" is replaced by a longer form; every other value of 项目 is returned
            // unchanged.
            get { return 项目 == "国象" ? "国际象棋" : 项目; }
        }

        public static string 项目Eng
        {
            get
            {
                // Exactly four 项目 values have a short code. Any other value throws the exception
                // built by Gbl.Exception, so every reader of 项目Eng fails once 项目 is set to
                // something else.
                switch (项目)
                {
                    case "围棋": return "Go";
                    case "象棋": return "Xq";
                    case "国象": return "Gx";
                    case "国跳": return "Gt";
                    default: throw Gbl.Exception();
                }
            }
        }
        public static string Url棋友会 = "www.chessclub.example";
        public static string Url棋战队 = "www.chessteam.example";

        public static string 教室Name
        {
            // The name is concatenated on every read, so it follows the current value of 项目.
            get { return "renrenia" + 项目 + "教室"; }
        }

        public static string 棋艺Name
        {
            get
            {
                return "丹朱棋艺";
            }
        }
        /// <summary>
        /// Each entry is a "key:name" string. Get教室FullName looks up the name part through the key,
        /// for example "Wj1A".
        /// </summary>
        public static NameObjectCollection<string> VersionNames = Gbl.CreateCollection(new string[]
        {
            "Wj1:启蒙篇", "Wj2:入门篇", "Wj3:初级篇", "Wj4:中级篇", "Wj5:高级篇", "Wj6:精英篇",
            "Wj7:英雄篇", "Wj8:豪杰篇", "Wj9:专业篇", "Wj1A:启蒙篇上", "Wj1B:启蒙篇下"
        });
        public static string Get教室FullName(string productKey)
        {
            // The result is 教室Name, then "III-", then the name found for productKey. For "Wj2" the
            // name part is 入门篇.
            return 教室Name + "III-" + VersionNames[productKey];
        }

        /// <summary>
        /// Worked example for 棋力 = 0 and 等级 = 10: value = 25, and the result is 100 + 150 + 10 × (2
        /// + 10/5) = 290. Because 等级 / 5 is integer division, the bonus per level rises by one only
        /// every fifth level.
        /// </summary>
        public static int 棋力等级2智慧(int 棋力, int 等级)
        {
            int value = 棋力 + 25;
            return 100 + value * 6 + 等级 * (2 + 等级 / 5);
        }

        public static string BelsaVoTeamName
        {
            get { return 项目 + "之星超人战队"; }
        }
        public static string BossTeamName
        {
            get { return 项目 + "魔兽战队"; }
        }
        /// <summary>
        /// Index 0 is null, so valid indexes run from 1 to 9. TeacherNames and TeacherLevels line
        /// up by index: entry n of one is paired with entry n of the other.
        /// </summary>
        public static string[] TeacherNames = new string[] 
        { 
            null, 
            "犀牛拙拙", "小狗若愚", "小象力力",
            "小兔巧巧", "小猴智智", "小鹿幽幽",  
            "具体教官", "坐照教官", "入神教官" 
        };
        public static string[] TeacherLevels = new string[] 
        { 
            null, 
            "九品守拙", "八品若愚", "七品斗力",
            "六品小巧", "五品用智", "四品通幽", 
            "三品具体", "二品坐照", "一品入神" 
        };
        /// <summary>
        /// This table uses the same 1-based layout as TeacherNames, with nine bosses at indexes 1
        /// to 9.
        /// </summary>
        public static string[] BossNames = new string[] 
        {  null, "吸血虫", "老鹰", "蚂蚁", "老狼", "鳄鱼", "老虎", "怪物7", "怪物8", "怪物9" };

        public static string TeacherTeamName { get { return "丹朱教官联盟"; } }
        /// <summary>
        /// The scheme is prepended on each read, so reassigning Url棋友会 or Url棋战队 is reflected here.
        /// </summary>
        public static string HttpUrl棋友会 { get { return "http://" + Url棋友会; } }
        public static string HttpUrl棋战队 { get { return "http://" + Url棋战队; } }
        public static string Prefix系统 = "[系统]";
        public static string Prefix信息 = "[信息]";
        public static string Prefix教官 = "[教官]";
        public static string Prefix丹朱 = "[renrenia]";
        public static string Prefix快乐猫 = "[快乐猫]";
        public static string Prefix智慧鼠 = "[智慧鼠]";

        /// <summary>
        /// 苹果绿，棋盘用的标准绿
        /// </summary>
        public static Color Color苹果绿 { get { return Color.FromArgb(143, 195, 31); } }
        /// <summary>
        /// 每级升级需要的经验值
        /// </summary>
        public static int[] 等级Need经验Table
                = new int[]{40, 90, 130, 190, 250, 320, 380, 440, 500, 560, 620, 680, 1300, 1400, 1510,1620, 1730, 1850, 1980, 2120, 2260,
                    2420, 2550, 2720, 2890, 3050, 3220, 3390, 3630, 3890, 4160, 4460, 4800, 5140, 5500, 5870, 6240, 6720, 7020, 7430, 7850, 8280, 8710,9160, 9630, 10100, 10580,
                    11070, 11570, 12090, 12660, 13250, 13850, 14550, 15320, 16160, 17090, 18180, 
                    19340, 20000, 20700, 22200,23800, 25600, 27600, 29800, 32300, 35000, 38000, 
                    345000, 416000, 454000, 494000,536000, 580000, 627000, 677000, 730000, 787000, 
                    848000, 9999999};
    }
}
