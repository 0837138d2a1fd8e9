/*
 * Builds one shared set of 宋体 fonts in the static constructor and turns font names or size text
 * into Font objects through Parse. When Enlarger.True holds, every preset except StandardDefault
 * is scaled by Enlarger.Ratio.
 */
using System;
using System.Drawing;

namespace BelsaVo.Wf
{
	/// <summary>
	/// Fonts 的摘要说明。
	/// </summary>
	public static class Fonts
	{
		static Fonts()
		{
			StandardDefault = new Font("宋体", 9);
			// Each scaled size is a base size times r; for example, with r = 1.5, Standard becomes
			// 13.5 points and XXLarge becomes 48.
			float r = Enlarger.True ? Enlarger.Ratio : 1f;
			Tiny = new Font("宋体", 6 * r);
			Small = new Font("宋体", 8 * r);
			Standard = new Font("宋体", 9 * r);
			Advanced = new Font("宋体", 12 * r);
			XAdvanced = new Font("宋体", 14 * r, FontStyle.Bold);
			Large = new Font("宋体", 14 * r);
			XLarge = new Font("宋体", 20 * r, FontStyle.Bold);
			XXLarge = new Font("宋体", 32 * r, FontStyle.Bold);
            Tips = new Font("宋体", 9 * r);
            Bold = new Font("宋体", 9 * r, FontStyle.Bold);
		}

		public static Font StandardDefault, Tiny, Small, Standard, Advanced, XAdvanced, Large, XLarge, XXLarge, Tips, Bold, Debug;

		public static Font Parse(string fontName)
		{
			float size;
			// Text containing a comma is read as "family,size" or "family,size,style". For
			// example, "Arial,10,Bold" sends its third part to Parser.ToEnum.
			if (fontName.Contains(","))
			{
				string[] ss = fontName.Split(',');
				if (ss.Length == 2)
					return new Font(ss[0], float.Parse(ss[1]));
				else
					return new Font(ss[0], float.Parse(ss[1]), Parser.ToEnum<FontStyle>(ss[2]));
			}
			// A bare number such as "11" gives 宋体 at that size, and the size is not multiplied by
			// the enlarge ratio.
			if (float.TryParse(fontName, out size))
				return new Font("宋体", size);

			// Named presets return the shared static instance, so disposing one affects every
			// other user of that preset.
			switch (fontName)
			{
				case "Tiny":
					return Tiny;
				case "Small":
					return Small;
				case "Standard":
					return Standard;
				case "Advanced":
					return Advanced;
				case "XAdvanced":
					return XAdvanced;
				case "Large":
					return Large;
				case "XLarge":
					return XLarge;
				case "XXLarge":
					return XXLarge;
				case "Tips":
					return Tips;
				case "Bold":
					return Bold;
				default:
					throw Gbl.Exception("无法识别的字体名称：" + fontName);
			}
		}
	}
}
