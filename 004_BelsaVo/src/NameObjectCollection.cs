using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace BelsaVo {
	/// <summary>
	/// 模拟 NameObjectCollectionBase 库类，用于快捷的建立一个 string 为数据索引的数组，由于模拟库类提供私有方法给客户访问，所以
	/// 多出一些比较容易的方法。
	/// <para>从现在开始使用此类代替大量使用的 Hashtable 和 HashList 这两个仅应用于 object 对象的数组类。此类提供泛型特性，可以提高效率和类型安全。</para>
	/// </summary>
	public class NameObjectCollection<T> : System.Collections.Specialized.NameObjectCollectionBase, IEnumerable<T> {
		/// <summary>
		/// Enumeration yields values, not keys, in insertion order.
		/// </summary>
		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator() { foreach (T item in BaseGetAllValues()) yield return item; }
		public override System.Collections.IEnumerator GetEnumerator() { foreach (T item in BaseGetAllValues()) yield return item; }
		/// <summary> 仅执行一阶的复制，不复制里面的每一项，如果成员类型包括可变类型，则需要另外自行复制。</summary>
		public NameObjectCollection<T> Clone() {
			var r = new NameObjectCollection<T>();
			// Values are shared, not copied. If a key was added more than once, this[key] returns
			// the first value each time, so the clone repeats that value.
			foreach (string key in Keys) r.Add(key, this[key]);
			return r;
		}
		/// <summary>
		/// Assigning null removes the key instead of storing null, so a stored value is never null
		/// through this setter.
		/// </summary>
		public virtual T this[string key] { get { return (T)BaseGet(key); } set { if (value == null) Remove(key); else BaseSet(key, value); } }
		/// <summary>
		/// 添加一个键值对到集合中。
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062")]
		public virtual void Add(string key, T val) { this.BaseAdd(key, val); }
		/// <summary>
		/// ContainsKey compares keys with ordinal ==, while the base class looks keys up with its
		/// default case-insensitive comparer. A key that differs only in case is therefore not
		/// removed here.
		/// </summary>
		public virtual void Remove(string key) { if (!ContainsKey(key)) return; BaseRemove(key); }
		public virtual void Clear() { BaseClear(); }

		/// <summary> 按指定的位置获取集合成员。用于以顺序索引计取用存储的值。 </summary>
		/// <param name="pos">获取成员的索引顺序。位置自零开始。</param>
		public T this[int pos] { get { return (T)BaseGet(pos); } }
		/// <summary> 获取或设置集合最后一个键值对的值。在集合是空的情况下会抛出异常。 </summary>
		public T LastItem { get { return (T)BaseGet(Count - 1); }  set { this.BaseSet(Count - 1, value); } }
		/// <summary> 获取集合中的所有键。该值可以传递到 this 的索引值，返回指定成员的值。 </summary>
		/// <returns>代表了集合中的所有键的数组字符串。</returns>
		public string[] AllKeys { get { return this.BaseGetAllKeys(); } }
		/// <summary> 指示集合是否包含键不为 null 的项。</summary>
		public bool HasKeys { get { return this.BaseHasKeys(); } }
		/// <summary> 检查集合中是否含有指定键的成员。性能与 foreach 一样，这个没有集合库类的性能高。</summary>
		/// <param name="key">为检查查询的键值。</param>
		/// <returns>如果此集合包含键为 key 的成员，则为 true；否则为 false。</returns>
		public bool ContainsKey(string key) { foreach (string k in this.Keys) if (k == key) return true; return false; }
		/// <summary>
		/// 检查集合中是否含有指定对象引用的成员，性能与 foreach 一样，这个没有集合库类的性能高。
		/// <para>注意这个方法是检查对象引用，即是引用着同样对象的两个变量，相互判断都是返回 true，这个不同于 Equels()。</para>
		/// </summary>
		/// <param name="val">需要检查的类型为 object， 可以判断 null。</param>
		/// <returns>如果此集合包含成员值为 value 的成员，则为 true；否则为 false。</returns>
		public bool ContainsValue(T val) { foreach (T v in this) if (object.ReferenceEquals(v, val)) return true; return false; }
		/// <summary> 将集合中指定值转为字符串键。使用 Equals 方法进行比较，找不到时返回 null。</summary>
		public string ValueToKey(T val) { foreach (string key in this.Keys) if (this[key].Equals(val)) return key; return null; }


		/// <summary> 提供给 VS 调试器查看用的视图字段。</summary>
		private List<string> _DebugItems { get { var result = new List<string>(); foreach (string key in Keys) result.Add(key + ": " + this[key]); return result; } }

		/// <summary> 描述此对象内部状态。可以用来查看此对象的一些摘要信息。在调试某对象时非常有用。</summary>
		public override string ToString() {
			string msg = null;
			// At most the first 10 keys are listed, and "..." marks that more exist. On an empty
			// collection msg stays null and the brackets are left empty.
			for (int i = 0; i < 10 && i < Keys.Count; i++) Gbl.AddMsgSeperateComma(ref msg, Keys[i]);
			if (Keys.Count > 10) msg += "...";
			return "数量=" + Count + "(" + msg + ")";
		}
		//需要列出成员
		public string ToString_WithValues() {
			string msg = null;
			// This uses the positional indexer so the value lines up with Keys[i], even when keys
			// repeat. A null value throws in ToString.
			for (int i = 0; i < 8 && i < Keys.Count; i++) Gbl.AddMsgSeperateComma(ref msg, Keys[i] + ":" + this[i].ToString());
			if (Keys.Count > 8) msg += "...";
			return "数量=" + Count + "(" + msg + ")";
		}
	}
}
