/*
 * Converts go records between SGF text and the GameSequence model, in both directions. Writing
 * starts at MakeGameText. MakeInfo emits the fixed root header and the info fields for whichever
 * of the three game kinds it gets. MakeSequence then walks the node tree depth-first and wraps
 * sibling branches in parentheses. Reading goes through ParseGameCore: ParseInfoRoot picks the
 * game kind from the first node, ParseInfoNode splits that node's properties between the typed
 * Info object and the root node, and ParseSequence feeds each later node through ParseNode and
 * ParseNodeKey. Parsing builds the tree by moving the game's Current node forward and back, so
 * each parse call expects Current to be the node that new nodes should hang from.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelsaVo.Wq
{
    /// <summary>
    /// All members are static; SgfHelperBase supplies the lower-level helpers called here, such as
    /// AddProp, MakeXY, ParseProperties, GetFirstNodeText and GetFirstSequenceText.
    /// </summary>
    public class SgfHelper : SgfHelperBase
    {
        #region 生成SGF

        /// <summary>
        /// Builds the whole root node: a header that always carries GM[1], FF[4], the application,
        /// the size and CA[utf-8], an optional PTYPE, a line break, the kind-specific info block,
        /// then the root node's own properties from MakeNode.
        /// </summary>
        private static string MakeInfo(GameSequence game)
        {
            string str = ";GM[1]FF[4]AP[" + game.Info.Application +
                        "]SZ[" + game.Info.Size + "]CA[utf-8]";
            if (game.Info.ProblemType != null)
                str += "PTYPE[" + game.Info.ProblemType + "]";
            str += "\r\n";
            // Dispatch is by runtime type: Wp.Game gets problem fields and Wd.Game gets general
            // game fields. Anything else is cast to Course, so a GameSequence of another kind
            // throws InvalidCastException here.
            if (game is Wp.Game)
                str += MakeInfoProblemMsg(((Wp.Game)game).Info);
            else if (game is Wd.Game)
                str += MakeInfoGeneral(((Wd.Game)game).Info);
            else
                str += MakeInfoCourseMsg(((Course)game).Info);

            String nodeText = MakeNode(game.Root);
            if (nodeText != null)
            {
                // MakeNode prefixes ';' to open a node, but the root's properties must continue
                // the node the header already opened, so the semicolon is dropped; a root with
                // only a comment gives ';C[...]', appended as 'C[...]'.
                if (nodeText.StartsWith(";"))
                    nodeText = nodeText.Substring(1);
                str += nodeText;
            }
            return str;
        }

        /// <summary>
        /// Returns null when no field is set, so the caller's concatenation adds nothing; otherwise
        /// returns one line ending in CRLF.
        /// </summary>
        private static string MakeInfoProblemMsg(Wp.GameInfo gi)
        {
            string str = null;
            // The title is left out when ProblemLevel.Is精英阶段 holds and the title equals
            // ProblemType + 题; with ProblemType 死活 a title of 死活题 is not written, while any other
            // title is.
            if (!string.IsNullOrEmpty(gi.ProblemTitle) && !(gi.ProblemLevel.Is精英阶段 && gi.ProblemTitle == gi.ProblemType + "题"))
                str += "GN[" + gi.ProblemTitle + "]";

            // An unknown level writes nothing; a known level is written through its ToString form.
            if (!gi.ProblemLevel.IsUnknown)
                AddProp(ref str, "PLEVEL[" + gi.ProblemLevel + "]");
            if (!string.IsNullOrEmpty(gi.ProblemSolution))
                AddProp(ref str, "PSOLUTION[" + gi.ProblemSolution + "]");
            if (!string.IsNullOrEmpty(gi.ProblemResult))
                AddProp(ref str, "PRESULT[" + gi.ProblemResult + "]");
            if (!string.IsNullOrEmpty(gi.ProblemResultText))
                AddProp(ref str, "PRESULTTEXT[" + gi.ProblemResultText + "]");
            if (!string.IsNullOrEmpty(gi.Source))
                str += "SO[" + gi.Source + "]";

            if (str != null)
                str += "\r\n";
            return str;
        }

        /// <summary>
        /// Writes game record fields in two groups: names, teams, ranks, place, handicap, komi and
        /// rule first, then user, event, result and the other descriptive fields. The second group
        /// is attached to the first by one AddProp at the end. Returns null when both groups are
        /// empty.
        /// </summary>
        private static string MakeInfoGeneral(Wd.GameInfo gi)
        {
            string str = null;
            if (!string.IsNullOrEmpty(gi.GameName))
                str += "GN[" + gi.GameName + "]";
            if (!string.IsNullOrEmpty(gi.Date))
                AddProp(ref str, "DT[" + gi.Date + "]");
            if (!string.IsNullOrEmpty(gi.Place))
                AddProp(ref str, "PC[" + gi.Place + "]");
            if (!string.IsNullOrEmpty(gi.Black.Name))
                AddProp(ref str, "PB[" + gi.Black.Name + "]");
            if (!string.IsNullOrEmpty(gi.Black.Team))
                AddProp(ref str, "BT[" + gi.Black.Team + "]");
            // Ranks are written through StdMsg, and only when known.
            if (!gi.Black.Rank.IsUnknown)
                AddProp(ref str, "BR[" + gi.Black.Rank.StdMsg + "]");
            if (!string.IsNullOrEmpty(gi.White.Name))
                AddProp(ref str, "PW[" + gi.White.Name + "]");
            if (!string.IsNullOrEmpty(gi.White.Team))
                AddProp(ref str, "WT[" + gi.White.Team + "]");
            if (!gi.White.Rank.IsUnknown)
                AddProp(ref str, "WR[" + gi.White.Rank.StdMsg + "]");
            // A handicap of zero means no HA property is written.
            if (gi.Handicap != 0)
                AddProp(ref str, "HA[" + gi.Handicap + "]");
            if (!string.IsNullOrEmpty(gi.KomiMsg))
                AddProp(ref str, "KM[" + gi.KomiMsg + "]");
            // RuleMsg is tested only for null, unlike the string fields above, so an empty RuleMsg
            // still writes RU[].
            if (gi.RuleMsg != null)
                AddProp(ref str, "RU[" + gi.RuleMsg + "]");

            string str2 = null;
            if (!string.IsNullOrEmpty(gi.User))
                str2 += "US[" + gi.User + "]";
            if (!string.IsNullOrEmpty(gi.Event))
                AddProp(ref str2, "EV[" + gi.Event + "]");
            if (!string.IsNullOrEmpty(gi.Round))
                AddProp(ref str2, "RO[" + gi.Round + "]");
            if (!string.IsNullOrEmpty(gi.TimeLimit))
                AddProp(ref str2, "TM[" + gi.TimeLimit + "]");
            if (!string.IsNullOrEmpty(gi.Result.StdMessage))
                AddProp(ref str2, "RE[" + gi.Result.StdMessage + "]");
            if (!string.IsNullOrEmpty(gi.MoveCount))
                AddProp(ref str2, "MOVECOUNT[" + gi.MoveCount + "]");
            if (!string.IsNullOrEmpty(gi.Source))
                AddProp(ref str2, "SO[" + gi.Source + "]");
            if (!string.IsNullOrEmpty(gi.Recorder))
                AddProp(ref str2, "RC[" + gi.Recorder + "]");
            if (!string.IsNullOrEmpty(gi.Analysis))
                AddProp(ref str2, "AN[" + gi.Analysis + "]");
            if (!string.IsNullOrEmpty(gi.Copywrite))
                AddProp(ref str2, "CP[" + gi.Copywrite + "]");
            if (!string.IsNullOrEmpty(gi.GameComment))
                AddProp(ref str2, "GC[" + gi.GameComment + "]");
            AddProp(ref str, str2);

            if (str != null)
                str += "\r\n";
            return str;
        }

        /// <summary>
        /// Same pattern as the other info builders, for courses with fewer fields: name, level,
        /// source, date, player names, result, move count and analysis, all on one line.
        /// </summary>
        private static string MakeInfoCourseMsg(CourseInfo gi)
        {
            string str = null;
            if (!string.IsNullOrEmpty(gi.GameName))
                AddProp(ref str, "GN[" + gi.GameName + "]");

            if (!gi.CourseLevel.IsUnknown)
                AddProp(ref str, "PLEVEL[" + gi.CourseLevel + "]");
            if (!string.IsNullOrEmpty(gi.Source))
                str += "SO[" + gi.Source + "]";

            if (!string.IsNullOrEmpty(gi.Date))
                AddProp(ref str, "DT[" + gi.Date + "]");
            if (!string.IsNullOrEmpty(gi.BlackName))
                AddProp(ref str, "PB[" + gi.BlackName + "]");
            if (!string.IsNullOrEmpty(gi.WhiteName))
                AddProp(ref str, "PW[" + gi.WhiteName + "]");
            if (!string.IsNullOrEmpty(gi.Result))
                AddProp(ref str, "RE[" + gi.Result + "]");
            if (!string.IsNullOrEmpty(gi.MoveCount))
                AddProp(ref str, "MOVECOUNT[" + gi.MoveCount + "]");
            if (!string.IsNullOrEmpty(gi.Analysis))
                AddProp(ref str, "AN[" + gi.Analysis + "]");
            if (str != null)
                str += "\r\n";
            return str;
        }

        /// <summary>
        /// Serialises one node's own properties, never its children. The order is fixed: name,
        /// time, setup groups AE, AB and AW, the move, marks, comment, sound, freehand, picture,
        /// Gsx items, then properties kept from parsing. A node with none of these still returns
        /// ';', because concatenating a null string adds nothing.
        /// </summary>
        private static string MakeNode(GameNode node)
        {
            string nString = node.Name == null ? null : ("N[" + node.Name + "]");

            if (node.Duration != 0)
                nString += "T[" + node.Duration + "]";

            // Setup stones are grouped by state so each group forms one property with many values;
            // two black stones give a single AB with two coordinate values, not two AB properties.
            var aes = node.Setups.Where(i => i.St == ST.空);
            if (aes.Count() > 0)
            {
                string aeString = "AE";
                foreach (SetupMove sm in aes)
                    AddPropXy(ref aeString, sm.Xy);
                AddProp(ref nString, aeString);
            }

            var abs = node.Setups.Where(i => i.St == ST.黑);
            if (abs.Count() > 0)
            {
                string abString = "AB";
                foreach (SetupMove sm in abs)
                    AddPropXy(ref abString, sm.Xy);
                AddProp(ref nString, abString);
            }

            var aws = node.Setups.Where(i => i.St == ST.白);
            if (aws.Count() > 0)
            {
                string awString = "AW";
                foreach (SetupMove sm in aws)
                    AddPropXy(ref awString, sm.Xy);
                AddProp(ref nString, awString);
            }

            // Only a standard node carries a move; St.Char supplies the property name placed
            // before the coordinate.
            if (node.IsStandard)
                AddProp(ref nString, node.St.Char + "[" + MakeXY(node.Xy) + "]");

            if (node.HasMark)
                AddProp(ref nString, MakeMark(node.Marks));

            if (node.HasComment)
                AddProp(ref nString, "C[" + MakeText(node.Comment) + "]");

            if (node.HasSnd)
                AddProp(ref nString, "SND[" + node.Snd + "]");

            if (node.HasFreehand)
                MakeFreehand(ref nString, node);

            if (node.HasPicture)
                MakePicture(ref nString, node);

            if (node.Gsx.Count > 0)
                MakeGsx(ref nString, node.Gsx);

            // Properties the parser could not interpret are written back as the key plus the raw
            // value text they were stored with, so they survive a load and save.
            foreach (string key in node.UnsupportProperties.Keys)
                AddProp(ref nString, key + node.UnsupportProperties[key]);

            return ";" + nString;
        }

        /// <summary>
        /// Appends the subtree below parent depth-first. A lone child continues the current line
        /// through AddNode. When there are several children, each one is opened with '(' on a fresh
        /// line, the recursive call writes its whole subtree, and only then is ')' closed. A parent
        /// with children A and B, where A has child C, yields (;A followed by ;C and ), then (;B)
        /// on a new line.
        /// </summary>
        private static void MakeSequence(ref string oldText, GameNode parent)
        {
            foreach (GameNode gn in parent.Nexts)
            {
                string nodeText = MakeNode(gn);
                if (parent.Nexts.Count == 1)
                    AddNode(ref oldText, nodeText);
                else
                {
                    // A variation starts on its own line; the check avoids adding a second line
                    // break when the text already ends in CRLF.
                    if (oldText != null && !oldText.EndsWith("\r\n"))
                        oldText += "\r\n";
                    oldText += "(" + nodeText;
                }
                MakeSequence(ref oldText, gn);
                if (parent.Nexts.Count > 1)
                    oldText += ")";
            }
        }

        /// <summary>
        /// 用于演示文稿转换为SGF等。
        /// </summary>
        public static string MakeGameText(GameSequence game)
        {
            // The root's properties come from MakeInfo, and MakeSequence starts at the root's
            // children, so the root is not written twice; the result wraps everything in one pair
            // of parentheses followed by CRLF.
            string infoNode = MakeInfo(game);

            if (!infoNode.EndsWith("\r\n"))
                infoNode += "\r\n";

            // nodes stays null for a game with no moves, giving just '(' + info + ')'.
            string nodes = null;
            MakeSequence(ref nodes, game.Root);
            if (nodes != null)
                nodes += "\r\n";

            return "(" + infoNode + nodes + ")\r\n";
        }

        #endregion


        #region 解析SGF

        /// <summary>
        /// Returns null when ReadAllTextPrompt returns null; GAME must match the kind ParseInfoRoot
        /// detects, or the cast inside ParseGame throws.
        /// </summary>
        public static GAME LoadFirstGame<GAME>(string fileName) where GAME : GameSequence
        {
            string text = EncodingHelper.ReadAllTextPrompt(fileName);
            if (text == null)
                return null;
            return ParseGame<GAME>(text);
        }

        public static GameSequence ParseGame(string sgfText)
        {
            // Only the first game tree in the text is parsed, and leading whitespace is trimmed
            // before its first node is split off.
            string sequenceText = GetFirstSequenceText(ref sgfText);
            if (sequenceText == null)
                return null;
            return ParseGameCore(sequenceText.TrimStart());
        }

        public static GAME ParseGame<GAME>(string sgfText) where GAME : GameSequence
        {
            string sequenceText = GetFirstSequenceText(ref sgfText);
            if (sequenceText == null)
                return null;
            // A null result passes through the cast; a game of a different kind throws
            // InvalidCastException.
            return (GAME)ParseGameCore(sequenceText.TrimStart());
        }

        /// <summary>
        /// sgfText is passed by ref, so whatever GetFirstSequenceText leaves in it reaches the
        /// caller. The result is cast to Wp.Game, so a record whose PTYPE is missing, or is 课件 or
        /// 复盘, throws InvalidCastException.
        /// </summary>
        public static Wp.Game ParseFirstGame(ref string sgfText)
        {
            string sequenceText = GetFirstSequenceText(ref sgfText);
            if (sequenceText == null)
                return null;
            return (Wp.Game)ParseGameCore(sequenceText.TrimStart());
        }

        /// <summary>
        /// Reloads text into an existing game object. Unlike ParseGameCore it does not call
        /// ParseInfoRoot, so the game's kind, size and file format are not re-detected from the
        /// text; only the info fields and the move tree are replaced.
        /// </summary>
        public static void InitializeGame(GameSequence game, string gameText)
        {
            game.RootNode.Clear(); //已有的是上一个棋谱的

            string seText = GetFirstSequenceText(ref gameText);
            string infoNodeText = GetFirstNodeText(ref seText);
            ParseInfoNode(game, infoNodeText);
            ParseSequence(game, seText);
        }

        /// <summary>
        /// The first node is the info node; whatever GetFirstNodeText leaves in gameText is treated
        /// as the move tree for ParseSequence.
        /// </summary>
        static GameSequence ParseGameCore(string gameText)
        {
            string infoNodeText = GetFirstNodeText(ref gameText);
            GameSequence game = ParseInfoRoot(infoNodeText);
            if (game == null)
                return null;
            ParseSequence(game, gameText);
            return game;
        }

        /// <summary>
        /// Picks the game kind from PTYPE: no PTYPE means Wd.Game, 课件 or 复盘 means Course, and any
        /// other value means a Wp.Game problem. The regex is lazy, so the value ends at the first
        /// ']'.
        /// </summary>
        public static GameSequence ParseInfoRoot(string infoNodeText)
        {
            Match match = Regex.Match(infoNodeText, "PTYPE\\[(?<Val>.*?)\\]");
            GameSequence game;
            if (!match.Success)
                game = new Wd.Game();
            else if (match.Groups["Val"].Value.In("课件", "复盘"))
            {
                game = new Course();
                game.Info.ProblemType = match.Groups["Val"].Value;
            }
            else
            {
                game = new Wp.Game();
                game.Info.ProblemType = match.Groups["Val"].Value;
                // Problem types outside WqData.ProblemTypes are folded into broader ones, so
                // PTYPE[攻杀] becomes 死活; a type not in WqData.ProblemTypes and not in these lists
                // is kept unchanged.
                if (!WqData.ProblemTypes.Contains(game.Info.ProblemType))
                {
                    if (game.Info.ProblemType.In("做活", "攻杀"))
                        game.Info.ProblemType = "死活";
                    else if (game.Info.ProblemType.In("连接", "切断"))
                        game.Info.ProblemType = "手筋";
                    else if (game.Info.ProblemType.In("判断", "选择", "规则"))
                        game.Info.ProblemType = "基础";
                }
            }
            game.Info.GameTypeChn = "围棋";

            // Both the short and long property names are accepted; int.Parse throws
            // OverflowException if the digits exceed the int range.
            Match matchFF = Regex.Match(infoNodeText, "(FF|FileFormat)\\[(?<Val>\\d+?)\\]");
            if (matchFF.Success)
                game.Info.FileFormat = int.Parse(matchFF.Groups["Val"].Value);

            // Size and FileFormat are set before ParseInfoNode, which calls game.Initialize().
            game.Info.Size = ParseBoardSize(infoNodeText);

            ParseInfoNode(game, infoNodeText);
            return game;
        }

        /// <summary>
        /// Returns 19 when no SZ is present. Only a plain number matches, so a rectangular value
        /// such as SZ[19:13] also falls back to 19.
        /// </summary>
        private static int ParseBoardSize(string infoNode)
        {
            Match match = Regex.Match(infoNode, "(SZ|SiZe)\\[(?<Size>\\d+)\\]");
            if (!match.Success)
                return 19;
            return int.Parse(match.Groups["Size"].Value);
        }

        /// <summary>
        /// Works in two passes. First each property is offered to ParseInfoKey, and what it does
        /// not take is collected by key, with the value texts of a repeated key joined together.
        /// After game.Initialize(), the collected keys go to ParseNodeKey on the root node, and any
        /// it rejects are kept in UnsupportProperties for writing back.
        /// </summary>
        private static void ParseInfoNode(GameSequence game, string infoNodeText)
        {
            MatchCollection propMc = ParseProperties(infoNodeText);
            // When ParseProperties returns null, Initialize is not called either.
            if (propMc == null)
                return;
            NameObjectCollection<string> props = new NameObjectCollection<string>();
            foreach (Match propMatch in propMc)
            {
                string key = propMatch.Groups["Key"].Value;
                string valTexts = propMatch.Groups["Values"].Value;
                if (!ParseInfoKey(game, key, valTexts))
                    props[key] += valTexts;
            }
            // Initialize runs only after all info fields are set and before any root-node property
            // is applied.
            game.Initialize();
            foreach (string key in props.Keys)
            {
                string valTexts = props[key];
                if (game is Wd.Game && (key == "AW" || key == "AB")) //棋盘复盘 AW[qd][pd]
                    continue; //会导致读取复盘变化图时附加的AB和AW落子
                if (!ParseNodeKey(game.Root, key, valTexts))
                    game.Root.UnsupportProperties.Add(key, valTexts);
            }
        }

        /// <summary>
        /// Lists header keys, in short and long forms, that ParseInfoKey swallows. SZ, FF and PTYPE
        /// are read in ParseInfoRoot; the rest are not stored anywhere. MakeInfo writes its own GM,
        /// FF, AP, SZ and CA.
        /// </summary>
        static bool IsRootKey(string key)
        {
            switch (key)
            {
                case "SZ":
                case "SiZe":
                case "FF":
                case "FileFormat":
                case "GM":
                case "GaMe":
                case "AP":
                case "APplication":
                case "CA":
                case "ChArset":
                case "ST":
                case "STyle":
                case "PTYPE": return true;
                default: return false;
            }
        }

        /// <summary>
        /// Returns true when the key has been consumed into the game's Info; false sends it on to
        /// the root node. Each value is the one ParseValue0 returns. Which keys are recognised
        /// depends on the game kind: DT, for instance, is stored for a Wd.Game or Course but not
        /// for a problem.
        /// </summary>
        private static bool ParseInfoKey(GameSequence game, string key, string valTexts)
        {
            if (IsRootKey(key))
                return true;

            Wp.GameInfo wpgi;
            Wd.GameInfo wdgi;
            int handicap;
            CourseInfo ci;

            if (game is Wp.Game)
            {
                wpgi = ((Wp.Game)game).Info;
                switch (key)
                {
                    case "GN": wpgi.ProblemTitle = ParseValue0(valTexts); return true;
                    case "SO": wpgi.Source = ParseValue0(valTexts); return true;
                    case "VW": return false;

                    case "PLEVEL": wpgi.ProblemLevel = Rank.From(ParseValue0(valTexts)); return true;
                    case "PSOLUTION": wpgi.ProblemSolution = ParseValue0(valTexts); return true;
                    case "PRESULT": wpgi.ProblemResult = ParseValue0(valTexts); return true;
                    case "PRESULTTEXT": wpgi.ProblemResultText = ParseValue0(valTexts); return true;
                    default: return false;
                }
            }
            else if (game is Wd.Game)
            {
                wdgi = ((Wd.Game)game).Info;
                switch (key)
                {
                    case "GN": wdgi.GameName = ParseValue0(valTexts); return true;
                    case "DT": wdgi.Date = ParseValue0(valTexts); return true;
                    case "PC": wdgi.Place = ParseValue0(valTexts); return true;
                    case "PB": wdgi.Black.Name = ParseValue0(valTexts); return true;
                    case "PW": wdgi.White.Name = ParseValue0(valTexts); return true;
                    case "RE": wdgi.Result.StdMessage = ParseValue0(valTexts); return true;
                    case "MOVECOUNT": wdgi.MoveCount = ParseValue0(valTexts); return true;
                    case "AN": wdgi.Analysis = ParseValue0(valTexts); return true;
                    case "RC": wdgi.Recorder = ParseValue0(valTexts); return true;

                    // TryParse's result decides: a non-numeric komi returns false, leaves Komi at
                    // 0 and passes the raw text on to the root node.
                    case "KM": return Single.TryParse(ParseValue0(valTexts), out wdgi.Komi);
                    case "HA":
                        handicap = 0;
                        // A non-integer handicap returns false and leaves Handicap unchanged.
                        if (!int.TryParse(ParseValue0(valTexts), out handicap))
                            return false;
                        wdgi.Handicap = handicap;
                        return true;
                    case "RU": wdgi.ParseRule(ParseValue0(valTexts)); return true;
                    case "TM": wdgi.TimeLimit = ParseValue0(valTexts); return true;
                    case "BR": wdgi.Black.Rank = Rank.From(ParseValue0(valTexts)); return true;
                    case "WR": wdgi.White.Rank = Rank.From(ParseValue0(valTexts)); return true;
                    case "GC": wdgi.GameComment = ParseValue0(valTexts); return true;
                    case "CP": wdgi.Copywrite = ParseValue0(valTexts); return true;
                    case "BT": wdgi.Black.Team = ParseValue0(valTexts); return true;
                    case "WT": wdgi.White.Team = ParseValue0(valTexts); return true;
                    case "EV": wdgi.Event = ParseValue0(valTexts); return true;
                    case "ON": return false; //opening
                    case "OT": return false; //overtime
                    case "RO": wdgi.Round = ParseValue0(valTexts); return true;
                    case "SO": wdgi.Source = ParseValue0(valTexts); return true;
                    case "US": wdgi.User = ParseValue0(valTexts); return true;
                    case "VW": return false;
                    default: return false;
                }
            }
            else if (game is Course)
            {
                ci = ((Course)game).Info;
                switch (key)
                {
                    case "GN": ci.GameName = ParseValue0(valTexts); return true;
                    case "DT": ci.Date = ParseValue0(valTexts); return true;
                    case "PB": ci.BlackName = ParseValue0(valTexts); return true;
                    case "PW": ci.WhiteName = ParseValue0(valTexts); return true;
                    case "RE": ci.Result = ParseValue0(valTexts); return true;
                    case "MOVECOUNT": ci.MoveCount = ParseValue0(valTexts); return true;
                    case "AN": ci.Analysis = ParseValue0(valTexts); return true;
                    case "SO": ci.Source = ParseValue0(valTexts); return true;
                    case "VW": return false;

                    case "PLEVEL": ci.CourseLevel = Rank.From(ParseValue0(valTexts)); return true;
                    default: return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns one mark property into marks on node; a point that fails InBoardOrPass is skipped.
        /// </summary>
        private static void ParseMarkKey(GameNode node, string key, string valTexts)
        {
            if (Mark.IsLabel标记(key))
            {
                foreach (string txt in ParseValues(valTexts)) //AR[dd:e][dg:g]
                {
                    // A label value needs a point, a colon at index 2 and text after it: 'dd:e'
                    // puts label 'e' at dd, while 'dd:' fails the length check and is skipped.
                    if (txt.Length < 4 || txt[2] != ':')
                        continue;
                    XY xy = ParseXY(txt.Substring(0, 2));
                    if (!node.Game.Board.InBoardOrPass(xy))
                        continue;
                    node.AddLabel(xy, txt.Substring(3));
                }
            }
            else if (Mark.Is区域标记(key)) //DD/TR/SQ/AR/LN
            {
                foreach (string txt in ParseValues(valTexts))
                {
                    if (txt.Length == 2) //一个点 DD/TR/SQ
                    {
                        if (key == "DD" || key == "SL") //不支持没有标注内容的SQ
                        {
                            XY xy1 = ParseXY(txt);
                            if (!node.Game.Board.InBoardOrPass(xy1))
                                continue;
                            node.AddMark(key, ParseXY(txt));
                        }
                    }
                    else if (txt.Length == 5 && txt[2] == ':') //两个点 SL
                    {
                        // Two-point values such as 'dd:gg' are merged into one XY by XY.Combine,
                        // with the combine kind taken from the key name; values of any other
                        // length are ignored.
                        XY xy1 = ParseXY(txt.Substring(0, 2));
                        if (!node.Game.Board.InBoardOrPass(xy1))
                            continue;
                        XY xy2 = ParseXY(txt.Substring(3));
                        if (!node.Game.Board.InBoardOrPass(xy2))
                            continue;
                        XY n2 = XY.Combine(xy1, xy2, Parser.ToEnum<XY.CombineKey>(key));
                        node.AddMark(key, n2);
                    }
                }
            }
            else if (key == "RM") //移除标记
            {
                // RM takes a coordinate list and removes the mark at each point.
                foreach (XY xy3 in ParseCoors(valTexts))
                {
                    if (!node.Game.Board.InBoardOrPass(xy3))
                        continue;
                    node.RemoveMark(xy3, false);
                }
            }
            else
            {
                // Any other mark key is a plain point list, and each point is marked with that
                // key.
                foreach (XY xy2 in ParseCoors(valTexts))
                {
                    if (!node.Game.Board.InBoardOrPass(xy2))
                        continue;
                    node.AddMark(key, xy2);
                }
            }
        }

        /// <summary>
        /// Applies one property to node. Returns true when the property was handled, including when
        /// its value is dropped; false makes the caller keep the property as unsupported.
        /// </summary>
        private static bool ParseNodeKey(GameNode node, string key, string valTexts)
        {
            switch (key)
            {
                //注意key的大小写问题
                case "B":
                case "W":
                    if (node.IsRoot)
                        return true; //不能转换成标准着法
                    // When the node already holds a move or setup, it is made Current and a new
                    // node created from it takes this move, so one SGF node such as ;AB[aa]B[bb]
                    // becomes two nodes.
                    if (node.IsStandard || node.IsSetup)
                    {
                        node.Game.SetCurrent(node, CurrentChangedType.MoveNext);
                        node = new GameNode(node.Game.Current);
                    }
                    XY xy = ParseXY(ParseValue0(valTexts));
                    // The property letter gives the colour; off-board coordinates are dropped but
                    // still count as handled.
                    ST st = ST.FromChar(key[0]);
                    if (!node.Game.Board.InBoardOrPass(xy))
                        return true;
                    node.Game.InitStandardNode(node, st, xy);
                    return true;

                case "AB":
                case "AW":
                case "AE":
                    // Setup after a move starts a new node the same way; setup that follows setup
                    // stays in the same node.
                    if (node.IsStandard)
                    {
                        node.Game.SetCurrent(node, CurrentChangedType.MoveNext);
                        node = new GameNode(node.Game.Current);
                    }
                    // The second letter picks the state: B, W or E for empty. Unlike moves, setups
                    // must pass InBoard, so a pass coordinate is ignored.
                    ST stSetup = ST.FromChar(key[1]);
                    foreach (XY xy2 in ParseCoors(valTexts))
                    {
                        if (!node.Game.Board.InBoard(xy2))
                            continue;
                        node.AddSetup(xy2, stSetup);
                    }
                    return true;

                case "GSX":
                    // Each value is split at its first colon into key and value, so 'a:b:c' gives
                    // key 'a' and value 'b:c'; items without a colon, or whose key is not in
                    // GsxManager.Keys, are skipped.
                    foreach (string item in ParseValues(valTexts))
                    {
                        int ind = item.IndexOf(':');
                        if (ind < 0)
                            continue;
                        string k = item.Substring(0, ind);
                        if (!GsxManager.Keys.Contains(k))
                            continue;
                        node.Gsx.Add(new GsxManager.Item { Key = k, Val = item.Substring(ind + 1) });
                    }
                    return true;

                default:
                    if (SgfHelperBase.ParseNodeKey(node, key, valTexts)) //父类调用
                        return true;
                    break;
            }
            // Keys the base class leaves unhandled are tried as marks; CRY and LAUGH are aliases
            // mapped to SAD and GLAD.
            if (IsShortMarkKey(key)) //CR LB等标记
            {
                ParseMarkKey(node, key, valTexts);
                return true;
            }
            if (key == "CRY") //碁盤太郎/立体碁盤版
            {
                ParseMarkKey(node, "SAD", valTexts);
                return true;
            }
            if (key == "LAUGH") //碁盤太郎/立体碁盤版
            {
                ParseMarkKey(node, "GLAD", valTexts);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses one node text into a new child of game.Current and makes it Current, so the next
        /// node in the same sequence hangs below it.
        /// </summary>
        private static void ParseNode(GameSequence game, string nodeText)
        {
            if (string.IsNullOrWhiteSpace(nodeText)) //, "(;B[qn][op][qm];W[op][po]((;B[oo]" 返回上一个节点的分支，并添加为空的分支, 考虑[ca:dz]情况
            {
                GameNode nullNode = new GameNode(game.Current);
                game.MoveNextVariation(nullNode);
                return;
            }
            MatchCollection propMc = ParseProperties(nodeText);
            // Nothing is added when ParseProperties returns null.
            if (propMc == null)
                return;
            GameNode node = new GameNode(game.Current);
            foreach (Match propMatch in propMc)
            {
                string key = propMatch.Groups["Key"].Value;
                string valTexts = propMatch.Groups["Values"].Value;
                if (!ParseNodeKey(node, key, valTexts))
                    node.UnsupportProperties.Add(key, valTexts); //父类已处理CR等标记
            }
            game.SetCurrent(node, CurrentChangedType.MoveNext);
        }

        /// <summary>
        /// 用于复盘模式 变化图类 定式示范
        /// <remarks>
        /// sequenceText是复盘的全部标记，如"B[ldj];W[lam]";
        /// 注：可能第1个子节点前有标准标记，也可能没有，如("AB[rp][rn][pk][op];W[bb])
        /// </remarks>
        /// </summary>
        public static void ParseSequence(GameSequence game, string sequenceText)
        {
            // Trimming lets the '(' test see the first real character.
            sequenceText = sequenceText.Trim();
            // The Current at entry is remembered so the method can return to it at the end.
            GameNode startNode = game.Current;
            while (!String.IsNullOrEmpty(sequenceText))
            {
                // Once a '(' is reached, the rest of the text is read as sibling variations. Each
                // is parsed recursively, each call rewinds to this same node, and then the loop
                // ends. At node R, (;B[aa];W[bb])(;B[cc]) adds B[aa] then W[bb] below R, rewinds,
                // and adds B[cc] starting again from R.
                if (sequenceText[0] == '(')
                {
                    string subSeText; //"((abcd();wef()()))"
                    while ((subSeText = GetFirstSequenceText(ref sequenceText)) != null) //*(X)(Y), 循环处理同辈分支，注意递归
                        ParseSequence(game, subSeText);
                    break;
                }
                // A null nodeText ends parsing at once without the rewind below, so Current stays
                // at the last node parsed.
                string nodeText = GetFirstNodeText(ref sequenceText);
                if (nodeText == null)
                    return; //4Stone.sgf文件错误，没有以分号开始
                ParseNode(game, nodeText);
            }
            // Rewinds to the entry node so that each sibling variation the caller parses starts
            // from the same place.
            while (game.Current != startNode)
                game.MovePrev();
        }

        #endregion
    }
}
