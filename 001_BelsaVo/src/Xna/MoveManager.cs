/*
 * Moves a Sprite toward a target point over game time, and each class here decides how that motion
 * is shaped. The ActionManagement subclasses share one pattern: the constructor works out
 * per-second steps, acceleration and sometimes the total time, then OnUpdate advances Comp by
 * ElapsedGameSeconds each frame until IsActionReached and then sets it exactly on the target.
 * MoveManager moves in a straight line at constant speed, MoveManagerAcce accelerates along the
 * line, MoveManager自由落体 accelerates vertically only, and Display移动Manager slides a sprite in by
 * its own width or height. The two LoopMoveManager classes keep a sprite moving back and forth by
 * chaining Comp.MoveTo calls through their own callbacks.
 */
using System;
using System.Drawing;

namespace BelsaVo.Xna {
    public class MoveManager : ActionManagement {
        #region 成员变量
        public PointF objPoint; //目标位置
        float stepX;
        float stepY; //每秒的位移量
        #endregion

        #region 构造方法
        /// <summary>
        /// Builds a move from config attributes. V2_From, if present, is applied to comp first, so
        /// a V2_Relative offset is measured from that new start. A Velocity attribute selects
        /// accelerated motion; otherwise Duration gives constant speed.
        /// </summary>
        public static ActionManagement Create(Sprite comp, PageConfigElm e, Action callback) {
            if (e.HasAttr("V2_From")) {
                comp.V2 = e.PointF("V2_From");
            }
            PointF relative = e.PointF("V2_Relative");
            // An absolute V2 wins over V2_Relative; with relative (10,-5) and comp at (100,100)
            // the target is (110,95).
            PointF obj = e.HasAttr("V2") ? e.V2 : new PointF(comp.X + relative.X, comp.Y + relative.Y);
            if (e.HasAttr("Velocity")) {
                float accele = e.Float("Accelerate");
                return new MoveManagerAcce(comp, obj, e.Float("Velocity"), accele, callback);
            } else {
                return new MoveManager(comp, obj, e.Float("Duration"), callback);
            }
        }
        public MoveManager(Sprite comp, PointF obj, float duration, Action callback) : base(comp, duration, callback) {
            objPoint = obj;
            // Per-second step, e.g. X from 0 to 300 over 2 seconds gives 150 per second.
            stepX = (obj.X - comp.X) / duration;
            stepY = (obj.Y - comp.Y) / duration;
        }
        public MoveManager(Sprite comp, PointF from, PointF to, float duration, Action callback) : base(comp, duration, callback) {
            // The start is applied before the steps are computed, so the steps measure from
            // `from`.
            comp.V2 = from;
            objPoint = to;
            stepX = (to.X - comp.X) / duration;
            stepY = (to.Y - comp.Y) / duration;
        }
        #endregion

        protected override void OnUpdate() {
            if (IsActionReached) {
                // On arrival the target is snapped with its coordinates truncated to whole
                // numbers, which removes the drift left by per-frame steps.
                Comp.V2 = new PointF((int) objPoint.X, (int) objPoint.Y);
            } else {
                Comp.X += (float) (stepX * ElapsedGameSeconds);
                Comp.Y += (float) (stepY * ElapsedGameSeconds);
            }
        }
    }
    public class MoveManagerAcce : ActionManagement {
        #region 构造方法
        /// <summary>加速度运动。</summary>
        /// <param name="velocity">初始速度</param>
        /// <param name="accelerator">加速度,加速度＞0时表示向obj加速运动；加速度＜0时表示向obj减速运动</param>        
        public MoveManagerAcce(Sprite comp, PointF from, PointF obj, float velocity, float accelerator, Action callback)
            : base(comp, float.MaxValue, callback) {
            comp.V2 = from;
            objPoint = obj;
            // A horizontal path is handled apart because the slope k below divides by the Y
            // difference.
            if (obj.Y == from.Y) {
                stepPerSecond.X = velocity;
                Accelerator.X = Math.Abs(accelerator);
                if (obj.X < from.X) { stepPerSecond.X = -stepPerSecond.X; }
                // The acceleration points toward obj when accelerator > 0 and away when < 0. For
                // example, with a positive accelerator and a target to the left, the comparison is
                // false != true, so X is negated to point left.
                if (accelerator < 0 != obj.X < from.X) { Accelerator.X = -Accelerator.X; }
            } else {
                // The speed is split along the line with k = dx/dy: vy = v/√(k²+1), vx =
                // √(v²-vy²). For a vertical path, k = 0 gives vy = v and vx = 0. The signs are
                // then set from the direction.
                float k = (obj.X - from.X) / (obj.Y - from.Y);
                stepPerSecond.Y = (float) Math.Sqrt((velocity * velocity) / (k * k + 1));
                stepPerSecond.X = (float) Math.Sqrt(velocity * velocity - stepPerSecond.Y * stepPerSecond.Y);
                if (obj.X < from.X) { stepPerSecond.X = -stepPerSecond.X; }
                if (obj.Y < from.Y) { stepPerSecond.Y = -stepPerSecond.Y; }

                Accelerator.Y = (float) Math.Sqrt((accelerator * accelerator) / (k * k + 1));
                Accelerator.X = (float) Math.Sqrt(accelerator * accelerator - Accelerator.Y * Accelerator.Y);
                if (accelerator < 0 != obj.X < from.X) { Accelerator.X = -Accelerator.X; }
                if (accelerator < 0 != obj.Y < from.Y) { Accelerator.Y = -Accelerator.Y; }
            }

            // TotalSecond solves d = v·t + a·t²/2, that is a·t² + 2v·t - 2d = 0, taking the
            // positive root. With v=100, a=50, d=150: root = 100000, t ≈ (316.2 - 200)/100 ≈ 1.16
            // s.
            float distance = (float) Math.Sqrt((obj.X - from.X) * (obj.X - from.X) + (obj.Y - from.Y) * (obj.Y - from.Y));
            if (accelerator == 0) {
                TotalSecond = distance / velocity;
            } else {
                float root = 4 * velocity * velocity + 8 * accelerator * distance;
                // A negative discriminant means the deceleration stops the sprite before it covers
                // the distance, e.g. v=100, a=-50, d=200 gives -40000.
                if (root < 0) { throw new Exception(); }
                float b4ac = (float) Math.Sqrt(root);
                TotalSecond = (b4ac - 2 * velocity) / (2 * accelerator);
            }
        }
        public MoveManagerAcce(Sprite comp, PointF obj, float velocity, float accelerator, Action callback)
            : this(comp, comp.V2, obj, velocity, accelerator, callback) {
        }
        #endregion

        public PointF objPoint; //目标位置
        PointF stepPerSecond; //每秒的位移量
        PointF Accelerator; //加速度

        protected override void OnUpdate() {
            if (IsActionReached) {
                Comp.X = objPoint.X;
                Comp.Y = objPoint.Y;
            } else {
                // The position uses v·t + a·t²/2 before the velocity is updated, so a constant
                // acceleration gives the same result whatever the frame length.
                Comp.X += stepPerSecond.X * ElapsedGameSeconds + Accelerator.X * ElapsedGameSeconds * ElapsedGameSeconds / 2;
                Comp.Y += stepPerSecond.Y * ElapsedGameSeconds + Accelerator.Y * ElapsedGameSeconds * ElapsedGameSeconds / 2;

                stepPerSecond.X += Accelerator.X * ElapsedGameSeconds;
                stepPerSecond.Y += Accelerator.Y * ElapsedGameSeconds;
            }
        }
        public override string ToString() {
            return base.ToString() + ",duration=" + Gbl.ToStr2(Duration) + ",objPoint=" + Gbl.ToString2(objPoint);
        }
    }
    public class MoveManager自由落体 : ActionManagement {
        #region 构造方法
        public MoveManager自由落体(Sprite comp, PointF from, PointF obj, float startVelY, float acceleratorY, Action callback)
            : base(comp, float.MaxValue, callback) {
            comp.V2 = from;
            objPoint = obj;
            Accelerator = new PointF(0, acceleratorY);
            stepPerSecond = new PointF(0, startVelY);

            // Solves dy = v0·t + a·t²/2 for the vertical leg. From Y=0 to 100 with v0=0 and a=200:
            // √160000 = 400, so t = 400/400 = 1 s.
            float rad4ac = 4 * startVelY * startVelY + 4 * acceleratorY * 2 * (obj.Y - from.Y);
            if (rad4ac < 0) { throw new Exception("非法初速度！"); } else if (rad4ac != 0) { rad4ac = (float) Math.Sqrt(rad4ac); }
            // For a target above the start, the negative root picks the first crossing. From 100
            // to 0 with v0=-300 and a=200, t ≈ (600 - 447.2)/400 ≈ 0.38 s.
            if (obj.Y < from.Y) { rad4ac = -rad4ac; }
            TotalSecond = (-2 * startVelY + rad4ac) / (2 * acceleratorY);
            // A constant horizontal speed makes X arrive at the same time as Y.
            stepPerSecond.X = (obj.X - from.X) / TotalSecond;
        }
        #endregion

        public PointF objPoint; //目标位置
        PointF stepPerSecond; //每秒的位移量
        PointF Accelerator; //加速度

        protected override void OnUpdate() {
            if (IsActionReached) {
                Comp.V2 = objPoint;
            } else {
                Comp.X += stepPerSecond.X * ElapsedGameSeconds + Accelerator.X * ElapsedGameSeconds * ElapsedGameSeconds / 2;
                Comp.Y += stepPerSecond.Y * ElapsedGameSeconds + Accelerator.Y * ElapsedGameSeconds * ElapsedGameSeconds / 2;

                stepPerSecond.X += Accelerator.X * ElapsedGameSeconds;
                stepPerSecond.Y += Accelerator.Y * ElapsedGameSeconds;
            }
        }
    }
    public class LoopMoveManagerHorizental {
        Sprite Comp;
        float Delta;
        float Duration;
        /// <summary>
        /// Starts as 向右 so that the first Run flips it and the first leg goes left by Delta.
        /// </summary>
        string Action = "向右";
        public LoopMoveManagerHorizental(Sprite comp, float deltaX, float duration, Action callback) {
            this.Comp = comp;
            this.Delta = deltaX;
            this.Duration = duration;
            Run();
        }
        private void Run() {
            Action = Action == "向左" ? "向右" : "向左";
            PointF obj = new PointF(Action == "向左" ? Comp.X - Delta : Comp.X + Delta, Comp.Y);
            // Run is passed as the MoveTo callback, so each finished leg starts the next leg from
            // wherever the sprite is at that moment.
            Comp.MoveTo(obj, Duration, Run);
        }
    }
    public class LoopMoveManagerVertical {
        Sprite Comp;
        public float Delta;
        /// <summary>
        /// These are public and are read again on every leg, so changes apply from the next leg on.
        /// </summary>
        public float Duration;
        string Action = "向下";
        public LoopMoveManagerVertical(Sprite comp, float deltaY, float duration) {
            this.Comp = comp;
            this.Delta = deltaY;
            this.Duration = duration;
            Run();
        }
        private void Run() {
            Action = Action == "向上" ? "向下" : "向上";
            // The first leg adds Delta to Y and the next subtracts it, and the legs keep
            // alternating.
            PointF obj = new PointF(Comp.X, Action == "向上" ? Comp.Y + Delta : Comp.Y - Delta);
            Comp.MoveTo(obj, Duration, Run);
        }
    }
    public class Display移动Manager : ActionManagement {
        Display移动Type Type;
        public Display移动Manager(Sprite comp, Display移动Type type, float duration, Action callback)
            : base(comp, duration, callback) {
            Type = type;
            // The current position is kept as the end point, and the sprite is then pushed one
            // full height or width back so that it slides into place.
            objPoint = comp.V2;
            switch (type) {
                case Display移动Type.向下移动:
                    // Per-second speed covering the full height; Height 60 over 0.5 s gives 120
                    // per second.
                    objSpeed = Comp.Height / duration;
                    comp.Y -= comp.Height;
                    break;
                case Display移动Type.向上移动:
                    objSpeed = Comp.Height / duration;
                    comp.Y += comp.Height;
                    break;
                case Display移动Type.向右移动:
                    objSpeed = comp.Width / duration;
                    comp.X -= comp.Width;
                    break;
                case Display移动Type.向左移动:
                    objSpeed = comp.Width / duration;
                    comp.X += comp.Width;
                    break;
                default: throw new Exception();
            }
        }
        float objSpeed;       //未来要移动的绝对数值。
        PointF objPoint;
        protected override void OnUpdate() {
            if (IsActionReached) {
                Comp.X = objPoint.X;
                Comp.Y = objPoint.Y;
            } else {
                // The offset for this frame is speed × elapsed seconds, applied in the direction
                // chosen by Type.
                float delta = (float) (ElapsedGameSeconds * objSpeed);
                switch (Type) {
                    case Display移动Type.向下移动:
                        Comp.Y += delta;
                        break;
                    case Display移动Type.向上移动:
                        Comp.Y -= delta;
                        break;
                    case Display移动Type.向右移动:
                        Comp.X += delta;
                        break;
                    case Display移动Type.向左移动:
                        Comp.X -= delta;
                        break;
                }
            }
        }
    }
}
