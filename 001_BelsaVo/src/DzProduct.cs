/*
 * Holds static product identity: the product key, the card code and the agent, plus lookup tables
 * indexed by disk number. Series and test-build checks compare prefixes of Gbl.ProductKey and
 * Gbl.ProductVersion, and Name maps Key through Names. WjProduct derives its edition and disk
 * checks from these fields.
 */
using System;

namespace BelsaVo {
public class DzProduct {
	#region 系列区别
	public static bool IsWj系列 { get { return Gbl.ProductKey.StartsWith("WJ", StringComparison.CurrentCultureIgnoreCase); } }
	public static bool IsWn产品 { get { return Gbl.ProductKey.StartsWith("WN", StringComparison.CurrentCultureIgnoreCase); } }
	/// <summary>
	/// Any version beginning with "0." counts as a test build; for example, "0.9.1" does and "1.0"
	/// does not.
	/// </summary>
	public static bool Is测试版本 { get { return Gbl.ProductVersion.StartsWith("0."); } }

	public static string Name { get { return Names[Key]; } }
	public static string Key { get; set; }
	public static string Code;
	/// <summary>
	/// This takes the first four characters of Code, so a non-null Code shorter than four
	/// characters makes Substring throw. For example, "A3B7xxxx" gives "A3B7".
	/// </summary>
	public static string BatchCode { get { return Code != null ? Code.Substring(0, 4) : null; } }
	public static bool Is内部测试版 { get; internal set; }

	static AgentInfo agent;
	public static AgentInfo Agent {
		// With no agent set, this falls back to AgentInfo.EvviTo. Assigning null brings the
		// fallback back.
		get { return agent ?? AgentInfo.EvviTo; }
		set { agent = value; }
	}
	#endregion

	#region 数据定义
	public static NameObjectCollection<string> Names = Gbl.CreateCollection(new string[] {
		"Dz1:丹朱围棋教室-启蒙篇",
		"Dz2:丹朱围棋教室-入门篇",
		"Dz3:丹朱围棋教室-初级篇",
		"Dz4:丹朱围棋教室-中级篇",
		"Dz5:丹朱围棋教室-高级篇",
		"Dz6:丹朱围棋教室-精英篇",
		"Wj1:丹朱围棋教室III-启蒙篇",
		"Wj2:丹朱围棋教室III-入门篇",
		"Wj3:丹朱围棋教室III-初级篇",
		"Wj4:丹朱围棋教室III-中级篇",
		"Wj5:丹朱围棋教室III-高级篇",
		"Wj6:丹朱围棋教室III-精英篇",
		"Wj1A:丹朱围棋教室III-启蒙篇上",
		"Wj1B:丹朱围棋教室III-启蒙篇下",
		"DzTeach:丹朱围棋教学辅助管理工具",

		"Wr1:丹朱围棋级位测试-启蒙篇",
		"Wr2:丹朱围棋级位测试-入门篇",
		"Wr3:丹朱围棋级位测试-初级篇",
		"Wr4:丹朱围棋级位测试-中级篇",
		"Wr5:丹朱围棋级位测试-高级篇",
		"Wr6:丹朱围棋级位测试-精英篇",
	});

	/// <summary>
	/// Index 0 is null so that disk numbers 1 to 9 index these tables directly. A DiskID of 0
	/// yields null.
	/// </summary>
	public static string[] Ages = new string[] {
		null,
		"五帝时代",
		"封建时代",
		"近代",
		"现代",
		"科技时代",
		"太空时代",
		"太阳系",
		"银河系",
		"无极星空"
	};
	public static string[] TeacherNames = new string[] {
		null,
		"犀牛拙拙",
		"小狗若愚",
		"小象力力",
		"小兔巧巧",
		"小猴智智",
		"小鹿幽幽",
		"具体教官",
		"坐照教官",
		"入神教官",
	};
	public static string[] TeacherLevels = new string[] {
		null,
		"九品守拙",
		"八品若愚",
		"七品斗力",
		"六品小巧",
		"五品用智",
		"四品通幽",
		"三品具体",
		"二品坐照",
		"一品入神",
	};
	public static string[] BossNames = new string[] { null, "吸血虫", "老鹰", "蚂蚁", "老狼", "鳄鱼", "老虎", "怪物7", "怪物8", "怪物9", };
	/// <summary>
	/// This is a course count per disk index, in the same order as the tables above; for example,
	/// disk 1 has 20 and disk 2 has 16.
	/// </summary>
	public static int[] Courses = new int[] { 0, 20, 16, 16, 16, 16, 16, 1, 1, 1 };
	#endregion
}
}
