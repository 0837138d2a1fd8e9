/*
 * Treats a list of board points sharing one stone colour as a small point set. And intersects, Or
 * adds points without duplicates or takes a union, and the counting methods test for shared points
 * and adjacency. It derives from BelsaVo.List, so Add and RemoveAt here raise CollectionChanged.
 */
using System;
using System.Collections.Generic;

namespace BelsaVo.Wq
{
	public class Group : List<XY>
	{
		public ST	St;

		public Group()
		{
		}

		public Group(ST st, params int []xny)
		{
			if (xny.Length%2 != 0) throw Gbl.Exception("参数必须是 x 和 y 成对出现！");
			St = st;
			for (int i = 0; i < xny.Length; i += 2)
				Add(new XY(xny[i], xny[i+1]));			
		}

		public Group Clone()
		{
			Group group = new Group();
			group.St = St;
			foreach (XY xy in this)
				group.Add(xy);
			return group;
		}

		public void And(Group g)
		{
            int i = 0;
            // The index advances only when the current point is kept, so consecutive removals are
            // not skipped.
            while (i < Count)
			{
				XY xy = this[i];
				if (g.IndexOf(xy) < 0)
				    RemoveAt(i);
                else
                    i++;
			}
		}

		public void Or(XY xy)
		{
			if (IndexOf(xy) < 0)
				Add(xy);
		}

		public void Or(Group g)
		{
			foreach (XY xy in g)
				Or(xy);
		}

		public int HasSamePoint(Group g)
		{
			int count = 0;
			foreach (XY xy in g)
				if (IndexOf(xy) >= 0) count++;
			return count;
		}

        // 数有多少个当前组的点与xy形成相邻关系
        public int ByGroupNum(XY xy)
        {
            int count = 0;
			foreach (XY gxy in this)
				if (gxy.IsNearBy(xy))
					count++;
            return count;
        }

        public int ByGroupNum(XY xy, Group gPoint)
        {
			foreach (XY gxy in this)
				if (gxy.IsNearBy(xy))
					gPoint.Add(gxy);
            // Returns the size of gPoint after appending, which includes any points it held before
            // the call.
            return gPoint.Count;
        }

		public bool RemoveXY(XY xy)
		{
			for (int i = 0; i < Count; i++)
				if (this[i] == xy)
				{
					RemoveAt(i);
					return true;
				}
			return false;
		}

		public override string ToString()
		{
			string s = St.ToString();
            if (this.Count > 3) s += "数=" + this.Count;
			foreach (XY xy in this)
				s += "," + xy.ToString();
			return s;
		}
	}
}
