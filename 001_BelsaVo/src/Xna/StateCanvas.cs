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
            // Reading Status requires CurrentItem to be set first.
            get { return CurrentItem.Name; }
            set
            {
                // Only a child whose name matches exactly becomes current. An unknown name throws
                // and leaves the current item unchanged.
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

        /// <summary>
        /// Only the current child is visible and receives input.
        /// </summary>
        public override IEnumerable<Sprite> EnabledItems { get { yield return CurrentItem; } }
        public override IEnumerable<Sprite> VisibleItems { get { yield return CurrentItem; } }
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);
        }
    }
}
