/*
 * Implements Go rules on top of BoardBase: playing a move with captures and ko, undoing it,
 * counting liberties, checking legality, building strings and counting neighbours. The recursive
 * searches share the tst colour and the gTmp visited group as scratch state. Each public entry
 * resets gTmp before it recurses, and PlayMoveAndMakePrisoner reads gTmp right after IsDead.
 * CanPlay, GetEnterStoneLib and IsKoPos place a trial stone, test it and remove it again; the last
 * two also save and restore Ko. KoStatus reports the ko outcome of GetEnterStoneLib.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace BelsaVo.Wq
{
    public class StoneBoard : BoardBase
    {
        /// <summary>
        /// Set only by GetEnterStoneLib. It is true when the point is the current ko point, or when
        /// the trial move ends with one liberty after capturing exactly the single stone that
        /// becomes the new Ko.
        /// </summary>
        public bool KoStatus;

        #region 成员变量
        /// <summary>
        /// Colour that the recursive searches follow; IsDead and CalcAir set it before each search.
        /// </summary>
        private ST tst = ST.No;
        /// <summary>
        /// Points visited by the last IsDead or CalcAir search. GetDeadEnemy and CalcAir(xy, air)
        /// read it right after the search, so any search run in between overwrites what they
        /// expect.
        /// </summary>
        private Group gTmp = new Group();
        #endregion

        #region 构造函数
        public StoneBoard(int size)
            : base(size)
        {
        }
        public StoneBoard(StoneBoard src)
            : base(src)
        {
            this.KoStatus = src.KoStatus;
        }
        #endregion

        #region 落子和撤消落子
        public void PlayMoveAndMakePrisoner(Move r)   // 包含设置提子,劫争等
        {
            // ********** 清除棋子 **************
            if (r.St == ST.空)
            {
                // A move with ST.空 removes the stone at that point. The old colour is kept in an
                // empty Prisoners group so that UndoMove can put it back.
                ST st1 = this[r];
                this[r] = ST.空;
                r.Prisoners = new Group(); r.Prisoners.St = st1;
                return;
            }
            // ********** 着手 **************
            r.Ko = this.Ko = XY.Pass;
            // ─── 置着点棋子 ───
            if (r.Xy.IsPass) return;
            // Whatever the point held before, the mover's colour overwrites it.
            ST st = this[r];
            if (st != ST.No && st == r.St.Opp)
            {
                this[r] = r.St;
            }
            else
            {
                // 空位着子
                this[r] = r.St;
            }

            // ─── 对方提子 ───
            r.Prisoners = GetDeadEnemy(r);
            if (r.Prisoners != null)
            {
                // IsDead(r) runs before the captured stones are removed, so the new stone still
                // has no liberties and gTmp then holds its string. A single capture by a lone
                // stone (gTmp.Count == 1) therefore sets the captured point as Ko.
                if (r.Prisoners.Count == 1 && IsDead(r))
                {
                    if (gTmp.Count == 1)
                        r.Ko = this.Ko = r.Prisoners[0];
                }

                // 去掉被提子
                foreach (XY i in r.Prisoners)
                {
                    this[i] = ST.No;
                }
            }
        }

        // 检查着子点周围的对方棋子，返回其中无气的棋子
        private Group GetDeadEnemy(XY xy)
        {
            // Each adjacent opposing string with no liberties is added once, because IndexOf skips
            // a neighbour already collected from another direction. After IsDead, gTmp holds that
            // whole string. Returns null instead of an empty group when nothing is captured, and
            // callers test for null.
            ST oppSt = this[xy].Opp;
            Group gList = new Group();
            for (int j = 0; j < 4; j++)
            {
                // 四方的位置
                XY xy4 = xy.Dir(j);
                if (this[xy4] != oppSt || gList.IndexOf(xy4) >= 0 || !IsDead(xy4))
                    continue;
                foreach (XY xy1 in gTmp)
                {
                    gList.Add(xy1);
                }
            }
            if (gList.Count == 0) return null;
            return gList;
        }

        /// <summary>
        /// Replays a move whose prisoners and Ko were already worked out, for example by
        /// PlayMoveAndMakePrisoner, without recomputing captures.
        /// </summary>
        public void PlayMove(Move m)
        {
            this[m] = m.St;
            this.Ko = m.Ko;
            if (m.HasPrisoner)
            {
                foreach (XY p in m.Prisoners)
                {
                    this[p] = ST.空;
                }
            }
        }

        /// <summary>
        /// Reverses PlayMoveAndMakePrisoner except for Ko, which callers restore themselves, as
        /// GetEnterStoneLib and IsKoPos do.
        /// </summary>
        public void UndoMove(Move r)
        {
            //  虚手
            if (r.Xy.IsPass) return;

            if (r.St == ST.空)
            {
                // For a clearing move, Prisoners.St holds the colour that was removed.
                this[r] = r.Prisoners.St;
                return;
            }

            // 着手则表示该子为空子
            this[r] = ST.No;

            if (r.HasPrisoner)
            {
                // 设置被提子
                ST oppSt = r.St.Opp;
                foreach (XY xy in r.Prisoners)
                {
                    this[xy] = oppSt;
                }
            }
        }
        #endregion

        #region 气,死活相关
        /// <summary>
        /// Returns -1 as soon as any point of the string touches an empty point, and otherwise 0,
        /// so the result is never positive and callers test only its sign. Other colours, walls and
        /// points already visited count as 0.
        /// </summary>
        private int RecurDead(XY xy)
        {
            ST st = this[xy];
            if (st == ST.No) return -1;
            if (st != tst || gTmp.IndexOf(xy) >= 0) return 0;
            gTmp.Add(xy);
            int air = 0;
            for (int i = 0; i < 4; i++)
            {
                int ret = RecurDead(xy.Dir(i));
                if (ret < 0) return -1;
                air += ret;
            }
            return air;
        }

        /// <summary>
        /// Counts the distinct empty points next to the tst-coloured string. Visited points count
        /// 0, own stones recurse, opposing stones and walls count 0, and each new empty point is
        /// added to gTmp and counts 1. Example: a lone stone in a corner, with two walls and two
        /// empty neighbours, gives 2.
        /// </summary>
        private int RecurAir(XY xy)
        {
            if (gTmp.IndexOf(xy) >= 0) return 0;
            ST st = this[xy];
            if (st.IsStone)
            {
                int air = 0;
                if (st == tst)
                {
                    gTmp.Add(xy);
                    for (int i = 0; i < 4; i++)
                    {
                        air += RecurAir(xy.Dir(i));
                    }
                }
                return air;
            }
            if (st == ST.Wall)
                return 0;
            gTmp.Add(xy);
            return 1;
        }
        public bool IsDead(XY xy)
        {
            tst = this[xy];
            gTmp.Clear();
            int ret = RecurDead(xy);
            return ret >= 0;
        }
        /// <summary>
        /// Seeds the search from xy's four neighbours; xy itself joins gTmp when a neighbour of the
        /// same colour leads back to it.
        /// </summary>
        public int CalcAir(XY xy)
        {
            tst = this[xy];
            gTmp.Clear();
            int total = 0;
            for (int j = 0; j < 4; j++)
            {
                total += RecurAir(xy.Dir(j));
            }
            return total;
        }
        public int CalcAir(XY xy, Group air)
        {
            // gTmp also holds the string's own stones, so only its empty points are copied into
            // air.
            int n = CalcAir(xy);
            foreach (XY xy1 in gTmp)
            {
                if (this[xy1] == ST.No)
                    air.Or(xy1);
            }
            return n;
        }
        public Group CalcAirPos(XY xy)
        {
            Group gr = new Group();
            CalcAir(xy, gr);
            return gr;
        }
        public int CalcAir(Strn s)
        {
            Group tmp = new Group();
            return CalcAir(s, tmp);
        }
        /// <summary>
        /// Works from an already built Strn and leaves gTmp alone. The returned count is air.Count,
        /// so it includes any points already in the caller's group.
        /// </summary>
        public int CalcAir(Strn s, Group air)
        {
            XY xy1;
            foreach (XY xy in s)
            {
                for (int i = 0; i < 4; i++)
                {
                    xy1 = xy.Dir(i);
                    if (this[xy1] == ST.No)
                    {
                        air.Or(xy1);
                    }
                }
            }
            return air.Count;
        }
        public Group CalcAirPos(Strn s)
        {
            Group air = new Group();
            CalcAir(s, air);
            return air;
        }
        #endregion

        #region 棋局分析
        public bool IsNearByStone(XY xy, ST st)
        {
            foreach (XY xy4 in xy.Dir4)
            {
                if (this[xy4] == st) return true;
            }
            return false;
        }

        // 判断某一位置四方是否有被打吃的棋子(可提子的气紧的棋子)
        public bool IsNearBy被打吃的棋子(XY xy)
        {
            foreach (XY xy4 in xy.Dir4)
            {
                if (this[xy4].IsStone
                    && CalcAir(CreateStrn(xy4)) == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Besides normal legality, the move must touch an opposing stone or a string in atari.
        /// </summary>
        public bool CanPlay吃子游戏_规则落子(XY xy, ST bw)       // 指定位置是否允许下子
        {
            if (xy.IsPass) return true;
            if (!CanPlay(xy, bw)) return false;

            if (!IsNearByStone(xy, bw.Opp) && !IsNearBy被打吃的棋子(xy))
                return false;
            return true;
        } 
        public bool CanPlay(XY xy, ST bw)       // 指定位置是否允许下子
        {
            if (xy.IsPass) return true;
            // Occupied points and the current ko point are illegal.
            if (this[xy] != ST.No || xy == Ko)
                return false;

            // 着子
            this[xy] = bw;

            // 如果本方当前位置无气，则需要进行进一步的判断
            if (IsDead(xy))
            {
                // 对方四方棋子
                ST oppSt = bw.Opp;
                // The trial stone has no liberties, but the move is still legal if an adjacent
                // opposing string is also left with none, because playing there captures it. The
                // trial stone is removed before every return.
                foreach (XY xy4 in xy.Dir4)
                {
                    if (this[xy4] != oppSt || !IsDead(xy4)) continue;

                    // 可以提子，不属于自杀
                    this[xy] = ST.No;
                    return true;
                }

                // 本方如果既无气也不能提子，则不能落子
                this[xy] = ST.No;
                return false;
            }
            this[xy] = ST.No;
            return true;
        }

        /// <summary>
        /// Flood-fills the connected points of xy's colour, which gives the empty region when xy is
        /// empty. It uses s as its own visited set, so gTmp is not touched.
        /// </summary>
        public Strn CreateStrn(XY xy)        // 整块有气棋子
        {
            Strn s = new Strn();
            s.St = this[xy];
            RecurCreateStrn(s, xy);
            return s;
        } 
        public void CreateStrn(Strn s, XY xy)
        {
            s.St = this[xy];
            RecurCreateStrn(s, xy);
        }
        private void RecurCreateStrn(Strn s, XY xy)
        {

            s.Add(xy);
            for (int dir = 0; dir < 4; dir++)
            {
                XY xydir = xy.Dir(dir);
                if (s.IndexOf(xydir) < 0 && this[xydir] == s.St)
                    RecurCreateStrn(s, xydir);
            }
        }

        /// <summary>
        /// Lazy form of CreateStrn: points are yielded as the depth-first walk reaches them, so
        /// stopping the enumeration early skips the rest of the walk.
        /// </summary>
        public IEnumerable<XY> StrnList(XY xy)      // 同Strn
        {
            Strn s = new Strn() { St = this[xy] };
            return StrnListInternal(s, xy);
        }
        private IEnumerable<XY> StrnListInternal(Strn s, XY xy)      // 同Strn
        {
            s.Add(xy);
            yield return xy;
            foreach (XY xyd in xy.Dir4)
            {
                if (!s.Contains(xyd) && this[xyd] == s.St)
                {
                    foreach (XY xyNext in StrnListInternal(s, xyd))
                    {
                        yield return xyNext;
                    }
                }
            }
        }

        public int DiagStone(XY xy, ST st)       // 斜方向上相邻颜色的子
        {
            int count = 0;
            for (int dir = 4; dir < 8; dir++)
                if (this[xy.Dir(dir)] == st) count++;
            return count;
        }
        /// <summary>
        /// Counts the edge as a stone: adds one when LineXY gives x of at most 1, and two when y is
        /// also 1.
        /// </summary>
        public int ByStoneWall(XY xy, ST st)         // 墙为一个子
        {
            int n = ByStone(xy, st);
            var wxy = LineXY(xy);
            if (wxy.x > 1) return n;
            if (wxy.y != 1) return n + 1;
            return n + 2;
        }
        public int ByStone(XY xy, ST st)         // 四方向上相邻颜色的子
        {
            int count = 0;
            for (int dir = 0; dir < 4; dir++)
                if (this[xy.Dir(dir)] == st) count++;
            return count;
        }
        public int AroundStone(XY xy, ST st)     // 八个方向上相邻颜色的子
        {
            int count = 0;
            for (int dir = 0; dir < 8; dir++)
                if (this[xy.Dir(dir)] == st) count++;
            return count;
        }
        #endregion

        #region 估算颜色气
        /// <summary>
        /// Returns the liberties a stone at xy would have after being played and capturing, or 0
        /// for an occupied or illegal point. Example: retaking a ko captures one stone and leaves
        /// one liberty, so n is 1 and KoStatus becomes true. For other results KoStatus keeps its
        /// earlier value. The move is undone and Ko restored, so the board is left unchanged.
        /// </summary>
        public int GetEnterStoneLib(XY xy, ST st)
        {
            if (this[xy] != ST.No)
                return 0;

            if (!CanPlay(xy, st))
            {
                this.KoStatus = xy == Ko;
                return 0;
            }
            XY oldKo = Ko;
            Move tmp = new Move(xy, st);
            PlayMoveAndMakePrisoner(tmp);
            int n = CalcAir(xy);
            if (n == 1)
                this.KoStatus = tmp.Prisoners != null && tmp.Prisoners.Count == 1 && Ko == tmp.Prisoners[0];
            UndoMove(tmp);
            this.Ko = oldKo;
            return n;
        }
        #endregion

        #region 劫相关
        /// <summary>
        /// A ko point must be empty, have only opposing stones or edge around it, and capture
        /// exactly one stone when played there. The trial move is undone and Ko restored.
        /// </summary>
        public bool IsKoPos(XY xy, ColorType bw)
        {
            if (this[xy] != ST.空) return false;
            ST oppSt = ((ST)bw).Opp;
            foreach (var xy4 in xy.Dir4)
            {
                ST st = this[xy4];
                if (st != oppSt && st != ST.边)
                    return false;
            }
            XY oldKo = Ko;
            Move tmp = new Move(xy, (ST)bw);
            PlayMoveAndMakePrisoner(tmp);
            UndoMove(tmp);
            this.Ko = oldKo;
            if (tmp.Prisoners == null) return false;
            return tmp.Prisoners.Count == 1;
        }
        /// <summary>
        /// Tests every point for both colours, so one read can make up to two trial moves per
        /// point.
        /// </summary>
        public bool Is局面存在劫争
        {
            get { return this.Any(xy => IsKoPos(xy, ColorType.黑) || IsKoPos(xy, ColorType.白)); }
        }
        #endregion

        /// <summary>
        /// Debugger view giving one string per board row, with stone symbols and grid corners,
        /// edges and crossings.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        List<string> _Debug棋盘数据
        {
            get
            {
                List<string> lst = new List<string>();
                for (int y = 1; y <= Size; y++)
                {
                    string rowStr = null;
                    for (int x = 1; x <= Size; x++)
                    {
                        ST st = this[x, y];
                        if (st.IsBlack)
                            rowStr += "✪";
                        else if (st.IsWhite)
                            rowStr += "○";
                        else if (y == 1)
                            rowStr += x == 1 ? "┌" : (x == Size ? "┐" : "┬");
                        else if (y < Size)
                            rowStr += x == 1 ? "├" : (x == Size ? "┤" : "┼");
                        else
                            rowStr += x == 1 ? "└" : (x == Size ? "┘" : "┴");
                    }
                    lst.Add(rowStr);
                }

                return lst;
            }
        }
    }
}
