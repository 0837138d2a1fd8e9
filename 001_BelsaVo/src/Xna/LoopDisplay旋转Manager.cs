/*
 * Swings a sprite back and forth around its starting rotation. The first rotation covers half the
 * angle in half the duration. Each completion callback then starts a full rotation the other way,
 * until Stop clears the loop flag.
 */
namespace BelsaVo.Xna
{
    using BelsaVo;
    using System;

    public class LoopDisplay旋转Manager
    {
        // Fields
        private Sprite Comp;
        private float Angle;
        private float Duration;
        private string notify;
        private bool Loopped;

        // Methods
        public LoopDisplay旋转Manager(Sprite comp, float angle, float duration)
        {
            this.notify = "顺时";
            this.Loopped = true;
            this.Comp = comp;
            this.Angle = angle;
            this.Duration = duration;
            // With an angle of 30, the sprite goes +15, then −30, then +30, so it swings between
            // start − 15 and start + 15.
            new Display旋转Manager(comp, comp.Rotation, angle / 2f, duration / 2f, new Action(this.Run));
        }

        private void Run()
        {
            if (this.Loopped)
            {
                this.notify = (this.notify == "顺时") ? "逆时" : "顺时";
                float runAngle = (this.notify == "逆时") ? -this.Angle : this.Angle;
                new Display旋转Manager(this.Comp, runAngle, this.Duration, new Action(this.Run));
            }
        }

        public void Stop()
        {
            this.Loopped = false;
            // Only the first rotation manager found is forced to finish. Its callback then sees
            // the cleared flag and starts nothing new.
            foreach (DisplayManagement management in this.Comp.Managements)
            {
                if (management is Display旋转Manager)
                {
                    management.OnActionReached();
                    break;
                }
            }
        }
    }
}
