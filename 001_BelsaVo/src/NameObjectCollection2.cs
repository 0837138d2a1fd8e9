/*
 * Stores a pair of values under each string key by wrapping them in struct k. Lookups return the
 * type defaults for absent keys, and two sequences project either half of every stored pair.
 */
using System.Collections;
using System.Collections.Generic;

namespace BelsaVo
{
	public class NameObjectCollection2<T1, T2> : NameObjectCollection<NameObjectCollection2<T1, T2>.k>
	{
		public struct k
		{
			public T1 Val1;
			public T2 Val2;

			public k(T1 val1, T2 val2)
			{
				Val1 = val1;
				Val2 = val2;
			}
		}

		public bool Contains(T1 val1, T2 val2)
		{
			k kik = new k(val1, val2);
			return ValueToKey(kik) != null;
		}

		public T1 V1(string key)
		{
			// An absent key returns default(T1), such as null or 0, instead of reaching the
			// indexer.
			if (!ContainsKey(key))
				return default(T1);

			return this[key].Val1;
		}

		public T2 V2(string key)
		{
			if (!ContainsKey(key))
				return default(T2);

			return this[key].Val2;
		}

		public IEnumerable<T1> V1List {
			get { foreach (var ad in this) yield return ad.Val1; }
		}

		public IEnumerable<T2> V2List {
			get { foreach (var ad in this) yield return ad.Val2; }
		}

		public k Add(string key, T1 v1, T2 v2)
		{
			k value = new k(v1, v2);
			base.Add(key, value);
			return value;
		}
	}
}
