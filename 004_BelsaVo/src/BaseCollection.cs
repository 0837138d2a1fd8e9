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

            // The event is raised only when there is at least one subscriber.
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
            // An insert reports the same Add action as Add, so handlers cannot tell the position
            // from the event.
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
            // The event is raised only after a successful removal. An absent item returns false
            // and raises nothing.
            OnCollectionChanged(item, CollectionChangeAction.Remove);
            return true;
        }
        /// <summary>
        /// 移除指定位置的元素
        /// </summary>
        /// <param name="index">元素索引序号</param>
        public new void RemoveAt(int index)
        {
            // Removal goes by value through Remove. The first equal item is removed, which with
            // duplicates may sit before index, and the Remove event fires from there.
            T item = base[index];
            Remove(item);
        }
        /// <summary>
        /// 清除所有项
        /// </summary>
        public new void Clear()
        {
            // An empty list raises no event. Otherwise one Refresh is raised with a default item
            // rather than one Remove per element.
            if (Count <= 0) return;

            //基类也Clear,不引发任何事件,所以CollectionChanged()事件调用仍然处于此方法体内的后面部分
            base.Clear();
            OnCollectionChanged(default(T), CollectionChangeAction.Refresh);
        }
        #endregion
        #endregion
    }

    /// <summary>跟控件树结合的列表，增删改查更新项时，自动同步控件容器与控件，版本1.03</summary>
    /// <remarks>可能只有文章树属性用了这个类</remarks>
    public class ComponentList<TCntr, TComp> : List<TComp> where TCntr : class, IContainer<TCntr, TComp> where TComp : IComponent<TCntr>
    {
        /// <summary>获取所属的控件容器</summary>
        public TCntr Cntr { get; private set; }

        /// <summary>根据名称索引，返回查询到的第1个组件，注意大小写</summary>
        public TComp this[string name] => this.FirstOrDefault(i => i.Name == name);

        public ComponentList(TCntr cntr)
        {
            // A null cntr makes the list its own container, but only when this list type is a
            // TCntr. Otherwise Cntr stays null.
            Cntr = cntr ?? (object)this as TCntr;
        }

        /// <inheritdoc cref="List{T}.Add"/>
        public new void Add(TComp item)
        {
            // Base Add is not called here, so the item enters the list only through
            // ComponentSite.OnAddItem.
            ComponentSite.OnAddItem(Cntr, item);
        }

        /// <inheritdoc cref="List{T}.Insert"/>
        public new void Insert(int pos, TComp item)
        {
            ComponentSite.OnInsertItem(Cntr, pos, item);
        }

        /// <summary>移除指定的组件</summary>
        /// <inheritdoc cref="List{T}.Remove"/>
        public new bool Remove(TComp item)
        {
            return ComponentSite.OnDispose(item);
        }

        /// <summary>移除指定位置的项</summary>
        /// <inheritdoc cref="List{T}.RemoveAt"/>
        public new bool RemoveAt(int index)
        {
            // This uses the inherited integer indexer, so an index outside the list throws before
            // OnDispose is called.
            return ComponentSite.OnDispose(this[index]);
        }

        /// <summary>移除指定名称的组件</summary>
        /// <inheritdoc cref="Remove(TComp)"/>
        public bool Remove(string name)
        {
            // The name match is case-sensitive and takes the first hit. With no match, a default
            // TComp is passed to OnDispose.
            return ComponentSite.OnDispose(this[name]);
        }

        /// <summary>清除所有的组件</summary>
        /// <inheritdoc cref="List{T}.Clear"/>
        public new void Clear()
        {
            // This loop ends only if each RemoveAt actually shrinks Count.
            while (Count > 0)
                RemoveAt(0);
        }

        /// <summary>根据自定义的条件，移除这些组件</summary>
        public void Clear(Func<TComp, bool> predicate)
        {
            //必须倒着来
            for (int i = Count - 1; i >= 0; i--)
            {
                TComp item = this[i];
                // Walking from the end means a removal does not shift the indices still to be
                // visited.
                if (predicate(item))
                    Remove(item);
            }
        }
    }
}
