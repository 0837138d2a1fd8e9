/*
 * Derives, for a problem position, the empty points a search should consider, and saves or
 * restores them with the game. MakePoints scans the 9×9 area from (9,9) toward (1,1). From each
 * stone of the inside color, it floods empty points toward the corner and adds selected points
 * outward. It then records the unsearched empty neighbours of those points as border points.
 * ResultType decides both the inside color and which side's list includes the border points.
 * SaveTo writes the result into GameInfo as comma-separated text, which CreateFromGameInfo parses
 * back.
 */
using System;
using System.Collections.Generic;
using BelsaVo;

namespace BelsaVo.Wq.Wp
{
    public class JtSearchingManager
    {
        public List<XY> Searched = new List<XY>();
        public List<XY> BorderOnly = new List<XY>();
        /// <summary>
        /// Every occupied point of the starting board; InSearchingArea accepts these for either
        /// color.
        /// </summary>
        private List<XY> OriginalStones;
        private ST BorderSt = ST.Black, InsideSt = ST.White;
        private Board Bd;
        public JtType ResultType;

        /// <summary>
        /// Search points plus border points when (int)ResultType &lt; 3; WhiteList adds the border
        /// points in the opposite case. With an enum value of 4, BlackList holds only Searched
        /// while WhiteList holds Searched and then BorderOnly. Each read builds a new array.
        /// </summary>
        public XY[] BlackList
        {
            get
            {
                int cnt = Searched.Count + ((int)ResultType < 3 ? BorderOnly.Count : 0);
                XY[] rv = new XY[cnt];
                int idx = 0;
                foreach (var xy in Searched)
                    rv[idx++] = xy;
                if ((int)ResultType < 3)
                    foreach (var xy in BorderOnly)
                        rv[idx++] = xy;
                return rv;
            }
        }

        public XY[] WhiteList
        {
            get
            {
                int cnt = Searched.Count + ((int)ResultType >= 3 ? BorderOnly.Count : 0);
                XY[] rv = new XY[cnt];
                int idx = 0;
                foreach (var xy in Searched)
                    rv[idx++] = xy;
                if ((int)ResultType >= 3)
                    foreach (var xy in BorderOnly)
                        rv[idx++] = xy;
                return rv;
            }
        }

        private JtSearchingManager(Board bd)
        {
            Bd = bd;
            OriginalStones = new List<XY>();
            foreach (XY xy in bd)
            {
                if (bd[xy] != ST.空)
                    OriginalStones.Add(xy);
            }
        }

        public static JtSearchingManager CreateFromGameBoard(Board bd, JtType type)
        {
            var sm = new JtSearchingManager(bd);

            sm.Bd = bd;
            sm.ResultType = type;
            sm.MakePoints();

            // Returns null instead of a manager for fewer than two search points, or for more than
            // 20 points in total (15 searched + 6 border = 21).
            if (sm.Searched.Count <= 1)
                return null;
            if (sm.BorderOnly.Count + sm.Searched.Count > 20) // 内外形点之和超过20，太费时
                return null;

            return sm;
        }

        private void MakePoints()
        {
            // Enum values of 3 and up make black the inside color and lower values white; the
            // border color is the opposite.
            InsideSt = (int)ResultType >= 3 ? ST.黑 : ST.白;
            BorderSt = InsideSt.Opp;
            for (int y = 9; y >= 1; y--)
                for (int x = 9; x >= 1; x--)
                {
                    XY xy = new XY(x, y);
                    if (Bd[xy] != InsideSt)
                        continue;

                    向角部扩散(xy.Left);
                    向角部扩散(xy.Top);
                    向外围扩散(xy);
                }
            生成边界点();
        }

        private void 生成边界点()
        {
            // Examines the four neighbours of each search point; only empty points not already in
            // Searched can become border points.
            for (int i = Searched.Count - 1; i >= 0; i--)
            {
                var xy = Searched[i];
                生成边界点Check(xy.Left);
                生成边界点Check(xy.Top);
                生成边界点Check(xy.Right);
                生成边界点Check(xy.Bottom);
            }
        }

        private void 生成边界点Check(XY xy)
        {
            if (Bd[xy] != ST.空)
                return;

            if (Searched.Contains(xy))
                return;
            BorderOnly.Or(xy);
        }

        /// <summary>
        /// Floods toward the corner through the Left and Top neighbours of empty points. An
        /// occupied point stops that branch, and recursion goes on only while Searched.Or returns
        /// true.
        /// </summary>
        private void 向角部扩散(XY xy)
        {
            var st = Bd[xy];
            if (st != ST.空)
                return;
            if (!Searched.Or(xy))
                return;

            向角部扩散(xy.Left);
            向角部扩散(xy.Top);
        }

        private void AddIf空(XY xy)
        {
            if (Bd[xy] == ST.空)
                Searched.Or(xy);
        }

        /// <summary>
        /// Adds points around an inside stone. These are the empty Right and Bottom neighbours, the
        /// point two steps further along each when it and both its side neighbours are empty, and
        /// diagonals next to an empty orthogonal neighbour. Extra points are added near the edge
        /// once a coordinate is 2 or less.
        /// </summary>
        private void 向外围扩散(XY xy)
        {
            // 上下左右相邻点
            var stL = Bd[xy.Left];
            var stT = Bd[xy.Top];
            var xyR = xy.Right; var stR = Bd[xyR];
            var xyB = xy.Bottom; var stB = Bd[xyB];
            var xyTR = xy.TopRight;
            var xyRB = xy.BottomRight;
            var xyLB = xy.BottomLeft;
            var stTR = Bd[xyTR];
            var stRB = Bd[xyRB];
            var stLB = Bd[xyLB];

            // 找扩散方向 向右
            if (stR == ST.空)
            {
                if (!Searched.Contains(xyR))
                    Searched.Add(xyR);

                // 为对付扳断，补充右右点
                var xyRR = xyR.Right;
                if (Bd[xyRR] == ST.空)
                    if (Bd[xyRR.Top] == ST.空 && Bd[xyRR.Bottom] == ST.空)
                    {
                        Searched.Or(xyRR);

                        if (xyRR.y == 2)    // 二线为了点一路
                            AddIf空(xyRR.Top);
                    }
            }

            // 找扩散方向 向下
            if (stB == ST.空)
            {
                if (!Searched.Contains(xyB))
                    Searched.Add(xyB);

                var xyBB = xyB.Bottom;
                if (Bd[xyBB] == ST.空)

                    if (Bd[xyBB.Left] == ST.空 && Bd[xyBB.Right] == ST.空)
                    {
                        Searched.Or(xyBB);

                        if (xyBB.x == 2)
                            AddIf空(xyBB.Left);
                    }
            }

            // BottomRight is added only when its Right or Bottom neighbour is empty.
            if (stRB.IsEmpty)
            {
                if (stR.IsEmpty || stB.IsEmpty)
                    Searched.Or(xyRB);
            }


            // If Right and Top are both occupied, TopRight is still added when its y is 2 or less
            // and the Top stone has the border color. Its Top and TopLeft points are added with
            // it.
            if (stTR.IsEmpty)
            {
                if (stR.IsEmpty || stT.IsEmpty)
                {
                    if (Searched.Or(xyTR))
                        if (xyTR.y <= 2)
                        {
                            AddIf空(xyTR.Top);
                            var xyTRR = xyTR.Right;
                            if (Bd[xyTRR] == ST.空)
                                if (Searched.Or(xyTRR))
                                    AddIf空(xyTR.TopRight);
                        }
                }
                else if (xyTR.y <= 2)
                    if (stT == BorderSt)
                        if (Searched.Or(xyTR))
                        {
                            AddIf空(xyTR.Top);
                            AddIf空(xyTR.TopLeft);
                        }
            }

            // Mirrors the TopRight case with x in place of y, using BottomLeft, its Left point and
            // the points below it.
            if (stLB.IsEmpty)
            {
                if (stB.IsEmpty || stL.IsEmpty)
                {
                    if (Searched.Or(xyLB))
                        if (xyLB.x <= 2)
                        {
                            AddIf空(xyLB.Left);
                            var xyLBB = xyLB.Bottom;
                            if (Bd[xyLBB] == ST.空)
                                if (Searched.Or(xyLBB))
                                    AddIf空(xyLB.BottomLeft);
                        }
                }
                else if (xyLB.x <= 2)
                    if (stL == BorderSt)
                        if (Searched.Or(xyLB))
                        {
                            AddIf空(xyLB.Left);
                            AddIf空(xyLB.TopLeft);
                        }
            }
        }

        public bool InSearchingArea(XY xy, ST bw)
        {
            // Checks the list for bw (any value other than black uses WhiteList) and then every
            // original stone, both by linear scan.
            XY[] list = bw == ST.黑 ? BlackList : WhiteList;

            foreach (var s in list)
                if (s == xy)
                    return true;

            foreach (var s in OriginalStones)
                if (s == xy)
                    return true;


            return false;
        }

        public bool AllowKo(ColorType bw)
        {
            // For black this is true only with the 黑先劫活 or 黑先劫杀 results; for the other color only
            // with 黑先净活 or 黑先净杀.
            if (bw == ColorType.黑)
                return ResultType == JtType.黑先劫活 || ResultType == JtType.黑先劫杀;
            else
                return ResultType == JtType.黑先净活 || ResultType == JtType.黑先净杀;
        }

        public void SaveTo(GameInfo info)
        {
            info.ProblemResult = ResultType.ToString();
            info.ProblemSearchPoints = SaveTo_MakeList(Searched);
            info.ProblemBorderPoints = SaveTo_MakeList(BorderOnly);
        }

        /// <summary>
        /// Joins the XY.ToString values with commas, so two points give "p1,p2" in their text form;
        /// an empty list yields null.
        /// </summary>
        private static string SaveTo_MakeList(List<XY> list)
        {
            string rv = null;
            foreach (var xy in list)
            {
                if (rv != null)
                    rv += ",";
                rv += xy.ToString();
            }
            return rv;
        }

        public static JtSearchingManager CreateFromGameInfo(Game game)
        {
            // No saved search points means no manager, and that includes an empty list, which
            // SaveTo stores as null.
            if (game.Info.ProblemSearchPoints == null)
                return null;

            // Restores the saved lists as they are: MakePoints is not run and
            // CreateFromGameBoard's size limits are not applied.
            JtSearchingManager sm = new JtSearchingManager(game.Board);
            sm.ResultType = Parser.ToEnum<JtType>(game.Info.ProblemResult);

            var lst = game.Info.ProblemSearchPoints.Split(',');
            foreach (var s in lst)
                sm.Searched.Add(XY.Parse(s.Trim()));

            var bds = game.Info.ProblemBorderPoints;
            // Border points are optional; a null or empty string leaves BorderOnly empty.
            if (!string.IsNullOrEmpty(bds))
            {
                var bdLst = bds.Split(',');
                foreach (var s in bdLst)
                    sm.BorderOnly.Add(XY.Parse(s.Trim()));
            }

            return sm;
        }
    }

}
