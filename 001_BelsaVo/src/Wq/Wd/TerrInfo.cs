/*
 * Turns an engine's per-point ownership grid into a score, a counting check and territory marks
 * for the game's current board. Every member goes through Owner, so an unassigned stone counts for
 * its own colour in all of them alike. Nothing is cached: each read of BlackLead or ResultMsg
 * walks the whole grid again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelsaVo.Wq.Wd
{
    /// <summary>
    /// 一次地域计算的结果。引擎给出每个点的归属：0 未定，1 黑方，2 白方（与 ST、ColorType 的数值相同）。
    /// 按数子法计算（子和空都算地），黑方减白方，再减贴目。
    /// 枚举得到地域标记：归黑方的空点和白死子为 "TB"，归白方的为 "TW"。
    /// </summary>
    public class TerrInfo : IEnumerable<MarkItem>
    {
        private Game Game;
        private BoardData<int> Terr;

        public TerrInfo(Game game, BoardData<int> terr)
        {
            Game = game;
            Terr = terr;
        }

        /// <summary>
        /// 引擎没有给出归属的棋子（如双活）算作它自己的颜色。
        /// </summary>
        private int Owner(XY xy)
        {
            int owner = Terr[xy];
            // Terr wins whenever it is nonzero, so a stone that Terr gives to the other side
            // counts for that side as a dead stone. Only a 0 on a stone falls back to the stone's
            // own colour.
            return owner == 0 && Game.Board[xy].IsStone ? Game.Board[xy].Int : owner;
        }

        /// <summary>黑方领先的目数，已减去贴目；负数表示白方领先。</summary>
        public float BlackLead
        {
            get
            {
                int n = 0;
                foreach (XY xy in Terr)
                {
                    int owner = Owner(xy);
                    if (owner == 1) n++;
                    else if (owner == 2) n--;
                }
                // Example: 180 black points against 177 white points give 3, and with a komi of
                // 7.5 the lead is -4.5, a white win.
                return n - Game.Info.Komi;
            }
        }

        /// <summary>
        /// null：可以数棋；以 "*" 开头：可以数棋，后面是提示；其它文字：不能数棋的原因。
        /// 未定的空点四周同时有黑子和白子的是单官，否则是难以确认的地域。
        /// </summary>
        public string Check能否数棋()
        {
            int 单官 = 0;
            foreach (XY xy in Terr)
            {
                if (Owner(xy) != 0) continue;
                bool black = false, white = false;
                foreach (XY xy4 in xy.Dir4)
                {
                    black |= Game.Board[xy4].IsBlack;
                    white |= Game.Board[xy4].IsWhite;
                }
                if (!black || !white) return "局面还有难以确认的地域";
                单官++;
            }
            return 单官 == 0 ? null : "*还有" + 单官 + "个单官";
        }

        /// <summary>SGF 的 RE 格式：如 "B+3.5"、"W+0.5"，和棋为 "0"。</summary>
        public string MakeStandardResultMessage()
        {
            float lead = BlackLead;
            // Only an exact 0 counts as a draw; any other value gets a sign and its absolute size.
            if (lead == 0) return "0";
            return (lead > 0 ? "B+" : "W+") + Math.Abs(lead);
        }

        /// <summary>按本局规则显示的结果，如 "黑胜3又四分之三子"。</summary>
        public string ResultMsg { get { return Result.GetDispMsg(MakeStandardResultMessage(), Game.Info.Rule); } }

        public IEnumerator<MarkItem> GetEnumerator()
        {
            foreach (XY xy in Terr)
            {
                int owner = Owner(xy);
                // 未定的点和活子不加标记。
                if (owner == 0 || Game.Board[xy].Int == owner) continue;
                // What is left here is either an empty point owned by a side or a stone of the
                // other colour, and both are marked as that side's territory.
                yield return new MarkItem(owner == 1 ? "TB" : "TW", xy);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
