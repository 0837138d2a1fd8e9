/*
 * Runs timed animations on sprites. Each manager registers itself in its sprite's Managements list
 * when created. Each call to OnUpdateCore adds the shared ElapsedGameSeconds to Duration and lets
 * the subclass move scale, opacity or a counter until TotalSecond is reached. Completion removes
 * the manager, applies the subclass's final values and runs the callback, but only if the sprite
 * is still on the page it started on and is not disposed. The static time fields are shared by all
 * managers and must be set before updates run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Xna
{
    public abstract class ActionManagement
    {
        public static float TotalGameSeconds = 0;      // gameTime.TotalGameTime.TotalSeconds保存着所有秒的数量, 将其设为静态成员
        public static float ElapsedGameSeconds = 0;

        public Sprite Comp;
        protected PageBase ActionScreen;
        public float TotalSecond { get; protected set; }
        public float Duration = 0;
        public bool IsActionReached { get; private set; }
        event Action Callback;

        public ActionManagement(Sprite comp, float totalSecond, Action callback)
        {
            ActionScreen = comp.Page.Owner;

            Comp = comp;
            Callback = callback;
            // AddCore adds the manager without raising CollectionChanged.
            Comp.Managements.AddCore(this);
            this.TotalSecond = totalSecond;
        }

        // ActionManager的更新
        protected internal virtual void OnUpdateCore()
        {
            Duration += ElapsedGameSeconds;
            // On the frame that reaches the end, OnUpdate is not called here. OnActionReached
            // calls it once with IsActionReached already set, so subclasses snap to their end
            // values. A duration of 0 completes on the first update.
            if (Duration >= TotalSecond)
            {
                OnActionReached();
                return;
            }
            OnUpdate();
        }

        protected abstract void OnUpdate();

        public void OnActionReached()
        {
            // Public and idempotent, so it can also end an action early; a second call does
            // nothing.
            if (IsActionReached) return;

            IsActionReached = true; // 在Remove之前设置完，避免条件判断出错
            Comp.Managements.Remove(this);
            // 下列情形不算完成，不执行委托
            if (Comp.Page.Owner != ActionScreen) return;
            if (Comp.IsDisposed) return;
            OnUpdate();
            this.Callback.Call();
        }
    }

    // 缩放Manager
    public class Display缩放Manager : ActionManagement
    {
        float Step;

        public PointF beginScale = default(PointF), endScale = default(PointF);

        public Display缩放Manager(Sprite comp, float objScale, float duration, Action callback)
            : base(comp, duration, callback)
        {
            beginScale = new PointF(Comp.ScaleX, Comp.ScaleY);
            endScale = new PointF(objScale, objScale);
            // A linear rate per second: going from scale 1 to 2 over 0.5 s gives Step 2, so at
            // Duration 0.25 the scale is 1.5.
            Step = (objScale - Comp.Scale) / duration;
        }

        protected override void OnUpdate()
        {
            if (IsActionReached)
            {
                Comp.ScaleX = endScale.X;
                Comp.ScaleY = endScale.Y;
            }
            else
            {
                Comp.ScaleX = Step * Duration + beginScale.X;
                Comp.ScaleY = Step * Duration + beginScale.Y;
            }
        }

        public override string ToString()
        {
            return base.ToString() + ",Scale=" + (Comp.ScaleX == Comp.ScaleY ? Gbl.ToStr2(Comp.Scale) : "(" + Comp.ScaleX + "," + Comp.ScaleY + ")");
        }
    }

    // 渐显Manager
    public class Display渐显ManagerEx : ActionManagement
    {
        float SpeedA, CurrA;
        float From, To;

        public Display渐显ManagerEx(Sprite comp, float obj, float duration, Action callback)
            : this(comp, comp.Opacity, obj, duration, callback)
        {
        }

        public Display渐显ManagerEx(Sprite comp, float from, float to, float duration, Action callback)
            : base(comp, duration, callback)
        {
            // The start opacity is applied immediately, before the first update.
            comp.Opacity = From = from;
            To = to;
            CurrA = comp.Opacity;
            SpeedA = (to - from) / duration;
        }

        protected override void OnUpdate()
        {
            if (IsActionReached)
            {
                Comp.Opacity = To;
            }
            else
            {
                // Accumulates per frame rather than computing from Duration. Going from 0 to 1
                // over 2 s gives SpeedA 0.5, so a 0.1 s frame adds 0.05. The running value is
                // clamped to 0..1, while the final snap writes To without clamping.
                CurrA += SpeedA * ActionManagement.ElapsedGameSeconds;
                if (CurrA < 0) CurrA = 0;
                else if (CurrA > 1) CurrA = 1;
                Comp.Opacity = CurrA;
            }
        }

        public override string ToString()
        {
            return base.ToString() + ",Curr=" + CurrA;
        }
    }

    // 数字变化的Manager
    public class ChangingIntManager : ActionManagement
    {
        public int objValue;
        float currValue;
        public float StepPerSecond;
        TextBox text;

        public ChangingIntManager(TextBox text, int srcValue, int objValue, float duration, Action callback)
            : base(text, duration, callback)
        {
            this.text = text;
            this.objValue = objValue;
            currValue = (float)srcValue;
            // The rate is a float: going from 0 to 100 over 2 s gives 50 per second. Shown values
            // are truncated toward zero by the int cast, and the final update writes objValue
            // exactly.
            StepPerSecond = (objValue - srcValue) / duration;
        }

        protected override void OnUpdate()
        {
            if (IsActionReached)
            {
                text.Text = objValue.ToString();
            }
            else
            {
                currValue += StepPerSecond * ActionManagement.ElapsedGameSeconds;
                text.Text = ((int)currValue).ToString();
            }
        }

        public override string ToString()
        {
            return base.ToString() + ",duration=" + Gbl.ToStr2(Duration) + ",objValue=" + objValue + ",currValue=" + currValue;
        }
    }
}
