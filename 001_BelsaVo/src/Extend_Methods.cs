/*
 * Extension helpers for board data: looking up and creating pictures, adding a point only once,
 * invoking callbacks, and AdjustMisc. AdjustMisc applies one NodeMisc's changes to a board in a
 * fixed order: marks, then presents, freehands, pictures and finally the comment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo
{
	public static class Extend_Methods
	{
		/// <summary>
		/// 按名字获取图片数据。
		/// </summary>
		/// <param name="key">无后缀名，则返回对应的Key图片</param>
		public static PicBoardData SingleOrDef(this List<PicBoardData> pictures, string key)
		{
			// Everything from the first dot on is dropped, so "flag.png" and "flag" both look up
			// key "flag". SingleOrDefault throws if two pictures share that key.
			int i = key.IndexOf('.');
			if (i >= 0) { key = key.Substring(0, i); }
			return pictures.SingleOrDefault(p => p.Key == key);
		}

		/// <summary>
		/// 点不在列表中时才加入；返回 true 表示这次加入了。
		/// </summary>
		public static bool Or(this List<XY> list, XY xy)
		{
			if (list.Contains(xy)) return false;
			list.Add(xy);
			return true;
		}

		/// <summary>
		/// 回调不为 null 时才调用。
		/// </summary>
		public static void Call(this Action cb)
		{
			Gbl.Call(cb);
		}

		public static void Call<T>(this Action<T> cb, T t)
		{
			Gbl.Call(cb, t);
		}

		public static PicBoardData Create(this List<PicBoardData> pictures, PicNodeItem pni)
		{
			PicBoardData d;
			// The "Rk" entry decides which board data type is built, so callers check
			// ContainsKey("Rk") before calling this.
			ResKey rid = (ResKey)pni["Rk"];
			if (Res8.IsPnx(rid.RID))
			{
				d = new PnxBoardData(pni);
			}
			else
			{
				d = new PicBoardData(pni, true);
			}

			pictures.AddCore(d);
			return d;
		}

		public static void AdjustMisc(this IBoardMisc bd, NodeMisc a)
		{
			foreach (MarkItem mi in a.Marks)
			{
				// Marks are matched by position, so at most one mark per point is expected;
				// SingleOrDefault throws if there are two.
				MarkItem m = bd.Marks.SingleOrDefault(p => p.Xy==mi.Xy);
				if (mi.Key == "RM")
				{
					if (m != null) { bd.Marks.Remove(m); } continue;
				}

				// A mark at a new point is added, an unchanged key is left alone, and a different
				// key replaces the old mark at that point.
				if (m == null) { bd.Marks.Add(mi.Key, mi.Xy); continue; }
				if (m.Key == mi.Key) { continue; }
				bd.Marks.Remove(m);bd.Marks.Add(mi.Key, mi.Xy);
			}

			foreach (MarkItem mi in a.Presents)
			{
				MarkItem m = bd.Presents.SingleOrDefault(p => p.Xy == mi.Xy);
				if (mi.Key == null || mi.Key == "RM")
				{
					if (m != null) { bd.Presents.Remove(m); } continue;
				}

				if (m == null) { bd.Presents.Add(mi.Key, mi.Xy); continue; }
				if (m.Key == mi.Key) { continue; }
				bd.Presents.Remove(m); bd.Presents.Add(mi.Key, mi.Xy);
			}

			foreach (String f in a.Freehands) 
			{
				// An "r:" prefix in either case removes the rest of the string, so "r:abc" removes
				// "abc"; any other string is appended.
				if (f.StartsWith("r:", StringComparison.CurrentCultureIgnoreCase)) { bd.Freehands.Remove(f.Substring(2)); continue; }
				bd.Freehands.Add(f);
			}

			foreach (PicNodeItem pi in a.Pictures)
			{
				// Items carrying "Rk" create a new picture. Others address an existing picture by
				// key and are ignored if none matches.
				if (pi.ContainsKey("Rk")) { bd.Pictures.Create(pi);continue; }

				PicBoardData p = bd.Pictures.SingleOrDef(pi.Key);
				if (p != null)
				{
					if (pi.ContainsKey("Dispose")) { bd.Pictures.Remove(p); continue; }

					p.调整属性(pi);
				}
			}

			// The comment is assigned unconditionally, so a null comment in the change clears the
			// board's comment.
			bd.Comment = a.Comment;
		}
	}
}
