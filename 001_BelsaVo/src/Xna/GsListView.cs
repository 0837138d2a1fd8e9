/*
 * Lays out ListItem canvases in a vertical stack with ItemSpace gaps and scrolls them by shifting
 * every item's Y together; the first item's Y is the scroll offset. CreateItem appends below the
 * stack and calls 重新排列Items, which restacks and recomputes ItemsHeight and the thumb size. Each
 * Update feeds touch drags, content drags or 滚动块 drags into the FirstItemY setter, which clamps,
 * moves the items and repositions the thumb. ListItem.Selected keeps at most one item selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;

namespace BelsaVo.Xna
{
    /// <summary>
    /// GsListView的内容是一个Canvas数组C1, C2. C3。。。
    /// 这个数组，从C1开始，紧密排列，然后向下伸展。
    /// 
    /// 这些Canvas本身可以是一个单独的用户控件，具体任务由其中的控件来实现。
    /// </summary>
    public class GsListView : Canvas, IMouseOn
    {
        public float DefRowHeight = 20;
        public float ItemSpace = 2;

        /// <summary>
        /// Re-filters Items on every enumeration, so Count() and First() always see the current
        /// children.
        /// </summary>
        public IEnumerable<ListItem> ListItems
        {
            get
            {
                foreach (ListItem i in this.Items.OfType<ListItem>())
                {
                    yield return i;
                }
            }
        }

        public Canvas SelectedItem
        {
            get
            {
                return ListItems.FirstOrDefault(delegate (ListItem item)
                {
                    return item.Selected;
                });

            }
        }

        #region SelectedIndexChanged / SelectedIndexChanging

        protected virtual void OnSelectedIndexChanged()
        {
            if (this.SelectedIndexChanged != null)
            {
                this.SelectedIndexChanged(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler SelectedIndexChanged;

        /// <summary>
        /// Returns true when a handler set Cancel; with no handlers it returns false and the change
        /// proceeds.
        /// </summary>
        protected virtual bool OnSelectedIndexChanging()
        {
            System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs();
            if (this.SelectedIndexChanging != null)
            {
                this.SelectedIndexChanging(this, cea);
            }
            return cea.Cancel;
        }

        public event CancelEventHandler SelectedIndexChanging;
        #endregion

        #region 构造函数
        Canvas Scrollbar;
        Button 滚动块;
        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);

            PnxElm scrollBarElm = Page.Res.LoadPnx("Misc.Scrollbar").Root;
            // V2 gets the list width minus the bar width, so a 300-wide list and a 16-wide bar
            // give "284,0"; the bar's Size keeps its width but takes the list's Height.
            scrollBarElm.SetAttr("V2", (this.Width - scrollBarElm.Size("Size").Width).ToString() + ",0");
            scrollBarElm.SetAttr("Size", scrollBarElm.Size("Size").Width.ToString() + "," + this.Height.ToString());

            this.Scrollbar = Invoker.Create(this, scrollBarElm) as Canvas;

            this.Scrollbar["背景"].ScaleY = this.Scrollbar.Height / this.Scrollbar["背景"].Height;

            this.滚动块 = (Button)this.Scrollbar["滚动条"];

            this.Scrollbar.Visible = false;
            this.Scrollbar.DrawOrder = 50;
            // Each time the bar becomes visible, the thumb is re-placed from the current
            // FirstItemY.
            this.Scrollbar.VisibleChanged +=
                delegate
                {
                    if (this.Scrollbar.Visible)
                    {
                        this.On初始化滚动块();
                    }
                };


            this.Items.CollectionChanged +=
                    delegate(object s, CollectionChangeEventArgs ee)
                    {
                        if (this.IsDisposed == false)
                        {
                            // Adds are skipped because CreateItem restacks itself after setting
                            // the new item's V2; any other change, such as a removal, closes the
                            // gap here.
                            if (ee.Action != CollectionChangeAction.Add)
                            {
                                this.重新排列Items();
                            }
                        }
                    };

        }

        #endregion

        #region public functions
        public void 重新排列Items()
        {

            // The first item keeps its Y, the scroll offset; each later item goes ItemSpace below
            // the previous bottom. Heights 20, 20, 20 with ItemSpace 2 give ItemsHeight 20 + 22 +
            // 22 = 64.
            float lastBottom = 0;// 最后一个Item所在的 Bottom
            ItemsHeight = 0;
            foreach (ListItem item in ListItems)
            {
                if (item == ListItems.First())
                {

                    ItemsHeight += item.Height;
                    lastBottom = item.Y + item.Height;
                }
                else
                {
                    item.Y = lastBottom + this.ItemSpace;
                    float itemHeight_Space = item.Height + ItemSpace;
                    lastBottom += itemHeight_Space;
                    ItemsHeight += itemHeight_Space;
                }
            }
            // Thumb length is the view height times the visible share of the content, at least 15:
            // MapHeight 100 and ItemsHeight 400 give 25, which is divided by the thumb's MapHeight
            // to get ScaleY.
            滚动块.ScaleY = Math.Max(15, (this.MapHeight * this.MapHeight / ItemsHeight)) / 滚动块.MapHeight;
        }

        /// <summary>
        /// 传回已经初始化，且已经Add到Control上的，List的Item
        /// </summary>
        /// <param name="e">Item的定义，为空时使用默认的Canvas</param>
        public ListItem CreateItem(PnxElm e = null)
        {
            // The default item is a Canvas named Item, MapWidth wide and DefRowHeight tall.
            if (e == null)
            {
                e = PnxElm.PnxDoc.FromXml("<Canvas Name=\"Item\" />").Root;
                e.SetAttr("Size", MapWidth.ToString() + "," + DefRowHeight);
                e.SetAttr("CreateType", "M");
            }

            // The new item goes below the stack, plus one ItemSpace if items exist: first Y -30
            // and ItemsHeight 64 give 36. The count is taken before the item is created.
            float Y = FirstItemY + ItemsHeight;
            if (this.ListItems.Count() > 0)
            {
                Y += ItemSpace;
            }

            ListItem item = Invoker.Create<ListItem>(this, e);
            item.V2 = new PointF(0, Y);

            重新排列Items();

            return item;
        }

        public void Clear()
        {
            // Iterates a snapshot because disposing items may change Items during the loop.
            foreach (ListItem item in this.ListItems.ToArray())
            {
                item.Dispose();
            }
        }
        #endregion

        private float FirstItemY
        {
            get
            {
                ListItem first = this.ListItems.FirstOrDefault();
                if (first == null)
                {
                    return 0;
                }
                else
                {
                    return first.Y;
                }
            }
            set
            {
                // Clamps to [MapHeight - ItemsHeight, 0]: with MapHeight 100 and ItemsHeight 400,
                // -350 becomes -300 and 10 becomes 0. Content shorter than the view pins the
                // offset at 0.
                value = Math.Min(0, Math.Max(value, MapHeight - ItemsHeight));

                ListItem first = this.ListItems.FirstOrDefault();
                if (first == null)
                {
                    return;
                }

                float deltaY = value - first.Y;
                foreach (ListItem item in this.ListItems)
                {
                    item.Y += deltaY;
                }

                重算滚动块的位置(value);
            }
        }

        #region I/O 显示

        /// <summary>
        /// -99 means no drag is in progress; a press first only records Cursor.Y, and movement is
        /// measured from the following frame.
        /// </summary>
        float MouseDownY = -99;

        bool MouseOnThisArea
        {
            get
            {
                RectangleF r = Scrn.GetBounds(this);
                return r.Contains(Cursor.X, Cursor.Y);
            }
        }

        public override void Update()
        {
            base.Update();
            // Touch input hides the scrollbar and drags the content while the finger is down over
            // the list; lifting it ends the drag.
            if (Cursor.IsTouchInput)
            {
                this.Scrollbar.Visible = false;
                if (Cursor.IsTouchDown)
                {
                    if (MouseOnThisArea)
                    {
                        Update_TouchSlide();
                    }
                }
                else
                {
                    MouseDownY = -99;
                }
            }
            else
            {
                if (MouseOnThisArea)
                {
                    // With a mouse, the bar shows only while the content is taller than the list.
                    this.Scrollbar.Visible = (this.ItemsHeight > Height);
                    if (Cursor.IsPressed)
                    {
                        // A thumb drag already under way continues even after the cursor leaves
                        // the thumb; otherwise a press on the thumb starts one, and any other
                        // press drags the content.
                        if (this.Is拖动滚动条)
                        {
                            Update_MouseDrap滚动块();
                        }
                        else
                        {
                            if (this.滚动块.MouseOn)
                            {
                                this.Is拖动滚动条 = true;
                                Update_MouseDrap滚动块();
                            }
                            else
                            {
                                this.Is拖动滚动条 = false;
                                Update_MouseDrap();
                            }
                        }
                    }
                    else
                    {
                        this.Is拖动滚动条 = false;
                        MouseDownY = -99;
                    }
                }
                else
                {
                    this.Is拖动滚动条 = false;
                    this.Scrollbar.Visible = false;
                }
            }
        }


        void Update_TouchSlide()
        {
            if (MouseDownY == -99)
            {
                MouseDownY = Cursor.Y;
            }
            else
            {
                float deltaY = Cursor.Y - MouseDownY;
                MouseDownY = Cursor.Y;

                if (deltaY == 0)
                {
                    return;
                }

                // Screen movement is divided by the total scale to get list units, and the content
                // follows the finger: 30 pixels at scale 1.5 move the offset by 20.
                deltaY = deltaY / Scrn.GetTotalScaleY(this);
                FirstItemY = FirstItemY + deltaY;
            }
        }

        void Update_MouseDrap()
        {
            if (MouseDownY == -99)
            {
                MouseDownY = Cursor.Y;
            }
            else
            {
                float deltaY = Cursor.Y - MouseDownY;
                MouseDownY = Cursor.Y;

                if(deltaY == 0)
                {
                    return;
                }

                // Same conversion as touch sliding, so the content moves with the mouse cursor.
                deltaY = deltaY / Scrn.GetTotalScaleY(this);
                FirstItemY = FirstItemY + deltaY;
            }
        }

        void Update_MouseDrap滚动块()
        {
            if (MouseDownY == -99)
            {
                MouseDownY = Cursor.Y;
            }
            else
            {
                if (MouseDownY == Cursor.Y)
                {
                    return;
                }

                float deltaY = Cursor.Y - MouseDownY;
                MouseDownY = Cursor.Y;

                // The thumb's movement is clamped so it stays between Y 0 and the list's Bottom.
                if (deltaY < 0)
                {
                    if (滚动块.Y == 0)
                    {
                        return;
                    }
                    if (-deltaY > 滚动块.Y)
                    {
                        deltaY = -this.滚动块.Y;
                    }
                }
                else
                {
                    if (this.滚动块.Bottom == this.Bottom)
                    {
                        return;
                    }

                    if ((deltaY + this.滚动块.Bottom) > this.Bottom)
                    {
                        deltaY = this.Bottom - this.滚动块.Bottom;
                    }
                }

                // Thumb movement scrolls the content the opposite way, scaled by ItemsHeight /
                // MapHeight: 10 down with 400 and 100 moves the content 40 up. The thumb itself
                // moves through the FirstItemY setter.
                float newDeltaY = ItemsHeight * deltaY / MapHeight;
                FirstItemY = FirstItemY - newDeltaY;
            }
        }

        void On初始化滚动块()
        {
            重算滚动块的位置(FirstItemY);
        }

        void 重算滚动块的位置(float value)
        {
            // Inverse of the drag mapping: offset -300 with MapHeight 100 and ItemsHeight 400 puts
            // the thumb at Y 75.
            滚动块.Y = (float)((-value * this.MapHeight / ItemsHeight));
        }
        float ItemsHeight;
        bool Is拖动滚动条 = false;
        #endregion

        public class ListItem : Canvas, IClick, IMouseOn
        {
            /// <summary>
            /// The item's container must be a GsListView, or this cast throws.
            /// </summary>
            GsListView Lv
            {
                get
                {
                    return (GsListView)base.Cntr;
                }
            }

            #region Selected
            bool selected = false;
            public bool Selected
            {
                get
                {
                    return this.selected;
                }
                set
                {
                    if (this.selected == value)
                    {
                        return;
                    }

                    // Changing handlers can veto selecting and deselecting alike.
                    if (Lv.OnSelectedIndexChanging() == true)
                    {
                        return;
                    }

                    if (value == true)
                    {
                        // The previous selection is cleared through the field, so no extra
                        // Changing/Changed pair is raised for it.
                        ListItem item = (ListItem)Lv.SelectedItem;
                        if (item != null)
                        {
                            item.selected = false;
                        }
                    }

                    this.selected = value;

                    Lv.OnSelectedIndexChanged();
                }
            }


            public override void OnClick()
            {
                base.OnClick();
                this.Selected = true;
            }
            #endregion
        }
    }


}
