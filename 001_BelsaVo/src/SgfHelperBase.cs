/*
 * Reads and writes SGF-style game record text made of nested parenthesised variations, ";" nodes
 * and KEY[value] properties. ParseStory removes the outer parentheses and treats the first node as
 * the info node. It then hands the rest to ParseSequence, which turns each node into a StoryNode
 * through ParseNode and ParseNodeKey and recurses into each sibling variation. Every recursive
 * call walks game.Current back to where it started, so each sibling variation hangs off the same
 * parent node. The writing helpers build property text piece by piece: AddProp and AddNode insert
 * CRLF breaks once a line grows too long, and MakeXY, MakePicture, MakeFreehand, MakeGsx and
 * MakeMark format the values. The key tables and the two name-mapping switches link mark keys to
 * image names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BelsaVo //SGF帮助
{
    /// <summary>
    /// All members are static; derived classes reach the shared parsing and text-building steps
    /// through the protected helpers.
    /// </summary>
    public class SgfHelperBase
    {
        private static bool Debug方式遇到错误时中断 = true; //发布的版本中此值应改为 false

        public static string[] NodeKeys = new string[] { "B", "W", "AB", "AW", "AE", "C", "SND", "FHD", "PIC", "N", "T" };

        public static string[] MarkStandardKeys = new string[] { "CR", "LB", "MA", "SQ", "TR", "TB", "TW" };

        public static string[] MarkRegionKeys = new string[] { "AR", "DD", "LN", "SL" };

        public static string[] MarkExtendedKeys = new string[] { "RM", "DIAMOND", "STAR", "FORBID", "SAD", "NORMAL", "GLAD", "FRAME", "GSX" };

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled out unless DEBUG
        /// is defined; the body is empty either way.
        /// </summary>
        [Conditional("DEBUG"), DebuggerNonUserCode]
        public static void Break(string errorMsg = null)
        {
        }

        public static bool IsFreehand(string key)
        {
            return key == "FRH";
        }

        public static bool Is图像(string key)
        {
            return key == "PIC";
        }

        /// <summary>
        /// True for any key in one of the three mark tables; "FRH" and "PIC" are in none of them,
        /// so they return false.
        /// </summary>
        public static bool IsShortMarkKey(string key)
        {
            if (MarkStandardKeys.Contains(key)) return true;
            if (MarkRegionKeys.Contains(key)) return true;
            if (MarkExtendedKeys.Contains(key)) return true;
            return false;
        }

        /// <summary>
        /// Both "DD" and "SL" map to "阴影", but ImageName2MarkKey maps "阴影" back to "DD" only, so
        /// "SL" comes back from a round trip as "DD". Unknown keys give null.
        /// </summary>
        public static string MarkKey2ImageName(string key)
        {
            switch (key)
            {
                case "TR": return "三角形";
                case "SQ": return "方形";
                case "CR": return "圆形";
                case "MA": return "交叉";
                case "DIAMOND": return "菱形";
                case "STAR": return "五角星";
                case "FORBID": return "禁止";
                case "TB": return "黑旗";
                case "TW": return "白旗";
                case "FRAME": return "边框";
                case "AR": return "短箭头";
                case "LN": return "短线条";
                case "DD": return "阴影";
                case "SL": return "阴影";
                case "SAD": return "哀伤"; //黑子哀伤 白子哀伤
                case "GLAD": return "高兴"; //黑子高兴 白子高兴
                case "NORMAL": return "正常"; //黑子正常 白子正常
                default: return null;
            }
        }
        /// <summary>
        /// Accepts the stone-prefixed face names ("黑子…", "白子…") as well as the bare ones, and folds
        /// them into a single key each.
        /// </summary>
        public static string ImageName2MarkKey(string imageName)
        {
            switch (imageName)
            {
                case "三角形": return "TR";
                case "方形": return "SQ";
                case "圆形": return "CR";
                case "交叉": return "MA";
                case "菱形": return "DIAMOND";
                case "五角星": return "STAR";
                case "禁止": return "FORBID";
                case "黑旗": return "TB";
                case "白旗": return "TW";
                case "边框": return "FRAME";
                case "短箭头": return "AR";
                case "短线条": return "LN";
                case "阴影": return "DD";
                case "黑子哀伤": case "白子哀伤": case "哀伤": return "SAD";
                case "黑子高兴": case "白子高兴": case "高兴": return "GLAD";
                case "黑子正常": case "白子正常": case "正常": return "NORMAL";
                default: return null;
            }
        }

        #region 棋谱编解码中的共用部分

        //初始curText为变化树文本，第一次现身时去掉最外围的小括号(且要求该括号匹配在字符串结尾处)。
        //e.g. (v1v2v3..."),(...),(...)" => v1v2v3..."),(...),(..."
        //函数得到了curText中的第一个完整的变化图形文本，也即p1中的v1。
        //若返回值为null，表示置当前节点为空节点。

        //当 curText 于返回前是以 "(" 开头的， 即表示调用该表达式的地方要继续通过递归调用本函数获取更多的 “棋谱”。
        //比较奇特的一点是，如果该方法返回前，其 curText 不是由该方法处理的，那么该方法需要返回 null。例如，该方法用于解释一个变化图内部的所有节点，它遇到了 "(" 或 ")" 就需要停止了。
        protected static string GetFirstSequenceText(ref string gameText)
        {
            // Null is returned without changing gameText; after the TrimStart below, gameText
            // stays trimmed even when the method then returns null.
            if (string.IsNullOrEmpty(gameText)) return null;

            gameText = gameText.TrimStart(null);
            if (string.IsNullOrEmpty(gameText)) return null;

            // Text that does not start with "(" is a node or a closing part, not a variation, so
            // null tells ParseSequence to stop taking variations.
            if (gameText[0] != '(') return null;

            // Example: for "(;B[aa](;W[bb]))(;W[cc])" the matching ")" is at index 15. rt becomes
            // ";B[aa](;W[bb])" and gameText becomes "(;W[cc])", ready for the next call.
            int i = FindEndPosForSequence(gameText, 1);
            if (i < 0) return null;

            string rt = gameText.Substring(1, i - 1);
            // Skips the closing ")" and trims, so the next sibling variation starts right at index
            // 0.
            gameText = gameText.Substring(i + 1).Trim();
            return rt;
        }
        //在 gameText 中， startPos 指向了 "(" 的后一位字符。找到了该圆括号匹配的结尾位置，即 ")" 所在位置。
        protected static int FindEndPosForSequence(string gameText, int startPos)
        {
            int prop = 0; //如果处于属性区就不再需要考虑子树和子树深度，否则得到的圆括号配对情况会被属性区内容影响。
            int children = 0; //当前文本中的子树个数。考虑到，变化中可能会有轮次标记，即：被括起来的数字。此时虽数字会出现 ")" 得到的子树文本会不完整，所以这种数字需要专门考虑。

            do
            {
                // Brackets and parentheses inside a property value are ignored: once prop is 1,
                // "(" and ")" do not change children. prop never goes above 1.
                char ch = gameText[startPos];
                switch (ch)
                {
                    case '[':
                        if (prop == 0) prop++;
                        break;
                    case '(':
                        if (prop == 0) children++;
                        break;
                    case ']':
                        if (prop > 0) prop--;
                        break;
                    case ')':
                        // The ")" ends the sequence only when it is outside a property value and
                        // no inner variation is still open. Otherwise it closes one inner
                        // variation.
                        if (children == 0 && prop == 0) return startPos;
                        if (prop == 0) children--;
                        break;
                    case '\\':
                        // A backslash skips the next character only inside a value, so an escaped
                        // "]" does not close the value.
                        if (prop > 0) startPos++;
                        break;
                }
                startPos++;
            } while (startPos < gameText.Length);
            return -1;
        }
        //初始curText必定以节点(";")开头，且后续内容是一个合法节点文本或空(仅一个";")，
        //或后续内容为一段不属于本人解释的文本。
        //e.g. (v1v2v3..."),(...),(...)" => ;v2v3..."),(...),(...)"
        //		(标记、坐标、整数、用""包含起来的文本);v3...,(...),(...)
        //									...,(...),(...)",*****
        //函数得到了curText中的第一个节点文本，也即p2中的v2。

        //若该变化的 curText 是以 ";" 开头的，则表达式返回前必然会越过本变化的第一个节点。否则返回 null。
        protected static string GetFirstNodeText(ref string gameText)
        {
            if (string.IsNullOrEmpty(gameText)) return null;
            // Anything not starting with ";" returns null and leaves gameText untouched.
            // ParseSequence uses this to stop.
            if (gameText[0] != ';') return null;
            // A lone ";" gives an empty node text, which ParseNode turns into an empty node.
            if (gameText.Length == 1) { gameText = ""; return ""; }

            // Example: ";B[aa];W[bb](..." gives i = 6, so the result is "B[aa]" and gameText
            // becomes ";W[bb](...". The next ";" or "(" is left in place for the next call.
            int i = FindEndPosForNode(gameText, 1);
            string rt;
            if (i < 0)
            {
                // With no following ";" or "(", the whole remainder is the node, and gameText is
                // emptied so the caller's loop ends.
                rt = gameText.Substring(1);
                gameText = "";
                return rt;
            }
            rt = gameText.Substring(1, i - 1);
            gameText = gameText.Substring(i);
            return rt;
        }
        //在 gameText 中， startPos 指向了 ";" 后的一个字符。找到了该节点文本结尾位置的后一个字符，即 ";" 或 "(" 或 gameText 长度。
        protected static int FindEndPosForNode(string gameText, int startPos)
        {
            int prop = 0; //仅属性区中考虑转义
            do
            {
                char ch = gameText[startPos];
                // Unlike FindEndPosForSequence, a backslash here skips the next character even
                // outside brackets.
                if (ch == '\\') //转义
                {
                    startPos++;
                }
                else if (ch == '[') prop++;
                else if (prop > 0) { if (ch == ']') prop--; }
                else if (ch == ';' || ch == '(') return startPos;
                startPos++;
            } while (startPos < gameText.Length);
            return -1;
        }
        //公共方法，返回 nodeText 节点文本中 "属性/属性值" 对的匹配集合。 
        protected static MatchCollection ParseProperties(string nodeText)
        {
            // One match per key holds all its consecutive bracketed values. For example,
            // "AB[aa][bb]" gives Key "AB" and Values "[aa][bb]". A backslash and the character
            // after it are taken together, so an escaped "]" does not end a value.
            MatchCollection col = Regex.Matches(nodeText, @"(?<Key>\w+)(?<Values>(\s*\[(?:\\.|[^\\\]])*\])+)", RegexOptions.Singleline);
            // No properties gives null rather than an empty collection; ParseInfoNode and
            // ParseNode check for null.
            if (col.Count == 0) return null;
            return col;
        }
        //公共方法
        protected static IEnumerable<string> ParseValues(string valTexts)
        {
            // Lazy and deferred: each "[...]" match yields its inner text as written, with
            // backslashes kept. The regex does not run until the result is enumerated.
            MatchCollection col = Regex.Matches(valTexts, @"\s*\[(?<Val>.*?[^\\]?)\]");
            foreach (Match m in col) yield return m.Groups["Val"].Value;
        }
        //公共方法，解析 [value1][value2][]...[] 为 (where x in {valueX}) ParseXY(x)。
        protected static IEnumerable<XY> ParseCoors(string valTexts)
        {
            // Each value goes through ParseXY, so "" becomes XY.Pass and "aa:bb" a combined
            // coordinate.
            foreach (string s in ParseValues(valTexts)) yield return ParseXY(s);
        }
        //公共方法，取第一个属性值，不考虑转义。
        protected static string ParseValue0(string valTexts)
        {
            // Assumes valTexts starts with "[". Example: "[abc][d]" gives i = 4 and returns "abc".
            int i = valTexts.IndexOf(']');
            if (i < 0)
            {
                return null;
            }
            return valTexts.Substring(1, i - 1);
        }
        protected static string ParseText(string valTexts)
        {
            int from = 1;
            int to;
            while (true)
            {
                // Looks for the first "]" not preceded by a backslash. Example: "[a\]b]": the "]"
                // at 3 follows "\", so the search goes on from 4 and stops at 5. That gives
                // "a\]b", and removing backslashes gives "a]b".
                to = valTexts.IndexOf(']', from);
                if (to < 0) return null;
                if (valTexts[to - 1] != '\\') break;
                from = to + 1;
            }
            string rt = valTexts.Substring(1, to - 1);
            return rt.Replace("\\", "");
        }
        protected static string MakeText(string txt)
        {
            // Escapes backslashes before brackets; in the other order the backslashes added for
            // "]" would be doubled too.
            return txt.Replace("\\", "\\\\").Replace("]", "\\]");
        }
        #endregion

        #region 解释SGF文件
        /// <summary>
        /// Uses the first GM/GaMe number anywhere in the text. A PTYPE value of "课件" or "复盘"
        /// selects the courseware type, any other PTYPE the problem type, and no PTYPE the
        /// game-record type. Example: "GM[7]…PTYPE[课件]" gives 象棋课件.
        /// </summary>
        public static GameType 检测对局类型(string gameText)
        {
            Match m检测棋局类型;
            m检测棋局类型 = Regex.Match(gameText, @"(GM|GaMe)\[(?<Val>\d+?)\]");
            if (!m检测棋局类型.Success) return GameType.Unknown;
            int tp = int.Parse(m检测棋局类型.Groups["Val"].Value);
            m检测棋局类型 = Regex.Match(gameText, @"PTYPE\[(?<Val>.*?)\]");
            switch (tp)
            {
                case 3: //国际象棋
                    if (!m检测棋局类型.Success) return GameType.国象对局;
                    if (m检测棋局类型.Groups["Val"].Value.In("课件", "复盘")) return GameType.国象课件;
                    return GameType.国象题目;
                case 7: //中国象棋
                    if (!m检测棋局类型.Success) return GameType.象棋对局;
                    if (m检测棋局类型.Groups["Val"].Value.In("课件", "复盘")) return GameType.象棋课件;
                    return GameType.象棋题目;
                // A story (90) ignores PTYPE entirely.
                case 90: //游戏故事
                    return GameType.围棋故事;
                case 1: //对局
                case 2: //题目，这个类型弃用
                // Numbers 1 and 2 and any unlisted number are all treated as Go.
                default: //未知类型
                    if (!m检测棋局类型.Success) return GameType.围棋对局;
                    if (m检测棋局类型.Groups["Val"].Value.In("课件", "复盘")) return GameType.围棋课件;
                    return GameType.围棋题目;
            }
        }
        //检测gameText文本未经处理前，其中包含几个棋局。
        public static int 检测棋局数量(string gameText)
        {
            // Counts every GM/GaMe property in the raw text, including ones inside nested
            // variations.
            MatchCollection col = Regex.Matches(gameText, @"(GM|GaMe)\[(?<Val>\d+?)\]");
            return col.Count;
        }
        //负责解释节点内容为 PicNodeItems 集合内容。
        private static bool ParsePic(GameNodeBase node, string valTexts)
        {
            string key = null;
            List<string> vals = new List<string>();

            // Each value is read by its form. "@…" creates a picture and "Dispose@…" removes one.
            // "key@v" starts a new adjustment group for key, and a value with no "@" extends the
            // current group. Example: "[p1@X:1][Y:2][p2@X:3]" adjusts p1 with {X:1, Y:2} and then
            // p2 with {X:3}.
            foreach (string valText in ParseValues(valTexts))
            {
                //加载模式
                int ie = valText.IndexOf('@');
                if (ie == 0)
                {
                    if (!ParsePic创建(node, valText.Substring(1))) return false;
                }
                else if (valText.StartsWith("Dispose@"))
                {
                    if (!ParsePic删除(node, valText)) return false;
                }
                //属性模式
                else if (ie < 0)
                {
                    // A value without "@" before any key has been named has no group to join, so
                    // the whole PIC property fails.
                    if (key == null) return false;
                    vals.Add(valText);
                }
                else
                {
                    // Starting a new key first applies the group collected so far; the last group
                    // is applied after the loop.
                    if (key != null && !ParsePic调整(node, key, vals)) return false;
                    key = valText.Substring(0, ie);
                    vals.Clear();
                    vals.Add(valText.Substring(ie + 1));
                }
            }
            if (key != null && !ParsePic调整(node, key, vals)) return false;
            return true;
        }
        private static bool ParsePic创建(GameNodeBase node, string vals)
        {
            //[NODE.PIC[@ALIAS_PNXSUBITEM_RK:....:....:xxx....]
            NameList list = new NameList(vals);
            // The picture key comes from Alias first, then PnxSubItem, then Rk.
            string key = list["Alias"] ?? list["PnxSubItem"] ?? list["Rk"];
            PicNodeItem pic = new PicNodeItem(key);
            pic.InitializeItems(vals);
            // The picture is created on the board before the node lists are touched, so a failure
            // here leaves node.Pictures and node.Backward unchanged.
            try
            {
                node.BoardMisc.Pictures.Create(pic);
            }
            catch
            {
                Gbl.Show(@"未能解释内嵌的图片内容！");
                return false;
            }
            node.Pictures.AddCore(pic);
            // The backward step holds a Dispose item, so stepping back over this node removes the
            // new picture.
            node.Backward.Pictures.AddCore(new PicNodeItem(key, "Dispose", "1"));
            return true;
        }
        private static bool ParsePic删除(GameNodeBase node, string txt)
        {
            if (txt == "Dispose@")
            {
                // ToArray takes a snapshot because Remove changes the collection during the loop.
                // Each removed picture records a forward Dispose item and a backward item built
                // from the picture.
                foreach (PicBoardData pic in node.BoardMisc.Pictures.ToArray())
                {
                    node.Pictures.AddCore(new PicNodeItem(pic.Key, "Dispose", "1"));
                    node.Backward.Pictures.AddCore(pic.CreateBackwardItem(null));
                    node.BoardMisc.Pictures.Remove(pic);
                }
                return true;
            }
            // 8 is the length of "Dispose@", so the rest is the picture key.
            string key = txt.Substring(8); //Dispose@
            PicBoardData p = node.BoardMisc.Pictures.SingleOrDef(key);
            if (p == null) return true; //现在约定对丢弃不存在的图片的操作为允许缺省行为，显示在记忆前和前进后是一样的都是不见图片。
            node.Pictures.AddCore(new PicNodeItem(p.Key, "Dispose", "1"));
            node.Backward.Pictures.AddCore(p.CreateBackwardItem(null));
            node.BoardMisc.Pictures.Remove(p);
            return true;
        }
        private static bool ParsePic调整(GameNodeBase node, string key, List<string> vals)
        {
            //这部分处理成功后 return true; 不成功则统一 return false;
            //元素不存在的时候解释为不处理
            PicBoardData p = node.BoardMisc.Pictures.SingleOrDefault(q => q.Key == key);
            if (p == null) return false;
            //创建带向前节点  
            PicNodeItem ff = new PicNodeItem(key);
            node.Pictures.AddCore(ff);
            //开始调整
            foreach (string item in vals)
            {
                // Each value must have the form "prop:value"; one without ":" stops the adjustment
                // with false.
                int id = item.IndexOf(':'); //被调整的属性
                {
                    if (id < 0)
                    {
                        return false;
                    }
                    ff.Add(item.Substring(0, id), item.Substring(id + 1));
                }
            }
            // The backward item is created before 调整属性 applies ff to the picture.
            node.Backward.Pictures.AddCore(p.CreateBackwardItem(ff));
            p.调整属性(ff);
            return true;
        }
        //仅在GN中使用，也即仅在初始化的时候会用到。
        private static bool ParseInfoKey(Story game, string key, string valTexts)
        {
            // Accepts both the short and the long property names. VW and every other key return
            // false, so ParseInfoNode keeps them for the second pass.
            StoryInfo info = game.Info;
            switch (key)
            {
                case "GN":
                case "GameName":
                    info.GameName = ParseValue0(valTexts);
                    return true;
                case "AN":
                case "ANnotation":
                    info.Analysis = ParseValue0(valTexts);
                    return true;
                case "SO":
                case "SOurce":
                    info.Source = ParseValue0(valTexts);
                    return true;
                case "VW":
                case "VieW":
                    return false;
            }
            return false;
        }
        //该方法只解析改变当前局面显示的情况。标记命令 MA、LB等请在额外的方法中解释。
        //该方法支持检测属性声明，故而对属性声明重复的非法性不予处理
        protected static bool ParseNodeKey(GameNodeBase node, string key, string valTexts)
        {
            switch (key)
            {
                case "C":
                    // Only the first C (or SND) is kept; a later one still counts as handled, so
                    // it is not stored as unsupported.
                    if (node.HasComment) return true;
                    node.SetComment(ParseText(valTexts));
                    break;
                case "SND":
                    if (node.HasSnd) return true;
                    node.Snd = ParseValue0(valTexts);
                    break;
                case "N":
                    // N and T have no such guard, so a later value overwrites an earlier one.
                    node.Name = ParseValue0(valTexts);
                    break;
                case "T":
                    node.Duration = Parser.ToInt(ParseValue0(valTexts));
                    break;
                case "FRH":
                    foreach (string s in ParseValues(valTexts))
                    {
                        // A "CLEAR" value clears the freehand list where it appears in the
                        // sequence; values after it are added again.
                        if (s == "CLEAR") node.ClearFreehand(); else node.AddFreehand(s);
                    }
                    break;
                case "PIC":
                    return ParsePic(node, valTexts);
                default:
                    // Unhandled keys, B and W among them, return false; ParseNode and
                    // ParseInfoNode then keep them in UnsupportProperties.
                    return false;
            }
            return true;
        }
        private static void ParseMarkKey(GameNodeBase node, string key, string valTexts)
        {
            if (Mark.IsLabel标记(key))
            {
                foreach (string val in ParseValues(valTexts))
                {
                    // A label value must look like "aa:text", at least four characters with ":" at
                    // index 2; the text after the colon becomes the label.
                    if (val.Length < 4 || val[2] != ':') continue;
                    XY xy = ParseXY(val.Substring(0, 2));
                    if (!node.BoardMisc.InBoard(xy)) continue;
                    node.AddLabel(xy, val.Substring(3));
                }
            }
            else if (Mark.Is区域标记(key))
            {
                foreach (string val in ParseValues(valTexts))
                {
                    // DD and SL also accept a single two-letter point; every other region value
                    // must be a five-character "aa:bb".
                    if (val.Length == 2)
                    {
                        if (key == "DD" || key == "SL")
                        {
                            XY n = ParseXY(val);
                            if (!node.BoardMisc.InBoard(n)) continue;
                            node.AddMark(key, ParseXY(val));
                            continue;
                        }
                    }
                    if (val.Length != 5 || val[2] != ':') continue;
                    {
                        XY xy1 = ParseXY(val.Substring(0, 2));
                        // Either end may be off the board only when it is a pass.
                        if (!node.BoardMisc.InBoard(xy1) && !xy1.IsPass) continue;
                        XY xy2 = ParseXY(val.Substring(3));
                        if (!node.BoardMisc.InBoard(xy2) && !xy2.IsPass) continue;

                        // The region key itself names the XY.CombineKey used to join the two ends.
                        XY xy3 = XY.Combine(xy1, xy2, Parser.ToEnum<XY.CombineKey>(key));
                        node.AddMark(key, xy3);
                    }
                }
            }
            //所有未声明的标记命令都视为标准标记
            else if (key == "RM")
            {
                foreach (XY xy in ParseCoors(valTexts))
                {
                    if (!node.BoardMisc.InBoard(xy)) continue;
                    // RM removes any mark at each on-board point.
                    node.RemoveMark(xy, false);
                }
            }
            else
            {
                foreach (XY xy in ParseCoors(valTexts))
                {
                    if (!node.BoardMisc.InBoard(xy)) continue;
                    node.AddMark(key, xy);
                }
            }
        }

        //该方法，对infoNode节点中的键做判断，试图执行其解释。不支持的属性则存入UnsupportProperties。
        private static void ParseInfoNode(Story game, string infoNodeText)
        {
            MatchCollection props = ParseProperties(infoNodeText);
            if (props == null) return;

            //不支持的属性先暂存下来
            NameObjectCollection<string> unsupports = new NameObjectCollection<string>();

            foreach (Match m in props)
            {
                string key = m.Groups["Key"].Value;
                string vals = m.Groups["Values"].Value;
                if (ParseInfoKey(game, key, vals)) continue;
                // Repeated unsupported keys have their value texts joined, so "X[a]" and "X[b]"
                // become "[a][b]".
                unsupports[key] += vals;
            }
            foreach (string key in unsupports.Keys)
            {
                string val = unsupports[key];
                //由于无法解释的文本没有动作，但仍应保留下来
                if (ParseNodeKey(game.Root, key, val)) continue;
                game.Root.UnsupportProperties.Add(key, val);
            }
        }
        private static void ParseNode(Story game, string nodeText)
        {
            // A blank node still becomes a real empty child through MoveNextVariation, so
            // ";;B[aa]" keeps its empty node.
            if (string.IsNullOrWhiteSpace(nodeText))
            {
                StoryNode node1 = new StoryNode(game.Current);
                game.MoveNextVariation(node1);
                return;
            }
            MatchCollection props = ParseProperties(nodeText);
            // Non-blank text with no KEY[value] match creates no node, and the current node stays
            // as it was.
            if (props == null) return;

            // The node is built on game.Current and only becomes current after all its properties
            // are parsed.
            StoryNode node = new StoryNode(game.Current);
            foreach (Match m in props)
            {
                string key = m.Groups["Key"].Value;
                string vals = m.Groups["Values"].Value;
                if (ParseNodeKey(node, key, vals))
                {
                    continue;
                }
                node.UnsupportProperties.Add(key, vals);
            }
            game.SetCurrent(node, CurrentChangedType.MoveNext);
        }
        //逐个解释变化文本中的节点与子变化，处理完毕后回到初始节点。
        public static void ParseSequence(Story game, string sequenceText)
        {
            sequenceText = sequenceText.Trim();
            // Remembers the starting node so the walk back can stop there.
            StoryNode sequenceHeader = game.Current;

            while (!string.IsNullOrEmpty(sequenceText))
            {
                if (sequenceText[0] == '(')
                {
                    // Once a "(" is reached, the rest of this text is all sibling variations. Each
                    // one is parsed in turn, and each returns to the same current node, so they
                    // all branch from it.
                    string p1;
                    while (true)
                    {
                        p1 = GetFirstSequenceText(ref sequenceText);
                        if (p1 == null) break;
                        ParseSequence(game, p1);
                    }
                    break;
                }
                string p2 = GetFirstNodeText(ref sequenceText);
                // Text that starts with neither "(" nor ";" makes the method return at once,
                // without walking back to sequenceHeader.
                if (p2 == null) return;
                ParseNode(game, p2);
            }

            //回归初始节点
            while (game.Current != sequenceHeader)
            {
                game.MovePrev();
            }
        }
        public static Story ParseStory(string s)
        {
            Story game = new Story();
            // The outer parentheses are removed first, so s starts with the info node's ";".
            game.Info.GameTypeChn = "故事";
            s = GetFirstSequenceText(ref s);
            s = s.TrimStart(null);
            string p2 = GetFirstNodeText(ref s);
            // FF is read directly because ParseInfoKey has no case for it; it then falls through
            // to the unsupported properties as well.
            Match m = Regex.Match(p2, @"(FF|FileFormat)\[(?<Val>\d+?)\]");
            if (m.Success)
            {
                game.Info.FileFormat = int.Parse(m.Groups["Val"].Value);
            }
            ParseInfoNode(game, p2);
            // The info node is parsed before the sequence, so root properties are set before any
            // child node exists.
            ParseSequence(game, s);
            return game;
        }
        #endregion

        #region 制作SGF棋谱文本

        protected static void AddProp(ref string s1, string s2)
        {
            // Properties wrap at a width of 100 and nodes at 60. With s1 null the string
            // concatenation simply makes s1 equal to s2.
            if (ShouldAddCR(s1, s2, 100)) s1 = s1 + "\r\n";
            if (s2 != null) s1 = s1 + s2;
        }
        protected static void AddPropXy(ref string rt, XY xy)
        {
            AddProp(ref rt, "[" + MakeXY(xy) + "]");
        }
        protected static void AddNode(ref string s1, string s2)
        {
            if (ShouldAddCR(s1, s2, 60)) s1 = s1 + "\r\n";
            if (s2 != null) s1 = s1 + s2;
        }
        private static bool ShouldAddCR(string s1, string s2, int max)
        {
            if (s1 == null || s2 == null) return false;
            int n = 0;
            // Counts backward from the end of s1 to its last line break, then forward through s2
            // up to its first line break. Chinese letters count 2. Example: a 95-character ASCII
            // line plus "[abcdef]" reaches 101, which is over 100, so a break goes before s2.
            for (int p = s1.Length - 1; p >= 0; p--)
            {
                if (Gbl.IsChineseLetter(s1, p)) { n += 2; }
                else if (Gbl.IsCR(s1, p)) break;
                else n += 1;

                if (n > max) return true;
            }
            for (int p = 0; p < s2.Length; ++p)
            {
                if (Gbl.IsChineseLetter(s2, p)) { n += 2; }
                else if (Gbl.IsCR(s2, p)) break;
                else n += 1;

                if (n > max) return true;
            }
            return false;
        }


        protected static string GetKey(string s)
        {
            int i = s.IndexOf('[');
            if (i < 0) return null;
            int p = 0;
            // Example: ";B[aa]" gives i = 2, which becomes p = 1 and i = 1, so the result is "B".
            // Without "[" the result is null.
            if (s[0] == ';') { p++; i--; }
            return s.Substring(p, i);
        }
        protected static string GetMsg(ref string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            // Takes the first bracket's content and moves s past the first "]", with no escape
            // handling. Example: "[aa][bb]" returns "aa" and leaves "[bb]".
            int i1 = s.IndexOf('[');
            int i2 = s.IndexOf(']');
            string rt = s.Substring(i1 + 1, i2 - i1 - 1);
            s = s.Substring(i2 + 1);
            return rt;
        }

        public static string ToSgfUpperCaseKey(string key)
        {
            string newKey = null;
            // Keeps every character that is not lowercase: "GaMe" becomes "GM" and "FileFormat"
            // becomes "FF". An empty key gives null.
            foreach (char s in key)
            {
                if (!char.IsLower(s)) newKey += s;
            }
            return newKey;
        }

        private static XY ParseXYCore(string txt)//形如 TT TS SS 的字符串解析
        {
            if (txt == "") return XY.Pass;
            if (txt.Length != 2) return XY.Resign;
            // Upper-case letters are accepted by lowering them first.
            txt = txt.ToLower();
            char x = txt[0];
            char y = txt[1];
            if (x == 't' && y == x) return XY.Pass; //SGF标准坐标串之一，0坐标，文字“到底”。
            // Letters map to 1-based numbers: "cd" becomes (3, 4).
            XY rt = new XY(x - 'a' + 1, y - 'a' + 1);
            return rt;
        }
        //允许字符超出设想处、包括 pass，形如 TT TS SS :TS TT: :TT: :TS: SS: 的字符串化简
        public static XY ParseXY(string txt)
        {
            if (txt == "") return XY.Pass;
            if (txt.Length == 2) return ParseXYCore(txt);
            // "aa:bb" becomes a combined coordinate, and an open end such as ":bb" or "aa:" is
            // combined with XY.None.
            if (txt.Length == 5 && txt[2] == ':') return XY.Combine(ParseXYCore(txt.Substring(0, 2)), ParseXYCore(txt.Substring(3, 2)));
            if (txt.Length != 3) return XY.Resign;
            if (txt[0] == ':') return XY.Combine(XY.None, ParseXYCore(txt.Substring(1)));
            if (txt[2] == ':') return XY.Combine(ParseXYCore(txt.Substring(0, 2)), XY.None);
            return XY.Resign;
        }
        //指定坐标的字母表达
        public static string MakeXY(XY xy)
        {
            // This is the reverse of ParseXY. A pass gives "" and a combined coordinate gives
            // "aa:bb", one end at a time. Note that (20, 20) gives "tt", which ParseXYCore reads
            // back as a pass.
            if (xy.IsPass) return "";
            if (xy.IsCombine) return MakeXY(xy.Seperate1) + ":" + MakeXY(xy.Seperate2);
            char cx = (char)('a' - 1 + xy.x);
            char cy = (char)('a' - 1 + xy.y);
            return cx.ToString() + cy.ToString();
        }

        protected static void MakePicture(ref string oldText, NodeMisc node)
        {
            // A node with no pictures writes "PIC[Dispose@]", which clears every picture.
            if (!node.Pictures.Any())
            {
                AddProp(ref oldText, "PIC[Dispose@]");
                return;
            }
            string s = "PIC";
            foreach (PicNodeItem n in node.Pictures)
            {
                // A dispose item is written as "[Dispose@key]", which ParsePic sends to
                // ParsePic删除.
                if (n["Dispose"] != null) { AddProp(ref s, "[Dispose@" + n.Key + "]"); continue; }
                //正常键值对部分
                string msg = null;

                foreach (string k in n.Keys)
                {
                    // Unless the item has an Rk key, each key containing "." is written as its own
                    // bracketed "k:v" value, the form ParsePic reads into an adjustment group.
                    // Other keys are joined into one value with Gbl.AddMsgSeperateComma.
                    if (k.Contains(".") && !n.ContainsKey("Rk"))
                    {
                        if (msg == null) msg = k + ":" + n[k];
                        else msg += "]" + "[" + k + ":" + n[k];
                    }
                    else
                    {
                        Gbl.AddMsgSeperateComma(ref msg, k + ":" + n[k]);
                    }
                }
                // Items with an Rk key get a leading "@", the create form read by ParsePic创建; all
                // others get "key@", the adjustment form.
                AddProp(ref s, "[" + (n.ContainsKey("Rk") ? "@" : n.Key + "@") + msg + "]");
            }
            AddProp(ref oldText, s);
        }
        protected static void MakeFreehand(ref string oldText, GameNodeBase node)
        {
            string rt = "FRH";
            // Entries starting with "r:" are not written. If nothing is left, the output is just
            // "FRH".
            foreach (string v in node.Freehands.Where(f => !f.StartsWith("r:")))
            {
                AddProp(ref rt, "[" + v + "]");
            }
            AddProp(ref oldText, rt);
        }

        protected static void MakeGsx(ref string oldText, GsxManagerBase gsx)
        {
            string rt = "GSX";
            foreach (GsxManagerBase.Item item in gsx)
            {
                // Each entry is written as "[key:val]" after a single "GSX".
                AddProp(ref rt, "[" + item.Key + ":" + item.Val + "]");
            }
            AddProp(ref oldText, rt);
        }
        protected static string MakeMark(Mark mark)
        {
            //特别注意，如果标记里有 LB 则制作时要对其movingNo着重考虑
            string v = null;
            string ck = null;

            // Sorting by key puts equal keys next to each other, so they share one property name.
            // Example: CR at (1,1) and (2,2) gives "CR[aa][bb]". Items with a null key are
            // skipped, and an empty mark returns null.
            var ms = mark.Where(m => m.Key != null).OrderBy(m => m.Key);
            foreach (MarkItem p in ms) //Mark继承自List<MarkItem>
            {
                if (Mark.IsLabel标记(p.Key))
                {
                    // Consecutive label items all share one "LB". Each label's text is its key
                    // after the first three characters, written as "xy:text".
                    if (!Mark.IsLabel标记(ck)) v += "LB";
                    AddProp(ref v, "[" + MakeXY(p.Xy) + ":" + p.Key.Substring(3) + "]");
                }
                else
                {
                    v += p.Key == ck ? null : p.Key;
                    AddPropXy(ref v, p.Xy);
                }
                ck = p.Key;
            }
            return v;
        }
        #endregion
    }
}
