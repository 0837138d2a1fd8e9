/*
 * Manages the rounds of a two-team match stored in a MatchElm tree. Under the Rounds node, each
 * round element carries 轮次, 日期 and 时间, and its children pair Player1 with Player2 by name;
 * finished games come from a ResultElm keyed by 丹朱号. Status queries compare round times with the
 * clock and count results against pairings. Pairing for a round takes each team's list, using team
 * order in round 1 and points from earlier wins afterwards. It then backtracks through candidate
 * opponents so that no two players meet twice, and writes the pairs under that round's element,
 * which Run创建新轮次 must already have created.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BelsaVo.Wq.Wd
{
    public class RoundManager
    {
        public MatchElm SrcRounds;
        public ResultElm Result;

        public RoundManager(MatchElm srcRoot, ResultElm result)
        {
            // The team lists are read through SrcRounds.Parent, so the constructor's srcRoot must
            // hold TeamA and TeamB alongside Rounds.
            SrcRounds = srcRoot["Rounds"];
            Result = result;
        }

        private IEnumerable<string> TeamA名单 { get { foreach (var mm in SrcRounds.Parent["TeamA"]) yield return mm.Attr("姓名"); } }
        private IEnumerable<string> TeamB名单 { get { foreach (var mm in SrcRounds.Parent["TeamB"]) yield return mm.Attr("姓名"); } }

        #region 获取状态

        /// <summary>
        /// True as soon as any single round's date plus time lies in the past.
        /// </summary>
        public bool Is已开赛
        { get { return SrcRounds.Any(r => DateTime.Parse(r.Attr("日期") + " " + r.Attr("时间")) < DateTime.Now); } }
        public int 已比赛轮次 { get { return Result.GetEnumerable().Max(r => r.轮次); } }

        public bool Is上一轮比赛已编排(int 轮次)
        {
            if (轮次 == 1) return true;
            // The previous round counts as arranged once its element has at least one pairing
            // child.
            var lastRound = SrcRounds.FindChild(m => m.Int("轮次") == (轮次 - 1));
            return lastRound.Any();
        }
        /// <summary>检查前一轮比赛是否都已经结束，也就是<see cref="ResultElm"/>是否已经产生</summary>
        public bool Is上一轮比赛已结束(int 轮次)
        { // 按名单应该有几对，结果里面就有多少对
            if (轮次 == 1) return true;
            var result = Result.FindChildren(r => r.轮次 == (轮次 - 1)).Count();
            // Counts pairing children of the previous round, so a bye with no opponent also needs
            // a result for the comparison to pass.
            var rounds = SrcRounds.FindChild(m => m.Int("轮次") == (轮次 - 1)).Count();
            return result >= rounds;
        }

        public bool Is当前轮次已开赛(int 轮次)
        {
            var rnd = SrcRounds.FindChild(m => m.Int("轮次") == 轮次);
            return DateTime.Parse(rnd.Attr("日期") + " " + rnd.Attr("时间")) < DateTime.Now;
        }
        public string GetDzID(string player)
        {
            // Searches TeamA before TeamB, so a name present in both resolves to the TeamA entry.
            var m = SrcRounds.Parent["TeamA"].FindChild(t => t.Attr("姓名") == player);
            if (m == null) m = SrcRounds.Parent["TeamB"].FindChild(t => t.Attr("姓名") == player);
            if (m == null) return null;
            return m.Attr("丹朱号");
        }

        public ResultElm.对局结果State GetResult(int 轮次, string dzid1, string dzid2)
        {
            // The pair is matched regardless of colour. For example, with dzid1 as White and dzid2
            // as Black, a white win gives 左胜右负 because the left player is dzid1.
            var record = Result.FindChild(r => r.轮次 == 轮次 && r.Attr("Black").In(dzid1, dzid2));
            if (record == null) return ResultElm.对局结果State.未设置;
            if (!record.Attr("White").In(dzid1, dzid2)) return ResultElm.对局结果State.未设置;
            var res = BelsaVo.Wq.Wd.Result.GetType(record.Attr("Result"));
            if (res.Is黑胜())
            {
                return record.Attr("Black") == dzid1 ? ResultElm.对局结果State.左胜右负 : ResultElm.对局结果State.左负右胜;
            }
            else if (res.Is白胜())
            {
                return record.Attr("Black") == dzid2 ? ResultElm.对局结果State.左胜右负 : ResultElm.对局结果State.左负右胜;
            }
            else if (record.Attr("Result") == "保留比赛")
            {
                return ResultElm.对局结果State.未设置;
            }
            // Any result that is neither a win for either side nor 保留比赛 is reported as both sides
            // forfeiting.
            return ResultElm.对局结果State.双方弃权;
        }
        #endregion

        #region 注操作

        public void Run创建新轮次(int 轮次)
        {
            DateTime date;
            string time;
            // The default time is computed before the new round is appended, because it reads
            // LastChild, which would otherwise be the empty new round.
            Get默认的下一轮比赛时间(out date, out time);

            var round = SrcRounds.AppendChild("Round");
            round.SetAttr("轮次", 轮次.ToString());
            round.SetAttr("日期", date.ToString("yyyy-MM-dd"));
            round.SetAttr("时间", time);
        }

        /// <summary>创建新的比赛队伍</summary>
        public bool Run自动编排(int 轮次)
        {
            // A fresh copy of each team list is made here because Run自动编排Core removes players from
            // the lists it receives.
            var listA = new List<string>(Enum组名单(轮次, true));
            var listB = new List<string>(Enum组名单(轮次, false));
            if (listA.Count + listB.Count == 0) return false;

            // 如果出现 NULL, 就需要回溯，尝试不同的排方，以找到合适的(例如否则再看曾经对过)
            var matched = Run自动编排Core(轮次, listA, listB);
            if (matched == null) return false;

            var round = SrcRounds.FindChild(r => r.Int("轮次") == 轮次);
            // Existing pairings of the round are cleared before the new ones are written, so
            // rerunning replaces rather than appends.
            round.RemoveChildren(null);
            for (int i = 0; i < matched.Count; i += 2)
            {
                var curr = round.AppendChild("Round");
                curr.SetAttr("Player1", matched[i]);
                // An odd player count leaves the last entry alone, giving a pairing with Player1
                // only.
                if (i < (matched.Count - 1))
                    curr.SetAttr("Player2", matched[i + 1]);
            }
            return true;
        }

        #endregion

        #region 内部实现

        /// <summary>
        /// Scores two points per game won in any round before 轮次; a player with no wins scores 0.
        /// </summary>
        private int Get积分(int 轮次, string dzid) { return Result.FindChildren(r => r.轮次 < 轮次 && r.Is获胜方(dzid)).Count() * 2; }
        private IEnumerable<string> Enum组名单(int 轮次, bool isA组)
        {
            if (轮次 == 1)
            {
                var team = isA组 ? TeamA名单 : TeamB名单;
                foreach (var name in team)
                    yield return name;
            }
            else // 以前的轮次已经比赛了，所以是根据积分排序。
            {
                // OrderByDescending is stable, so players with equal points keep their team order.
                foreach (var name in Enum组名单_第一轮以后(轮次, isA组).OrderByDescending(s => Get积分(轮次, s)))
                    yield return name;
            }
        }

        #region Enum组名单_第一轮以后
        private IEnumerable<string> Enum组名单_第一轮以后(int 轮次, bool isA组)
        {
            var team = isA组 ? TeamA名单 : TeamB名单;
            var rndRoot = SrcRounds.FindChild(m => m.Int("轮次") == 轮次 - 1);
            foreach (var name in team)
            {
                // Players absent from the previous round's pairings are left out of this round's
                // list.
                var temp = rndRoot.FindChild(t => t.Attr("Player1") == name || t.Attr("Player2") == name);
                if (temp == null) continue;

                yield return name;
            }
        }
        #endregion

        #region ***** 核心 *****

        #region NextPtrB
        /// <summary>
        /// Advances ptrB to the next candidate opponent for ptrA. Values below 10000 index listA,
        /// and values of 10000 and up index listB minus 10000. An A player tries every B player
        /// first, then the A players after itself; a B player tries only the B players after
        /// itself. For example, with two A and one B player and ptrA 0, the sequence is 10000, then
        /// 1, then false.
        /// </summary>
        private static bool NextPtrB(int ptrA, ref int ptrB, List<string> listA, List<string> listB)
        {
            if (ptrA >= 10000)
            {
                ptrB = (ptrB == -1 ? ptrA : ptrB) + 1;
                return ptrB < listB.Count + 10000;
            }
            else
            {
                if (ptrB == -1)
                {
                    if (listB.Count > 0)
                    {
                        ptrB = 10000;
                        return true;
                    }
                    else
                    {
                        ptrB = ptrA + 1;
                        return ptrB < listA.Count;
                    }
                }
                else
                {
                    if (ptrB < 10000)
                    {
                        ptrB = ptrB + 1;
                        return ptrB < listA.Count;
                    }
                    else
                    {
                        ptrB = ptrB + 1;
                        if (ptrB < listB.Count + 10000) return true;
                        ptrB = ptrA + 1;
                        return ptrB < listA.Count;
                    }
                }
            }
        }
        #endregion

        #region Run自动编排Core
        private List<string> Run自动编排Core(int 轮次, List<string> listA, List<string> listB)
        {
            if (listA.Count + listB.Count == 1)
            {
                var result1 = new List<string>();
                result1.AddCore(listA.Count > 0 ? listA[0] : listB[0]);
                return result1;
            }

            // ptr1 is always the first remaining player, so each level pairs the head of the lists
            // and recurses on the rest.
            int ptr1 = listA.Count > 0 ? 0 : 10000; // listA有，就从A里拿，否则从B中拿
            int ptr2 = -1;
            do
            {
                // If no candidate avoids a rematch, this level fails with null and the caller
                // tries its next partner.
                if (!NextPtrB(ptr1, ref ptr2, listA, listB))
                {
                    return null;
                }
            } while (!Can匹配(轮次, ptr1, ptr2, listA, listB));


            var oldA = new List<string>(listA);
            var oldB = new List<string>(listB);
            List<string> result;
            do
            {
                result = new List<string>();
                // The partner is removed before the head player. When both are in the same list,
                // ptr2 is greater than ptr1, so removing ptr1 first would shift ptr2 onto the
                // wrong player.
                if (ptr2 < 10000)
                {
                    result.AddCore(listA[ptr2]);
                    listA.RemoveAt(ptr2);
                }
                else
                {
                    result.AddCore(listB[ptr2 - 10000]);
                    listB.RemoveAt(ptr2 - 10000);
                }

                if (ptr1 < 10000)
                {
                    result.Insert(0, listA[ptr1]);
                    listA.RemoveAt(ptr1);
                }
                else
                {
                    result.Insert(0, listB[ptr1 - 10000]);
                    listB.RemoveAt(ptr1 - 10000);
                }

                // Once the lists are empty the pair completes the draw; a single leftover is
                // handled by the early return above as a bye.
                if (listA.Count + listB.Count <= 0) return result;

                var temp = Run自动编排Core(轮次, listA, listB);
                if (temp != null)
                {
                    result.AddRange(temp);
                    return result;
                }

                // The lists are restored because ptr1 and ptr2 index the unreduced lists, and the
                // next candidate search needs them intact.
                listA.Clear();
                listA.AddRange(oldA);
                listB.Clear();
                listB.AddRange(oldB);
            } while (NextPtrB可匹配(轮次, ptr1, ref ptr2, listA, listB));
            return null;
        }
        #endregion

        private bool NextPtrB可匹配(int 轮次, int ptr1, ref int ptr2, List<string> listA, List<string> listB)
        {
            while (NextPtrB(ptr1, ref ptr2, listA, listB))
            {
                if (Can匹配(轮次, ptr1, ptr2, listA, listB)) return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves both pointers with the same 10000 offset rule that NextPtrB uses.
        /// </summary>
        private bool Can匹配(int 轮次, int ptr1, int ptr2, List<string> listA, List<string> listB)
        {
            string player1 = ptr1 < 10000 ? listA[ptr1] : listB[ptr1 - 10000];
            string player2 = ptr2 < 10000 ? listA[ptr2] : listB[ptr2 - 10000];
            return !Is曾经对过(轮次, player1, player2);
        }

        private bool Is曾经对过(int 轮次, string player1, string player2)
        {
            // Only rounds before the one being arranged are searched, so that round's own pairings
            // are ignored.
            var src = SrcRounds.FindChildren(r => r.Int("轮次") < 轮次);
            foreach (var elm in src)
            {
                foreach (var elm2 in elm)
                {
                    var p1 = elm2.Attr("Player1");
                    var p2 = elm2.Attr("Player2");
                    // Matches the pair in either slot order, so A against B and B against A count
                    // as the same meeting.
                    if ((p1 == player1 && p2 == player2) || (p2 == player1 && p1 == player2))
                        return true;
                }
            }
            return false;
        }
        #endregion

        private void Get默认的下一轮比赛时间(out DateTime date, out string time)
        {
            var last = SrcRounds.LastChild;
            if (last == null)
            {
                time = "19:00";
                date = DateTime.Today;
                // From 18:00 onward the first round is suggested for the next day.
                if (DateTime.Now.Hour > 17)
                    date = date.AddDays(1); // 如果已经比较晚了，那就建议明天
            }
            else
            {
                var timeStr = last.Attr("时间");
                // Expects 时间 to start with a two-digit hour. For example, "20:30" yields "21:30"
                // on the same date, while "21:00" yields "19:00" on the following day.
                int h = int.Parse(timeStr.Substring(0, 2));
                if (h >= 21)
                {
                    time = "19" + timeStr.Substring(2);
                    date = DateTime.Parse(last.Attr("日期")).AddDays(1);
                }
                else
                {
                    time = (h + 1).ToString("00") + timeStr.Substring(2);
                    date = DateTime.Parse(last.Attr("日期"));
                }
            }
        }
        #endregion
    }
}
