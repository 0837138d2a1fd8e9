/*
 * Extends the product identity with checks derived from the process name, the card code and the
 * digit at position 2 of the product key. DiskID taken from that digit indexes the per-disk tables
 * here and in DzData. The edition checks read single characters of Code and BatchCode.
 */
using System;

namespace BelsaVo
{
	public class WjProduct : DzProduct
	{
		#region 系列区别
		public static bool Is系列型产品 { get { return DiskID > 0; } }
		public static bool IsWj丹朱系列 { get {
			// This needs exactly three characters starting with "Wj"; for example, "Wj3" matches
			// and "Wj1A" does not.
			return Gbl.ProcessName.StartsWith("Wj", StringComparison.CurrentCultureIgnoreCase) && Gbl.ProcessName.Length == 3;
		} }
		public static bool Is成才系列 { get {
			// This needs exactly four characters starting with "Wj1", such as "Wj1A".
			return Gbl.ProcessName.StartsWith("Wj1", StringComparison.CurrentCultureIgnoreCase) && Gbl.ProcessName.Length == 4;
		} }
		public static bool Is级位测试系列 { get {
			// This reads the second character, so a process name shorter than two characters
			// throws. For example, "Wr2" matches.
			return Gbl.ProcessName[1] == 'R' || Gbl.ProcessName[1] == 'r';
		} }
		#endregion

		#region 制式划分
		/// <remarks>对应WNX的X。</remarks>
		public static int DiskID { get {
			// For example, a key of "WN3" gives 3, while "WNX" or a key of two characters or fewer
			// gives 0.
			if (Gbl.ProductKey != null && Gbl.ProductKey.Length > 2 && char.IsDigit(Gbl.ProductKey, 2))
				return int.Parse(Gbl.ProductKey.Substring(2, 1));
			return 0;
		} }
		#endregion
		
		#region 根据ProductKey等获取数据
		public static string Age { get { return Ages[DiskID]; } }
		public static string BossName { get { return DzData.BossNames[DiskID]; } }
		public static string TeacherName { get { return DzData.TeacherNames[DiskID]; } }
		public static string TeacherLevel { get { return DzData.TeacherLevels[DiskID]; } }
		public static int CourseCount { get { return Courses[DiskID]; } }
		#endregion

		#region 成型区别
		
		public static bool Is试用版 { get { return DzProduct.Code == null; } } // 无卡试用版本
		/// <summary>
		/// The &amp;&amp; binds before ||, so a code counts as the teacher edition when its second
		/// character is '0', or when both its first and third characters are '0'. For example,
		/// "10xx" and "0A0x" both count.
		/// </summary>
		public static bool Is老师免费版 { get { return DzProduct.Code != null && (DzProduct.Code[1] == '0' || DzProduct.Code[0] == '0' && DzProduct.Code[2] == '0'); } } // 无卡老师版本
		/// <summary>
		/// The second batch character in the range '1' to '7' marks the formal edition; the card
		/// range '2' to '4' and the online range '5' to '6' below fall inside it.
		/// </summary>
		public static bool Is正式版 { get { return DzProduct.Code != null ? DzProduct.BatchCode[1] >= '1' && DzProduct.BatchCode[1] <= '7' : false; } }
		public static bool Is正式配卡版 { get { return DzProduct.Code != null ? DzProduct.BatchCode[1] >= '2' && DzProduct.BatchCode[1] <= '4' : false; } } // 正规专销渠道（自产直销）
		public static bool Is网络销售版 { get { return DzProduct.Code != null ? DzProduct.BatchCode[1] >= '5' && DzProduct.BatchCode[1] <= '6' : false; } } // 正规网销渠道
		#endregion

		#region 数据定义
		public static NameObjectCollection<string> VersionNames = Gbl.CreateCollection(new string[] {
			"Wj1:启蒙篇",
			"Wj2:入门篇",
			"Wj3:初级篇",
			"Wj4:中级篇",
			"Wj5:高级篇",
			"Wj6:精英篇",
			"Wj7:英雄篇",
			"Wj8:豪杰篇",
			"Wj9:专业篇",
			"Wj1A:启蒙篇上",
			"Wj1B:启蒙篇下",
		});
		#endregion
		
		/// <summary>
		/// Concatenates the classroom name, "III-" and the version name for the key; for example,
		/// "Wj2" appends "III-入门篇".
		/// </summary>
		public static string Get教室产品全称(string productKey) { return DzData.教室Name + "III-" + VersionNames[productKey]; }
	}
}
