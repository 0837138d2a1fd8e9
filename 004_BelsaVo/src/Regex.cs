/*
 * Extracts resource references from SGF and XML text with two patterns, lazily yielding each
 * captured Val group.
 */
namespace BelsaVo
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class Regex : System.Text.RegularExpressions.Regex
    {
        public static string Sgf资源 = @"\[@Rk:(?<Val>.*?)[,|\]]|SND\[(?<Val>.*?)\]";
        /// <summary>
        /// Matches values of attributes whose name starts with r, and only when whitespace follows
        /// the closing quote.
        /// </summary>
        public static string Xml资源 = @"\s+r\w*=""(?<Val>.*?)""(?=\s)";

        public static IEnumerable<string> MatchSgf资源(string sgfText)
        {
            MatchCollection mc;
            mc = Regex.Matches(sgfText, Sgf资源);
            foreach (Match m in mc)
            {
                yield return m.Groups["Val"].Value;
            }
        }

        public static IEnumerable<string> MatchXml资源(string xmlText)
        {
            MatchCollection mc;
            mc = Regex.Matches(xmlText, Xml资源);
            foreach (Match m in mc)
            {
                yield return m.Groups["Val"].Value;
            }
        }
    }
}
