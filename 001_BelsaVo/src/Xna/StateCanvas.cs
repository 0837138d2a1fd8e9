/*
 * Sprite whose status is the name of one chosen child. Setting Status selects the child with that
 * name, and only that child is reported as enabled and visible.
 */
using BelsaVo;
using System.Collections.Generic;
using System;

namespace BelsaVo.Xna
{
    /// <summary>
    /// 一个子元素可见，子节点状态自动改变
    /// </summary>
    public class StateCanvas : Sprite
    {
        public override string Status
        {
            // Child names double as the allowed status values.
            get { return CurrentItem.Name; }
            set
            {
                // The first child with a matching name wins. An unknown name throws and leaves the
                // current child unchanged.
                foreach (var i in Items)
                {
                    if (i.Name == value)
                    {
                        CurrentItem = i;
                        return;
                    }
                }

                throw Gbl.Exception();
            }
        }

        public override IEnumerable<Sprite> EnabledItems { get { yield return CurrentItem; } }
        public override IEnumerable<Sprite> VisibleItems { get { yield return CurrentItem; } }
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);
        }
    }

    public class StateCanvas<T> : StateCanvas
    {
        /// <summary>当前状态以枚举T读写，枚举成员名须与子元素名一致</summary>
        public new T Status { get { return Parser.ToEnum<T>(base.Status); } set { base.Status = value.ToString(); } }
    }
}
