/*
 * Implements the navigation bar under the board: previous and next buttons, a progress track with
 * a draggable slider, and fields for the current and total move. SetGame subscribes to the game's
 * node and list events, so Value and Maximum track the position along the main line and the slider
 * sits proportionally on the track. Update polls button states every frame to start either a
 * slider drag or a held step button. MainForm_MouseMove then turns cursor motion into game moves
 * or into a choice from triggerList. Releasing the mouse ends both modes and snaps the slider back
 * to Value.
 */
using System;

using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using BelsaVo.Xna;
using System.Windows.Forms;
using System.Linq;

namespace BelsaVo.Xna.Wn.SgfPlayPage
{
    /// <summary>
    /// Canvas - 导航栏
    /// </summary>
    public partial class Layout : WnPageBase, IInitializeItems
    {
        public class 导航栏Canvas : Canvas, ISetGame, IInitializeItems
        {
            /// <summary>
            /// Position along the main line, kept between 0 and Maximum by the Value setter.
            /// </summary>
            private int val;
            public Sprite z导航栏背景;
            public Sprite z进度条;
            public Button z滑块;
            public Sprite z手数符号;
            public TextBox z当前手数;
            public TextBox z总手数;
            public Button z下一手;
            public Button z前一手;
            public int Maximum { get; set; }
            public Game Game { get; private set; }
            public int Value
            {
                get { return val; }
                set
                {
                    // The equality test uses the unclamped value. With Maximum 100, setting 150
                    // stores 100, and setting 150 again clamps again and repositions again.
                    if (val == value)
                        return;

                    val = Math.Max(0, Math.Min(Maximum, value));
                    // The reposition is skipped during a drag, so the slider stays where the
                    // cursor put it.
                    重新计算滑块位置();
                }
            }

            public override void Construct(Sprite cntr, PnxElm e)
            {
                base.Construct(cntr, e);

                // The slider starts at the track's left end, which matches a Value of 0.
                z滑块.X = z进度条.X;
                z前一手.Enabled = false;
                // The guards make a click at either end of the game do nothing.
                z下一手.Click += (a) => { if (Game.HasNext) Game.MoveNext(); };
                z前一手.Click += (a) => { if (Game.Current.Prev != null) Game.MovePrev(); };

                Gbl.MainForm.MouseMove += new MouseEventHandler(MainForm_MouseMove);
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler added above.
                this.Disposed += (a, b) => { Gbl.MainForm.MouseMove -= new MouseEventHandler(MainForm_MouseMove); };
            }

            public void SetGame(Game game)
            {
                Game = game;
                // Value is reset before Maximum is taken from the new game's node count.
                Value = 0;
                Maximum = game.NodeCount;

                Game.CurrentChanged += new Action<CurrentChangedType, GameNode, GameNode>(Game_CurrentChanged);
                Game.ListChanged += new Action<ListChangedType,GameNode>(Game_ListChanged);
            }

            public void InitializeItems()
            {
                z导航栏背景 = Invoker.Create<Sprite>(this, Elm.Child("导航栏背景"));
                z进度条 = Invoker.Create<Sprite>(this, Elm.Child("进度条"));
                z滑块 = Invoker.Create<Button>(this, Elm.Child("滑块"));
                z手数符号 = Invoker.Create<Sprite>(this, Elm.Child("手数符号"));
                z当前手数 = Invoker.Create<TextBox>(this, Elm.Child("当前手数"));
                z总手数 = Invoker.Create<TextBox>(this, Elm.Child("总手数"));
                z下一手 = Invoker.Create<Button>(this, Elm.Child("下一手"));
                z前一手 = Invoker.Create<Button>(this, Elm.Child("前一手"));
            }

            #region 滑块

            private bool InternalScrolling;
            private float last;
            private float minScrollX { get { return this.z进度条.X; } }
            private float maxScrollX { get { return this.z进度条.X + this.z进度条.Width - this.z滑块.Width; } }
            private float ScrollWidth { get { return this.z进度条.Width - this.z滑块.Width; } }

            void 重新计算滑块位置()
            {
                if (InternalScrolling)
                    return;

                // Example: Value 50, Maximum 200, a 400-wide track and a 100-wide slider give a
                // ScrollWidth of 300 and an offset of 75. A Maximum of 0 keeps the slider at the
                // left end.
                this.z滑块.X = this.z进度条.X + ((Maximum == 0) ? 0 : (float)Value / Maximum * ScrollWidth);
            }

            void Game_ListChanged(ListChangedType type, GameNode node)
            {
                // Drags and changes inside variations leave the main-line counters untouched.
                if (InternalScrolling || (node != null && node.InVariation))
                    return;

                if (type == ListChangedType.Remove)
                {
                    // When Value is at the end, it steps back first so that it stays within the
                    // smaller Maximum. For example, Value 10 with Maximum 10 becomes 9 with 9.
                    if (Value == Maximum)
                        Value -= 1;
                    Maximum -= 1;
                    重新计算滑块位置();
                    return;
                }
                if (type == ListChangedType.AddNew)
                {
                    Maximum += 1;
                    重新计算滑块位置();
                    return;
                }
            }
            void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode node)
            {
                // The whole bar is disabled while the current node lies in a variation.
                this.Enabled = !node.InVariation;
                z下一手.Enabled = Game.HasNext;
                z前一手.Enabled = !Game.Current.IsRoot;

                if (InternalScrolling || node.InVariation)
                    return;

                if (type == CurrentChangedType.Character)
                {
                    // A Character change rebuilds both counters from the game. Value becomes the
                    // number of nodes from the current node back to the start.
                    Maximum = Game.NodeCount;
                    Value = Game.Current.CurrentAndPrevList.Count();
                    return;
                }
                if (type == CurrentChangedType.Child)
                {
                    // A move to a child advances Value by one, unless it is already at Maximum.
                    if (Value < Maximum)
                    {
                        Value += 1;
                        return;
                    }
                }
                else if (node.Nexts.IndexOf(old) == 0 || node.Next == null)
                {
                    // For other change types, Value drops by one when the old node was the first
                    // of the new node's next nodes, or when the new node has no next node.
                    Value -= 1;
                    return;
                }
            }

            void MainForm_MouseMove(object sender, MouseEventArgs e)
            {
                if (InternalScrolling)
                {
                    // Moves the slider by the cursor's travel since the press; last and current
                    // hold the slider X and the cursor X that Update recorded.
                    float x = last + e.X - current;
                    if (x < minScrollX)
                        x = minScrollX;
                    else if (x > maxScrollX)
                        x = maxScrollX;
                    this.z滑块.X = x;
                    int value = Value;
                    // Maps the slider position back to a move index, with truncation. For example,
                    // 50 pixels into a ScrollWidth of 200 with Maximum 100 gives 25.
                    Value = (int)((this.z滑块.X - this.z进度条.X) / ScrollWidth * Maximum);
                    int i = Value - value;

                    // Steps the game one move at a time to cover the difference, so going from 20
                    // to 25 makes five MoveNext calls. Because InternalScrolling is set,
                    // Game_CurrentChanged skips the counters and Value is not bumped a second
                    // time.
                    while (i != 0)
                    {
                        if (i > 0)
                        {
                            i--;
                            if (Game.HasNext)
                                Game.MoveNext();
                        }
                        else
                        {
                            i++;
                            if (Game.Current.Prev != null)
                                Game.MovePrev();
                        }
                    }
                    return;
                }

                if (isPlaying)
                {
                    // Every 10 pixels of horizontal travel from the press shifts the choice by one
                    // entry. Example: press at 100, cursor at 135, and interval 1 sits at index 2,
                    // so index 5 gives 0.3. On the previous button the shift is reversed and
                    // clamped: index -1 becomes 0, giving 2.5.
                    int i = (e.X - current) / 10;
                    int this_i = triggerList.IndexOf(interval);
                    i = 前一手 ? this_i - i : this_i + i;
                    if (i < 0)
                        i = 0;
                    else if (i > triggerList.Length - 1)
                        i = triggerList.Length - 1;
                    interval = triggerList[i];
                }
            }
            #endregion

            #region Update

            double interval = 1;
            /// <summary>
            /// Values chosen by dragging while a step button is held. The reset value 1 sits at
            /// index 2.
            /// </summary>
            double[] triggerList = new double[] { 2.5, 1.5, 1, 0.6, 0.4, 0.3, 0.15 };
            int current;
            bool isPlaying;
            bool 前一手;

            public override void Update()
            {
                base.Update();
                // The checks run in order each frame, so a slider press takes precedence over a
                // button press. While one control is held, the other two stop reacting.
                if (this.z滑块.ButtonStatus == BtnState.MouseDown)
                {
                    InternalScrolling = true;
                    this.z下一手.SupportUI = this.z前一手.SupportUI = false;
                    last = z滑块.X;
                    // Start points that MainForm_MouseMove uses to compute the drag offset.
                    current = Cursor.X;
                }
                else if (this.z下一手.ButtonStatus == BtnState.MouseDown)
                {
                    this.z滑块.SupportUI = this.z前一手.SupportUI = false;
                    isPlaying = true;
                    current = Cursor.X;
                }
                else if (this.z前一手.ButtonStatus == BtnState.MouseDown)
                {
                    前一手 = true;
                    this.z滑块.SupportUI = this.z下一手.SupportUI = false;
                    isPlaying = true;
                    current = Cursor.X;
                }
                else if (!Cursor.IsPressed)
                {
                    // Once the mouse is up, both modes end, the slider snaps to the position
                    // computed from Value, the interval resets, and all three controls react
                    // again.
                    InternalScrolling = false;
                    isPlaying = false;
                    重新计算滑块位置();
                    interval = 1;
                    前一手 = false;

                    this.z滑块.SupportUI = this.z下一手.SupportUI = this.z前一手.SupportUI = true;
                }

                if (z滑块.MouseOn && Tips.Current != null)
                {
                    // While the cursor hovers over the slider, the tip shows the current Value.
                    Tips.Current["标题"].Text = Value.ToString();
                }
            }
            #endregion
        }
    }
}
