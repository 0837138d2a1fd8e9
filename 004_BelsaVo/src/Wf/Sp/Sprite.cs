/*
 * Draws a bitmap-based element and tracks its pointer and button state inside a tree of
 * containers. Position, scale, rotation, opacity and bitmap are kept in the SpriteData held by
 * CurrentSprite. Setters forward to it and call Inva, so the changed area climbs through the Cntr
 * chain, mapped by each container's offset and scale, until the top sprite's helper invalidates
 * that region of the WinForms Panel. The nested PnxInterfaceHelper is bound once to the top
 * sprite. It subscribes to the panel's paint and mouse events and publishes the paint Graphics
 * through the static Sb while drawing. It also walks the Canvas tree to keep hover, press and
 * click lists. Construct (or setting Status) must run first, because most properties read
 * CurrentSprite without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BelsaVo;
using System.Linq;
namespace BelsaVo.Wf.Sp
{
    /// <summary>
    /// A sprite is either a top sprite with its own helper bound to a panel, or a child placed in a
    /// Canvas through Cntr; the Cntr setter throws if a top sprite is given a container.
    /// </summary>
    public class Sprite : IComponent<Canvas>, System.ComponentModel.IComponent, IDisposable, IPnxConstruct, ILoadRes<ResBmpItem>
    {
        /// <summary>
        /// Set by OnLoaded and cleared by OnUnloaded; Usable requires it, so an unloaded sprite
        /// ignores the pointer.
        /// </summary>
        protected bool isLoaded;
        public event ComponentDelegate Loaded;
        public event ComponentDelegate Unloaded;

        System.ComponentModel.ISite System.ComponentModel.IComponent.Site { get; set; }

        #region	声明处理标识类型
        /// <summary>
        /// One instance exists per top sprite; child sprites reach it through TopInterface, which
        /// follows Cntr up to the top.
        /// </summary>
        internal class PnxInterfaceHelper
        {
            //	窗口
            public Panel ParentPanel;
            //	顶级精灵
            public Sprite TopComp;
            /// <summary>
            /// Null when the top sprite is not a Canvas; the mouse-move and mouse-leave handlers
            /// then do nothing.
            /// </summary>
            public Canvas TopCanvas { get { return TopComp as Canvas; } }

            internal event InvalidateEventHandler InvalidateOccured;
            /// <summary>
            /// Position is truncated while size is rounded half up, e.g. (10.7, 3.2, 20.4, 5.6)
            /// becomes (10, 3, 20, 6).
            /// </summary>
            public void RaiseInvalidateOccured(RectangleF r)
            {
                if (InvalidateOccured == null) return;
                Rectangle output_r = new Rectangle((int)r.X, (int)r.Y, (int)(r.Width + 0.5f), (int)(r.Height + 0.5f));
                InvalidateOccured(this, new InvalidateEventArgs(output_r));
            }

            #region	构造

            /// <summary>
            /// Sprites, canvases included, that currently have the pointer over them;
            /// MouseDownItems holds buttons pressed and not yet released.
            /// </summary>
            List<Sprite> MouseEnterItems = new List<Sprite>();
            List<IButton> MouseDownItems = new List<IButton>();

            private PnxInterfaceHelper()
            {

            }

            /// <summary>
            /// Stores the helper on the top sprite, ties its Dispose to the panel's disposal, then
            /// Load subscribes the handlers and fires Loaded on the top sprite.
            /// </summary>
            public static void CreateBinding(Panel parent, Sprite topComp)
            {
                PnxInterfaceHelper pih = new PnxInterfaceHelper();
                pih.ParentPanel = parent;
                pih.TopComp = topComp;
                topComp.TopInterface = pih;
                parent.Disposed += delegate(object sender, EventArgs e)
                {
                    pih.Dispose();
                };

                pih.Load();
            }
            bool isDisposed;
            bool isLoaded;
            /// <summary>
            /// Runs once; later calls return at the flag, so panel disposal and Sprite.Dispose can
            /// both call it.
            /// </summary>
            public void Dispose()
            {
                if (isDisposed) return;
                isDisposed = true;
                if (isLoaded) Unload();
            }

            /// <summary>
            /// The isLoaded guard keeps Load and Unload paired, so handlers are never subscribed
            /// twice or removed when absent.
            /// </summary>
            internal void Unload()
            {
                if (!isLoaded) return;

                isLoaded = false;
                ParentPanel.Paint -= Parent_Paint;
                ParentPanel.MouseMove -= Parent_MouseMove;
                ParentPanel.MouseLeave -= Parent_MouseLeave;
                ParentPanel.MouseClick -= Parent_MouseClick;
                ParentPanel.MouseDown -= Parent_MouseDown;
                ParentPanel.MouseUp -= Parent_MouseUp;
                InvalidateOccured -= Canvas_InvalidateOccured;
                TopComp.OnUnloaded();
            }

            internal void Load()
            {
                if (isLoaded) return;

                isLoaded = true;
                ParentPanel.Paint += Parent_Paint;
                ParentPanel.MouseMove += Parent_MouseMove;
                ParentPanel.MouseLeave += Parent_MouseLeave;
                ParentPanel.MouseClick += Parent_MouseClick;
                ParentPanel.MouseDown += Parent_MouseDown;
                ParentPanel.MouseUp += Parent_MouseUp;
                InvalidateOccured += Canvas_InvalidateOccured;
                TopComp.OnLoaded();
            }

            /// <summary>
            /// Only the left button clicks; every hovered sprite that is IClick and usable receives
            /// OnClick, so a canvas and a child under the pointer can both be clicked.
            /// </summary>
            private void Parent_MouseClick(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left) return;
                for (int i = 0; i < MouseEnterItems.Count; i++)
                {
                    Sprite sp = MouseEnterItems[i];
                    if (sp is IClick && sp.Usable) sp.OnClick();
                }
            }

            private void Debug_Parent_MouseDoubleClick(object sender, MouseEventArgs e)
            {
            }

            /// <summary>
            /// Leaving the panel is treated as leaving the whole tree, which clears hover state
            /// depth-first.
            /// </summary>
            private void Parent_MouseLeave(object sender, EventArgs e)
            {
                Canvas comp = TopComp as Canvas;
                if (comp != null) RunMouseLeaveCanvas(comp);
            }

            private void Canvas_InvalidateOccured(object sender, InvalidateEventArgs e)
            {
                ParentPanel.Invalidate(e.InvalidRect);
            }

            /// <summary>
            /// Each entry is removed and i is stepped back, so the loop keeps reading index 0 until
            /// the list is empty; a released button returns to MouseOn if still hovered and usable,
            /// otherwise to Normal, and a hovered but unusable one is dropped from the hover list.
            /// </summary>
            private void Parent_MouseUp(object sender, MouseEventArgs e)
            {
                for (int i = 0; i < MouseDownItems.Count; i++)
                {
                    IButton bt = MouseDownItems[i];
                    MouseDownItems.Remove(bt);
                    i--;
                    Sprite ty = (Sprite)bt;
                    if (MouseEnterItems.Contains(ty))
                    {
                        if (ty.Usable) bt.OnButtonStateChanged(ButtonState.MouseOn);
                        else MouseEnterItems.Remove(ty);
                    }
                    else
                    {
                        bt.OnButtonStateChanged(ButtonState.Normal);
                    }
                }
            }

            /// <summary>
            /// Removing from MouseEnterItems inside the foreach would break the enumerator, so
            /// after dropping an unusable sprite the handler restarts itself on the shortened list
            /// and returns.
            /// </summary>
            private void Parent_MouseDown(object sender, MouseEventArgs e)
            {
                foreach (Sprite ty in MouseEnterItems)
                {
                    if (!ty.Usable)
                    {
                        MouseEnterItems.Remove(ty);
                        Parent_MouseDown(sender, e);
                        return;
                    }
                    IButton bt = ty as IButton;
                    if (bt != null)
                    {
                        MouseDownItems.Add(bt);
                        bt.OnButtonStateChanged(ButtonState.MouseDown);
                    }
                }
            }

            /// <summary>
            /// Converts panel coordinates to the top sprite's local units: subtract its position,
            /// leave the tree when outside 0..OutputWidth/OutputHeight, then divide by scale; e.g.
            /// X=100, ScaleX=2 and e.X=160 give x=60, then 30.
            /// </summary>
            private void Parent_MouseMove(object sender, MouseEventArgs e)
            {
                Canvas shuttle = TopComp as Canvas;
                if (shuttle == null) return;
                float x = e.X - TopComp.X;
                if (x < 0)
                {
                    RunMouseLeaveCanvas(shuttle);
                    return;
                }

                float y = e.Y - TopComp.Y;
                if (y < 0)
                {
                    RunMouseLeaveCanvas(shuttle);
                    return;
                }
                if (x > TopComp.OutputWidth)
                {
                    RunMouseLeaveCanvas(shuttle);
                    return;
                }
                if (y > TopComp.OutputHeight)
                {
                    RunMouseLeaveCanvas(shuttle);
                    return;
                }

                if (TopComp.ScaleX != 1) x /= TopComp.ScaleX;
                if (TopComp.ScaleY != 1) y /= TopComp.ScaleY;

                RunMouseMoveCanvas(shuttle, x, y);
            }

            /// <summary>
            /// A canvas that is not usable is still entered when it directly holds CurrentDialog,
            /// so a modal dialog can get the pointer even while everything around it is blocked.
            /// </summary>
            private void RunMouseMoveCanvas(Canvas canvas, float x, float y)
            {
                if (!canvas.Usable && !canvas.Items.Contains(Sprite.CurrentDialog)) return;

                canvas.OnMouseMove(x, y);
                if (!MouseEnterItems.Contains(canvas)) MouseEnterItems.Add(canvas);

                float cx, cy;

                bool inCanvas;
                foreach (Sprite sp in canvas)
                {
                    cx = x - sp.X;
                    cy = y - sp.Y;
                    // The hit test uses the offset before dividing by scale; e.g. a child at X=50
                    // with width 40 is hit at x=70 (cx=20) but not at x=90 (cx=40 is not below
                    // 40).
                    inCanvas = cx >= 0 && cy >= 0 && cx < sp.OutputWidth && cy < sp.OutputHeight;
                    if (sp.ScaleX != 1) cx /= sp.ScaleX;
                    if (sp.ScaleY != 1) cy /= sp.ScaleY;

                    Canvas childCanvas = sp as Canvas;
                    if (childCanvas != null)
                    {
                        if (inCanvas)
                        {
                            RunMouseMoveCanvas(childCanvas, cx, cy);
                            // After the recursive call the child's MouseOn decides; if it did not
                            // accept the move, it is sent through leave as well.
                            inCanvas = childCanvas.MouseOn;
                        }
                        if (!inCanvas) RunMouseLeaveCanvas(childCanvas);
                    }
                    else
                    {
                        if (inCanvas)
                        {
                            RunMouseMoveComponent(sp, cx, cy);
                            inCanvas = sp.MouseOn;
                        }
                        if (!inCanvas) RunMouseLeaveComponent(sp);

                    }
                }
            }

            /// <summary>
            /// Returns at once if the canvas was not in the hover list, so a leave reaches each
            /// sprite only once; children are left depth-first before the canvas itself.
            /// </summary>
            private void RunMouseLeaveCanvas(Canvas canvas)
            {
                if (!MouseEnterItems.Remove(canvas)) return;

                Canvas canvasItem;
                foreach (Sprite sp in canvas)
                {
                    canvasItem = sp as Canvas;
                    if (canvasItem != null)
                    {
                        RunMouseLeaveCanvas(canvasItem);
                    }
                    else
                    {
                        RunMouseLeaveComponent(sp);
                    }
                }
                canvas.OnMouseLeave();
                IButton bt = canvas as IButton;
                if (bt != null)
                {
                    // A button under the pointer had set the hand cursor, so leaving it restores
                    // the default cursor before its state returns to Normal.
                    ParentPanel.Cursor = Cursors.Default;
                    bt.OnButtonStateChanged(ButtonState.Normal);
                }
            }

            private void RunMouseLeaveComponent(Sprite c)
            {
                if (!MouseEnterItems.Remove(c)) return;
                c.OnMouseLeave();
                IButton bt = c as IButton;
                if (bt != null)
                {
                    ParentPanel.Cursor = Cursors.Default;
                    bt.OnButtonStateChanged(ButtonState.Normal);
                }
            }

            /// <summary>
            /// An unusable sprite is never added to the hover list and its MouseOn is not set, so
            /// the caller's MouseOn check then sends it through leave.
            /// </summary>
            private void RunMouseMoveComponent(Sprite c, float x, float y)
            {
                if (!c.Usable) return;
                if (!MouseEnterItems.Contains(c)) MouseEnterItems.Add(c);
                c.OnMouseMove(x, y);
                IButton bt = c as IButton;
                if (bt != null)
                {
                    // A button still pressed when the pointer comes back over it shows MouseDown
                    // again instead of MouseOn.
                    if (MouseDownItems.Contains(bt)) bt.OnButtonStateChanged(ButtonState.MouseDown);
                    else
                    {
                        ParentPanel.Cursor = Cursors.Hand;
                        bt.OnButtonStateChanged(ButtonState.MouseOn);
                    }
                }
            }


            /// <summary>
            /// Sb is only valid during this call; the drawing methods read it, so drawing outside a
            /// panel Paint finds it null.
            /// </summary>
            private void Parent_Paint(object sender, PaintEventArgs e)
            {
                Sb = e.Graphics;
                TopComp.Draw();
                Sb = null;
            }


            #endregion
        }

        #endregion

        #region ILoadRes<ResBmpItem> 成员

        /// <summary>
        /// Assigns through the T2d setter, so a loaded bitmap also invalidates the sprite's area.
        /// </summary>
        void ILoadRes<ResBmpItem>.OnLoadRes(ResBmpItem re)
        {
            this.T2d = (Bitmap)re;
        }

        #endregion

        #region	基本属性

        /// <summary>
        /// A single Graphics shared by all sprites and panels, set by Parent_Paint while the top
        /// sprite draws.
        /// </summary>
        public static Graphics Sb { get; set; }
        static Canvas currentDialog = null;
        /// <summary>
        /// A new dialog is only accepted while none is set; while one is set, any other value, null
        /// included, is ignored, and it clears only when that dialog raises Disposed.
        /// </summary>
        public static Canvas CurrentDialog
        {
            get { return currentDialog; }
            set
            {
                if (value == currentDialog) return;
                if (currentDialog == null)
                {
                    currentDialog = value;
                    currentDialog.Disposed += currentDialog_Disposed;
                }
            }
        }

        /// <summary>
        /// Clears the dialog and unsubscribes, so the next CurrentDialog assignment is accepted
        /// again.
        /// </summary>
        static void currentDialog_Disposed(object sender, EventArgs e)
        {
            currentDialog = null;
            ((Sprite)sender).Disposed -= currentDialog_Disposed;
        }


        public string Name { get; set; }

        /// <summary>
        /// 获取该精灵对应的配置文件中的配置信息
        /// </summary>
        public PnxElm Elm { get { return CurrentSprite.Element; } }

        /// <summary>
        /// Only attributes present in the element overwrite values; the fields are written on
        /// CurrentSprite directly, so unlike the property setters no Inva is raised.
        /// </summary>
        public void MergeElement(PnxElm e)
        {
            if (e.Attr("V2") != null) CurrentSprite.V2 = Parser.ToPointF(e.Attr("V2"));
            if (e.Attr("Scale") != null) CurrentSprite.Scale = Parser.ToFloat(e.Attr("Scale"));
            if (e.Attr("ScaleX") != null) CurrentSprite.ScaleX = Parser.ToFloat(e.Attr("ScaleX"));
            if (e.Attr("ScaleY") != null) CurrentSprite.ScaleY = Parser.ToFloat(e.Attr("ScaleY"));
        }

        public virtual Bitmap T2d { get { return CurrentSprite.T2d; } set { CurrentSprite.T2d = value; Inva(); } }

        /// <summary>
        /// Write-only; unlike the CurrentFrame setter it does not pause a key-frame animation.
        /// </summary>
        public virtual int DisplayFrame
        {
            set
            {
                if (MultiFrame != null)
                {
                    MultiFrame.CurrentFrame = value;
                }
            }
        }

        public bool IsDisposed { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// Invalidates the old bounds before the change and the new bounds after it, so both areas
        /// repaint; an unchanged value skips both.
        /// </summary>
        public float X { get { return CurrentSprite.X; } set { if (CurrentSprite.X != value) { Inva(); CurrentSprite.X = value; Inva(); } } }
        public float Y { get { return CurrentSprite.Y; } set { if (CurrentSprite.Y != value) { Inva(); CurrentSprite.Y = value; Inva(); } } }

        public PointF V2 { get { return CurrentSprite.V2; } set { if (CurrentSprite.V2 != value) { Inva(); CurrentSprite.V2 = value; Inva(); } } }

        public float Scale { get { return CurrentSprite.Scale; } set { if (CurrentSprite.Scale == value) return; Inva(); CurrentSprite.Scale = value; Inva(); } }
        public float ScaleX { get { return CurrentSprite.ScaleX; } set { if (CurrentSprite.ScaleX == value) return; Inva(); CurrentSprite.ScaleX = value; Inva(); } }
        public float ScaleY { get { return CurrentSprite.ScaleY; } set { if (CurrentSprite.ScaleY == value) return; Inva(); CurrentSprite.ScaleY = value; Inva(); } }
        /// <summary>
        /// ScaleCenter and Origin are stored without Inva, so a change shows only after something
        /// else repaints the area.
        /// </summary>
        public PointF ScaleCenter { get { return CurrentSprite.ScaleCenter; } set { CurrentSprite.ScaleCenter = value; } }
        public float Rotation { get { return CurrentSprite.Rotation; } set { if (CurrentSprite.Rotation == value) return; Inva(); CurrentSprite.Rotation = value; Inva(); } }
        public PointF Origin { get { return CurrentSprite.Origin; } set { CurrentSprite.Origin = value; } }


        public bool IsLoaded { get { return isLoaded; } }

        /// <summary>
        /// Loaded fires before the flag is set, so handlers still see IsLoaded as false.
        /// </summary>
        internal virtual void OnLoaded()
        {
            if (IsLoaded) return;
            if (Loaded != null) Loaded(this);
            isLoaded = true;
        }
        internal virtual void OnUnloaded()
        {
            if (!IsLoaded) return;
            if (Unloaded != null) Unloaded(this);
            isLoaded = false;
        }

        public PageService Page
        {
            get
            {
                // Falls back to Gbl.MainPage when the panel reports no page.
                return ParentPanel.GetPage() ?? Gbl.MainPage;
            }
        }

        public Panel ParentPanel
        {
            get { return TopInterface.ParentPanel; }
        }

        /// <summary>
        /// Recurses through Cntr, so only the top sprite's own topInterface field is ever used.
        /// </summary>
        private PnxInterfaceHelper TopInterface
        {
            get
            {
                if (Cntr != null) return Cntr.TopInterface;
                return topInterface;
            }
            set
            {
                topInterface = value;
            }
        }

        PnxInterfaceHelper topInterface;

        Canvas cntr;
        /// <summary>
        /// A top sprite throws for a non-null container and ignores null; otherwise the loaded
        /// state follows the container: detached means unloaded, and attached to a loaded container
        /// means loaded.
        /// </summary>
        public Canvas Cntr
        {
            get { return cntr; }
            set
            {
                if (topInterface != null)
                {
                    if (value == null) return;
                    throw Gbl.Exception("顶级精灵不能指定容器。");
                }

                if (value == null)
                {
                    // When detaching, the area is invalidated while the old container is still
                    // reachable; when attaching, only after, so the invalidation reaches the new
                    // container.
                    Inva();
                    cntr = this.OnSetCntr(value);
                }
                else
                {
                    cntr = this.OnSetCntr(value);
                    Inva();
                }
                if (cntr == null)
                {
                    OnUnloaded();
                    return;
                }
                if (Cntr.IsLoaded) OnLoaded();
            }
        }

        public void SetTopPanel(Panel parentPanel)
        {
            PnxInterfaceHelper.CreateBinding(parentPanel, this);
        }

        /// <summary>
        /// Detaching first fires Unloaded, then Disposed (which clears CurrentDialog if this is the
        /// dialog), and a top sprite then unbinds its helper from the panel.
        /// </summary>
        public virtual void Dispose()
        {
            if (IsDisposed) return;
            if (Cntr != null) Cntr = null;
            if (Disposed != null) Disposed(this, EventArgs.Empty);
            if (topInterface != null) topInterface.Dispose();
            IsDisposed = true;
        }

        bool enabled = true;
        public bool Enabled
        {
            // The effective value is ANDed with every container's; EnabledChanged fires only when
            // this sprite's own flag changes, not when a container's does.
            get { return enabled && (Cntr == null || Cntr.Enabled); }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnEnabledChanged();
                }
            }
        }

        bool visible = true;
        public virtual bool Visible
        {
            // Same rule as Enabled; a hidden container hides its whole subtree, but only the
            // sprite whose own flag changed raises VisibleChanged and Inva.
            get { return visible && (Cntr == null || Cntr.Visible); }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    OnVisibleChanged();
                }
            }
        }

        public event ComponentDelegate EnabledChanged;
        protected internal virtual void OnEnabledChanged()
        {
            if (EnabledChanged != null) EnabledChanged.Invoke(this);
        }

        public event ComponentDelegate VisibleChanged;
        protected internal virtual void OnVisibleChanged()
        {
            if (VisibleChanged != null) VisibleChanged(this);
            Inva();
        }

        public bool Usable
        {
            get
            {
                // While a dialog is set, only the dialog and sprites nested inside it count as
                // usable, which blocks input everywhere else.
                return IsLoaded && Enabled && Visible && (CurrentDialog == null || IsInsideCurrentDialog);
            }
        }

        bool IsInsideCurrentDialog { get { return this == CurrentDialog || (Cntr != null && Cntr.IsInsideCurrentDialog); } }

        public event ComponentDelegate Click;
        /// <summary>
        /// 当前鼠标所处位置坐标落在当前精灵上
        /// </summary>
        /// <param name="x">鼠标横向坐标 相对于当前精灵原点[0，0]</param>
        /// <param name="y">鼠标纵向坐标 相对于当前精灵原点[0，0]</param>
        protected internal virtual void OnMouseMove(float x, float y)
        {
            MouseOn = true;
        }

        protected internal virtual void OnMouseLeave() { MouseOn = false; }
        public bool MouseOn { get; protected set; }

        public virtual void OnClick()
        {
            if (Click != null) Click(this);
        }

        #endregion

        #region	状态精灵

        /// <summary>
        /// Linear search by key returning the first match, or null; it enumerates StatusList, so
        /// that list must be set before HasStatus or the Status setter is used.
        /// </summary>
        private SpriteData GetStatusSprite(string key)
        {
            foreach (SpriteData sd in StatusList)
            {
                if (sd.Key == key) return sd;
            }
            return null;
        }

        public bool HasStatus(string val) { return GetStatusSprite(val) != null; }

        public List<SpriteData> StatusList;

        public bool IsStatusItem { get { return StatusList != null; } }

        public virtual string Status
        {
            get { return currentSprite.Key; }
            // Replaces CurrentSprite with a new SpriteData built from the entry with that key; no
            // Inva is raised by this assignment.
            set
            {
                SpriteData output = GetStatusSprite(value);
                CurrentSprite = new SpriteData(output);
            }
        }

        private SpriteData currentSprite;

        public virtual SpriteData CurrentSprite { get { return currentSprite; } protected set { if (currentSprite != value) currentSprite = value; } }

        #endregion

        #region	多帧精灵

        /// <summary>
        /// 	渲染当前在第几帧
        ///
        /// 	如果不是多帧精灵 获取帧返回 0
        /// 	如果是 帧动画 修改帧后 暂停播放；恢复播放需要手动执行
        /// 	代码 Sprite.MultiFrame.IsPause;
        /// </summary>
        public virtual int CurrentFrame
        {
            get
            {
                if (MultiFrame != null) return MultiFrame.CurrentFrame;
                return 0;
            }
            // Setting a frame on a key-frame animation also pauses it, as the summary above notes.
            set
            {
                if (MultiFrame != null)
                {
                    MultiFrame.CurrentFrame = value;
                    if (MultiFrame.IsAnimation)
                    {
                        ((AnimationUsingKeyFrames)MultiFrame).IsPause = true;
                    }
                }
            }
        }

        /// <summary>
        /// 当前要渲染的宽度
        /// </summary>
        public virtual float OutputWidth { get { return CurrentSprite.OutputWidth; } }

        /// <summary>
        /// 当前要渲染的高度
        /// </summary>
        public virtual float OutputHeight { get { return CurrentSprite.OutputHeight; } }

        /// <summary>
        /// 当前要渲染的矩形区域；如果是动画，该矩形区域为涵盖所有帧范围的矩形区域
        /// </summary>
        public RectangleF OutputRectangle1 { get { PointF pf = this.ScaleCenter; RectangleF p; if (pf.IsEmpty) p = new RectangleF(this.X - 1, this.Y - 1, OutputWidth + 3, OutputHeight + 3); else p = new RectangleF(this.X + ScaleCenter.X * (1 - ScaleX) - 1, Y + ScaleCenter.Y * (1 - ScaleY) - 1, OutputWidth + 3, OutputHeight + 3); return p; } }

        /// <summary>
        /// Assigned only in Construct; null for a plain single-bitmap sprite.
        /// </summary>
        public virtual MultiFrame MultiFrame { get; private set; }

        /// <summary>
        /// Only invalidates after the change, since opacity does not move the bounds.
        /// </summary>
        public float Opacity { get { return CurrentSprite.Opacity; } set { if (CurrentSprite.Opacity != value) { CurrentSprite.Opacity = value; Inva(); } } }

        #endregion

        #region	渲染

        public void AddTransform()
        {
            CurrentSprite.AddTransform();
        }

        public void RestoreTransform()
        {
            CurrentSprite.RestoreTransform();
        }

        /// <summary>
        /// Draws nothing until CurrentSprite exists; the sprite's transform is applied around the
        /// drawing and restored afterwards so siblings are not affected.
        /// </summary>
        public virtual void Draw()
        {
            if (CurrentSprite == null) return;
            this.AddTransform();
            this.DrawInsideTransform();
            this.RestoreTransform();
        }

        public virtual void DrawInsideTransform()
        {
            if (MultiFrame == null)
            {
                if (T2d != null)
                {
                    this.DrawBitmap(0, 0);
                }
            }
            else MultiFrame.DrawInsideTransform();
        }

        /// <summary>
        /// Uses the given transform instead of the sprite's own; when there is no MultiFrame it
        /// draws T2d without checking it for null.
        /// </summary>
        public void Draw(TransformData sd)
        {
            sd.AddTransform();
            if (MultiFrame == null) { this.DrawBitmap(0, 0); }
            else MultiFrame.DrawInsideTransform();
            sd.RestoreTransform();
        }
        public void Draw(float x, float y)
        {
            this.DrawBitmap((int)x, (int)y);
        }
        /// <summary>
        /// Saving and restoring the Graphics state keeps the multiplied matrix from leaking into
        /// later drawing.
        /// </summary>
        public void Draw(Matrix m)
        {
            GraphicsState gs = Sb.Save();
            Sb.MultiplyTransform(m);
            this.DrawBitmap();
            Sb.Restore(gs);
        }


        /// <summary>
        /// Draws the whole bitmap at its pixel size; below full opacity the color matrix scales
        /// only the alpha channel, e.g. Opacity 0.5 halves every pixel's alpha.
        /// </summary>
        private void DrawBitmap(int x = 0, int y = 0)
        {
            Rectangle r = new Rectangle(x, y, T2d.Width, T2d.Height);
            if (Opacity == 1)
            {
                Sb.DrawImage(T2d, r, 0, 0, T2d.Width, T2d.Height, GraphicsUnit.Pixel);
            }
            else
            {
                ColorMatrix matrix = new ColorMatrix(new float[][]{
						new float[]{1,0,0,0,0},
						new float[]{0,1,0,0,0},
						new float[]{0,0,1,0,0},
						new float[]{0,0,0,Opacity,0},
						new float[]{0,0,0,0,1},
						});
                ImageAttributes imageAttributes = new ImageAttributes();
                imageAttributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                Sb.DrawImage(T2d, r, 0, 0, T2d.Width, T2d.Height, GraphicsUnit.Pixel, imageAttributes);
            }
        }

        #endregion

        #region 失效矩形

        public virtual void Inva()
        {
            if (CurrentSprite == null) return;
            // OutputRectangle1 pads by 1 before and 2 after the output size; e.g. X=10, Y=20,
            // 30x40 and no ScaleCenter give (9, 19, 33, 43), and ScaleCenter (5, 5) with scale 2
            // moves it by 5*(1-2) to (4, 14, 33, 43).
            Inva(this.OutputRectangle1);
        }

        /// <summary>
        /// r is in the container's coordinates; a top sprite passes it to its helper, which
        /// invalidates the panel, and a child hands it to its container for mapping one level up.
        /// </summary>
        public virtual void Inva(RectangleF r)
        {
            if (Cntr == null)
            {
                if (topInterface != null) topInterface.RaiseInvalidateOccured(r);
                return;
            }

            if (Cntr != null)
            {
                Cntr.Inva未经过当前元素变换(r);
                return;
            }
        }

        /// <summary>
        /// Maps r from this sprite's local units into its container's by scaling, then offsetting;
        /// e.g. X=100, Y=50, scale 2 and r=(10, 10, 20, 20) give (120, 70, 40, 40).
        /// </summary>
        public void Inva未经过当前元素变换(RectangleF r)
        {
            if (ScaleX == 1 && ScaleY == 1)
            {
                if (this.X == 0 && Y == 0)
                {
                    Inva(r);
                    return;
                }
                Inva(new RectangleF(X + r.X, Y + r.Y, r.Width, r.Height));
                return;
            }
            Inva(new RectangleF(X + r.X * ScaleX, Y + r.Y * ScaleY, r.Width * ScaleX, r.Height * ScaleY));
        }
        #endregion

        #region 实用

        public static void Sleep(float duration, Action callback)
        {
            // The duration is in seconds and is truncated to milliseconds, e.g. 0.25 becomes 250.
            Gbl.Sleep((int)(duration * 1000), callback);
        }

        public event EventHandler Disposed;

        #endregion

        #region	构造

        public Sprite()
        {
        }

        /// <summary>
        /// The container is set first, so the sprite is loaded at once if the container already is.
        /// </summary>
        public virtual void Construct(Canvas cntr, PnxElm e)
        {
            this.Cntr = cntr;
            if (e == null)
            {
                this.Name = Gbl.GetTypeName(this);
                this.CurrentSprite = new SpriteData(this.Name);
            }
            else
            {
                if (e.Attr("CreateType") == "M")
                {
                    // The static counter gives repeated elements from the same key distinct names,
                    // e.g. Btn1 then Btn2.
                    this.Name = e.Key + MultiCreateTypePtr++;
                }
                else
                {
                    this.Name = e.Key;
                }
                // Writes the field directly, so construction raises neither VisibleChanged nor
                // Inva.
                visible = e.BoolDefTrue("Visible");
                this.CurrentSprite = new SpriteData(e);
                if (e.HasAttr("DrawOrder"))
                {
                    DrawOrder = Parser.ToInt(e.Attr("DrawOrder"));
                }
            }

            // An "Animat" type gets key-frame animation; otherwise an element with children and a
            // FrameCount above 1 gets plain multi-frame drawing.
            if (CurrentSprite.Type == "Animat")
            {
                MultiFrame = new AnimationUsingKeyFrames(this);
            }
            else if (e != null && e.ChildCount > 0 && e.Int("FrameCount") > 1)
            {
                MultiFrame = new MultiFrame(this);
            }

        }

        #endregion
        /// <summary>
        /// Shared by every sprite and starts at 1.
        /// </summary>
        static int MultiCreateTypePtr = 1;

        /// <summary>
        /// Defaults to 10 unless the element has a DrawOrder attribute.
        /// </summary>
        public int DrawOrder = 10;

        public bool EnableWith遮罩动画
        {
            set
            {
                // Compares against the effective Enabled, so with a disabled container, setting
                // false returns at once without touching the own flag.
                if (this.Enabled == value) return;
                if (value) this.Enabled = true; else this.Enabled = false;
                this.Inva();
            }
        }

        public override string ToString()
        {
            string r = this.Name;
            // Status is appended only for status sprites whose element's parent has more than one
            // child.
            if (Elm != null && IsStatusItem && Elm.Parent.ChildCount > 1) r += "(" + Status + ")";
            r += ":{" + X + "," + Y + "," + OutputWidth + "," + OutputHeight + "}";
            if (ScaleX != 1 || ScaleY != 1)
            {
                r += (ScaleX == ScaleY) ? ",Scale=" + Scale.ToString("#.00") : ",ScaleX=" + ScaleX + ",ScaleY=" + ScaleY;
                if (!ScaleCenter.IsEmpty) r += ",ScaleCenter=" + ScaleCenter;
            }
            if (Rotation != 0)
            {
                r += ",Rotation=" + Rotation.ToString("#.00");
                if (!Origin.IsEmpty) r += ",Origin=" + Origin;
            }
            if (MultiFrame != null) r += ",Animation=" + MultiFrame;
            r += ",T2d=" + T2d;
            // Disposed replaces the other prefixes; otherwise Unvisible is added last and
            // therefore appears before Disabled.
            if (IsDisposed) r = "(Disposed)" + r;
            else
            {
                if (!Enabled) r = "(Disabled)" + r;
                if (!Visible) r = "(Unvisible)" + r;
            }

            return r;
        }
    }

}
