/*
 * Base for effects that change how a sprite is drawn: it keeps ActionManagement's timing and
 * leaves OnDraw to subclasses. It also offers a factory that randomly starts one of two entrance
 * animations on a sprite.
 */
using System;
using System.Drawing;

namespace BelsaVo.Xna
{
    public abstract class DisplayManagement : ActionManagement
    {
        public DisplayManagement(Sprite comp, float totalSecond, Action callback)
            : base(comp, totalSecond, callback)
        {
        }

        public static void CreateRandom(Sprite comp, float duration, Action callback)
        {
            // Values 0–3 start a scale-and-move animation and 4–7 start a transparency fade-in;
            // any other value throws.
            int i = Gbl.Rand(8);
            switch (i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    CreateScaleManagement(comp, duration, callback);
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    new Display渐显Manager(comp, Display渐显Type.透明渐显, duration, callback);
                    break;
                default:
                    throw new Exception();
            }
        }

        private static void CreateScaleManagement(Sprite comp, float duration, Action callback)
        {
            float init = comp.Scale;
            // Scales from 20% of the current scale back up to the current scale over duration, and
            // passes callback along.
            comp.ScaleTo(init * 0.2f, init, duration, callback);
            // Example: with MapWidth 100 and scale 1, Gbl.Rand(3) = 2 moves the sprite 80 units
            // horizontally. A result of 0 means no shift on that axis.
            float width = comp.MapWidth * 0.4f * init * Gbl.Rand(3);
            float height = comp.MapHeight * 0.4f * init * Gbl.Rand(3);
            // No callback is passed here, so the caller's callback is tied only to the ScaleTo
            // call.
            comp.Move(new PointF(comp.X + width, comp.Y + height), comp.V2, duration, null);
        }

        public override string ToString()
        {
            return base.ToString() + ",Duration=" + Gbl.ToStr2(Duration) + "/" + Gbl.ToStr2(TotalSecond);
        }

        public abstract void OnDraw(ScrnData sd);

        /// <summary>
        /// The empty body lets display-only subclasses leave OnUpdate alone.
        /// </summary>
        protected override void OnUpdate()
        {
        }
    }
}
