/*
 * Lets a component join one container and leave it by setting Container to null; a PageServiceBase
 * container's Disposed event then disposes the component and detaches it.
 */
using System;
using System.Collections.Generic;

namespace BelsaVo
{
    public class Component : System.ComponentModel.Component
    {
        private EventHandler _pageDisposed;

        #region IComponent接口
        public new System.ComponentModel.IContainer Container
        {
            get => base.Container;
            set
            {
                if (base.Container == value) return;
                if (value == null)
                {
                    // The handler is kept in _pageDisposed so that leaving the page unsubscribes
                    // exactly that delegate.
                    if (base.Container is PageServiceBase oldPage && _pageDisposed != null) oldPage.Disposed -= _pageDisposed;
                    _pageDisposed = null;
                    base.Container.Remove(this);
                    return;
                }
                // Moving straight between containers is refused.
                if (base.Container != null) throw Gbl.Exception("不支持重新指定容器！");

                value.Add(this);
                if (value is PageServiceBase rootPage) 
                    rootPage.Disposed += _pageDisposed = (a, b) => { Dispose(); Container = null; };
            }
        }
        #endregion
    }
}
