/*
 * Holds board points as one connected string. It is built from a Group by growing outward from the
 * group's first point through four-direction neighbours, and offers nearness and shortest-distance
 * queries over its points.
 */
using System;
using System.Linq;

namespace BelsaVo.Wq
{
    public class Strn : Group
    {
        public Strn Clone()
        {
            Strn s = new Strn();
            foreach (XY xy in this)
                s.Add(xy);
            s.St = St;
            return s;
        }
        //任意一点紧邻该Strn返回true否则返回false
        public bool IsNearBy(XY xy)
        {
            // True when any of xy's four neighbours is already in this string, so xy itself need
            // not be a member.
            foreach (XY p in this)
                foreach (XY p2 in xy.Dir4)
                    if (p2 == p) return true;
            return false;
        }
        //任意一点紧邻该Strn则返回true 否则 返回false
        public bool IsNearBy(Strn s)
        {
            foreach (XY p in s)
                if (IsNearBy(p)) return true;
            return false;
        }
        //将参数中的Strn全部添加到该类中
        public void AddStrn(Strn s)
        {
            foreach (XY p in s) Add(p);
        }
        //返回X到Strn的最短距离
        public int DistanceFrom(XY xy)
        {
            // 100 is returned as the distance when the string has no points.
            int min = 100, t;
            foreach (XY p in this)
            {
                t = xy.Distance(p);
                if (t < min) min = t;
            }
            return min;
        }
        //返回Strn到Strn的最短距离
        public int DistanceFrom(Strn s)
        {
            int min = 100, t;
            foreach (XY p in s)
            {
                t = DistanceFrom(p);
                if (t < min) min = t;
            }
            return min;
        }
        //从参数gp构造Strn 要先初始化gp对象
        public void CreateStrn(Group gPoints)
        {
            // gPoints must hold at least one point. Points are moved out of gPoints, so afterwards
            // it keeps only the points not connected to the first one.
            Add(gPoints[0]);
            gPoints.RemoveAt(0);
            St = gPoints.St;
            int i = 0;
            while (i < gPoints.Count)
            {
                // Points not yet adjacent are skipped for now; the loop ends only after a full
                // pass adds nothing.
                if (!IsNearBy(gPoints[i])) { i++; continue; }
                Add(gPoints[i]);
                gPoints.RemoveAt(i);//添加新点后从头重新检验剩余的点是否和已添加点近邻
                i = 0;
            }
        }
    }
}
