/*
 * Rotates a sprite from a start angle through a given amount over a duration. Each draw advances
 * the angle by Step times the elapsed game seconds. Once the base manager reports the action
 * reached, the sprite is set to the exact target angle, so timing drift does not change where it
 * stops. Create reads StartAngle, which defaults to the current rotation, along with RunAngle and
 * Duration from a config element.
 */
namespace BelsaVo.Xna
{
    using System;
    using System.Runtime.CompilerServices;

    public class Display旋转Manager : DisplayManagement
    {
        public readonly float Step;
        public float CurrAngle;
        public float ObjAngle;

        public static Display旋转Manager Create(Sprite comp, PageConfigElm e, Action callback)
        {
            float startAngle = e.HasAttr("StartAngle") ? e.Float("StartAngle") : comp.Rotation;
            float runAngle = e.Float("RunAngle");
            float duration = e.Float("Duration");
            return new Display旋转Manager(comp, startAngle, runAngle, duration, callback);
        }

        public Display旋转Manager(Sprite comp, float runAngle, float duration, Action callback) : this(comp, comp.Rotation, runAngle, duration, callback)
        {
        }

        public Display旋转Manager(Sprite comp, float startAngle, float runAngle, float duration, Action callback) : base(comp, duration, callback)
        {
            this.CurrAngle = startAngle;
            this.ObjAngle = this.CurrAngle + runAngle;
            // Degrees or radians per second. For example, a RunAngle of 90 over a duration of 2
            // gives 45.
            this.Step = runAngle / duration;
        }

        public override void OnDraw(ScrnData sd)
        {
            // The sprite and the screen data get the same advanced angle.
            this.CurrAngle += this.Step * ActionManagement.ElapsedGameSeconds;
            this.Comp.Rotation = this.CurrAngle;
            sd.Rotation = this.CurrAngle;
        }

        protected override void OnUpdate()
        {
            if (base.IsActionReached)
            {
                this.Comp.Rotation = this.ObjAngle;
            }
        }

        public override string ToString()
        {
            return (base.ToString() + ",Angle=" + Gbl.ToStr2(this.CurrAngle));
        }
    }
}
