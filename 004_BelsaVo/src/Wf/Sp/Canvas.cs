/*
 * Sprite that holds child sprites in Items and passes lifecycle, enabled and visible changes,
 * invalidation and drawing down to them. Construct builds children from the element's child
 * entries unless the type builds its own through IInitializeItems. Its output size is the scaled
 * extent of its children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo.Wf.Sp
{
    public class Canvas : Sprite, IContainer<Canvas, Sprite>
    {
        public Sprite this[string name]
        {
            get
            {
                // Splits at the first '.', so "a.b.c" finds item a and then resolves "b.c" inside
                // it. Each prefix must be a Canvas, or the cast throws.
                int i = name.IndexOf('.');
                if (i < 0)
                    return Items.FirstOrDefault(item => item.Name == name);

                var canvas = (Canvas)this[name.Substring(0, i)];
                return canvas == null ? null : canvas[name.Substring(i + 1)];
            }
        }

        public ComponentList<Canvas, Sprite> Items { get; private set; }

        public void ClearAndInvaItems()
        {
            // Items are invalidated while still in the list and only then removed.
            foreach (var item in Items)
                item.Inva();
            Items.Clear();
        }

        public IEnumerator<Sprite> GetEnumerator()
        {
            foreach (var item in Items)
                yield return item;
        }

        internal override void OnLoaded()
        {
            // The guard makes repeat calls a no-op, so children are not notified twice.
            if (IsLoaded)
                return;

            base.OnLoaded();

            foreach (var item in this)
                item.OnLoaded();
        }

        internal override void OnUnloaded()
        {
            if (!IsLoaded)
                return;

            base.OnUnloaded();

            foreach (var item in this)
                item.OnUnloaded();
        }

        protected internal override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            foreach (var item in this)
                item.OnEnabledChanged();
        }

        protected internal override void OnVisibleChanged()
        {
            base.OnVisibleChanged();
            foreach (var item in this)
                item.OnVisibleChanged();
        }

        public Canvas()
        {
            Items = new ComponentList<Canvas, Sprite>(this);
        }

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);

            // Without an element, no children are created.
            if (e == null)
                return;

            if (this is IInitializeItems)
            {
                ((IInitializeItems)this).InitializeItems();
            }
            else
            {
                foreach (PnxElm item in this.Elm)
                {
                    // Children that carry a CreateType attribute are skipped here.
                    if (item.Attr("CreateType") == null)
                        Invoker.Create(this, item);
                }
            }
        }

        public override float OutputWidth
        {
            get
            {
                // Example: items at X=10 with width 50 and at X=0 with width 40 give 60, and
                // ScaleX 2 makes it 120. No items gives 0.
                float width = 0;
                foreach (var item in this)
                    width = Math.Max(width, item.X + item.OutputWidth);
                return width * ScaleX;
            }
        }

        public override float OutputHeight
        {
            get
            {
                float height = 0;
                foreach (var item in this)
                    height = Math.Max(height, item.Y + item.OutputHeight);
                return height * ScaleY;
            }
        }

        public override void Inva()
        {
            // Does not call base.Inva; only the children are invalidated.
            foreach (var item in Items)
                item.Inva();
        }

        public override void DrawInsideTransform()
        {
            // Hidden items are skipped. OrderBy is stable, so items with equal DrawOrder draw in
            // list order.
            foreach (var item in Items.Where(item => item.Visible).OrderBy(item => item.DrawOrder))
                item.Draw();
        }

        public override string ToString()
        {
            string text = base.ToString() + ",Item=(" + Items.Count + "个";
            foreach (var item in Items)
                text += "," + item.Name;

            return text + ")";
        }
    }
}
