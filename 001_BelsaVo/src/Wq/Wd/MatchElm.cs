/*
 * Typed accessors over ElmBase elements. MatchElm keeps match settings on itself and on the child
 * elements Rule, Rounds and Info. It writes through this[...] and reads with colon paths such as
 * "Rule:棋盘大小", storing numbers as strings. ResultElm exposes one game record read-only. It
 * classifies the Result attribute through Result.GetType and compares player ids against the Black
 * and White attributes.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace BelsaVo.Wq.Wd
{
    public class MatchElm : ElmBase<MatchElm>
    {
        public string 比赛名称
        {
            get { return Key; }
            set { SetAttr("Name", value); }
        }

        public string 用时限制
        {
            get { return Attr("Rule:用时限制"); }
            set { this["Rule"].SetAttr("用时限制", value); }
        }

        public int 棋盘大小
        {
            // Passes 19 to Int as the second argument. 比赛轮次 passes no such value.
            get { return Int("Rule:棋盘大小", 19); }
            // Numbers are written as their ToString text, so the Int getter parses them back.
            set { this["Rule"].SetAttr("棋盘大小", value.ToString()); }
        }

        public int 比赛轮次
        {
            get { return Int("Rounds:总轮数"); }
            set { this["Rounds"].SetAttr("总轮数", value.ToString()); }
        }

        public string 赛事简介
        {
            get { return Attr("Info:赛事简介"); }
            set { this["Info"].SetAttr("赛事简介", value); }
        }

        public string 棋院号
        {
            get { return Attr("棋院号"); }
            set { SetAttr("棋院号", value); }
        }

        public string 棋院名称
        {
            get { return Attr("棋院"); }
            set { SetAttr("棋院", value); }
        }
    }

    public class ResultElm : ElmBase<ResultElm>
    {
        public int 轮次
        {
            get { return Int("轮次"); }
        }

        public string Black
        {
            get { return Attr("Black"); }
        }

        public string White
        {
            get { return Attr("White"); }
        }

        public bool Is黑方获胜
        {
            get
            {
                return Result.GetType(Attr("Result")).Is黑胜();
            }
        }
        public bool Is白方获胜
        {
            get
            {
                return Result.GetType(Attr("Result")).Is白胜();
            }
        }
        public bool Is和棋
        {
            get
            {
                // A draw is recognised only by an exact Result of "0", not through Result.GetType.
                return Attr("Result") == "0";
            }
        }
        public bool Is双方不得分的情况
        {
            get
            {
                return Result.GetType(Attr("Result")).Is双方不得分的情况();
            }
        }

        public string 对局号
        {
            get { return Attr("对局号"); }
        }

        public bool Is获胜方(string dzid)
        {
            // && binds tighter than ||. The result is true when black won and dzid equals Black,
            // or when white won and dzid equals White.
            return this.Is黑方获胜 && this.Black == dzid || this.Is白方获胜 && this.White == dzid;
        }
        public bool Is失败方(string dzid)
        {
            // Mirror of Is获胜方 with the sides swapped: dzid is the loser when it sits on the side
            // opposite the winner.
            return this.Is黑方获胜 && this.White == dzid || this.Is白方获胜 && this.Black == dzid;
        }

        /// <summary>
        /// Result states seen from a left/right pairing of players. 未设置 is the enum's default zero
        /// value.
        /// </summary>
        public enum 对局结果State
        {
            未设置,
            左胜右负,
            左负右胜,
            双方弃权,
        }
    }
}
