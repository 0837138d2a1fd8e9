/*
 * Holds the settings of one Go game record (players, rule, komi, handicap, board size chosen from
 * ratings, and the result) and converts rule, komi and result between SGF text and display
 * strings. The Rule and Handicap setters both recompute Komi through InitKomi, so Komi has to be
 * assigned after them to keep its value. A capture game is marked by Rule 未定义 together with a
 * RuleExt that starts with 先吃对方; the digit after that prefix is the capture target, which is read
 * back whenever a move takes stones. Result stores only an SGF-style result string in StdMessage
 * and derives its type, margin and display text from it on every read. It asks its GameInfo for
 * the rule, and when a finish is recorded it walks the game's nodes back to find the move count.
 */
using System;
using System.Linq;

namespace BelsaVo.Wq.Wd
{
    /// <summary>
    /// GameRecord 属性扩充。 Sgf 规范要求属性值必须使用 Simple text(SGF) 的格式。
    /// </summary>
    public class GameInfo : GameInfoDuiYiBase
    {
        #region Sgf格式相关

        /// <summary>
        /// Player is a struct, so Black and White are held by value and SwapBlackWhitePlayer
        /// exchanges whole copies.
        /// </summary>
        public struct Player
        {
            public string Name;
            public string Team;
            /// <summary>
            /// The constructor sets Rank to Rank.Unknown for both sides, so NameAndRank leaves off
            /// the bracket until a real rank is assigned.
            /// </summary>
            public Rank Rank;

            /// <summary>
            /// 返回 “名字(等级分) 或 名字(级段位)”的样式。
            /// </summary>
            public String NameAndRank { get { return Name == null ? null : Name + (Rank.IsUnknown ? null : "(" + Rank.DispMsg + ")"); } }
        }

        #endregion

        #region 游戏控制用的内部数据

        /// <summary>当前 GameInfo 对应的 Game 对象。</summary>
        public Game Game { get; protected set; }
        public Player Black;
        public Player White;

        /// <summary>
        /// The constructor creates this object with a back reference to this GameInfo, which it
        /// uses for Rule in DispMsg and for Game in SetMoveCount.
        /// </summary>
        public Result Result;
        /// <summary>
        /// SetMoveCount in Result fills this with the number of the last standard node when a game
        /// is finished; it stays as it was if no standard node is found.
        /// </summary>
        public string MoveCount;

        #endregion

        #region 规则、贴目、让子相关

        private RuleType rule;
        /// <summary>
        /// 围棋棋盘正常的胜负规则。
        /// 设置为<c>RuleType.未定义</c>表明可能是被吃子游戏。
        /// 中途改变规则应读取或设置此属性，而不应直接操作 rule 变量。
        /// </summary>
        public RuleType Rule
        {
            get { return rule; }
            // Every assignment recomputes Komi, so a Komi set earlier is overwritten; ParseRule
            // and the rating presets also pass through here.
            set { rule = value; InitKomi(); }
        }

        /// <summary>比赛规则的扩展名。通常为 null，表明不存在扩展规则。目前配合 RuleType.未定义 属性用 表示吃子游戏。</summary>
        public string RuleExt;
        /// <summary>
        /// 本盘是否是吃子游戏。
        /// </summary>
        public bool Is吃子游戏
        {
            get
            {
                // RuleExt must be non-null and Rule must be 未定义 together; a RuleExt with the
                // prefix under a named rule does not count as a capture game.
                return Rule == RuleType.未定义 && RuleExt != null && RuleExt.StartsWith("先吃对方");
            }
        }
        /// <summary>
        /// 本盘是否是自由落子的吃子游戏。
        /// </summary>
        public bool Is吃子游戏_自由落子 { get { return Is吃子游戏 ; } }
        /// <summary>
        /// 本盘是否是规则落子的吃子游戏。
        /// </summary>
        public bool Is吃子游戏_规则落子 { get { return Is吃子游戏; } }
        /// <summary>
        /// 输赢条件、贴目数、让子或吃子条件等对局规则的显示消息。
        /// </summary>
        public string 对局条件信息 { get
        {
            // For a capture game the rule text itself is the message, and handicap and komi are
            // left out.
            if (Is吃子游戏) return RuleExt;
            String Komi信息 = Komi == 0 ? SW.没有贴目 : string.Format(SW.黑方贴还X, Get目数值DisplayMsg(Komi));
            return HandicapDisplayMsg + ":" + Komi信息;
        } }

        /// <summary>
        /// 是否是吃子游戏并且吃子数量满足了胜利条件。
        /// </summary>
        /// <remarks>
        /// 判断是否吃子游戏在同类游戏系列（9子棋）中才有意义。将来可能有13子13路的吃子游戏。
        /// </remarks>
        /// <param name="gpi">当前落子前的提子数量</param>
        /// <param name="newNode"></param>
        /// <returns></returns>
        public bool OnPrisonerChanged检查吃子游戏棋局结束(GameProcessingInfo gpi, GameNode newNode)
        {
            // Returns false at once for normal games and for moves that capture nothing, so the
            // RuleExt parse below only runs in capture games.
            if (!Is吃子游戏 || !newNode.Move.HasPrisoner) return false;
            // 先吃对方 is four characters, so index 4 is the single digit of the target; for
            // "先吃对方2子获胜" this gives 2, and only one-digit targets can be read.
            int winPrisoners = int.Parse(Game.Info.RuleExt.Substring(4, 1));
            // The prisoner counts in gpi are from before this move, so this move's captures are
            // added. Example: black had 1, captures 1, target 2, so 1+1 >= 2 and the game is over.
            if(newNode.St.IsBlack) return gpi.BlackPrisoner + newNode.Move.Prisoners.Count >= winPrisoners;
            return gpi.WhitePrisoner + newNode.Move.Prisoners.Count >= winPrisoners;
        }

        private int handicap;
        public int Handicap {
            get { return handicap; }
            // Like Rule, this recomputes Komi, so setting Handicap after Komi replaces it.
            set { handicap = value; InitKomi(); } 
        }

        /// <summary>
        /// 使用前应设置好黑白双方的分数。
        /// </summary>
        public void 根据双方等级分设定默认对局条件(int blackRating, int whiteRating)
        {
            // The stronger player's rating decides. Example: max 130 gives a 9x9 capture game won
            // by the first 2 captures; max 600 gives 13x13 with no handicap.
            int maxRating = Math.Max(blackRating, whiteRating);
            if (maxRating < 500)
            {
                Size = 9;
                // Below 120 the target is 1 stone, and from 120 to 149 it is 2.
                if (maxRating < 150)
                {
                    // RuleExt is set before Rule so that, when the Rule setter runs InitKomi, the
                    // game already reads as a capture game.
                    RuleExt = "先吃对方" + (maxRating < 120 ? 1 : 2) + "子获胜";
                    Rule = RuleType.未定义;
                    return;
                }
                else if (maxRating < 300)
                {
                    // 150-199 gives 2, 200-249 gives 3, and 250-299 gives 5 stones; from 300 to
                    // 499 the board stays 9x9 and the code falls through to a normal even game.
                    RuleExt = "先吃对方" + (maxRating < 200 ? 2 : maxRating < 250 ? 3 : 5) + "子获胜";
                    Rule = RuleType.未定义;
                    return;
                }
            }
            else Size = (maxRating < 1000) ? 13 : 19;

            // Reached only for non-capture presets; it also resets Komi to the rule's even-game
            // value through InitKomi.
            Handicap = 0;
        }

        /// <summary>
        /// 使用前应设置好黑白双方的分数。
        /// </summary>
        public void 根据双方等级分设定让子棋对局条件(int blackRating, int whiteRating)
        {
            Size = 19;
            // A positive diff means White is rated higher, so Black as the weaker side receives
            // stones.
            int diff = whiteRating - blackRating;
            if (diff <= 50) Handicap = 0;
            else if (diff <= 100) Handicap = 1;
            else
            {
                // Integer rounding up to whole hundreds: diff 250 gives (349)/100 = 3, and diff
                // 101 gives 2.
                int rate = (diff + 99) / 100;
                if (Size == 19)
                {
                    // Capped at nine stones; diff 1200 gives rate 12 and so a handicap of 9.
                    Handicap = Math.Min(9, rate);
                }
                else if (Size == 13)
                { //应确保不等于0 ， 13x13 减去 7子（步数倒计时一半）
                    Handicap = Math.Min(5, rate * 2 / 3);
                }
                else
                {
                    Handicap = Math.Min(4, rate / 2);
                }
            }
        }

        /// <summary>
        /// 使用前应设置好黑白双方的分数。
        /// </summary>
        public void 根据双方等级分设定吃子游戏对局条件(int blackRating, int whiteRating)
        {
            // Unlike the default preset, the weaker rating decides here, and every rating produces
            // a capture game. Example: min 210 gives a target of 3, and 250 or more gives 5.
            int minRating = Math.Min(blackRating, whiteRating);
            {
                Size = 9;
                if (minRating < 150)
                    RuleExt = "先吃对方" + (minRating < 120 ? 1 : 2) + "子获胜";
                else
                    RuleExt = "先吃对方" + (minRating < 200 ? 2 : minRating < 250 ? 3 : 5) + "子获胜";
                // Assigned after RuleExt for the same reason as in the default preset; InitKomi
                // then uses the global default rule.
                Rule = RuleType.未定义;
            }
        }

        /// <summary>
        /// 根据围棋起始状态初始化贴目的值。
        /// </summary>
        private void InitKomi()
        {
            // A local copy is used so that an undefined rule, as in capture games, borrows the
            // global default rule for komi without changing Rule.
            RuleType rule = Rule;
            if (rule == RuleType.未定义)
                rule = Gbl.Def.Rule;

            // With stones given, only the Chinese rule with more than one stone sets komi equal to
            // the handicap (4 stones give Komi 4); 让先 and every other rule give 0.
            if (Handicap != 0)
                Komi = rule == RuleType.中国 && Handicap > 1 ? Handicap : 0;
            else
                switch (rule)
                {
                    case RuleType.中国: Komi = 7.5F; break;
                    case RuleType.应氏: Komi = 8; break;//来自《弈城围棋》网站的在线对弈规则
                    case RuleType.日本: Komi = 6.5F; break; //http://zh.wikipedia.org/wiki/%E8%B4%B4%E7%9B%AE
                    case RuleType.韩国: Komi = 6.5F; break; //http://zh.wikipedia.org/wiki/%E8%B4%B4%E7%9B%AE
                    case RuleType.美国: Komi = 6.5F; break; //http://en.wikipedia.org/wiki/Komi
                    default: Komi = 6.5F; break;
                }
        }

        /// <summary>
        /// 贴目规则得分数值。
        /// </summary>
        public float Komi;
        /// <summary>
        /// Komi数值有无法精确表达的小数部分时的字符串化显示。
        /// </summary>
        public string ExtKomi;

        public static RuleType GetRuleType(string sgfText)
        {
            // Comparison is case-insensitive, so "Chinese", "chi" and "CHINESE" all map to 中国;
            // unknown text gives 未定义.
            string big = sgfText.ToUpper();
            if (big == "CHINESE" || big == "CHI") return RuleType.中国;
            if (big == "JAPANESE"|| big =="JAP") return RuleType.日本;
            if (big == "INGS" || big == "ING" || big == "GOE") return RuleType.应氏;
            if (big == "KOREAN" || big == "KOR") return RuleType.韩国;
            if (big == "AMERICA" || big == "US" || big == "USA") return RuleType.美国;
            return RuleType.未定义;
        }

        //==============
        //棋局目数显示信息与目数数字间的转换。
        //==============

        //静态方法，用于实现棋局条件的信息与对象条件数值相互转换。
        public static string Get目数值DisplayMsg(float num, RuleType rule)
        {
            // Zero reads as none for every rule, before any formatting.
            if (num == 0) return SV._无;
            // As in InitKomi, an undefined rule is shown in the global default rule's terms.
            if (rule == RuleType.未定义) rule = Gbl.Def.Rule;

            switch (rule)
            {
                case RuleType.中国: return Get目数DisplayMsg_ChineseRule(num);
                // Negative values get the reverse-komi prefix and are shown as absolute values;
                // with the "#.#" format, 8 shows as "8" and 7.5 as "7.5".
                case RuleType.应氏: return (num < 0 ? SW.Rule_倒贴 : null) + string.Format(SW.Rule_X点, Math.Abs(num).ToString("#.#"));
                case RuleType.日本: return (num < 0 ? SW.Rule_倒贴 : null) + string.Format(SW.Rule_X目, Math.Abs(num).ToString("#.#"));
                // Korean, American and undefined rules all show in the same moku form as the
                // Japanese rule.
                default: return (num < 0 ? SW.Rule_倒贴 : null) + string.Format(SW.Rule_X目, Math.Abs(num).ToString("#.#"));
            }
        }

        private static string Get目数DisplayMsg_ChineseRule(float num)
        {
            // Under the Chinese rule one stone is worth two points, so one point is half a stone
            // and half a point a quarter; num*2 gives the number of quarter stones. Example: 7.5
            // gives 15 quarters. The cast truncates, so 0.3 gives 0.
            int quarterAmount = Math.Abs((int)(num * 2));
            string invert = num < 0 ? SW.Rule_倒贴 : null;
            switch (quarterAmount)
            {
                case 0: return SV._无;
                case 1: return invert + SW.Rule_四分之一子;
                case 2: return invert + SW.Rule_半子;
                case 3: return invert + SW.Rule_四分之三子;
                default:
                    // 15 quarters give s = 3 whole stones and q = 3, which is shown as three and
                    // three quarter stones.
                    int s = quarterAmount / 4;
                    int q = quarterAmount % 4;
                    switch (q)
                    {
                        case 0: return invert + string.Format(SW.Rule_X子, s);
                        case 1: return invert + string.Format(SW.Rule_X又四分之一子, s);
                        case 2: return invert + string.Format(SW.Rule_X子半, s);
                        default: return invert + string.Format(SW.Rule_X又四分之三子, s);
                    }
            }
        }

        public static float ParseFrom目数值DisplayMsg(string dispText, RuleType rule)
        {
            // NaN is the "could not parse" signal for every rule; callers have to test with
            // float.IsNaN, because NaN never compares equal.
            if (string.IsNullOrEmpty(dispText)) return float.NaN;
            switch (rule)
            {
                case RuleType.中国: return ParseFrom目数值DisplayMsg_ChineseRule(dispText);
                case RuleType.应氏: return ParseFrom目数值DisplayMsg_IngsRule(dispText);
                case RuleType.日本: return ParseFrom目数值DisplayMsg_JapaneseRule(dispText);
                default: return ParseFrom目数值DisplayMsg_JapaneseRule(dispText);
            }
        }
        private static float ParseFrom目数值DisplayMsg_JapaneseRule(string dispText)
        {
            float temp;
            // The text must be a bare number; any unit suffix makes TryParse fail and the result
            // NaN.
            if (float.TryParse(dispText, out temp)) return temp;
            return float.NaN;
        }
        //规范的表示方式：100.5 点。
        //截至到2012.07.19,SGF4规范没有提到针对应氏围棋的支持。
        private static float ParseFrom目数值DisplayMsg_IngsRule(string dispText)
        {
            // Only a trailing 点 unit is removed, so "100.5点" parses to 100.5.
            if (dispText.EndsWith("点")) dispText = dispText.Substring(0, dispText.Length - 1);
            float temp;
            if (float.TryParse(dispText, out temp)) return temp;
            return float.NaN;
        }

        private static float ParseFrom目数值DisplayMsg_ChineseRule(string dispText)
        {
            // This reverses the Chinese display form, turning quarters back into points: a quarter
            // is 0.5, a half is 1, and three quarters is 1.5, added to 2 for each whole stone.
            if (dispText.EndsWith(SW.Rule_X又四分之三子)) return 1.5F + 2 * int.Parse(dispText.Substring(0, dispText.Length - SW.Rule_X又四分之三子.Length));
            // Each fraction form is tried before the plain whole-stone suffix, and the number
            // before the suffix goes through int.Parse, so text that is not a number throws rather
            // than returning NaN.
            if (dispText.EndsWith(SW.Rule_X子半)) return 1F + 2 * int.Parse(dispText.Substring(0, dispText.Length - SW.Rule_X子半.Length));
            if (dispText.EndsWith(SW.Rule_X又四分之一子)) return 0.5F + 2 * int.Parse(dispText.Substring(0, dispText.Length - SW.Rule_X又四分之一子.Length));
            if (dispText == SW.Rule_四分之三子) return 1.5F;
            if (dispText == SW.Rule_半子) return 1;
            if (dispText == SW.Rule_四分之一子) return 0.5F;
            if (dispText.EndsWith(SW.Rule_X子)) return 2 * int.Parse(dispText.Substring(0, dispText.Length - SW.Rule_X子.Length));
            return float.NaN;
        }

        /// <summary>
        /// 转换为 SGF 格式的 规则 描述信息，并根据设置的值来更新 RuleExt。
        /// </summary>
        /// <param name="ruleTxt"></param>
        public void ParseRule(String ruleTxt) { Rule = GetRuleType(RuleExt = ruleTxt); }

        public String Get目数值DisplayMsg(float num) { return Get目数值DisplayMsg(num,Rule); }

        public float ParseFrom目数值DisplayMsg(String dispText) { return ParseFrom目数值DisplayMsg(dispText, Rule); }

        /// <summary>
        /// 获取让子数值的显示语句。
        /// </summary>
        public string HandicapDisplayMsg
        {
            // 0 is an even game, 1 means Black plays first without komi (让先), and 2 or more are
            // stone handicaps.
            get { return Handicap == 0 ? SW.分先 : Handicap == 1 ? SW.让先 : string.Format(SW.让X子, Handicap); }
        }
        /// <summary>返回 SGF 格式下的规则名( 如 “CHINESE”、"JAPANESE" )。</summary>
        public string RuleMsg
        {
            get
            {
                switch (Rule)
                {
                    case RuleType.中国: return "Chinese";
                    case RuleType.日本: return "Japanese";
                    case RuleType.应氏: return "Ings";
                    case RuleType.韩国: return "Korean";
                    // 美国 and 未定义 fall through here, so a capture game or an unrecognised SGF rule
                    // writes back its raw RuleExt text.
                    default: return RuleExt; //默认规则返回自定义的规则。
                }
            }
        }

        /// <summary>返回 SGF 格式下的贴目数。</summary>
        public String KomiMsg { get { return Komi.ToString("#.#"); } }

        /// <summary>返回 用户界面下的贴目数。</summary>
        public String KomiDisplayMsg { get { return Get目数值DisplayMsg(Komi); } }

        /// <summary>
        /// 限定时的时间设置。不明确此参数的含义时，可以不设置此属性(值为null)。
        /// </summary>
        public String TimeLimit { set; get; }

        #endregion

        public string 对局标题
        {
            get
            {
                // Falls back in order: game name, then event with optional round, then both player
                // names, then source, then date, and null if none is set.
                return
                    GameName ??
                    (Event != null ? Event + (Round == null ? null : "(" + Round + ")") :
                    (Black.Name != null && White.Name != null ? Black.Name + " 与 " + White.Name + " 的对局" :
                    (Source != null ? string.Format("来自 {0} 的对局", Source) :
                    (Date != null ? string.Format("{0} 的对局", Date) : null))));
            }
        }

        public GameInfo(Game game)
        {
            Game = game;
            Komi = Gbl.Def.Komi;
            // The field is set directly, so InitKomi does not run here; the Handicap assignment
            // below runs it and sets Komi from this rule.
            rule = Gbl.Def.Rule;
            Handicap = 0;
            Result = new Result(this);
            // Player is a struct, so these assignments change the fields of Black and White in
            // place.
            Black.Rank = Rank.Unknown;
            White.Rank = Rank.Unknown;
        }

        /// <summary>
        /// 是否是观众类型的游戏（双方都是网络玩家）。
        /// </summary>
        public Boolean Is观众 { get { return PlayerSetting == PlayerSettingType.网络对网络; } }
 
        /// <summary>
        /// 如果有多个电脑玩家，返回应注意的那个等级的信息，例如对局分析时。
        /// </summary>
        public Rank ComputerLevel
        {
            get{
                // Only a single computer colour picks a player's rank; any other value falls back
                // to the global default level.
                switch (ComputerPlay)
                {
                    case ColorType.白: return White.Rank;
                    case ColorType.黑: return Black.Rank;
                    default: return Gbl.Def.ComputerLevel;
                }
            }
        }

        /// <summary>
        /// 交换黑白方的信息。主要用于1.机选先后手，2.变换对局。同时处理电脑、玩家的对弈类型。
        /// </summary>
        public void SwapBlackWhitePlayer()
        {
            Gbl.Swap(ref Black, ref White);
            // Each mixed setting is mirrored so that each kind of player stays with the same
            // person after the colours swap; settings not listed here are left unchanged.
            switch (PlayerSetting)//考虑对局变更的情况。
            {
                case PlayerSettingType.玩家对电脑:PlayerSetting=PlayerSettingType.电脑对玩家;break;
                case PlayerSettingType.电脑对玩家:PlayerSetting=PlayerSettingType.玩家对电脑;break;
                case PlayerSettingType.玩家对网络:PlayerSetting=PlayerSettingType.网络对玩家;break;
                case PlayerSettingType.网络对玩家:PlayerSetting=PlayerSettingType.玩家对网络;break;
                case PlayerSettingType.电脑对网络:PlayerSetting=PlayerSettingType.网络对电脑;break;
                case PlayerSettingType.网络对电脑:PlayerSetting=PlayerSettingType.电脑对网络;break;
            }
        }

        public override string ToString()
        {
            string s = "黑:" + Black.Name + ",白:" + White.Name;
            if (GameName != null) s = GameName + "," + s;
            if (Result != null) s += ",Result=" + Result.DispMsg;
            return s;
        }
    }

    /// <summary>
    /// 对局类型的扩展方法。
    /// </summary>
    public static class ExtendedMethods_ResultType
    {
        /// <summary>
        /// 是否是赢棋的情况。
        /// </summary>
        public static bool Is黑胜(this ResultType type)
        {
            // 和棋 is in none of the three lists, so a draw is neither a win for either side nor a
            // no-score case.
            return ExtendedMethods.In(type,
                ResultType.黑胜, ResultType.黑中盘胜, ResultType.白断线黑胜, ResultType.白超时黑胜,
                ResultType.白弃权黑胜
                );
        }
        /// <summary>
        /// 是否是赢棋的情况。
        /// </summary>
        public static bool Is白胜(this ResultType type)
        {
            return ExtendedMethods.In(type,
                ResultType.白胜, ResultType.白中盘胜, ResultType.黑断线白胜, ResultType.黑超时白胜,
                ResultType.黑弃权白胜
                );
        }
        /// <summary>
        /// 是否是双方都不得分的情况。
        /// </summary>
        public static bool Is双方不得分的情况(this ResultType type)
        {
            return ExtendedMethods.In(type,
                ResultType.未设置, ResultType.双方弃权, ResultType.黑断线白放弃, ResultType.白断线黑放弃,
                ResultType.双方断线
                );
        }
    }
    public class Result
    {
        private GameInfo Info;

        /// <summary>
        /// Maps SGF RE values. Margins such as "B+3.5" match the StartsWith checks, so they give
        /// 黑胜; anything else is parsed as an enum name, which is how the names stored by SetAs断线
        /// are read back.
        /// </summary>
        static public ResultType GetType(string sgfText)
        {
            switch (sgfText)
            {
                case "B+R": return ResultType.黑中盘胜;
                case "W+R": return ResultType.白中盘胜;
                case "B+T": return ResultType.白超时黑胜;
                case "W+T": return ResultType.黑超时白胜;
                case "B": case "B+": return ResultType.黑胜;
                case "W": case "W+": return ResultType.白胜;
                case "0": return ResultType.和棋;
                case null: return ResultType.未设置;
                default:
                    if (sgfText.StartsWith("B+")) return ResultType.黑胜;
                    if (sgfText.StartsWith("W+")) return ResultType.白胜;
                    return Parser.ToEnum<ResultType>(sgfText);
            }
        }

        static public float GetNum(string sgfText)
        {
            // Text of two characters or fewer, such as "B+", has no margin; "B+R" fails TryParse
            // and also gives 0, while "B+3.5" gives 3.5.
            if (sgfText == null || sgfText.Length <= 2) return 0;
            float num;
            if (float.TryParse(sgfText.Substring(2), out num)) return num;
            return 0;
        }

        static public string GetDispMsg(string sgfText, RuleType rule)
        {
            ResultType type = GetType(sgfText);
            switch (type)
            {
                case ResultType.黑胜:
                case ResultType.白胜:
                    // Only plain wins carry a margin, shown as the enum name followed by the
                    // rule's komi wording; a margin of 0 shows the none text.
                    return type.ToString("G") + GameInfo.Get目数值DisplayMsg(GetNum(sgfText), rule);
                case ResultType.未设置:
                    // An unset result shows the stored text as it is, which is null when nothing
                    // has been set.
                    return sgfText;
                default: return type.ToString("G");
            }
        }

        public string StdMessage { get; set; }
        /// <summary>
        /// Type is not stored; it is parsed again from StdMessage on each read, so assigning
        /// StdMessage is enough to change it.
        /// </summary>
        public ResultType Type { get { return GetType(StdMessage); } }
        public bool IsUnknown { get { return Type == ResultType.未设置; } }
        public Result(GameInfo info) { Info = info; }

        /// <summary>是否是连线且黑方赢棋的情况？</summary>
        public bool Is黑胜 { get { return Type.Is黑胜(); } }

        /// <summary>是否是连线且白方赢棋的情况？</summary>
        public bool Is白胜 { get { return Type.Is白胜(); } }
        /// <summary>
        /// 是否是连线且双方不得分的情况。
        /// </summary>
        public bool Is和棋 { get { return StdMessage == "0"; } }
        /// <summary>
        /// 是否是不属于和棋的超时胜利。
        /// </summary>
        public bool Is超时胜 { get { return StdMessage != null && StdMessage.EndsWith("+T", StringComparison.CurrentCultureIgnoreCase); } }

        public string DispMsg { get { return GetDispMsg(StdMessage, Info.Rule); } }

        /// <summary>
        /// 设置结果为中盘败。别人也能设置 中盘败，但是只能自己设置中盘胜。
        /// </summary>
        public void SetAs中盘败(ST who)
        {
            // Records a resignation by `who`, so the other colour is written as the winner by
            // resignation.
            StdMessage = who==ST.黑 ? "W+R" : "B+R" ;
            SetMoveCount();
        }

        public void SetAs中盘胜(ST who)
        {
            StdMessage= who==ST.黑 ? "B+R" : "W+R" ;
            SetMoveCount();
        }
        public void SetAs超时胜(ST whoWin)
        {
            StdMessage = whoWin.IsWhite? "W+T" : "B+T";
            SetMoveCount();
        }

        public void SetAs认输(ST who)
        {
            // Same effect as SetAs中盘败; the colour is compared through a cast from ColorType.
            StdMessage = who== (ST)ColorType.黑 ? "W+R" : "B+R";
            SetMoveCount();
        }

        public void SetAs超时()
        {
            // The player whose turn it is ran out of time: if White is to move, Black wins on time
            // ("B+T").
            StdMessage = Info.Game.NextColor== ColorType.白? "B+T" : "W+T" ;
            SetMoveCount();
        }

        public void SetAs断线(ResultType type)
        {
            switch (type)
            {
                case ResultType.双方断线:
                case ResultType.黑断线白放弃:
                case ResultType.白断线黑放弃:
                case ResultType.白断线黑胜:
                case ResultType.黑断线白胜:
                    // The enum name is stored instead of SGF text, and GetType reads it back
                    // through the enum parse; the move count is not updated on this path.
                    StdMessage = type.ToString();
                    break;
                default: Gbl.Error("非断线或弃权的方式：" + type ); break;
            }
        }

        /// <summary>
        /// 棋局结束时取得手数。
        /// </summary>
        private void SetMoveCount()
        {
            // Walks back from the current node through Prev and stops at the first standard node,
            // so trailing non-standard nodes do not count as moves.
            for (GameNode c = Info.Game.Current; c != null; c = c.Prev)
            {
                if (!c.IsStandard) continue;
                Info.MoveCount = c.Number.ToString();
                break;
            }
        }
        

        public override string ToString() { return DispMsg; }
    }
}
