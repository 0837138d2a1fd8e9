/*
 * Ties a list of components to their container: Add, Insert and the removals hide List's own
 * methods and pass each item to ComponentSite instead of changing the list themselves. Both Clear
 * methods are built on RemoveAt and Remove, so they depend on ComponentSite taking each item out
 * of the list. Calls made through a List<TComp> reference reach the base methods and skip
 * ComponentSite.
 */
using System;
using System.Linq;

namespace BelsaVo
{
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
            // When cntr is null, the list itself serves as the container if it implements TCntr;
            // otherwise Cntr stays null.
            Cntr = cntr ?? (object)this as TCntr;
        }

        /// <inheritdoc cref="List{T}.Add"/>
        public new void Add(TComp item)
        {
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
            return ComponentSite.OnDispose<TCntr, TComp>(item);
        }

        /// <summary>移除指定位置的项</summary>
        /// <inheritdoc cref="List{T}.RemoveAt"/>
        public new bool RemoveAt(int index)
        {
            return ComponentSite.OnDispose<TCntr, TComp>(this[index]);
        }

        /// <summary>移除指定名称的组件</summary>
        /// <inheritdoc cref="Remove(TComp)"/>
        public bool Remove(string name)
        {
            // An unknown name passes default(TComp) on to OnDispose.
            return ComponentSite.OnDispose<TCntr, TComp>(this[name]);
        }

        /// <summary>清除所有的组件</summary>
        /// <inheritdoc cref="List{T}.Clear"/>
        public new void Clear()
        {
            // The loop ends only if each RemoveAt lowers Count.
            while (Count > 0)
                RemoveAt(0);
        }

        /// <summary>根据自定义的条件，移除这些组件</summary>
        public void Clear(Func<TComp, bool> predicate)
        {
            //必须倒着来
            for (int i = Count - 1; i >= 0; i--)
            {
                // Walking from the end means a removal shifts only items already checked.
                TComp item = this[i];
                if (predicate(item))
                    Remove(item);
            }
        }
    }
}
