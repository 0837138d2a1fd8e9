/*
 * Provides point-keyed board marks and the list type that holds them. List<T> hides the add,
 * insert and remove members of the generic list so that each change raises CollectionChanged for
 * the UI, and AddCore adds silently. Mark builds on it as a set of MarkItem key-and-point pairs.
 * It offers lookups by point or key, sorts keys into correct, wrong, area and expression marks,
 * and picks the next free label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace BelsaVo
{
    public sealed class MarkItem
    {
        // Xy / Key
        public XY Xy { get; set; }
        public string Key { get; private set; }

        /// <summary>
        /// Classification uses the key alone, through the static Mark predicates. GLAD counts as
        /// both an expression mark and a correct mark, and SAD counts as both an expression mark
        /// and a wrong mark.
        /// </summary>
        public bool Is正确标记 { get { return Mark.Is正确标记(Key); } }
        public bool Is错误标记 { get { return Mark.Is错误标记(Key); } }
        public bool Is区域标记 { get { return Mark.Is区域标记(Key); } }
        public bool Is表情标记 { get { return Mark.Is表情标记(Key); } }

        public MarkItem(string key, XY xy)
        {
            Xy = xy;
            Key = key;
        }

        public MarkItem(MarkItem src)
        {
            Xy = src.Xy;
            Key = src.Key;
        }

        public override string ToString()
        {
            return Key + ":" + Xy;
        }
    }

    /// <summary>
    /// Members are hidden with new rather than overridden, so events fire only when calls go
    /// through this type. Code holding the object as a System.Collections.Generic.List&lt;T&gt; or
    /// IList reaches the base members and raises nothing.
    /// </summary>
    public class List<T> : System.Collections.Generic.List<T>
    {
        // 列表项(this)或者列表项内部状态(item)修改等需要UI随之而动时触发
        public event CollectionChangeEventHandler CollectionChanged;
        public virtual void OnCollectionChanged(T item, CollectionChangeAction action)
        {
            CollectionChangeEventArgs e = new CollectionChangeEventArgs(action, item);
            if (CollectionChanged != null) CollectionChanged(this, e);
        }

        /// <summary>
        /// Both properties throw ArgumentOutOfRangeException on an empty list.
        /// </summary>
        public T FirstItem { get { return this[0]; } }
        public T LastItem { get { return this[Count - 1]; } }

        public void AddCore(T item)
        {
            base.Add(item);
        }

        public List() { }
        public List(int capacity) : base(capacity) { }
        public List(System.Collections.Generic.IEnumerable<T> vals) : base(vals) { }
        
        public new void Add(T item)
        {
            base.Add(item);
            OnCollectionChanged(item, CollectionChangeAction.Add);
        }

        public new void Insert(int pos, T item)
        {
            base.Insert(pos, item);
            // An insert is reported as Add, the same as an append.
            OnCollectionChanged(item, CollectionChangeAction.Add);
        }

        // 子类改写时调用 base.Remove(item) 以避免触发双重事件
        public new virtual bool Remove(T item)
        {
            if (!base.Remove(item)) return false;
            OnCollectionChanged(item, CollectionChangeAction.Remove);
            return true;
        }

        public new void RemoveAt(int index)
        {
            // Removal goes by position, and the Remove event fires for the removed item.
            T t = this[index];
            base.RemoveAt(index);
            OnCollectionChanged(t, CollectionChangeAction.Remove);
        }

        public new void Clear()
        {
            // An empty list raises nothing; a non-empty one raises a single Refresh rather than
            // one Remove per item.
            if (Count > 0)
            {
                base.Clear();
                OnCollectionChanged(default(T), CollectionChangeAction.Refresh);   // 作为参数的item无所谓, 实际上不会被使用
            }
        }
    }

    public class Mark : List<MarkItem>
    {
        public bool Contains(XY xy)
        {
            return this.Any(i => i.Xy == xy);
        }
        public bool Contains(string key, XY xy)
        {
            return this.Any(i => i.Key == key && i.Xy == xy);
        }

        public static bool Is表情标记(string key) { return key == "SAD" || key == "NORMAL" || key == "GLAD"; }
        public static bool Is正确标记(string key) { return key == "TR" || key == "GLAD"; }
        public static bool Is错误标记(string key) { return key == "MA" || key == "FORBID" || key == "SAD"; }
        public static bool Is区域标记(string key) { return key == "AR" || key == "LN" || key == "DD" || key == "SL"; }
        public static bool IsLabel标记(string key) { return key != null && key.StartsWith("LB"); }

        public bool Contains正确标记
        {
            get
            {
                foreach (MarkItem i in this)
                {
                    if (i.Is正确标记) return true;
                }
                return false;
            }
        }
        public int 正确标记Count { get { return this.Count(i => i.Is正确标记); } }
        public IEnumerable<XY> 正确标记所有位置
        {
            get
            {
                foreach (var mi in this.Where(i => i.Is正确标记))
                    yield return mi.Xy;
            }
        }
        
        public bool Contains错误标记
        {
            get
            {
                foreach (MarkItem i in this)
                {
                    if (i.Is错误标记) return true;
                }
                return false;
            }
        }
        public int 错误标记Count { get { return this.Count(i => i.Is错误标记); } }
        public IEnumerable<XY> 错误标记所有位置
        {
            get
            {
                foreach (var mi in this.Where(i => i.Is错误标记))
                    yield return mi.Xy;
            }
        }

        public XY FirstXY(string key)
        {
            // Throws InvalidOperationException when no item has the key.
            return this.First(i => i.Key == key).Xy;
        }

        public string GetKey(XY xy)
        {
            return this[xy];
        }

        public string this[XY xy]
        {
            get
            {
                MarkItem mi = GetItem(xy);
                return mi == null ? null : mi.Key;
            }
            set
            {
                // Only the first item at the point is considered. Setting null removes it; setting
                // a different key removes it and appends a new item at the end, raising Remove
                // then Add; setting the same key does nothing.
                MarkItem mi = GetItem(xy);
                if (mi == null)
                {
                    if (value != null)
                        Add(value, xy);
                }
                else if (mi.Key != value)
                {
                    Remove(mi);
                    if (value != null)
                        Add(value, xy);
                }
            }
        }

        public IEnumerable<MarkItem> this[string key]
        {
            get { return this.Where(i => i.Key == key); }
        }

        public IEnumerable<MarkItem> Labels { get { return this.Where(i => i.Key != null && i.Key.StartsWith("LB:")); } }

        public MarkItem GetItem(XY xy)
        {
            return this.FirstOrDefault(i => i.Xy == xy);
        }

        public IEnumerable<XY> XYList(string key)
        {
            foreach (MarkItem mi in this[key]) yield return mi.Xy;
        }

        public IEnumerable<XY> XYLists
        {
            get { foreach (MarkItem mi in this) yield return mi.Xy; }
        }

        public Mark() { }
        public Mark(System.Collections.Generic.IEnumerable<MarkItem> vals) : base(vals) { }

        public string NextABCChar
        {
            get
            {
                char c = 'A';
                while (true)
                {
                    // Looks for labels of the form LB: plus one character at index 3; with LB:A
                    // and LB:B present, the result is C.
                    if (!Labels.Any(i => i.Key.Length == 4 && i.Key[3] == c)) return c.ToString();
                    c++;
                }
            }
        }

        public string Next123Num
        {
            get
            {
                string n = "1";
                while (true)
                {
                    // Returns the smallest positive number that has no matching label; with LB:1
                    // and LB:3 present, the result is 2.
                    if (!Labels.Any(i => i.Key == "LB:" + n)) return n;
                    n = (int.Parse(n) + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Hides the inherited item-taking Add and AddCore with empty bodies, so calls to them
        /// through a Mark reference do nothing; marks are added through Add(key, xy).
        /// </summary>
        [ObsoleteAttribute("应使用重载的方法 Add(key, xy) 替代")]
        public new void Add(MarkItem mi){}
        [ObsoleteAttribute("应使用重载的方法 Add(key, xy) 替代")]
        public new void AddCore(MarkItem mi){}

        public MarkItem Add(string key, XY xy)
        {
            // A null key skips the check and is always added, and a key already on the point
            // returns null and adds nothing. A different key on the same point is still added, so
            // one point can carry several items.
            if (key != null && GetKey(xy) == key) return null;

            MarkItem mi = new MarkItem(key, xy);
            // base.Add reaches List's event-raising Add, not the empty Add hidden above.
            base.Add(mi);
            return mi;
        }
        
        // 删除成功返回true
        public bool Remove(XY xy)
        {
            MarkItem mi = GetItem(xy);
            if (mi == null) return false;
            // Calls the event-raising Remove(MarkItem) inherited from List.
            return Remove(mi);
        }
        
        public override string ToString()
        {
            string s = "Count=" + this.Count;
            foreach (var mi in this)
            {
                s += "(" + mi.ToString() + ")";
            }
            return s;
        }
    }
}
