/*
 * A List<T> subclass that raises CollectionChanged after Add, Insert, Remove, RemoveAt and Clear
 * change the contents, while AddCore stores an item silently. Each of these methods hides the base
 * method with new, lets the base list change first, then passes the affected item and action to
 * OnCollectionChanged. Because they are hidden rather than overridden, calls made through a
 * System.Collections.Generic.List<T> or IList<T> reference reach the base methods and raise no
 * event. FirstItem and LastItem index directly, so on an empty list they throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BelsaVo
{
    /// <summary>多功能的泛型列表,事件,FirstItem,LastItem属性, AddCore方法不引发事件</summary>
    /// <remarks>继承List类，以添加集合的事件功能</remarks>

    public class List<T> : System.Collections.Generic.List<T>
    {
        #region//属性，方法，事件

        /// <summary>元素集合改变时发生</summary>
        public event CollectionChangeEventHandler CollectionChanged;

        public virtual void OnCollectionChanged(T item, CollectionChangeAction action)
        {
            CollectionChangeEventArgs e = new CollectionChangeEventArgs(action,item);

            // With no subscribers the event field is null, so raising on an unwatched list does
            // nothing.
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

        /// <summary>第一个项。(优化,仅此而已)
        /// </summary>
        [Browsable(false)]
        public T FirstItem => this[0];

        /// <summary>最后一个项</summary>
        [Browsable(false)]
        public T LastItem => this[Count - 1];
        #endregion

        #region//构造函数
        public List() : base()
        {
        }

        /// <param name="capacity"></param>
        public List(int capacity) : base(capacity)
        {
        }

        /// <param name="collection"></param>
        public List(IEnumerable<T> collection) : base(collection)
        {

        }
        #endregion

        #region//泛型列表独有方法

        /// <summary>
        /// 添加项
        /// </summary>
        /// <param name="item"></param>
        public void AddCore(T item)
        {
            //存储添加元素
            base.Add(item);
        }

        #region//重写方法

        /// <info>
        /// 添加项
        /// </info>
        /// <param name="item">待添加项</param>
        public new void Add(T item)
        {
            //存储添加元素
            base.Add(item);
            OnCollectionChanged(item, CollectionChangeAction.Add);
        }

        public new void Insert(int pos, T item)
        {
            //向某位置插入某项
            base.Insert(pos, item);
            // Insert reports the Add action too, so handlers cannot tell an insert from an append
            // by the action alone.
            OnCollectionChanged(item, CollectionChangeAction.Add);
        }

        /// <info>
        /// 移除元素
        /// </info>
        /// <param name="item">要移除的元素</param>
        /// <returns>是否成功移除</returns>
        public virtual new bool Remove(T item)
        {
            //如果基类没有移除，直接返回
            if (!base.Remove(item)) return false;
            // The event fires only after a real removal, so a missing item raises nothing and
            // returns false.
            OnCollectionChanged(item, CollectionChangeAction.Remove);
            return true;
        }
        /// <summary>
        /// 移除指定位置的元素
        /// </summary>
        /// <param name="index">元素索引序号</param>
        public new void RemoveAt(int index)
        {
            // Removal goes by position, and the Remove event fires for the removed item.
            T item = base[index];
            // The item is read before removal, because afterwards the index points at the next
            // element; an out-of-range index throws at the read, before any event.
            base.RemoveAt(index);
            OnCollectionChanged(item, CollectionChangeAction.Remove);
        }
        /// <summary>
        /// 清除所有项
        /// </summary>
        public new void Clear()
        {
            // An empty list returns early, so clearing it raises no Refresh event.
            if (Count <= 0) return;

            //基类也Clear,不引发任何事件,所以CollectionChanged()事件调用仍然处于此方法体内的后面部分
            base.Clear();
            // Refresh carries default(T) because no single item applies, so handlers should reload
            // the whole list.
            OnCollectionChanged(default(T), CollectionChangeAction.Refresh);
        }
        #endregion
        #endregion
    }
}
