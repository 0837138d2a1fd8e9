/*
 * Mirrors a game's current node onto separate stone, mark, freehand and picture canvases, and
 * turns mouse input into moves, setup stones and marks. One of three SetGame entry points binds a
 * game, sizes the board and subscribes to the game's change events. Game_CurrentChanged rebuilds
 * every canvas, Game_CurrentPropertyChanged refreshes only the affected layer, and
 * Game_StatusChanged swaps the sprite that follows the cursor. Clicks go through OnClick, either
 * to an external ClickOnPoint handler or to the default handler, which dispatches on the game's
 * main state. Drag-based area marks and freehand strokes use raw mouse events of the parent panel,
 * hooked at runtime on Load; the down, move and up handlers share the From/To anchors, the preview
 * sprite and the stroke point list.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelsaVo.Wf;
using BelsaVo.Wf.Sp;
using BelsaVo.Wq.Wd;
using BelsaVo.Wq.Wp;
using TextBox = BelsaVo.Wf.Sp.TextBox;

namespace BelsaVo.Wq
{
    /// <summary>
    /// Game must be assigned through one of the SetGame methods before Board or any event handler
    /// is used, because Board reads Game.Board.
    /// </summary>
    public class WqBoard : WqBoardBase, BelsaVo.Wq.Wd.ISetGame, BelsaVo.Wq.Wp.ISetGame, ISetCourse, IClick, IHumanPlayerContainer
    {
        /// <summary>
        /// Only records a SpriteData built from the element; the canvas argument is not used here.
        /// </summary>
        public override void Construct(Canvas cntr, PnxElm e)
        {
            CurrentSprite = new SpriteData(e);
        }



        public WqBoard(bool useDuiyiBackground = true)
            : base(useDuiyiBackground)
        {
            // When Gbl.RunTime is false, a fresh Wd game is created and initialized, so the board
            // has something to draw without a SetGame call.
            if (!Gbl.RunTime)
            {
                Game = new BelsaVo.Wq.Wd.Game();
                ((BelsaVo.Wq.Wd.Game)Game).Initialize();
            }

            // The cursor square uses this board as its container and stays hidden until
            // Game_StatusChanged decides it should show.
            CurrentPos = Wf.Sp.Invoker.Create<CurrentPosComponent>(this, null);
            CurrentPos.Visible = false;

            // The mouse hooks need ParentPanel, so they are attached only once the board is loaded
            // at runtime.
            Loaded += aq =>
            {
                if (Gbl.RunTime)
                {
                    操作特殊标记();
                }
            };
        }



        #region ISetGame_WP Members

        /// <summary>
        /// A read-only game is initialized with the region from Calc有效区域 instead of the full board;
        /// an editable one uses the whole board size.
        /// </summary>
        void BelsaVo.Wq.Wp.ISetGame.SetGame(BelsaVo.Wq.Wp.Game game)
        {
            Game = game;
            if (Game.ReadOnly)
            {
                Initialize(Game.BoardSize, game.Calc有效区域());
            }
            else
            {
                Initialize(Game.BoardSize);
            }

            // All three game types attach the same three handlers, so the canvas refresh logic
            // below is shared by all of them.
            Game.CurrentChanged += Game_CurrentChanged;
            Game.CurrentPropertyChanged += Game_CurrentPropertyChanged;
            Game.StatusChanged += Game_StatusChanged;
        }

        #endregion

        #region ISetGame_WD Members

        void BelsaVo.Wq.Wd.ISetGame.SetGame(BelsaVo.Wq.Wd.Game game)
        {
            Game = game;
            Initialize(game.BoardSize);

            Game.CurrentChanged += Game_CurrentChanged;
            Game.CurrentPropertyChanged += Game_CurrentPropertyChanged;
            Game.StatusChanged += Game_StatusChanged;

            // Territory events exist only when a GameManager is present.
            // TerritoryInfo_TerritoryChanged relies on this when it casts Game to the Wd type.
            if (game.GameManager != null)
            {
                // 地域显示方式切换 
                game.GameManager.ComputerAI.Territory.Is显示地域方式Changed += On显示地域方式Changed;
                game.GameManager.ComputerAI.Territory.TerritoryChanged += TerritoryInfo_TerritoryChanged;
            }
        }

        #endregion

        #region ISetCourse Members

        void ISetCourse.SetGame(Course game)
        {
            Game = game;
            Initialize(game.BoardSize);
            Game.CurrentChanged += Game_CurrentChanged;
            Game.CurrentPropertyChanged += Game_CurrentPropertyChanged;
            Game.StatusChanged += Game_StatusChanged;
        }

        #endregion


        /// <summary>
        /// The territory canvas is always cleared first, so turning the display flag off hides the
        /// old territory on the next change. Marks are redrawn only while Is显示地域方式 is true.
        /// </summary>
        void TerritoryInfo_TerritoryChanged(TerrInfo tm)
        {
            ClearTerritoryCanvas();
            if (((BelsaVo.Wq.Wd.Game)Game).GameManager.ComputerAI.Territory.Is显示地域方式)
            {
                foreach (MarkItem mi in tm)
                {
                    AddMarkToTerrotory(mi.Key, mi.Xy);
                }
                Console.WriteLine("计算地域到Canvas done");
            }
        }

        /// <summary>
        /// Any status change discards the cursor-attached sprite and repaints the cursor square. In
        /// edit mode it then builds a new sprite for the chosen setup or mark tool.
        /// </summary>
        void Game_StatusChanged(GameState status)
        {
            if (光标附带标记 != null)
            {
                光标附带标记.Dispose();
                光标附带标记 = null;
            }

            CurrentPos.Inva();

            // Stones and face marks take their element from this board's element, the other marks
            // from the mark root, and label tools take text instead. At most one of e and mark
            // ends up set.
            if (Game.MainStatus == GameMainState.Edit)
            {
                PnxElm e = null;
                string mark = null;
                switch (status)
                {
                    case GameState.Edit_Setup_Black:
                        e = Elm.Child("黑子");
                        break;
                    case GameState.Edit_Setup_White:
                        e = Elm.Child("白子");
                        break;

                    case GameState.Edit_Mark_TR:
                        e = MarkPnxItem.Root.Child("三角形");
                        break;
                    case GameState.Edit_Mark_SQ:
                        e = MarkPnxItem.Root.Child("方形");
                        break;
                    case GameState.Edit_Mark_CR:
                        e = MarkPnxItem.Root.Child("圆形");
                        break;
                    case GameState.Edit_Mark_MA:
                        e = MarkPnxItem.Root.Child("交叉");
                        break;
                    case GameState.Edit_Mark_DIAMOND:
                        e = MarkPnxItem.Root.Child("菱形");
                        break;
                    case GameState.Edit_Mark_STAR:
                        e = MarkPnxItem.Root.Child("五角星");
                        break;
                    case GameState.Edit_Mark_FORBID:
                        e = MarkPnxItem.Root.Child("禁止");
                        break;
                    case GameState.Edit_Mark_TB:
                        e = MarkPnxItem.Root.Child("黑旗");
                        break;
                    case GameState.Edit_Mark_TW:
                        e = MarkPnxItem.Root.Child("白旗");
                        break;
                    case GameState.Edit_Mark_FRAME:
                        e = MarkPnxItem.Root.Child("边框");
                        break;
                    case GameState.Edit_Mark_GLAD:
                        e = Elm.Child("黑子高兴");
                        break;
                    case GameState.Edit_Mark_NORMAL:
                        e = Elm.Child("黑子正常");
                        break;
                    case GameState.Edit_Mark_SAD:
                        e = Elm.Child("黑子哀伤");
                        break;
                    case GameState.Edit_Mark_Text:
                        // Cancelling the text prompt returns null, which drops the status back to
                        // plain Edit instead of keeping a text tool that has no text.
                        if ((mark = CurrentMarkText = InputCurrentMarkText()) == null)
                        {
                            Game.Status = GameState.Edit;
                        }
                        break;
                    case GameState.Edit_Mark_ABC:
                        // ABC and 123 tools show the label the next click would place, taken from
                        // the current node's marks.
                        mark = Game.Current.Marks.NextABCChar;
                        break;
                    case GameState.Edit_Mark_123:
                        mark = Game.Current.Marks.Next123Num;
                        break;

                    case GameState.Edit_Mark_AR:
                        e = MarkPnxItem.Root.Child("短箭头");
                        break;
                    case GameState.Edit_Mark_LN:
                        e = MarkPnxItem.Root.Child("短线条");
                        break;
                    case GameState.Edit_Mark_DD:
                        e = MarkPnxItem.Root.Child("阴影");
                        break;
                    case GameState.Edit_Mark_SL:
                        e = MarkPnxItem.Root.Child("阴影");
                        break;
                    case GameState.Edit_Mark_FRH:
                        e = MarkPnxItem.Root.Child("边框");
                        break;
                }

                // An image element wins over text. When neither is set, as in plain Edit, no
                // sprite follows the cursor.
                if (e != null)
                {
                    光标附带标记 = Wf.Sp.Invoker.Create(null, e);
                }
                else if (mark != null)
                {
                    光标附带标记 = TextBox.Create(mark, 光标附带标记字体);
                }

                // The cursor square is hidden while editing, because the attached sprite already
                // marks the cursor.
                CurrentPos.Visible = false;
            }
            else
            {
                // In play the square shows only when the current node has no next move, so it
                // stays hidden while stepping through an existing record.
                CurrentPos.Visible = Game.MainStatus == GameMainState.Playing && !Game.HasNext;
            }
        }

        //Game改变时的处理
        protected virtual void Game_CurrentPropertyChanged(GameNode node, CurrentPropertyChangedType type, XY xy)
        {
            // Refreshes only the layer that the change type names. A pass point means the change
            // is not tied to one point, so the whole layer is redone; otherwise only that point
            // is.
            switch (type)
            {
                // Setup changes return at once and never reach the cursor-label update at the end.
                case CurrentPropertyChangedType.Setup:
                    if (xy.IsPass)
                    {
                        RefreshStoneCancas();
                    }
                    else
                    {
                        RefreshStone(xy);
                    }
                    return;
                // Marks and presents share the mark canvas.
                case CurrentPropertyChangedType.Mark:
                case CurrentPropertyChangedType.Present:
                    if (xy.IsPass)
                    {
                        RefreshMarkCanvas();
                    }
                    else
                    {
                        RefreshMark(xy);
                    }
                    break;
                case CurrentPropertyChangedType.Freehand:
                    RefreshFreehands();
                    break;
                case CurrentPropertyChangedType.Picture:
                    RefreshPictures();
                    break;
                // Other change types touch no canvas and leave the cursor label as it is.
                default:
                    return;
            }

            // After a mark change the next free label can shift (placing A makes B the next
            // letter), so the cursor text is rebuilt.
            if (Game.Status == GameState.Edit_Mark_ABC)
            {
                光标附带标记 = TextBox.Create(Game.Current.Marks.NextABCChar, 光标附带标记字体);
            }
            else if (Game.Status == GameState.Edit_Mark_123)
            {
                光标附带标记 = TextBox.Create(Game.Current.Marks.Next123Num, 光标附带标记字体);
            }
        }

        //Canvas内容全部刷新，根据Game的当前节点重新创建所有的StoneCanvas、MarkCanvas和FreehandCanvas
        protected virtual void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            // All layers are resynced before the cursor label and the Wp hint colours, which read
            // the newly built mark canvas.
            RefreshStoneCancas();
            RefreshMarkCanvas();
            RefreshFreehands();
            RefreshPictures();

            CurrentChanged_修改光标附带标记();

            Wp根据后续着手调整下一手的指引颜色();
        }


        /// <summary>
        /// For Wp games in edit mode, colours the text label on each standard next move green when
        /// IsCorrectMove accepts that move and red otherwise. Points with no TextBox on the mark
        /// canvas are skipped.
        /// </summary>
        private void Wp根据后续着手调整下一手的指引颜色()
        {
            if (Game is BelsaVo.Wq.Wp.Game && Game.MainStatus == GameMainState.Edit)
            {
                foreach (GameNode n in Game.Current.Nexts)
                {
                    if (n.IsStandard)
                    {
                        TextBox textBox = MarkCanvas[n.Xy.ToString()] as TextBox;
                        if (textBox != null)
                        {
                            textBox.Color = BelsaVo.Wq.Wp.ExeciseSolutionBase.Base使用落子指示答案.IsCorrectMove(n)
                                ? Color.Green
                                : Color.Red;
                        }
                    }
                }
            }
        }

        private void RefreshStoneCancas()
        {
            foreach (XY xy in Board)
            {
                RefreshStone(xy);
            }
        }
        /// <summary>
        /// Sprites are keyed by xy.ToString(). An empty point loses its sprite and a stone with no
        /// sprite gets one. A sprite whose "黑子" key test disagrees with the stone colour is
        /// replaced, so unchanged stones keep their sprites.
        /// </summary>
        private void RefreshStone(XY xy)
        {
            ST st = Board[xy];
            Sprite canvas = StoneCanvas[xy.ToString()];

            if (st.IsEmpty)//无子
            {
                if (canvas != null)
                {
                    canvas.Dispose();
                }
            }
            else
            {
                if (canvas == null)
                {
                    CreateStone(xy, st);
                }
                else
                    if (st.IsBlack != (canvas.Elm.Key == "黑子"))
                    {
                        canvas.Dispose();
                        CreateStone(xy, st);
                    }
            }
        }

        /// <summary>
        /// Turns the image key of the sprite shown at xy back into a mark key, for comparison with
        /// the board. Returns null when no sprite with an element is shown there.
        /// </summary>
        private string GetMarkKey(XY xy)
        {
            var c = MarkCanvas[xy.ToString()];
            if (c != null && c.Elm != null)
            {
                return SgfHelperBase.ImageName2MarkKey(c.Elm.Key);
            }
            return null;
        }

        /// <summary>
        /// Collects only the points whose display is out of date and redraws just those, instead of
        /// rebuilding the whole mark layer.
        /// </summary>
        private void RefreshMarkCanvas()
        {
            List<XY> xys = new List<XY>();

            //棋盘上有标记，而显示内容或者键不匹配
            foreach (MarkItem mi in this.Board.Marks)
            {
                if (GetMarkKey(mi.Xy) != mi.Key)
                {
                    xys.AddCore(mi.Xy);
                }
            }

            //棋盘上有Present，无标记，而显示内容或者键不匹配
            foreach (MarkItem mi in Board.Presents)
            {
                // A mark takes precedence over a present at the same point, so presents are
                // checked only where no mark exists.
                if (Board.Marks[mi.Xy] == null && GetMarkKey(mi.Xy) != mi.Key)
                {
                    xys.Add(mi.Xy);
                }
            }

            //不是棋盘上的有标记，并且CanvasMark有内容
            foreach (Sprite c in MarkCanvas.Items.Where(s => !(s is FreehandComponent)))
            {
                // Freehand sprites were filtered out above because they are not keyed by a point;
                // the remaining sprite names parse as points.
                XY xy = XY.Parse(c.Name);
                if (Board.Marks[xy] == null && Board.Presents[xy] == null)
                {
                    xys.AddCore(xy);
                }
            }

            // Points are gathered first and refreshed afterwards, so the canvas does not change
            // while its Items are being enumerated.
            foreach (XY xy in xys)
            {
                RefreshMark(xy);
            }
        }
        /// <summary>
        /// Reconciles one point. With no mark the sprite is removed, a matching sprite is kept, and
        /// anything else is disposed and recreated.
        /// </summary>
        private void RefreshMark(XY xy)
        {
            string mark = Board.PresentOrMark(xy);
            Sprite c = MarkCanvas[xy.ToString()];
            if (mark == null)
            {
                if (c != null)
                {
                    c.Dispose();
                }
            }
            else
            {
                // Label marks are "LB:" followed by the text. For example "LB:A" is kept if the
                // existing TextBox already shows "A"; otherwise a new text sprite is made from
                // Substring(3).
                if (Mark.IsLabel标记(mark)) //Label键
                {
                    var c0 = c as TextBox;
                    if (c0 != null && "LB:" + c0.Text == mark)
                    {
                        return;
                    }
                    if (c != null)
                    {
                        c.Dispose();
                    }
                    CreateMarkText(MarkCanvas, xy, mark.Substring(3));
                }
                else
                {
                    if (c != null)
                    {
                        // A non-label sprite is kept only when its element's node name equals the
                        // image name for the mark key.
                        if (c.Elm != null && c.Elm.NodeName == SgfHelperBase.MarkKey2ImageName(mark))
                        {
                            return;
                        }
                        c.Dispose();
                    }

                    // Face marks also receive the stone at that point.
                    if (Mark.Is表情标记(mark))
                    {
                        CreateMark表情(MarkCanvas, xy, mark, Board[xy]);
                    }
                    else
                    {
                        CreateMark(MarkCanvas, xy, mark);
                    }
                }
            }
        }


        /// <summary>
        /// Freehands are matched by their SGF text. Strokes on the board that have no sprite are
        /// added, and sprites whose text is gone from the board are disposed. Both lists are built
        /// with ToArray before the canvas changes.
        /// </summary>
        private void RefreshFreehands()
        {
            string[] fs = Board.Freehands.Where(s =>
            !MarkCanvas.Items.OfType<FreehandComponent>().Any(f => f.SgfVal == s)).ToArray();
            FreehandComponent[] freehands = MarkCanvas.Items.OfType<FreehandComponent>().Where(fh =>
                !Board.Freehands.Any(s => fh.SgfVal == s)).ToArray();

            foreach (string s in fs)
            {
                AddFreehand(s);
            }

            foreach (FreehandComponent fh in freehands)
            {
                fh.Dispose();
            }
        }

        /// <summary>
        /// Uses the same diff as freehands, but each picture sprite is matched to its board data
        /// through its Tag. New data gets a sprite from PicSpriteHelper, and orphaned sprites are
        /// disposed.
        /// </summary>
        private void RefreshPictures()
        {
            PicBoardData[] newPicBoardDatas = Board.Pictures.Where(pbd => !PicCanvas.Items.Any(c => c.Tag == pbd)).ToArray();


            Sprite[] removePics = PicCanvas.Items.Where(s => !Board.Pictures.Any(pbd => s.Tag == pbd)).ToArray();


            foreach (PicBoardData pbd in newPicBoardDatas)
            {
                PicSpriteHelper<GameNode>.Create(Page, PicCanvas, Game, pbd);
            }

            foreach (Sprite pic in removePics)
            {
                pic.Dispose();
            }
        }

        #region ClickOnPoint

        //提供事件让外部处理，自己实现ClickOnPoint方法
        public event Action<XY> ClickOnPoint;

        #endregion

        /// <summary>
        /// Receives a Playing-state click as a Move, chosen by the colour to move. When the
        /// callback for that colour is null, the click is ignored.
        /// </summary>
        public Action<Move> MoveGenerated_Black { get; set; }
        public Action<Move> MoveGenerated_White { get; set; }

        /// <summary>
        /// Sprite that follows the mouse to show the current edit tool. Assigning the same instance
        /// does nothing; assigning another one disposes the previous sprite.
        /// </summary>
        private Sprite 光标附带标记
        {
            get
            {
                return _光标附带标记;
            }
            set
            {
                if (_光标附带标记 == value)
                {
                    return;
                }

                // The default position is right of and below the cursor square, offset by 12 and
                // 16 divided by the axis scales. An existing sprite's position is reused, so
                // swapping tools does not make the sprite jump.
                PointF pf = new PointF(CurrentPos.X + 12 / ScaleX, CurrentPos.Y + 16 / ScaleY);
                if (_光标附带标记 != null)
                {
                    pf = _光标附带标记.V2;
                    _光标附带标记.Dispose();
                }

                _光标附带标记 = value;
                if (_光标附带标记 == null)
                {
                    return;
                }

                _光标附带标记.Cntr = this;
                // It starts visible only while the mouse is over a board point.
                _光标附带标记.Visible = MouseOn;

                TextBox textBox = _光标附带标记 as TextBox;
                if (textBox != null)
                {
                    textBox.Color = Color.Blue;
                    textBox.DisplayRange = new SizeF(Box * 0.6f, Box * 0.6f);
                    textBox.AutoScaleContent = true;
                }
                else
                {
                    // Images are scaled so their width becomes 0.4 of a box. For example, Box 40,
                    // Scale 1 and an image 32 wide give a scale of 0.5.
                    _光标附带标记.Scale = Box * 0.4f / Scale / 光标附带标记.T2d.Width;
                }
                _光标附带标记.V2 = pf;
            }
        }
        private static Font 光标附带标记字体 = Fonts.Parse("宋体,28,Bold");

        /// <summary>
        /// Reads the bound game's board on every access, so Game must be set first.
        /// </summary>
        public override Board Board
        {
            get { return Game.Board; }
        }

        /// <summary>
        /// Small square drawn on the point under the mouse, filled with the colour of the side to
        /// move; its container must be a WqBoard.
        /// </summary>
        private class CurrentPosComponent : Sprite
        {
            private WqBoard Bd
            {
                get { return (WqBoard)Cntr; }
            }
            private GameSequence Game
            {
                get { return Bd.Game; }
            }

            private XY cursorXY;
            /// <summary>
            /// A new point invalidates the old area, which erases the old square, and then the new
            /// area, which draws the new one. Before the sprite has a container, only the value is
            /// stored.
            /// </summary>
            public XY CursorXY
            {
                get
                {
                    return cursorXY;
                }
                set
                {
                    if (cursorXY == value)
                    {
                        return;
                    }
                    if (Bd == null)
                    {
                        cursorXY = value;
                        return;
                    }

                    Inva();
                    cursorXY = value;
                    Inva();
                }
            }

            /// <summary>
            /// Invalidates a square of side 2d+1 around the point's centre, where d = Box/7. For
            /// Box 35, d is 5 and the square is 11, slightly larger than the 9-wide square that is
            /// drawn.
            /// </summary>
            public void Inva()
            {
                float d = Bd.Box / 7;
                Inva(new RectangleF(Bd.CenterX(CursorXY.x) - d, Bd.CenterY(CursorXY.y) - d, 2f * d + 1, 2f * d + 1));
            }
            /// <summary>
            /// Nothing is drawn before the sprite has a container or while the cursor point is a
            /// pass.
            /// </summary>
            public override void DrawInsideTransform()
            {
                if (Bd == null || CursorXY.IsPass)
                {
                    return;
                }

                Brush brush = Game.NextColor == ColorType.黑 ? Brushes.Black : Brushes.White;
                float d = Bd.Box / 7;
                Sb.FillRectangle(brush, Bd.CenterX(CursorXY.x) - d, Bd.CenterY(CursorXY.y) - d, 2f * d - 1, 2f * d - 1);
            }
        }
        private CurrentPosComponent CurrentPos;
        #region Click

        private Sprite _光标附带标记;


        #endregion

        /// <summary>
        /// Every handler reads this field, and several return early while it is null.
        /// </summary>
        public GameSequence Game;

        #region 落子编辑者特殊标记

        /// <summary>
        /// Anchor points of an area-mark drag; XY.Pass means no anchor is set.
        /// </summary>
        XY SpecialMarkFrom;
        XY SpecialMarkTo;
        Sprite currentSpecialMark;
        /// <summary>
        /// Panel-pixel points of the freehand stroke in progress; null while no stroke is active.
        /// </summary>
        List<Point> FreeHandPoints;

        /// <summary>
        /// The setter disposes the previous preview and parents the new one to this board; setting
        /// null just removes the preview.
        /// </summary>
        Sprite CurrentSpecialMark
        {
            get
            {
                return currentSpecialMark;
            }
            set
            {
                if (CurrentSpecialMark == value) return;

                if (CurrentSpecialMark != null)
                {
                    CurrentSpecialMark.Dispose();
                }
                currentSpecialMark = value;

                if (CurrentSpecialMark == null) return;

                CurrentSpecialMark.Cntr = this;
            }
        }
        /// <summary>
        /// Last pointer position seen by OnMouseMove. Clicks and drags convert this value to a
        /// point instead of using the event coordinates.
        /// </summary>
        PointF CurrentCursorPos;
        string CurrentMarkText;

        /// <summary>
        /// Hooks the parent panel's raw mouse events and unhooks them on Unloaded. The panel is
        /// kept in a local, so the handlers are removed from the same panel they were added to.
        /// </summary>
        private void 操作特殊标记()
        {
            var panel = this.ParentPanel;
            panel.MouseDown += this.Parent_MouseDown;
            panel.MouseUp += this.Parent_MouseUp;
            panel.MouseMove += this.Parent_MouseMove;
            panel.MouseClick += this.Parent_MouseClick;
            this.Unloaded += aq =>
            {
                panel.MouseDown -= this.Parent_MouseDown;
                panel.MouseUp -= this.Parent_MouseUp;
                panel.MouseMove -= this.Parent_MouseMove;
                panel.MouseClick -= this.Parent_MouseClick;
            };
        }

        //右键单击 落一个黑子、白子
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            if (!MouseOn)
            {
                return;
            }

            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            //落子编辑者 落一个子
            if (Game.Status != GameState.Edit_Setup_Black && Game.Status != GameState.Edit_Setup_White)
            {
                return;
            }

            XY xy = GetXY(CurrentCursorPos.X, CurrentCursorPos.Y);
            if (xy.IsPass)
            {
                return;
            }

            // The right button places the opposite colour of the active tool (black in white
            // setup, white in black setup), using the same toggle rules as a left click.
            OnClick_SetupStoneCore(xy, Game.Status == GameState.Edit_Setup_White ? ST.Black : ST.White);
        }

        //编辑者特殊标记，鼠标按下时的处理
        void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            // Drag handling applies only in area-mark mode.
            if (Game == null || !Game.Is区域标记Mode)
            {
                return;//不是特殊标记编辑者状态
            }

            // A freehand stroke starts in panel pixels even when the press is not over a board
            // point.
            if (Game.Status == GameState.Edit_Mark_FRH)
            {
                FreeHandPoints = new List<Point>();
                FreeHandPoints.Add(new Point(e.X, e.Y));
                return;
            }

            // Other area tools anchor the drag at the point under the cursor, and only when the
            // press is over the board.
            if (MouseOn)
            {
                SpecialMarkFrom = GetXY(CurrentCursorPos.X, CurrentCursorPos.Y);
            }
        }

        //编辑者特殊标记，鼠标移动时的处理
        void Parent_MouseMove(object sender, MouseEventArgs e)
        {
            if (Game == null || !Game.Is区域标记Mode)
            {
                return;//不是特殊标记编辑者状态
            }

            // Each move adds a point and draws the segment straight onto the panel for immediate
            // feedback. Moves outside OutputRectangle1 are dropped, so the stroke skips them.
            if (Game.Status == GameState.Edit_Mark_FRH)
            {
                if (FreeHandPoints == null)
                {
                    return;
                }

                if (!OutputRectangle1.Contains(e.X, e.Y))
                {
                    return;
                }

                Point p1 = FreeHandPoints[FreeHandPoints.Count - 1];
                Point p2 = new Point(e.X, e.Y);
                FreeHandPoints.Add(p2);

                using (Graphics g = this.ParentPanel.CreateGraphics())
                {
                    g.DrawLine(FreehandPen, p1, p2);
                }

                return;
            }

            // During a drag the old area is invalidated, the end point and the preview are
            // updated, and then the new area is invalidated. This erases the old preview and
            // paints the new one.
            if (!SpecialMarkFrom.IsPass)
            {
                //需要擦除旧区域
                InvaSpecialArea(SpecialMarkFrom, SpecialMarkTo);

                XY xy = GetXY(CurrentCursorPos.X, CurrentCursorPos.Y);
                // The DD tool accepts a single point (end equal to start) and keeps its last end
                // point when the cursor leaves the board. Other tools need two different points,
                // and an off-board or repeated point drops the preview.
                if (Game.Status == GameState.Edit_Mark_DD)
                {
                    if (!xy.IsPass)
                    {
                        SpecialMarkTo = xy;
                        Parent_MouseMove_CreateMark();
                    }
                }
                else
                {
                    SpecialMarkTo = xy;

                    if (SpecialMarkTo.IsPass || SpecialMarkTo == SpecialMarkFrom)
                    {
                        CurrentSpecialMark = null;
                    }
                    else
                    {
                        Parent_MouseMove_CreateMark();
                    }
                }

                //绘图此区域
                InvaSpecialArea(SpecialMarkFrom, SpecialMarkTo);
            }
        }

        /// <summary>
        /// Strips the first 10 characters, the length of "Edit_Mark_", from the status name
        /// (Edit_Mark_AR gives "AR"), parses the rest as a CombineKey and merges the two anchors
        /// into one area point. No preview is shown when the current node already has that mark.
        /// </summary>
        private void Parent_MouseMove_CreateMark()
        {
            string s = Game.Status.ToString().Substring(10);
            XY xy = XY.Combine(SpecialMarkFrom, SpecialMarkTo, Parser.ToEnum<XY.CombineKey>(s));
            if (Game.Current.Marks.Contains(xy))
            {
                CurrentSpecialMark = null;
            }
            else
            {
                CurrentSpecialMark = CreateSpecialMark(null, xy, s);
            }
        }

        //编辑者特殊标记，鼠标抬起时的处理
        void Parent_MouseUp(object sender, MouseEventArgs e)
        {
            if (Game == null || !Game.Is区域标记Mode)
            {
                return;//不是特殊标记编辑者状态
            }

            // On release, a stroke with at least two points is converted to board units and added
            // to the current node; a bare click adds nothing. The point list is cleared either
            // way.
            if (Game.Status == GameState.Edit_Mark_FRH)
            {
                if (FreeHandPoints == null)
                {
                    return;
                }
                if (FreeHandPoints.Count > 1)
                {
                    List<PointF> tmpPFs = new List<PointF>();
                    foreach (Point p in FreeHandPoints)
                    {
                        // Panel pixels become box units relative to the board origin. With X 20,
                        // Box 30 and Scale 1, a pixel x of 80 gives (80-20)/30 = 2.
                        tmpPFs.Add(new PointF((p.X - X) / Box / Scale, (p.Y - Y) / Box / Scale));
                    }
                    string freehand = FreehandHelper.PointListToSgfText(tmpPFs);
                    Game.Current.AddFreehand(freehand);
                }

                FreeHandPoints = null;
            }
            else if (Game.Status == GameState.Edit_Mark_DD)
            {
                // DD commits whenever an end point was set; the other tools below commit only when
                // the end differs from the start, matching the preview rules.
                if (!SpecialMarkTo.IsPass)
                {
                    Parent_MouseUp_CreateMark();
                }
            }
            else
            {
                if (!SpecialMarkTo.IsPass && SpecialMarkTo != SpecialMarkFrom)
                {
                    Parent_MouseUp_CreateMark();
                }
            }
            // In every case the preview is removed and both anchors reset to Pass, so the next
            // press starts fresh.
            CurrentSpecialMark = null;
            SpecialMarkFrom = XY.Pass;
            SpecialMarkTo = XY.Pass;
        }

        /// <summary>
        /// Parses the status the same way as the preview does and commits through SetupMark, which
        /// removes the mark instead if one already exists there.
        /// </summary>
        private void Parent_MouseUp_CreateMark()
        {
            string s = Game.Status.ToString().Substring(10);
            XY xy = XY.Combine(SpecialMarkFrom, SpecialMarkTo, Parser.ToEnum<XY.CombineKey>(s));
            SetupMark(xy);
        }
        /// <summary>
        /// Invalidates the box-aligned rectangle that covers both corners. For example, (2,3) and
        /// (5,1) give a rectangle at StoneX(2), StoneY(1) that is 4 boxes wide and 3 high. A pass
        /// end point invalidates nothing.
        /// </summary>
        private void InvaSpecialArea(XY xy1, XY xy2)
        {
            if (xy2.IsPass)
            {
                return;
            }
            float x0 = StoneX(Math.Min(xy1.x, xy2.x));
            float y0 = StoneY(Math.Min(xy1.y, xy2.y));
            RectangleF rect = new RectangleF(x0, y0,
                (Math.Abs(xy1.x - xy2.x) + 1) * Box,
                (Math.Abs(xy1.y - xy2.y) + 1) * Box);
            Inva未经过当前元素变换(rect);
        }

        #endregion


        /// <summary>
        /// In freehand mode this returns early and leaves CurrentCursorPos unchanged, because
        /// strokes come from the panel events instead.
        /// </summary>
        protected internal override void OnMouseMove(float x, float y)
        {
            if (Game == null)
            {
                return;
            }

            if (Game.Status == GameState.Edit_Mark_FRH)
            {
                return;
            }

            CurrentCursorPos = new PointF(x, y);
            CurrentPos.CursorXY = GetXY(x, y);

            // MouseOn is true only while the pointer maps to a board point; clicks and the
            // attached sprite depend on it.
            MouseOn = !CurrentPos.CursorXY.IsPass;
            if (光标附带标记 != null)
            {
                光标附带标记.Visible = true;
                // The attached sprite follows the pointer with the same 12/16 offset it uses as
                // its default position.
                光标附带标记.V2 = new PointF(x + 12 / ScaleX, y + 16 / ScaleY);
            }
        }

        protected internal override void OnMouseLeave()
        {
            if (光标附带标记 != null)
            {
                光标附带标记.Visible = false;
            }
        }

        /// <summary>
        /// When a ClickOnPoint handler is subscribed, it replaces the default handling completely.
        /// </summary>
        public override void OnClick()
        {
            if (!MouseOn)
            {
                return;
            }

            XY xy = GetXY(CurrentCursorPos.X, CurrentCursorPos.Y);
            if (xy.IsPass)
            {
                return;
            }

            if (ClickOnPoint != null)
            {
                ClickOnPoint(xy);
            }
            else
            {
                OnClick_默认处理方式(xy);
            }
        }

        //左键单击，下一手或标记
        public void OnClick_默认处理方式(XY xy)
        {
            // In Edit, single-point mark tools add marks, area tools are left to the drag
            // handlers, and non-mark tools place stones.
            switch (Game.MainStatus)
            {
                case GameMainState.Edit:
                    if (Game.IsMarkMode)
                    {
                        if (!Game.Is区域标记Mode)
                        {
                            SetupMark(xy);
                        }
                    }
                    else
                    {
                        OnClick_SetupStone(xy);
                    }
                    break;
                case GameMainState.Playing:
                    {
                        // The move is not applied here. After CanPlay accepts it, it is handed to
                        // the callback for the side to move.
                        Action<Move> a = Game.NextColor == ColorType.黑 ? MoveGenerated_Black : MoveGenerated_White;
                        if (a == null)
                        {
                            break;
                        }

                        if (!Game.CanPlay(xy, Game.NextColor))
                        {
                            Gbl.Show("非法走子！");
                            return;
                        }

                        a(new Move(xy, (ST)Game.NextColor));
                    }
                    break;
                // Clicking the point of a standard next move follows that variation; clicks
                // anywhere else do nothing.
                case GameMainState.Browse:
                    GameNode node = Game.Current.Nexts.SingleOrDefault(n => n.IsStandard && n.Xy == xy);
                    if (node != null)
                    {
                        Game.MoveNextVariation(node);
                    }
                    break;
            }
        }

        //落子编辑者，左键单击，落子
        private void OnClick_SetupStone(XY xy)
        {
            // A read-only game only navigates to a matching standard next move and never changes
            // the record.
            if (Game.ReadOnly)
            {
                GameNode node = Game.Current.Nexts.SingleOrDefault(n => n.IsStandard && n.Xy == xy);
                if (node != null)
                {
                    Game.MoveNextVariation(node);
                }
                return;
            }

            // Plain Edit adds a normal move as a new standard node once the legality check passes.
            if (Game.Status == GameState.Edit)
            {
                if (!Game.CanPlay(xy, Game.NextColor))
                {
                    Page.Prompt(SW.走子非法);
                    return;
                }
                Game.AddStandardNode(xy); //新节点为标准
                return;
            }

            switch (Game.Status)
            {
                case GameState.Edit_Setup_Black:
                    OnClick_SetupStoneCore(xy, ST.黑);
                    break;
                case GameState.Edit_Setup_White:
                    OnClick_SetupStoneCore(xy, ST.白);
                    break;
            }
        }

        /// <summary>
        /// Toggles a setup stone. The same colour is removed, a stone of the other colour is left
        /// alone, and an empty point gets the stone. If the current node is a standard move node, a
        /// misc node is added first so the setup is not stored on the move.
        /// </summary>
        private void OnClick_SetupStoneCore(XY xy, ST st)
        {
            ST cur = Game.Board[xy];

            if (cur == st)
            {
                if (Game.Current.IsStandard)
                {
                    Game.AddMiscNode();
                }
                Game.Current.AddSetup(xy, ST.No); //去掉原有落子
            }
            else
            {
                if (cur.IsStone)
                {
                    return;
                }

                if (Game.Current.IsStandard)
                {
                    Game.AddMiscNode();
                }

                Game.Current.AddSetup(xy, st); //添加落子。
            }
        }

        /// <summary>
        /// The prompt's result is stored in CurrentMarkText and also returned.
        /// </summary>
        public string InputCurrentMarkText()
        {
            return CurrentMarkText = InputMessageForm.Run(SW.请输入标记, null, SW.注_棋盘上的标记最多能显示3个字符);
        }
        //标记编辑者，左键单击，添加标记
        public void SetupMark(XY xy)
        {
            // A point that already has a mark loses it and the game is flagged modified, whatever
            // tool is active.
            GameNode cn = Game.Current;
            if (Game.Board.Marks[xy] != null)
            {
                cn.RemoveMark(xy, false);
                Game.Modified = true;
                return;
            }

            switch (Game.Status)
            {
                case GameState.Edit_Mark_Text:
                    // The text tool with no text only beeps and adds nothing.
                    if (CurrentMarkText == null)
                    {
                        Gbl.Beep();
                        break;
                    }
                    cn.AddLabel(xy, CurrentMarkText);
                    break;

                case GameState.Edit_Mark_ABC:
                    cn.AddLabel(xy, cn.Marks.NextABCChar);
                    break;

                case GameState.Edit_Mark_123:
                    cn.AddLabel(xy, cn.Marks.Next123Num);
                    break;
                default:
                    // Other tools use the part of the status name after the last underscore as the
                    // mark key: Edit_Mark_TR gives "TR" and Edit_Mark_DIAMOND gives "DIAMOND".
                    string key = Game.Status.ToString();
                    key = key.Substring(key.LastIndexOf('_') + 1);
                    cn.AddMark(key, xy);
                    break;
            }
        }

        /// <summary>
        /// After moving to another node the next free letter or number can differ, so in ABC and
        /// 123 modes the cursor label is rebuilt; other tools keep their sprite.
        /// </summary>
        private void CurrentChanged_修改光标附带标记()
        {
            string m = null;
            if (Game.Status == GameState.Edit_Mark_ABC)
            {
                m = Game.Current.Marks.NextABCChar;
            }
            else if (Game.Status == GameState.Edit_Mark_123)
            {
                m = Game.Current.Marks.Next123Num;
            }

            if (m != null)
            {
                光标附带标记 = TextBox.Create(m, 光标附带标记字体);
            }
        }

        /// <summary>
        /// Resyncs only the mark layer, where the presents are shown.
        /// </summary>
        public void Present_OnBoardDisplayStyleChanged()
        {
            RefreshMarkCanvas();
        }
    }

}
