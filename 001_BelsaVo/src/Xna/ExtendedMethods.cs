/*
 * PointF arithmetic as extension methods: Add and Minus combine coordinates component by component
 * with another point or with separate x and y values, returning a new point, so (1,2).Minus(3,1)
 * gives (-2,1).
 */
using System.Drawing;

namespace BelsaVo.Xna
{
    public static class ExtendedMethods
    {
        public static PointF Add(this PointF p1, PointF p2)
        {
            return new PointF(p1.X + p2.X, p1.Y + p2.Y);
        }

        public static PointF Add(this PointF p1, float x, float y)
        {
            return new PointF(p1.X + x, p1.Y + y);
        }

        public static PointF Minus(this PointF p1, PointF p2)
        {
            return new PointF(p1.X - p2.X, p1.Y - p2.Y);
        }

        public static PointF Minus(this PointF p1, float x, float y)
        {
            return new PointF(p1.X - x, p1.Y - y);
        }
    }
}
