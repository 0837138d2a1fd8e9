using System.Drawing;
using System.Linq;

namespace BelsaVo.Xna
{
    /// <summary>
    /// The draw list of one frame, in painting order. CreateNewFrame rebuilds it from the current
    /// screen: each visible sprite is followed by its children, and its OnDraw runs after them, so
    /// it can still change a child's data; items it inserts go right after its own data, under
    /// its children.
    /// </summary>
    public class ScrnDataManager : List<ScrnData>
    {
        int insertPos;

        /// <summary>
        /// Returns whether the new frame differs from the last one and so has to be painted.
        /// </summary>
        public bool CreateNewFrame()
        {
            var last = ToArray();
            Clear();
            if (GameFormBase.Screen != null)
            {
                AddItems(GameFormBase.Screen, ScrnData.FromScrn());
            }
            bool changed = Count != last.Length;
            for (int i = 0; i < Count; i++)
            {
                var sd = this[i];
                if (sd.Dd == null)
                {
                    sd.Dd = CreateDrawData(sd);
                }
                sd.Last = i < last.Length ? last[i] : null;
                changed |= sd.OwnerDrawChanged || !IsSame(sd, sd.Last);
            }
            return changed;
        }

        void AddItems(Sprite sp, ScrnData cntr)
        {
            foreach (var item in sp.VisibleItems.ToArray())
            {
                var sd = new ScrnData(item, cntr);
                AddCore(sd);
                int pos = Count;
                AddItems(item, sd);
                insertPos = pos;
                item.OnDraw(sd);
            }
        }

        /// <summary>
        /// Adds a bitmap drawn by the sprite now in OnDraw; the caller sets its Viewport.
        /// </summary>
        public ScrnData InsertSimpleItem(Sprite sp, Bitmap bmp)
        {
            var sd = new ScrnData(sp);
            sd.Bmp = bmp;
            base.Insert(insertPos++, sd);
            return sd;
        }

        static DrawData CreateDrawData(ScrnData sd)
        {
            if (sd.OwnerDraw != null)
            {
                return new DrawData(sd.Viewport, sd.OwnerDraw);
            }
            if (sd.Bmp == null)
            {
                return null;
            }
            var dd = new DrawData(sd.Bmp);
            dd.Viewbox = sd.Viewbox;
            dd.Viewport = sd.Viewport;
            dd.Opacity = sd.Opacity;
            dd.Rotation = sd.Rotation;
            dd.Origin = sd.Origin;
            return dd;
        }

        static bool IsSame(ScrnData a, ScrnData b)
        {
            return b != null && a.Key == b.Key && a.Bmp == b.Bmp && a.Viewport == b.Viewport && a.Viewbox == b.Viewbox
                && a.Opacity == b.Opacity && a.Rotation == b.Rotation;
        }
    }
}
