/*
 * Holds the shared behaviour of every game element, which sits in a tree where each sprite keeps
 * its children in Items and a back-link to its container in Cntr. The Cntr setter and
 * Items_CollectionChanged keep that link and the child list in step, and removing a child from a
 * list disposes it. Position and size are stored locally and turned into screen values by
 * multiplying scales along the container chain. Animated moves, scales and waits are started as
 * management objects. Dispose tears down managements, children and container links in a fixed
 * order. OnLayout pushes an anchor-based horizontal shift or stretch through the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Collections;

namespace BelsaVo.Xna {
    /// <summary>
    /// 基本游戏元素，元素本身可能承载一个图像，同时也可能包含不同的状态帧
    /// </summary>
    public partial class Sprite {

        /// <summary>
        /// Graphics surface that all the static drawing helpers below paint on.
        /// </summary>
        public static Graphics Sb => GameForm.Graphics;

        protected static float TotalGameSeconds {
            get { return ActionManagement.TotalGameSeconds; }
        }
        protected static float ElapsedGameSeconds {
            get { return ActionManagement.ElapsedGameSeconds; }
        }
        public static float PI {
            get { return (float)Math.PI; }
        }

        #region 绘线函数
        /// <summary>
        /// Each call creates a new Pen in the given colour and draws one segment on Sb.
        /// </summary>
        public static void DrawLine(PointF start, PointF end, Color color) {
            Sb.DrawLine(new Pen(color), start, end);
        }
        /// <summary>
        /// Draws the four edges separately: left, top, bottom, right.
        /// </summary>
        public static void DrawRect(Rectangle rect, Color color) {
            DrawLine(new PointF(rect.X, rect.Y), new PointF(rect.X, rect.Y + rect.Height), color);
            DrawLine(new PointF(rect.X, rect.Y), new PointF(rect.X + rect.Width, rect.Y), color);
            DrawLine(new PointF(rect.X, rect.Y + rect.Height), new PointF(rect.X + rect.Width, rect.Y + rect.Height), color);
            DrawLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height), color);
        }
        /// <summary>
        /// Draws the left and top edges, then one horizontal line for each row from Y to
        /// Y+Height-1, then the right edge; a 10-pixel-high rect costs 13 DrawLine calls.
        /// </summary>
        public static void FillRect(Rectangle rect, Color color) {
            DrawLine(new PointF(rect.X, rect.Y), new PointF(rect.X, rect.Y + rect.Height), color);
            DrawLine(new PointF(rect.X, rect.Y), new PointF(rect.X + rect.Width, rect.Y), color);
            for (int i = rect.Y; i < rect.Y + rect.Height; i++) {
                DrawLine(new Point(rect.X, i), new Point(rect.X + rect.Width, i), color);
            }
            DrawLine(new PointF(rect.X + rect.Width, rect.Y), new PointF(rect.X + rect.Width, rect.Y + rect.Height), color);
        }
        #endregion

        #region 动作
        /// <summary>
        /// Only constructs the manager for this sprite; nothing is kept here.
        /// </summary>
        public void Sleep(int ms, Action callback) {
            new SleepManager(this, ms, callback);
        }

        public static void Wait(int ms) {
            new WaitManager(ms, null);
        }

        public static void Wait(int ms, Action callback) {
            new WaitManager(ms, callback);
        }

        /// <summary>
        /// Places the sprite at the start point first, so the move always begins from there rather
        /// than from its current position.
        /// </summary>
        public void Move(PointF from, PointF to, float duration, Action callback) {
            V2 = from;
            MoveTo(to, duration, callback);
        }

        public void MoveTo(PointF obj, float duration, Action callback) {
            new MoveManager(this, obj, duration, callback);
        }

        public void ScaleTo(float obj, float duration, Action callback) {
            new Display缩放Manager(this, obj, duration, callback);
        }

        /// <summary>
        /// Sets the starting scale immediately, then animates from it to obj.
        /// </summary>
        public void ScaleTo(float src, float obj, float duration, Action callback) {
            this.Scale = src;
            ScaleTo(obj, duration, callback);
        }

        public void ScaleTo(AlignType type, float obj, float duration, Action callback) {
            new Display缩放ManagerEx(this, type, obj, duration, callback);
        }

        /// <summary>
        /// Shifts the position by the delta that GetScaleDelta gives for the scale change obj -
        /// src, then resets the scale to src, before the aligned scale animation runs.
        /// </summary>
        public void ScaleTo(AlignType type, float src, float obj, float duration, Action callback) {
            PointF delta = Display缩放ManagerEx.GetScaleDelta(this, type, obj - src);
            V2 = new PointF(X + delta.X, Y + delta.Y);
            this.Scale = src;
            ScaleTo(type, obj, duration, callback);
        }
        #endregion

        public PnxElm GetElm(ResKey rk, String name = null) {
            return Page.GetPnxElement(rk, name);
        }

        #region 集合
        /// <summary>
        /// Child sprites; for multi-frame items the list's current position selects the frame
        /// shown.
        /// </summary>
        public GsListBase<Sprite> Items { get; private set; }
        /// <summary>
        /// 安全删除所有成员
        /// </summary>
        public void ClearItems() {
            while (Items.Count > 0) {
                Items.RemoveAt(0);
            }
        }
        /// <summary>
        /// For a multi-frame item only the current frame is yielded, and only if it is enabled;
        /// otherwise the enabled children are copied to an array first so Update calls that change
        /// Items do not break the enumeration, and children already being disposed are skipped.
        /// </summary>
        public virtual IEnumerable<Sprite> EnabledItems {
            get {
                if (IsMultiFrameItem) {
                    if (CurrentItem != null && CurrentItem.Enabled)
                        yield return CurrentItem;
                } else {
                    foreach (var item in Items.Where(s => s.Enabled).ToArray()) {
                        if (item.IsDisposed)
                            continue;
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Multi-frame items yield only the visible current frame; otherwise visible children are
        /// sorted by DrawOrder, and OrderBy keeps list order for equal DrawOrder values.
        /// </summary>
        public virtual IEnumerable<Sprite> VisibleItems {
            get {
                if (IsMultiFrameItem) {
                    if (CurrentItem != null && CurrentItem.Visible)
                        yield return CurrentItem;
                } else {
                    foreach (var item in Items.Where(s => s.Visible).OrderBy(s => s.DrawOrder)) {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Yields every child, enabled or not, and is what foreach over a Sprite uses.
        /// </summary>
        public IEnumerator<Sprite> GetEnumerator() {
            foreach (var c in Items)
                yield return c;
        }

        /// <summary>
        /// Resolves a dotted path one segment at a time: "a.b.c" finds child "a", then asks it for
        /// "b.c"; a missing segment returns null, and without a dot the first child with that exact
        /// name is returned.
        /// </summary>
        public Sprite this[String key] {
            get {
                int p = key.IndexOf('.');
                if (p < 0) {
                    return Items.FirstOrDefault(i => (i.Name == key));
                }
                Sprite sp = this[key.Substring(0, p)];
                if (sp == null)
                    return null;
                return sp[key.Substring(p + 1)];
            }
        }

        /// <summary>
        /// Backing field of Cntr; Items_CollectionChanged also writes it directly so adding or
        /// removing from a list updates it without re-entering the setter.
        /// </summary>
        Sprite cntr;
        public Sprite Cntr {
            get {
                return cntr;
            }

            // Moving a sprite straight from one container to another is ignored: it must be
            // detached (set to null) before being attached again.
            set {
                if (cntr == value)
                    return;
                if (cntr != null && value != null) {
                    return;
                }
                // Attaching sets the field first and then adds to the container's list, so the Add
                // handler sees the link already in place.
                if (cntr == null) {
                    cntr = value;
                    cntr.Items.Add(this);
                } else {
                    // Detaching removes from the list before clearing the field; that removal runs
                    // the Remove handler, which disposes this sprite.
                    cntr.Items.Remove(this);
                    cntr = value;
                }
            }
        }

        /// <summary>
        /// Subscribed to Items in the constructor, so it runs for every change of this sprite's own
        /// child list.
        /// </summary>
        void Items_CollectionChanged(object sender, CollectionChangeEventArgs e) {
            switch (e.Action) {
                // On Add the child is linked to this container and is removed from the list again
                // when it is disposed.
                case CollectionChangeAction.Add:
                    ((Sprite)e.Element).cntr = this;
                    ((Sprite)e.Element).Disposed += (s, ee) => {
                        Items.Remove((Sprite)s);
                    };
                    break;
                // On Remove the link is cleared and the child is disposed; Dispose returns at once
                // if the child is already tearing down, which stops the two paths from recursing.
                case CollectionChangeAction.Remove:
                ((Sprite)e.Element).cntr = null;
                ((Sprite)e.Element).Dispose();
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Walks up the container chain: a top-level PageBase gives its own PageService, any other
        /// top-level sprite gives Gbl.MainPage, and a PageBase that has a container throws.
        /// </summary>
        public PageService Page {
            get {
                PageBase pb = this as PageBase;
                if (Cntr == null) {
                    if (pb != null)
                        return pb.PageService;
                    return Gbl.MainPage;
                }
                if (pb != null) {
                    throw Gbl.Exception();
                }
                return Cntr.Page;
            }
        }

        #region Name,Enabled,Visible
        public virtual String Name { get; set; }
        /// <summary>
        /// Assigned directly in ConstructCore, which bypasses OnEnabledChanged; only later changes
        /// through the property raise EnabledChanged.
        /// </summary>
        bool enabled = true;
        public bool Enabled {
            get {
                return enabled;
            }
            set {
                if (enabled != value) {
                    enabled = value;
                    OnEnabledChanged();
                }
            }
        }
        bool visible = true;
        public virtual bool Visible {
            get {
                return visible;
            }
            set {
                if (visible != value) {
                    visible = value;
                    OnVisibleChanged();
                }
            }
        }
        public event Action<Sprite> EnabledChanged;
        protected virtual void OnEnabledChanged() {
            if (EnabledChanged != null)
                EnabledChanged(this);
        }

        public event Action<Sprite> VisibleChanged;
        protected virtual void OnVisibleChanged() {
            if (VisibleChanged != null)
                VisibleChanged(this);
        }
        #endregion

        #region Elm,CurrentFrame,CurrentItem
        public PnxElm Elm { get; set; }

        public int CurrentFrame {
            get {
                return Items.CurrentPos;
            }
            set {
                Items.CurrentPos = value;
            }
        }

        public Sprite CurrentItem {
            get {
                return Items.Current;
            }
            set {
                Items.Current = value;
            }
        }

        /// <summary>
        /// Tips are on if set explicitly or if the element's "Tips" attribute is true; setting
        /// false does not hide tips that come from the element.
        /// </summary>
        bool hasTips = false;
        public bool HasTips {
            get {
                return hasTips || (Elm != null && Elm.Bool("Tips"));
            }
            set {
                hasTips = value;
            }
        }

        public object Tag;

        /// <summary>
        /// 返回 Tag 属性强制类型转換后的值
        /// </summary>
        public T GetTag<T>() {
            // Throws if Tag holds an incompatible type; for a value type T, a null Tag also
            // throws.
            return (T)Tag;
        }

        #endregion

        #region Status,Effect,Text
        /// <summary>
        /// The base sprite has no status; types that support it override this, and every other
        /// sprite throws on both get and set.
        /// </summary>
        public virtual String Status {
            get {
                throw new Exception("此属性仅作用于 StateCanvas 元素");
            }
            set {
                throw new Exception("此属性仅作用于 GsStateCanvas 元素");
            }
        }
        public virtual String Effect {
            get {
                throw new Exception("此属性仅作用于 Button 元素");
            }
            set {
                throw new Exception("此属性仅作用于 GsButton 元素");
            }
        }
        public virtual String Text {
            get {
                throw new Exception("此属性仅作用于 TextBox 元素");
            }
            set {
                throw new Exception("此属性仅作用于 GsText 元素");
            }
        }
        #endregion

        #region Width,Height,Right,Bottom,CenterX,CenterY等
        /// <summary>
        /// Size after this sprite's own scale, e.g. a 100-pixel map with ScaleX 1.5 gives 150.
        /// </summary>
        public float Width {
            get {
                return MapWidth * ScaleX;
            }
        }
        public float Height {
            get {
                return MapHeight * ScaleY;
            }
        }
        public float Right {
            get { return V2.X + Width; }
        }
        public float Bottom {
            get { return V2.Y + Height; }
        }
        public float CenterX {
            get { return X + Width / 2; }
        }
        public float CenterY {
            get { return Y + Height / 2; }
        }
        public PointF CenterPoint {
            get { return new PointF(X + Width / 2, Y + Height / 2); }
        }

        /// <summary>
        /// 计算元素之中点（扩大系数应用后）
        /// </summary>
        public PointF 元素中点 {
            get {
                return new PointF(Width / 2, Height / 2);
            }
        }

        /// <summary>
        /// Product of ScaleX along the chain, with the top-level container counted as 1: a child of
        /// the root with ScaleX 2 gives 2, and its own child with ScaleX 0.5 gives 1.
        /// </summary>
        float ScrnScaleX {
            get {
                if (Cntr != null) {
                    return Cntr.ScrnScaleX * ScaleX;
                }
                return 1;
            }
        }

        float ScrnScaleY {
            get {
                if (Cntr != null) {
                    return Cntr.ScrnScaleY * ScaleY;
                }
                return 1;
            }
        }

        /// <summary>
        /// Requires a container; children of a page use X unchanged, deeper ones add X times the
        /// container's screen scale to the container's screen position, e.g. X 10 inside a
        /// container at ScrnX 100 with screen scale 2 gives 120.
        /// </summary>
        public float ScrnX {
            get {
                if (Cntr is PageBase)
                    return X;
                return Cntr.ScrnX + X * Cntr.ScrnScaleX;
            }
        }
        public float ScrnY {
            get {
                if (Cntr is PageBase)
                    return Y;
                return Cntr.ScrnY + Y * Cntr.ScrnScaleY;
            }
        }
        public PointF ScrnCenterPoint {
            get {
                return new PointF(ScrnX + ScrnWidth / 2, ScrnY + ScrnHeight / 2);
            }
        }

        /// <summary>
        /// Width already includes this sprite's ScaleX, so only the container's accumulated scale
        /// is applied; a container is required.
        /// </summary>
        public float ScrnWidth {
            get {
                return Cntr.ScrnScaleX * Width;
            }
        }
        public float ScrnHeight {
            get {
                return Cntr.ScrnScaleY * Height;
            }
        }

        public Size SourceMapSize;

        /// <summary>
        /// Uses the bitmap size when one is loaded, otherwise the size read from the element at
        /// construction.
        /// </summary>
        public int MapWidth {
            get {
                if (Bmp != null)
                    return Bmp.Width;
                return SourceMapSize.Width;
            }
        }

        public int MapHeight {
            get {
                if (Bmp != null)
                    return Bmp.Height;
                return SourceMapSize.Height;
            }
        }

        #endregion

        /// <summary>
        /// Disposes only the managements that implement IDisposable, then empties the list;
        /// OnActionReached is not called here, unlike in Dispose.
        /// </summary>
        public void ClearManagements() {
            foreach (var item in Managements.OfType<IDisposable>()) {
                item.Dispose();
            }
            Managements.Clear();
        }
        public List<ActionManagement> Managements = new List<ActionManagement>();

        public bool IsDisposing {
            get {
                return DisposeStatus == DisposeState.正在销毁;
            }
        }
        /// <summary>
        /// Already true while Dispose is still running, so handlers and enumerations triggered
        /// during teardown treat the sprite as gone.
        /// </summary>
        public bool IsDisposed {
            get {
                return DisposeStatus >= DisposeState.正在销毁;
            }
        }

        public event EventHandler Disposed;
        /// <summary>
        /// Runs only once; the order is managements (each told it has reached its end, then
        /// disposed), then children, then the container link, then the Disposed event, and finally
        /// all handlers are dropped.
        /// </summary>
        public virtual void Dispose() {
            if (DisposeStatus != DisposeState.正常) {
                return;
            }
            DisposeStatus = DisposeState.正在销毁;

            // Iterates a copy because reaching an action can change Managements.
            foreach (var item in Managements.ToArray()) {
                item.OnActionReached();
                if (item is IDisposable) {
                    ((IDisposable)item).Dispose();
                }
            }
            // Ends because each child's Dispose clears its Cntr, which removes it from this list.
            while (Items.Count > 0) {
                var item = Items[0];
                item.Dispose();
            }
            if (Cntr != null) {
                Cntr = null;
            }
            // Disposed is cleared after firing so the container's removal handler cannot run
            // twice.
            if (Disposed != null) {
                Disposed(this, EventArgs.Empty);
                Disposed = null;
            }
            this.Click = null;
            EnabledChanged = null;
            VisibleChanged = null;
            DisposeStatus = DisposeState.已销毁;
        }

        enum DisposeState {
            正常 = 0,
            正在销毁,
            已销毁,
        }
        DisposeState DisposeStatus;
        /// <summary>
        /// True only for "Item" or "Animat" types whose element declares more than one frame; such
        /// sprites show one child at a time.
        /// </summary>
        public bool IsMultiFrameItem {
            get {
                if (Elm != null) {
                    if (Type == "Item" || Type == "Animat") {
                        return Elm.Int("FrameCount") > 1;
                    }
                }
                return false;
            }
        }

        public AnimationUsingKeyFrames Animator {
            get {
                // SingleOrDefault throws if more than one AnimationUsingKeyFrames is attached.
                return Managements.OfType<AnimationUsingKeyFrames>().SingleOrDefault();
            }
        }

        #region Click
        public event Action<Sprite> Click;
        public void ClearClickEvent() {
            this.Click = null;
        }
        /// <summary>
        /// Only sprites implementing IClick react, and only when a handler is attached; the click
        /// sound plays before the handlers run.
        /// </summary>
        public virtual void OnClick() {
            if (this is IClick) {
                if (this.Click != null) {
                    Page.Snd.Effect.Click();
                    this.Click(this);
                }
            }
        }

        public bool MouseOn {
            get {
                return Cursor.BindingSprite == this;
            }
        }
        #endregion

        bool supportUI = true;
        /// <summary>
        /// False when the own flag is off or the sprite is hidden or disabled; otherwise a visible
        /// dialog Canvas among the container's children blocks its siblings, while the dialog
        /// itself always passes, and the final answer also depends on the container.
        /// </summary>
        public virtual bool SupportUI {
            get {
                if (!supportUI || !Visible || !Enabled)
                    return false;
                if (Cntr == null)
                    return true;
                bool canf = false;
                // A sprite that is itself a visible dialog returns true as soon as it is reached,
                // even if another visible dialog was found before it.
                foreach (var item in Cntr) {
                    if (item.Visible) {
                        var cv = item as Canvas;
                        if (cv != null && cv.IsDialog) {
                            if (cv == this) {
                                return true;
                            } else {
                                canf = true;
                            }
                        }
                    }
                }
                if (canf)
                    return false;
                return Cntr.SupportUI;
            }
            set { supportUI = value; }
        }

        public Point GetCursorPos() {
            PointF p = GetCursorV2();
            return new Point(Gbl.Round(p.X), Gbl.Round(p.Y));
        }

        /// <summary>
        /// Converts the cursor into this sprite's local coordinates: cursor X 150, screen X 100 and
        /// total scale 2 give 25.
        /// </summary>
        public PointF GetCursorV2() {
            var totalScaleX = Scrn.GetTotalScaleX(this);
            var totalScaleY = Scrn.GetTotalScaleY(this);
            var posX = (Cursor.X - Scrn.GetX(this)) / totalScaleX;
            var posY = (Cursor.Y - Scrn.GetY(this)) / totalScaleY;
            return new PointF(posX, posY);
        }
        /// <summary>
        /// Debug text such as "(Disabled)(Disposed)**Btn:{…}"; the prefixes are prepended in
        /// reverse, and each asterisk counts one active management.
        /// </summary>
        public override string ToString() {
            var s = Name;
            if (Type == "StatusItem") {
                s += "(" + Status + ")";
            }
            s += ":{" + Gbl.ToStr1(X) + "," + Gbl.ToStr1(Y) + "," + Gbl.ToStr1(Width) + "," + Gbl.ToStr1(Height) + "}";
            if (this.ScaleX != 1) {
                if (this.ScaleY == 1) {
                    s += ",ScaleX=" + Gbl.ToStr2(ScaleX);
                } else {
                    s += ",Scale=(" + Gbl.ToStr2(ScaleX) + "," + Gbl.ToStr2(ScaleY) + ")";
                }
            } else if (this.ScaleY != 1) {
                s += ",ScaleY=" + Gbl.ToStr2(ScaleY);
            }
            if (Rotation != 0) {
                s += ",Rotation=" + Gbl.ToStr2(Rotation);
            }
            if (Origin != System.Drawing.PointF.Empty) {
                s += ",Origin=" + ((int)Origin.X) + "," + ((int)Origin.Y);
            }
            if (MouseOn) {
                s += ",CursorPos=" + GetCursorPos();
            }
            if (Opacity != 1) {
                s += ",Opacity=" + Opacity;
            }
            // 10 is the default set by the constructor, so only non-default draw orders are shown.
            if (DrawOrder != 10) {
                s += ",DrawOrder=" + DrawOrder;
            }
            if (Managements.Count() > 0) {
                s = new String('*', Managements.Count()) + s;
            }
            if (IsDisposed) {
                s = "(Disposed)" + s;
            }
            if (!Enabled) {
                s = "(Disabled)" + s;
            }
            return s;
        }

        /// <summary>
        /// Applies the element's Anchor rule for a horizontal size change of delta pixels, then
        /// recurses into every child; a sprite without an element does nothing and does not recurse
        /// either.
        /// </summary>
        public virtual void OnLayout(int delta) {
            if (Elm == null)
                return;
            String layout = Elm.Attr("Anchor");
            if (layout != null) {
                float dx = 0, osx = 0;
                switch (layout) {
                    case "左边":
                        dx = delta;
                        break;
                    case "左中":
                        // delta is an int, so halves are truncated: a delta of 5 moves by 2.
                        dx = delta / 2;
                        break;
                    case "左放":
                        dx = delta;
                        // Shifts right and shrinks the width by delta: width 200 with delta 50
                        // gives a scale factor of 0.75.
                        osx = Math.Max(0, Width - delta) / Width;
                        break;
                    case "放大":
                        dx = delta;
                        // Shrinks by delta on both sides, so width 200 with delta 50 gives a
                        // factor of 0.5.
                        osx = Math.Max(0, Width - delta * 2) / Width;
                        break;
                    case "右中":
                        dx = -delta / 2;
                        break;
                    case "右边":
                        dx = -delta;
                        break;
                    case "右放":
                        osx = Math.Max(0, Width - delta) / Width;
                        break;
                }
                // Running move animations get the same offset, so they still end at the shifted
                // place.
                if (dx != 0) {
                    X += dx;
                    foreach (var item in Managements.OfType<MoveManager>()) {
                        item.objPoint.X += dx;
                    }
                }
                // A factor of 0 (delta at least the width) leaves the scale unchanged rather than
                // collapsing it.
                if (osx != 0) {
                    ScaleX *= osx;
                    foreach (var item in Managements.OfType<Display缩放Manager>()) {
                        item.endScale.X *= osx;
                    }
                }
            }
            foreach (var item in this) {
                item.OnLayout(delta);
            }
        }
    }
}
