/*
 * Supplies the application's base font and derives scaled, bold and parsed variants from it.
 * Standard returns either the system default font or a cached 14-point font of the same family,
 * depending on the static Enlarge flag read at each access. The scaling extensions each build a
 * new Font from whatever base they are given. Create maps a text spec to one of them, to a named
 * system font, or to a family, size and style parsed from comma-separated parts.
 */
namespace BelsaVo
{
    using System.Drawing;
    using System;

    public static class FontHelper
    {
        /// <summary>
        /// Built once at type initialisation, so Standard returns this same instance each time
        /// Enlarge is set.
        /// </summary>
        static Font Standard_Enlarge = new Font(SystemFonts.DefaultFont.FontFamily, 14);
        public static bool Enlarge { get; set; }
        public static Font Standard
        {
            get
            {
                
                return Enlarge ? Standard_Enlarge : SystemFonts.DefaultFont;
            }
        }
        /// <summary>
        /// Sizes are ninths of the base. A 9-point base gives 6, 8, 12, 14, 18 and 24 points for
        /// Tiny through XXXLarge, and the 14-point enlarged base gives about 18.7 for Large.
        /// </summary>
        public static Font Tiny(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 6 / 9); }
        public static Font Small(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 8 / 9); }
        public static Font Large(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 12 / 9); }
        public static Font XLarge(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 14 / 9); }
        public static Font XXLarge(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 18 / 9); }
        public static Font XXXLarge(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 24 / 9); }

        public static Font Bold(this Font standardFont) { return new Font(standardFont, FontStyle.Bold); }
        public static Font LargeBold(this Font standardFont) { return new Font(standardFont.FontFamily, standardFont.Size * 12 / 9, FontStyle.Bold); }

        public static Font CreateFrom(string fontText)
        {
            // Standard is read at call time, so the result follows the current Enlarge setting.
            return Create(FontHelper.Standard, fontText);   
        }
        public static Font Create(this Font standardFont, string fontText)
        {
            switch (fontText)
            {
                case "Caption":
                case "Default":
                case "Dialog":
                case "IconTitle":
                case "Menu":
                case "MessageBox":
                case "SmallCaption":
                case "Status":
                    // Appends "Font" to form the SystemFonts property name, so "Caption" gives
                    // CaptionFont; standardFont is ignored here.
                    return SystemFonts.GetFontByName(fontText + "Font");

                case "Tiny":
                    return standardFont.Tiny();
                case "Small":
                    return standardFont.Small();
                case "Large":
                    return standardFont.Large();
                case "XLarge":
                    return standardFont.XLarge();
                case "XXLarge":
                    return standardFont.XXLarge();
                case "XXXLarge":
                    return standardFont.XXXLarge();

                case "Bold":
                    return standardFont.Bold();
                case "LargeBold":
                    return standardFont.LargeBold();
                default:
                    // The first comma part is taken as a family name, and the number of parts
                    // decides how the rest is read. Any spec that no branch returns for reaches
                    // the throw below.
                    var sArry = fontText.Split(',');
                    var fontFamilyName = sArry[0];
                    float suggestedSize;
                    FontStyle fontStyle;
                    if (sArry.Length == 1)
                    {
                        // With one part, "11" keeps the base family at that size, and a word that
                        // isn't a FontStyle name (case ignored), such as "Arial", becomes a family
                        // at the base size. A style such as "italic" restyles the base, while
                        // "Regular" returns nothing and falls to the throw.
                        if (float.TryParse(fontText, out suggestedSize)) return new Font(standardFont.FontFamily, suggestedSize);
                        if (!Enum.TryParse(fontText, true, out fontStyle)) return new Font(fontFamilyName, standardFont.Size);
                        if (fontStyle != FontStyle.Regular) return new Font(standardFont, fontStyle);
                    }
                    else if (sArry.Length == 2)
                    {
                        // "Arial,12" sets family and size; otherwise the second part is a style,
                        // so "Arial,Bold" keeps the base size.
                        if (float.TryParse(sArry[1], out suggestedSize)) return new Font(fontFamilyName, suggestedSize);
                        fontStyle = Parser.ToEnum<FontStyle>(sArry[1]);
                        if (fontStyle != FontStyle.Regular) return new Font(fontFamilyName, standardFont.Size, fontStyle);
                    }
                    else if (sArry.Length == 3)
                    {
                        // Three parts must be family, size and a non-Regular style in that order,
                        // e.g. "Arial,12,Bold".
                        var style = Parser.ToEnum<FontStyle>(sArry[2]);
                        if (style != FontStyle.Regular && float.TryParse(sArry[1], out suggestedSize))
                            return new Font(fontFamilyName, suggestedSize, style);
                    }
                    throw Gbl.Exception("无法识别的字体名称：" + fontText);
            }
        }

    }
}
