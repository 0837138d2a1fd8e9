/*
 * Animates WinForms layout changes: collapsing or expanding a SplitContainer panel, moving a
 * control, and sliding two sibling panels together. Each public method creates a private helper
 * whose constructor computes a per-tick step and a tick count, then starts a timer with a 40 ms
 * interval. Each tick adds the step to a float position and writes it to the control. The last
 * tick sets the final state, disposes the timer and runs the callback through Gbl.Call. Duration
 * is (distance + 200) / 1200 seconds, cut to 80% when Enlarger.True is set. Collapse restores the
 * splitter distance before hiding the panel, and Expand later reads that distance as its target.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
namespace BelsaVo.Wf
{
    public static class ControlAnimator
    {
        /// <summary>
        /// Frenq is 25 (1000 / 40), so the interval 1000 / Frenq is 40 and there are 25 ticks per
        /// second, matching the 25 used in every step calculation.
        /// </summary>
        private const int Frenq = 1000 / 40;
        public static void Collapse(SplitterPanel sp, Action callback = null)
        {
            new _Collapse(sp, callback);
        }
        public static void Expand(SplitterPanel sp, Action callback = null)
        {
            new _Expand(sp, callback);
        }
        public static void Move(Control ctrl, Point obj, Action callback)
        {
            new _Move(ctrl, obj, callback);
        }
        public static void SwapPanel(SiblingPanel panelActivate, SiblingPanel panelDeactivate, Action callback)
        {
            new _SwapPanel(panelActivate, panelDeactivate, callback);
        }
        class _Collapse
        {
            SplitContainer Sc; SplitterPanel Sp;
            float Delta, Curr; int Times; Timer Timer; int OrgSplitterDistance; Action Callback;
            public _Collapse(SplitterPanel sp, Action callback)
            {
                Sc = (SplitContainer)sp.Parent;
                Sp = sp;
                Callback = callback;
                Timer = new Timer(sp.GetPage());
                Timer.Interval = 1000 / Frenq;
                Timer.Tick += Timer_Tick;
                OrgSplitterDistance = Sc.SplitterDistance;          //原来的宽度
                // Example: a 400 px panel gives Seconds = 600 / 1200 = 0.5, Delta = 400 / 0.5 / 25
                // = 32 px per tick, and Times = 12. Even a zero-size panel gets int(200 / 1200 *
                // 25) = 4 ticks, or 3 with the 80% factor.
                float v = Sc.Orientation == Orientation.Horizontal ? sp.Height : sp.Width;
                float Seconds = (v + 200) / 1200;
                if (Enlarger.True)
                    Seconds *= 0.8f;
                Delta = v / Seconds / 25;
                Curr = Sc.SplitterDistance;
                // Shrinking Panel1 moves the splitter toward 0; shrinking Panel2 moves it toward
                // the far edge, so its Delta stays positive.
                if (sp == Sc.Panel1)
                    Delta = -Delta;
                Times = (int)(Seconds * 25);
                Timer.Start();
            }
            void Timer_Tick(object sender, EventArgs e)
            {
                // The final tick takes no step. It puts back the original distance and only then
                // collapses, so a later Expand restores this size.
                if (--Times <= 0)
                {
                    Timer.Stop(); Timer.Dispose();
                    Sc.SplitterDistance = OrgSplitterDistance;
                    if (Sp == Sc.Panel1)
                        Sc.Panel1Collapsed = true;
                    else
                        Sc.Panel2Collapsed = true;
                    Gbl.Call(Callback);
                    return;
                }
                Curr += Delta;
                Sc.SplitterDistance = Gbl.Round(Curr);
            }
        }
        class _Expand
        {
            SplitContainer Sc; SplitterPanel Sp;
            float Delta, Curr; int Times; Timer Timer; int ObjSplitterDistance; Action Callback;
            public _Expand(SplitterPanel sp, Action callback)
            {
                Sc = (SplitContainer)sp.Parent;
                Sp = sp;
                Callback = callback;
                Timer = new Timer(sp.GetPage());
                Timer.Interval = 1000 / Frenq;
                Timer.Tick += Timer_Tick;
                // Exactly one panel must be collapsed, or this throws. Uncollapsing first lets the
                // restored splitter distance be read as the target.
                if (Sc.Panel1Collapsed) Sc.Panel1Collapsed = false;
                else if (Sc.Panel2Collapsed) Sc.Panel2Collapsed = false;
                else throw Gbl.Exception();
                ObjSplitterDistance = Sc.SplitterDistance;          //目标的宽度
                float v = Sc.Orientation == Orientation.Horizontal ? sp.Height : sp.Width;
                // The splitter jumps to the edge so the panel starts at zero size and grows: 0 for
                // Panel1, full height or width for Panel2, where Delta is negated to move back
                // inward.
                Sc.SplitterDistance = Sp == Sc.Panel1 ? 0 : Sc.Orientation == Orientation.Horizontal ? Sc.Height : Sc.Width;
                float Seconds = (v + 200) / 1200;
                if (Enlarger.True)
                    Seconds *= 0.8f;
                Delta = v / Seconds / 25;
                Curr = Sc.SplitterDistance;
                if (sp == Sc.Panel2)
                    Delta = -Delta;
                Times = (int)(Seconds * 25);
                Timer.Start();
            }
            void Timer_Tick(object sender, EventArgs e)
            {
                if (--Times <= 0)
                {
                    Timer.Stop(); Timer.Dispose();
                    // Setting the exact target absorbs any drift from the float steps.
                    Sc.SplitterDistance = ObjSplitterDistance;
                    Gbl.Call(Callback);
                    return;
                }
                Curr += Delta;
                Sc.SplitterDistance = Gbl.Round(Curr);
            }
        }
        class _Move
        {
            Control Ctrl;
            Point Obj;
            PointF Delta, Curr;
            int Times;
            Timer Timer;
            Action Callback;
            public _Move(Control ctrl, Point obj, Action callback)
            {
                Ctrl = ctrl; Obj = obj; Callback = callback;
                Curr = new PointF(ctrl.Left, ctrl.Top);
                Times = GetTimes(ctrl, obj, out Delta);
                PageService page = ctrl.GetPage();
                Timer = new Timer(page);
                Timer.Interval = 1000 / Frenq;
                Timer.Tick += Timer_Tick;
                Timer.Start();
            }
            void Timer_Tick(object sender, EventArgs e)
            {
                if (--Times <= 0)
                {
                    Timer.Stop(); Timer.Dispose();
                    Ctrl.Location = new Point(Obj.X, Obj.Y);
                    Gbl.Call(Callback);
                    return;
                }
                Curr = new PointF(Curr.X + Delta.X, Curr.Y + Delta.Y);
                // Curr keeps the fractional position; Location is truncated on each tick and made
                // exact on the last one.
                Ctrl.Location = new Point((int)Curr.X, (int)Curr.Y);
            }
            int GetTimes(Control c, Point obj, out PointF delta)
            {
                // Straight-line distance sets the duration. Example: from (0,0) to (600,800), dis
                // = 1000, Seconds = 1, delta = (24,32) per tick, and Times = 25.
                float dis = (float)Math.Sqrt((obj.X - c.Left) * (obj.X - c.Left) + (obj.Y - c.Top) * (obj.Y - c.Top));
                float Seconds = (dis + 200) / 1200;
                if (Enlarger.True)
                    Seconds *= 0.8f;
                delta = new PointF((obj.X - c.Left) / Seconds / 25, (obj.Y - c.Top) / Seconds / 25);
                return (int)(Seconds * 25);
            }
        }
        class _SwapPanel
        {
            SiblingPanel panelNew;
            SiblingPanel panelOld;
            Point Obj;
            PointF Delta, Curr, Curr2;
            int Times;
            Timer Timer;
            Action Callback;
            /// <summary>
            /// Both panels move by the same step each tick, and at the end both are placed at the
            /// old panel's starting location.
            /// </summary>
            public _SwapPanel(SiblingPanel panelActivate, SiblingPanel panelDeactivate, Action callback)
            {
                panelNew = panelActivate; panelOld = panelDeactivate; Callback = callback;
                Obj = panelOld.Location;
                Curr = new PointF(panelActivate.Left, panelActivate.Top);
                Curr2 = new PointF(panelDeactivate.Left, panelDeactivate.Top);
                Times = GetTimes(panelActivate, Point.Empty, out Delta);
                PageService page = panelActivate.ParentForm.GetPage();
                Timer = new Timer(page);
                Timer.Interval = 1000 / Frenq;
                Timer.Tick += Timer_Tick;
                Timer.Start();
            }
            void Timer_Tick(object sender, EventArgs e)
            {
                if (--Times <= 0)
                {
                    Timer.Stop(); Timer.Dispose();
                    panelNew.Location = Obj;
                    panelOld.Location = Obj;
                    Gbl.Call(Callback);
                    return;
                }
                Curr = new PointF(Curr.X + Delta.X, Curr.Y + Delta.Y);
                panelNew.Location = new Point((int)Curr.X, (int)Curr.Y);
                Curr2 = new PointF(Curr2.X + Delta.X, Curr2.Y + Delta.Y);
                panelOld.Location = new Point((int)Curr2.X, (int)Curr2.Y);
            }
            int GetTimes(Control c, Point obj, out PointF delta)
            {
                // Same arithmetic as _Move.GetTimes, but obj is Point.Empty here, so the distance
                // runs from the new panel's location to the origin.
                float dis = (float)Math.Sqrt((obj.X - c.Left) * (obj.X - c.Left) + (obj.Y - c.Top) * (obj.Y - c.Top));
                float Seconds = (dis + 200) / 1200;
                if (Enlarger.True)
                    Seconds *= 0.8f;
                delta = new PointF((obj.X - c.Left) / Seconds / 25, (obj.Y - c.Top) / Seconds / 25);
                return (int)(Seconds * 25);
            }
        }
    }
}
