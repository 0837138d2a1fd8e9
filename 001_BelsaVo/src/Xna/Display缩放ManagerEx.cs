/*
 * A scale animation that keeps a chosen anchor of the sprite in place. Alongside the base scaling,
 * it starts a move over the same duration that offsets the position by the size change at that
 * anchor.
 */
using System;
using System.Drawing;

namespace BelsaVo.Xna
{
    public class Display缩放ManagerEx : Display缩放Manager
    {
        /// <summary>
        /// delta is a difference in scale, applied to the map size. Example: MapWidth 100,
        /// MapHeight 40, delta 0.5 and 中间 give (25, 10).
        /// </summary>
        public static PointF GetScaleDelta(Sprite comp, AlignType type, float delta)
        {
            float w = comp.MapWidth * delta;
            float h = comp.MapHeight * delta;
            switch (type)
            {
                case AlignType.左上: return PointF.Empty;
                case AlignType.上边: return new PointF(w / 2, 0);
                case AlignType.右上: return new PointF(w, 0);
                case AlignType.左边: return new PointF(0, h / 2);
                case AlignType.中间: return new PointF(w / 2, h / 2);
                case AlignType.右边: return new PointF(w, h / 2);
                case AlignType.左下: return new PointF(0, h);
                case AlignType.下边: return new PointF(w / 2, h);
                case AlignType.右下: return new PointF(w, h);
                default: throw Gbl.Exception();
            }
        }

        public Display缩放ManagerEx(Sprite comp, AlignType type, float objScale, float duration, Action callback) : base(comp, objScale, duration, callback)
        {
            // 左上 yields a zero offset, so no move is started.
            if (type == AlignType.左上) return;
            // 按对齐方式补偿缩放引起的位移
            PointF delta = GetScaleDelta(comp, type, comp.Scale - objScale);
            // Runs over the same duration as the scaling, so position and size change together.
            // Growing (objScale above Scale) gives a negative delta, which moves the sprite up and
            // left.
            comp.MoveTo(new PointF(comp.X + delta.X, comp.Y + delta.Y), duration, null);
        }
    }
}
