/*
 * Holds shared named fonts in pixel units, all of one family, and turns a font description into a
 * Font. A "family,size[,style]" string builds a new font. Any other string must match one of the
 * preset names, which return the shared instances.
 */
namespace BelsaVo.Xna
{
    using System;
    using System.Drawing;

    public static class Fonts
    {
        public static Font Tiny = new Font("黑体", 12f, GraphicsUnit.Pixel);
        public static Font Small = new Font("黑体", 14f, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// DisplayBox measures its sentence blocks and line height with this font.
        /// </summary>
        public static Font Standard = new Font("黑体", 16f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font Advanced = new Font("黑体", 18f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font XAdvanced = new Font("黑体", 20f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font XXAdvanced = new Font("黑体", 24f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font XXXAdvanced = new Font("黑体", 28f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font Large = new Font("黑体", 22f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font XLarge = new Font("黑体", 32f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font XXLarge = new Font("黑体", 40f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font Debug = new Font("黑体", 18f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font Tips = new Font("黑体", 14f, GraphicsUnit.Pixel);
        /// <summary>
        /// Same settings as Large, but a separate instance.
        /// </summary>
        public static Font LargeBold = new Font("黑体", 22f, FontStyle.Bold, GraphicsUnit.Pixel);

        // Methods
        public static Font From(string fontName)
        {
            string[] strArray = fontName.Split(new char[] { ',' });
            float result;
            // "Arial,18,B" gives 18 px Arial in bold. "Arial,18" gives regular. Only one style
            // letter is read, and an unknown letter stays regular. A size that does not parse
            // falls through to the name lookup below.
            if ((strArray.Length > 1) && float.TryParse(strArray[1], out result))
            {
                FontStyle style = FontStyle.Regular;
                if (strArray.Length > 2)
                {
                    switch (strArray[2])
                    {
                        case "B":
                            style = FontStyle.Bold;
                            break;

                        case "I":
                            style = FontStyle.Italic;
                            break;

                        case "S":
                            style = FontStyle.Strikeout;
                            break;

                        case "U":
                            style = FontStyle.Underline;
                            break;
                    }
                }
                return new Font(strArray[0], result, style, GraphicsUnit.Pixel);
            }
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

                case "XXAdvanced":
                    return XXAdvanced;

                case "XXXAdvanced":
                    return XXXAdvanced;

                case "Large":
                    return Large;

                case "XLarge":
                    return XLarge;

                case "XXLarge":
                    return XXLarge;

                case "Debug":
                    return Debug;

                case "Tips":
                    return Tips;

                case "LargeBold":
                    return LargeBold;

                default:
                    // Any unknown name throws a plain Exception with no message.
                    throw new Exception();
            }
        }
    }
}
