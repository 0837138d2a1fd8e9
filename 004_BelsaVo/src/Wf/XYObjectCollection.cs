/*
 * A Hashtable keyed by XY coordinates that holds values of class type T. The typed indexers treat
 * assigning null as removal, so a null result means the key is absent. Keys and enumeration are
 * reshaped to yield XY keys and T values directly. The class adds positional access, first-item
 * shortcuts and copying.
 */
using System.Collections;
using System.Collections.Generic;

namespace BelsaVo.Wf
{
	using SG = System.Collections.Generic;

	/// <summary>
	/// XY为键的 Hashtable
	/// </summary>
	public class XYObjectCollection<T> : Hashtable where T : class
	{
		/// <summary>
		/// Assigning null removes the entry, so null is never stored as a value.
		/// </summary>
		public new T this[XY xy] { get { return (T)base[xy]; } set { if (value == null) Remove(xy); else base[xy] = value; } }
		public T this[int x, int y] { get { return (T)base[new XY(x, y)]; } set { if (value == null) Remove(new XY(x, y)); else base[new XY(x, y)] = value; } }
		public T this[int pos]
		{
			get
			{
				// This walks the keys in Hashtable order, not insertion order, to reach the pos-th
				// entry. It returns null when pos is negative or at least Count.
				foreach (XY xy in Keys)
					if (pos-- == 0) return this[xy];
				return null;
			}
		}
		public new SG::IEnumerable<XY> Keys { get { foreach (XY xy in kl()) yield return xy; } }
		/// <summary>
		/// Foreach over the collection yields T values rather than DictionaryEntry pairs.
		/// </summary>
		public new System.Collections.IEnumerator GetEnumerator()
		{
			foreach (T val in Values)
				yield return val;
		}
		/// <summary>
		/// 第一个存在的扰动。
		/// </summary>
		public XY FirstXY
		{
			get
			{
				foreach ( XY xy in Keys )
					return xy;
				// When the collection is empty, Resign (-99,-99) is returned as the no-key marker.
				return XY.Resign;
			}
		}
		/// <summary>
		/// 第一个存在的扰动。
		/// </summary>
		public T FirstValue
		{
			get
			{
				foreach ( XY xy in Keys )
					return this[xy];
				return null;
			}
		}

		/// <summary>
		/// 拷贝当前集合。
		/// </summary>
		/// <returns></returns>
		public XYObjectCollection<T> Clone()
		{
			XYObjectCollection<T> xyoc = new XYObjectCollection<T>();
			// The copy is shallow: both collections refer to the same T objects.
			foreach ( XY xy in Keys )
				xyoc.Add( xy, this[xy] );
			return xyoc;
		}

		/// <summary>
		/// 拷贝数据到指定的集合。
		/// </summary>
		/// <param name="obj"></param>
		public void CopyTo(XYObjectCollection<T> obj)
		{
			// Clearing first means Add cannot fail on keys already in the target.
			obj.Clear();
			foreach (XY xy in Keys)
				obj.Add(xy, this[xy]);
		}

		private System.Collections.ICollection kl() { return base.Keys; }// 供 Keys 属性迭代而使用的私有函数！
	}
}
