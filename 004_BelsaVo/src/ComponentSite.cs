/*
 * Keeps a component's Cntr property and its container's Items list in step, whichever side the
 * caller changes. Container-side adds write the list first, then set comp.Cntr with SettingCntr
 * raised so the property's call back into OnSetCntr returns at once. Each link also subscribes
 * comp_Disposed, so disposing a component runs the detach path.
 */
using System;
using System.Collections.Generic;


namespace BelsaVo
{
    /// <summary>
    /// 组件容器。
    /// 借鉴.NET中 Designer 组件加入容器时的处理方式。
    /// </summary>
    public static class ComponentSite
    {
        /// <summary>
        /// Static and unsynchronised; while true, it tells OnSetCntr that the assignment comes from
        /// this class and the list is already updated.
        /// </summary>
        static bool SettingCntr;
        static void SetCntrInternal<TCntr, TComp>(TComp comp, TCntr cntr)
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            SettingCntr = true;
            comp.Cntr = cntr;
            SettingCntr = false;
        }

        /// <summary>
        /// 当指定组件容器时需要执行的操作。本方法必须由 comp.Cntr 属性调用。
        /// 由于 SetCntr() 方法要求 Cntr 属性均支持 get 和 set，而编译器无法在协变环境中判断，所以强行要求调用本方法。
        /// </summary>
        public static TCntr OnSetCntr<TCntr, TComp>(this TComp comp, TCntr cntr)
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            if (SettingCntr) return cntr;
            if (comp.Cntr == cntr) return cntr;
            // Null detaches: if the component was in the list, it loses its handler and is
            // disposed.
            if (cntr == null)
            {
                var currentCntr = comp.Cntr;
                if (((List<TComp>)currentCntr.Items).Remove(comp))
                {
                    comp.Disposed -= comp_Disposed<TCntr, TComp>;
                    comp.Dispose();
                }
            }
            else
            {
                // A component that already has a container is refused rather than moved.
                if (comp.Cntr == null)
                    ((List<TComp>)cntr.Items).Add(comp);
                else
                    throw Gbl.Exception("不支持重复指定容器。");

                comp.Disposed += comp_Disposed<TCntr, TComp>;
            }
            return cntr;
        }
        /// <summary>
        /// 当向容器添加组件项时执行的操作。
        /// </summary>
        public static void OnAddItem<TCntr, TComp>(this TCntr cntr, TComp comp)
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            if (comp is null) throw Gbl.Exception();
            // A component already in this list is ignored, so a repeated add does not subscribe
            // comp_Disposed twice.
            if (cntr.Items.Contains(comp)) return;
            if (comp.Cntr != null)
                throw Gbl.Exception("不支持重复指定容器。");

            // Items 的 Add/Insert/Remove 会调用本类，所以这里直接调用基类 List 的方法。
            ((List<TComp>)cntr.Items).Add(comp);
            SetCntrInternal(comp, cntr);

            comp.Disposed += comp_Disposed<TCntr, TComp>;
        }
        /// <summary>
        /// 当向容器插入组件项时执行的操作。
        /// </summary>
        public static void OnInsertItem<TCntr, TComp>(this TCntr cntr, int beforePos, TComp comp)
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            if (comp is null) throw Gbl.Exception();
            if (cntr.Items.Contains(comp)) return;
            if (comp.Cntr != null)
                throw Gbl.Exception("不支持重复指定容器。");

            ((List<TComp>)cntr.Items).Insert(beforePos, comp);
            SetCntrInternal(comp, cntr);

            comp.Disposed += comp_Disposed<TCntr, TComp>;
        }
        /// <summary>
        /// 销毁前如果容器没有被用户自己释放，则先释放容器。
        /// 返回指定容器是否由用户手动释放。
        /// </summary>
        public static bool OnDispose<TCntr, TComp>(this TComp comp)
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            // Returns true only when this call took the component out of its container's list;
            // with no component or no container, it returns false.
            if (comp is null || comp.Cntr is null) return false;

            TCntr cntr = comp.Cntr;

            if (((List<TComp>)cntr.Items).Remove(comp))
            {
                // Cntr is cleared through SetCntrInternal so OnSetCntr does not run, and the
                // handler is removed before Dispose so the Disposed event does not call back here.
                SetCntrInternal(comp, default(TCntr));
                comp.Disposed -= comp_Disposed<TCntr, TComp>;
                comp.Dispose();
                return true;
            }
            return false;
        }
        static void comp_Disposed<TCntr, TComp>(
            object sender, EventArgs e
            )
            where TComp : IComponent<TCntr>
            where TCntr : class, IContainer<TCntr, TComp>
        {
            // Runs the null-container path of OnSetCntr for the sender.
            var comp = (TComp)sender;
            comp.OnSetCntr(default(TCntr));
        }
    }
}
