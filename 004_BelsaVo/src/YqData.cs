/*
 * Holds static constant tables and names for the game, plus computed properties derived from the
 * configurable 项目 field. The amateur and professional title tables are jagged: each row starts
 * with a display name, but the last three amateur rows insert an extra title before the numeric
 * code. As a result, a fixed column index does not give the same field in every row: column 1 is
 * "1" in the first row but "3级棋士" in the thirteenth. TeacherNames, TeacherLevels and BossNames
 * keep null at index 0, so real entries start at 1.
 */
using System;

namespace BelsaVo
{
	/// <summary>
	/// 提供游戏圈常量定义值。
	/// </summary>
	public class YqData
	{
		/// <summary>
		/// Instances carry no state; every member shown is static.
		/// </summary>
		public YqData() { }

		//模块barg1的属性1，交叉极棋士
		public static string[][] 业余级别称号 = new string[][] {
			new string[] {"15级", "1", "15k", "15K", "启蒙阶段 - 15级" },
			new string[] {"14级", "2", "14k", "14K", "启蒙阶段 - 14级" , "启蒙阶段"},
			new string[] {"13级", "3", "13k", "13K", "入门阶段 - 13级" },
			new string[] {"12级", "4", "12k", "12K", "入门阶段 - 12级" , "入门阶段"},
			new string[] {"11级", "5", "11k", "11K", "初级阶段 - 11级" },
			new string[] {"10级", "6", "10k", "10K", "初级阶段 - 10级" , "初级阶段"},
			new string[] {"9级", "7", "9k", "9K", "中级阶段 - 9级" },
			new string[] {"8级", "8", "8k", "8K", "中级阶段 - 8级" , "中级阶段"},
			new string[] {"7级", "9", "7k", "7K", "高级阶段 - 7级" },
			new string[] {"6级", "10", "6k", "6K", "高级阶段 - 6级" , "高级阶段"},
			new string[] {"5级", "11", "5k", "5K", "精英阶段 - 5级" , "精英阶段"},
			new string[] {"4级", "12", "4k", "4K", "精英阶段 - 4级" },
			new string[] {"3级", "3级棋士", "13", "3k", "3K", "精英阶段 - 3级棋士" },
			new string[] {"2级", "2级棋士", "14", "2k", "2K", "精英阶段 - 2级棋士" },
			new string[] {"1级", "1级棋士", "15", "1k", "1K", "精英阶段 - 1级棋士" },
		};
		//模块barg1的属性2
		public static string[][] 专业级别称号 = new string[][] {
			new string[] {"专业大师", "101", "1p", "1P", "职业初段", "专业阶段" },
			new string[] {"特级大师", "102", "2p", "2P", "职业二段" },
			new string[] {"国际特级大师", "103", "3p", "3P", "职业三段" },
		};

		/// <summary>
		/// These bounds match the numeric codes in the title tables, amateur codes 1 to 15 and
		/// professional codes 101 to 103, so a level value can be checked against either range.
		/// </summary>
		public static int 业余最低等级值 = 1;
		public static int 业余最高等级值 = 15;
		public static int 专业最低等级值 = 101;
		public static int 专业最高等级值 = 103;

		//模块barg2的级别
		public static string[] ProblemTypes = new string[] {	
			"规则", "知识", "布局", "中盘", "残局", "其他"
		};
	}

	/// <summary>
	/// 提供围棋之星游戏世界常量定义值。
	/// </summary>
	public class DzData
	{
		/// <summary>
		/// 教室应用项目的名称。游戏默认值为“围棋”，其他可用项目名为“象棋”“国象”“国跳”。
		/// </summary>
		[BelsaVoConfig]
		public static string 项目 = "围棋";
		/// <summary>项目 的完整名称。计算属性。</summary>
		public static string 项目Full { get { if (项目 == "国象") return "国际象棋"; return 项目; } }
		/// <summary>项目 的英文名称。计算属性。使用的文件夹名和后缀名。</summary>
		public static string 项目Eng {
			// Maps 项目 to the short code used for folder names and file suffixes; the match is
			// exact, so any other value, including a config string with extra spaces, falls
			// through to the exception.
			get {
				switch (项目) {
					case "围棋": return "Go";
					case "象棋": return "Xq";
					case "国象": return "Gx";
					case "国跳": return "Gt";
				}
				throw Gbl.Exception();
			}
		}

		/// <summary>教室 的名称。计算属性。</summary>
		public static string 教室Name { get { return "renrenia"+项目+"教室"; } }
		/// <summary>棋艺 的名称。计算属性。</summary>
		public static string 棋艺Name { get { return "renrenia"+"棋艺"; } }

		/// <summary>教室各版本的名称，以产品键为索引。</summary>
		public static NameObjectCollection<string> VersionNames = Gbl.CreateCollection( new[] {
			"Wj1:启蒙篇", "Wj2:入门篇", "Wj3:初级篇", "Wj4:中级篇", "Wj5:高级篇", "Wj6:精英篇", "Wj7:英雄篇", "Wj8:豪杰篇", "Wj9:专业篇", "Wj1A:启蒙篇上", "Wj1B:启蒙篇下"});
		/// <summary>
		/// Joins 教室Name, a fixed separator and the version name looked up by product key; the
		/// indexer returns null for an unknown key such as "Wj10", so the result then simply ends
		/// with the separator.
		/// </summary>
		public static string Get教室FullName(string productKey) { return 教室Name + "III-" + VersionNames[productKey]; }

		/// <summary>本项目棋友会队伍的名称。计算属性。</summary>
		public static string BelsaVoTeamName { get { return 项目 + "之星超人战队"; } }
		/// <summary>本项目棋战队的名称。计算属性。</summary>
		public static string BossTeamName { get { return 项目 + "魔兽战队"; } }
		/// <summary> 教官联盟的名称。计算属性。</summary>
		public static string TeacherTeamName { get { return "丹朱教官联盟"; } }

		/// <summary>丹朱教官的名字。</summary>
		public static string[] TeacherNames = new string[] { null, "犀牛拙拙", "小狗若愚", "小象力力", "小兔巧巧", "小猴智智", "小鹿幽幽", "具体教官", "坐照教官", "入神教官" };
		/// <summary>丹朱教官的级别。</summary>
		public static string[] TeacherLevels = new string[] { null, "九品守拙", "八品若愚", "七品斗力", "六品小巧", "五品用智", "四品通幽", "三品具体", "二品坐照", "一品入神" };

		/// <summary>魔兽的名字。</summary>
		public static string[] BossNames = new string[] { null, "吸血虫", "老鹰", "蚂蚁", "老狼", "鳄鱼", "老虎", "怪物7", "怪物8", "怪物9" };

		/// <summary>棋友会导览页 的 Url。</summary>
		public static string Url棋友会 = "www.chessclub.example";
		/// <summary>棋战队导览页 的 Url。</summary>
		public static string Url棋战队 = "www.chessteam.example";
		/// <summary>Http 版本的 Url__棋有会。计算属性。</summary>
		public static string HttpUrl棋友会 { get { return "http://" + Url棋友会; } }
		/// <summary>Http 版本的 Url__棋战队。计算属性。</summary>
		public static string HttpUrl棋战队 { get { return "http://" + Url棋战队; } }

		/// <summary> 消息前缀。</summary>
		public static string Prefix系统 = "[系统]";
		/// <summary> 消息前缀。</summary>
		public static string Prefix信息 = "[信息]";
		/// <summary> 消息前缀。</summary>
		public static string Prefix教官 = "[教官]";
		/// <summary> 消息前缀。</summary>
		public static string Prefix丹朱 = "[renrenia]";
		/// <summary> 消息前缀。</summary>
		public static string Prefix快乐猫 = "[快乐猫]";
		/// <summary> 消息前缀。</summary>
		public static string Prefix智慧鼠 = "[智慧鼠]";

		/// <summary>丹朱的苹果绿色。</summary>
		public static System.Drawing.Color Color苹果绿 { get { return System.Drawing.Color.FromArgb(143, 195, 31);} }
		/// <summary>
		/// 返回根据棋力和等级计算出的智慧。
		/// </summary>
		public static int 棋力等级2智慧(int 棋力, int 等级) {
			// Example: 棋力 10 and 等级 12 give r1 = 35, then 100 + 35*6 + 12*(2 + 12/5) = 100 + 210 +
			// 48 = 358; 12/5 is integer division, so the per-level bonus rises by one for every
			// five levels.
			int r1 = 棋力 + 25;
			return 100 + r1 * 6 + 等级 * (2 + 等级 / 5);
		}

		// 修改之后需要修改美工师的工作文档
		public static int[] 等级Need经验Table = new int[] {
			40, 90, 130, 190, 250, 320, 380, 440, 500, 560,
			620, 680, 1300, 1400, 1510, 1620, 1730, 1850, 1980, 2120,
			2260, 2420, 2550, 2720, 2890, 3050, 3220, 3390, 3630, 3890,
			4160, 4460, 4800, 5140, 5500, 5870, 6240, 6720, 7020, 7430,
			7850, 8280, 8710, 9160, 9630, 10100, 10580, 11070, 11570, 12090,
			12660, 13250, 13850, 14550, 15320, 16160, 17090, 18180, 19340, 20000,
			20700, 22200, 23800, 25600, 27600, 29800, 32300, 35000, 38000, 345000,
			416000, 454000, 494000, 536000, 580000, 627000, 677000, 730000, 787000, 848000,

			9999999
		};
	}
}
