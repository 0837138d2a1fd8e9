/*
 * Drives the on-screen pointer and how it interacts with sprites on the Xna screen. Custom cursor
 * images are loaded once from files, and Inva chooses among them by wait count, starting count and
 * Current. Mouse events from the main form, and Windows 7 touch events on touch-capable Vista or
 * later systems, update the shared X/Y position. They also hit-test the GameFormBase.Screen sprite
 * tree, move BindingSprite with enter and leave notifications, and decide clicks and tooltips.
 * Construct with a page, then call Initialize to hook the form's mouse events, which are unhooked
 * when the page is disposed. The static Initialize(form) sets up touch, and OnUpdate must be
 * called repeatedly for mouse tooltips to appear.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelsaVo.Xna
{
    public class Cursor : CursorManagerBase
    {
        /// <summary>
        /// 平板电脑功能设置
        /// </summary>
        const uint TABLET_CONFIG_NONE = 0x00000000;

        /// <summary>
        /// Set if a tablet integrated touch digitizer is behind the primary display
        /// </summary>
        const uint NID_INTEGRATED_TOUCH = 0x00000001;

        /// <summary>
        /// Set if external touch digitizer is attached
        /// </summary>
        const uint NID_EXTERNAL_TOUCH = 0x00000002;

        /// <summary>
        /// Set if tablet integrated pen digitizer is behind the  primary display
        /// </summary>
        const uint NID_INTEGRATED_PEN = 0x00000004;

        /// <summary>
        /// Set if external pen digitizer is attached
        /// </summary>
        const uint NID_EXTERNAL_PEN = 0x00000008;

        /// <summary>
        /// Set if the integrated touch is multitouch.
        /// </summary>
        const uint NID_MULTI_INPUT = 0x00000040;

        /// <summary>
        /// Set if the integrated touch is ready, compatible, and enabled (only set if AtLeastOneDigitizer is set).
        /// </summary>
        const uint NID_READY = 0x00000080;

        /// <summary>
        /// 是否有外部触摸设备
        /// </summary>
        const int SM_TABLETPC = 86;

        /// <summary>
        /// MSDN：Digitizers are input devices that rely on touch rather than on mouse or keyboard input. Values for the following flags can be combined using a bitwise OR operation to indicate at runtime which digitizer features are available.
        /// </summary>
        const int SM_DIGITIZER = 94;

        /// <summary>
        /// 支持这个计算机支持的最大触摸点
        /// </summary>
        const int SM_MAXIMUMTOUCHES = 95;

        /// <summary>
        /// GetMessageExtraInfo is masked with this value to recognise mouse messages that were
        /// generated from touch.
        /// </summary>
        const uint MOUSEEVENTF_FROMTOUCH = 0xFF515700;

        [DllImport("user32.dll")]
        public static extern IntPtr LoadCursorFromFile(string fileName);

        // Icon and/or cursor
        [DllImport("user32.dll")]
        public static extern IntPtr SetCursor(IntPtr cursorHandle);

        [DllImport("user32.dll")]
        public static extern uint DestroyCursor(IntPtr cursorHandle);

        /// <summary>
        /// Shared by every instance and built once in the static constructor.
        /// </summary>
        static System.Windows.Forms.Cursor normalCursor;
        static System.Windows.Forms.Cursor waitCursor;
        static System.Windows.Forms.Cursor handCursor;

        static System.Windows.Forms.Cursor playBlackCursor,
            playWhiteCursor,
            playEmptyCursor,
            playForbidCursor;

        [DllImport("user32")]
        static extern IntPtr GetSystemMetrics(int n);

        [DllImport("user32")]
        static extern IntPtr GetMessageExtraInfo();

        /// <summary>
        /// Each cursor starts as a copy of a stock cursor handle. Its field named "handle" is then
        /// overwritten by reflection with the handle LoadCursorFromFile returns for a file under
        /// the product path.
        /// </summary>
        static Cursor()
        {
            normalCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            waitCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.WaitCursor.Handle);
            handCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Hand.Handle);

            System.Reflection.BindingFlags copyFlags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetField;
            System.IntPtr handle;
            // Normal鼠标
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\Normal.ani"));
            normalCursor.GetType().InvokeMember("handle", copyFlags, null, normalCursor, new object[] { handle });
            // Resolves to the static CursorManagerBase.Show, which shows the system pointer.
            Cursor.Show();

            // Wait鼠标
            waitCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\Busy.ani"));
            waitCursor.GetType().InvokeMember("handle", copyFlags, null, waitCursor, new object[] { handle });

            // Hand鼠标
            handCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\Hand.ani"));
            handCursor.GetType().InvokeMember("handle", copyFlags, null, handCursor, new object[] { handle });

            // 黑
            playBlackCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\PlayBlack.ani"));
            playBlackCursor.GetType().InvokeMember("handle", copyFlags, null, playBlackCursor, new object[] { handle });

            // 白
            playWhiteCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\PlayWhite.ani"));
            playWhiteCursor.GetType().InvokeMember("handle", copyFlags, null, playWhiteCursor, new object[] { handle });

            playEmptyCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\PlayEmpty.cur"));
            playEmptyCursor.GetType().InvokeMember("handle", copyFlags, null, playEmptyCursor, new object[] { handle });

            playForbidCursor = new System.Windows.Forms.Cursor(System.Windows.Forms.Cursors.Default.Handle);
            handle = LoadCursorFromFile(AppData.GetProductPath(@"Cursor\PlayForbid.cur"));
            playForbidCursor.GetType().InvokeMember("handle", copyFlags, null, playForbidCursor, new object[] { handle });
        }

        #region Win7 触摸
        /// <summary>
        /// True when an integrated or external touch digitizer is present and the ready bit is set.
        /// For example, 0x81 gives true and 0x01 gives false.
        /// </summary>
        private static bool HasTouchDeviceCore()
        {
            int n = (int)GetSystemMetrics(SM_DIGITIZER);
            return ((n & NID_INTEGRATED_TOUCH) != 0 || (n & NID_EXTERNAL_TOUCH) != 0) && (n & NID_READY) != 0;
        }

        private static bool IsFromTouch()
        {

            IntPtr n = GetMessageExtraInfo();

            // Every bit of the mask must be present, not just any one of them.
            return ((uint)(int)n & MOUSEEVENTF_FROMTOUCH) == MOUSEEVENTF_FROMTOUCH;

        }

        public static bool HasTouchDevice { get; private set; }

        public static bool IsPressed { get;private set; }

        /// <summary>
        /// Sends leave to the old sprite and enter to the new one, then arms the tooltip timer:
        /// TouchTimeForClick for touch, MouseTimeForTips for mouse. With no sprite,
        /// DateTime.MaxValue disarms the timer and any tooltip is hidden.
        /// </summary>
        static void SetCursorSprite(Sprite sp)
        {
            if (BindingSprite != null)
            {
                BindingSprite.OnMouseLeave();
            }
            BindingSprite = sp;
            if (BindingSprite != null)
            {
                BindingSprite.OnMouseEnter();
                var tc = DateTime.Now;
                ShowTipsTime = IsTouchInput ? tc.AddMilliseconds(TouchTimeForClick) : tc.AddMilliseconds(MouseTimeForTips);
            }
            else
            {
                ShowTipsTime = DateTime.MaxValue;
                Tips.Show(null);
            }
        }

        /// <summary>
        /// Mouse-only tooltip timer. Resetting ShowTipsTime to MaxValue makes the tooltip fire once
        /// per sprite entry.
        /// </summary>
        public static void OnUpdate()
        {
            if (IsTouchInput)
            {
                return;
            }
            if (DateTime.Now > ShowTipsTime)
            {
                ShowTipsTime = DateTime.MaxValue;
                if (BindingSprite != null && BindingSprite.HasTips)
                {
                    Tips.Show(BindingSprite);
                }
            }
        }

        static int MouseTimeForTips = 300;
        public static Sprite BindingSprite;
        public static Sprite MouseDownSprite;

        /// <summary>
        /// Hit point shared by GetSprite and Inside for the duration of one lookup.
        /// </summary>
        static int tmpX;
        static int tmpY;

        static Sprite GetSprite(int x, int y)
        {
            tmpX = x;
            tmpY = y;

            return GetSpriteCore(GameFormBase.Screen);
        }

        /// <summary>
        /// Tests children from last to first and skips disabled sprites and sprites without UI
        /// support. An interactive sprite (IMouseOn or with tips) must contain the point. If it is
        /// a container, its deepest hit is returned, otherwise the sprite itself. A non-interactive
        /// container is searched without a bounds check, and only a non-null result from it ends
        /// the search. Returns null when nothing matches.
        /// </summary>
        static Sprite GetSpriteCore(Sprite cnvs)
        {
            foreach (var sp in Enumerable.Reverse<Sprite>(cnvs.VisibleItems))
            {
                if (sp.Enabled && sp.SupportUI)
                {
                    if (sp is IMouseOn || sp.HasTips)
                    {
                        if (!Inside(sp))
                        {
                            continue;
                        }
                        var subItems = sp as Canvas ?? (Sprite)(sp as StateCanvas);
                        if (subItems == null)
                        {
                            return (sp);
                        }
                        var sp2 = GetSpriteCore(subItems);
                        return (sp2 ?? sp);
                    }
                    var subItems2 = sp as Canvas ?? (Sprite)(sp as StateCanvas);
                    if (subItems2 != null)
                    {
                        var sp2 = GetSpriteCore(subItems2);
                        if (sp2 != null)
                        {
                            return (sp2);
                        }
                    }
                }
            }
            return null;
        }

        static bool Inside(Sprite sp)
        {
            float x = Scrn.GetX(sp), y = Scrn.GetY(sp);

            // The box uses the unscaled map size times the accumulated scale, and its edges count
            // as inside.
            if (tmpX < x || tmpX > x + sp.MapWidth * Scrn.GetTotalScaleX(sp))
            {
                return false;
            }
            if (tmpY < y || tmpY > y + sp.MapHeight * Scrn.GetTotalScaleY(sp))
            {
                return false;
            }

            // Sprites that implement IMouseOnDetect can still reject a point inside their box.
            var c = sp as IMouseOnDetect;
            return c == null || c.MouseOnDetect;
        }

        public static bool IsTouchInput { get; private set; }

        public static bool IsTouchDown { get; private set; }

        /// <summary>
        /// Decides only IsTouchInput; callers still go on to update X/Y. A mouse message generated
        /// by touch is ignored. A real mouse switches back to mouse mode only if more than 20 ms
        /// have passed since the last touch-up and it is more than 5 px from the last touch point
        /// on either axis. For example, a touch-up at (100,100) followed by the mouse at (103,104)
        /// stays in touch mode.
        /// </summary>
        public static void OnMouseEvent(System.Windows.Forms.MouseEventArgs e)
        {
            if (IsFromTouch())
            {
                Console.WriteLine("Mouse 事件来自于 Touch, " + e.X + "," + e.Y);
                return;
            }
            else if (Environment.TickCount - LastTouchUpTickCount > 20)
            {
                if (Math.Abs(e.X - LastTouchPoint.X) > 5 || Math.Abs(e.Y - LastTouchPoint.Y) > 5)
                {
                    IsTouchInput = false;
                }
            }
        }

        #endregion

        static bool ShowingTips
        {
            get
            {
                return Tips.Current != null && Tips.Current.Visible;
            }
        }

        static DateTime ShowTipsTime { get; set; }

        /// <summary>
        /// Touch is hooked only on Vista or later with a ready touch digitizer; otherwise
        /// HasTouchDevice stays false.
        /// </summary>
        public static void Initialize(GameForm form)
        {
            if (Gbl.IsVistaOperatingSystem && HasTouchDeviceCore())
            {
                HasTouchDevice = true;
                IsTouchDown = false;
                TouchHandler = Windows7.Multitouch.Win32Helper.Factory.CreateHandler<Windows7.Multitouch.TouchHandler>(form.Handle);

                TouchHandler.TouchDown += TouchHandler_TouchDown;
                TouchHandler.TouchUp += TouchHandler_TouchUp;
                TouchHandler.TouchMove += TouchHandler_TouchMove;

                TouchHandler.GestureNotify += TouchHandler_GestureNotify;

            }
        }

        static void TouchHandler_GestureNotify(object sender, Windows7.Multitouch.GestureNotifyEventArgs e)
        {
            Console.WriteLine("GestureNotify " + Environment.TickCount);
            
        }

        static System.Drawing.Point LastTouchPoint;
        static bool HasMove = false;

        /// <summary>
        /// Any movement sets HasMove, which cancels the tap-click in TouchUp. Once the press timer
        /// expires, a long press shows tips if the finger has not moved or is still over
        /// BindingSprite. If tips are already showing and the finger moved off, they are hidden.
        /// The timer is then disarmed, so this happens once per press.
        /// </summary>
        static void TouchHandler_TouchMove(object sender, Windows7.Multitouch.TouchEventArgs e)
        {
            IsTouchInput = true;
            bool moved = LastTouchPoint != e.Location;
            if (moved)
            {
                LastTouchPoint = e.Location;
                HasMove = true;
                X = e.Location.X;
                Y = e.Location.Y;
            }
            if (e.AbsoluteTime > ShowTipsTime)
            {
                Console.WriteLine("Touch超时");
                if (BindingSprite != null)
                {
                    if (!ShowingTips)
                    {
                        if (BindingSprite.SupportUI && BindingSprite.HasTips && (!HasMove || BindingSprite == GetSprite(X, Y)))
                        {
                            Tips.Show(BindingSprite);
                        }
                    }
                    else if (moved && BindingSprite != GetSprite(X, Y))
                    {
                        Tips.Show(null);
                    }
                }
                ShowTipsTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// The tick count saved here feeds the 20 ms check in OnMouseEvent. A click fires only for
        /// a tap with no movement that ends before the timer set at touch-down. After a long press
        /// the timer is MaxValue, so no click follows.
        /// </summary>
        static void TouchHandler_TouchUp(object sender, Windows7.Multitouch.TouchEventArgs e)
        {
            LastTouchUpTickCount = Environment.TickCount;
            Console.WriteLine("TouchUp " + LastTouchUpTickCount + ", " + e.Location);
            IsTouchInput = true;
            IsTouchDown = false;
            LastTouchPoint = e.Location;
            X = e.Location.X;
            Y = e.Location.Y;
            if (BindingSprite != null)
            {
                if (ShowingTips)
                {
                    Tips.Show(BindingSprite);
                }
                if (!HasMove && ShowTipsTime != DateTime.MaxValue && e.AbsoluteTime <= ShowTipsTime)
                {
                    BindingSprite.OnClick();
                }
            }
            ShowTipsTime = DateTime.MaxValue;
        }

        /// <summary>
        /// IsTouchInput is set before SetCursorSprite so that a newly bound sprite gets the touch
        /// delay. SetCursorSprite then re-arms the timer from DateTime.Now. If the sprite is
        /// unchanged, the timer set here from AbsoluteTime stays in effect.
        /// </summary>
        static void TouchHandler_TouchDown(object sender, Windows7.Multitouch.TouchEventArgs e)
        {
            Console.WriteLine("TouchDown " + Environment.TickCount);
            IsTouchInput = true;
            IsTouchDown = true;
            LastTouchPoint = e.Location;
            X = e.Location.X;
            Y = e.Location.Y;
            ShowTipsTime = e.AbsoluteTime.AddMilliseconds(TouchTimeForClick);
            HasMove = false;
            var newSprite = GetSprite(X, Y);
            if (newSprite != BindingSprite)
            {
                SetCursorSprite(newSprite);
            }
            if (BindingSprite != null)
            {
                Console.WriteLine("BindingSprite: " + BindingSprite);
            }
        }

        static int TouchTimeForClick = 300;

        static Windows7.Multitouch.TouchHandler TouchHandler;
        static int LastTouchUpTickCount;

        public static int X { get; private set; }

        public static int Y { get; private set; }

        #region CursorDisplay
        /// <summary>
        /// Wraps the process-wide WinForms Cursor.Current, so every instance writes the same
        /// pointer.
        /// </summary>
        System.Windows.Forms.Cursor CurrentDisplay
        {
            get
            {
                return System.Windows.Forms.Cursor.Current;
            }
            set
            {
                System.Windows.Forms.Cursor.Current = value;
            }
        } 
        #endregion

        /// <summary>
        /// Priority order is wait first, then app-starting, then Current. The app-starting cursor
        /// replaces only Default and Hand, so board cursors such as 黑子 stay visible while starting.
        /// Unknown types fall back to the normal cursor.
        /// </summary>
        protected override void Inva()
        {
            if (WaitCount > 0)
            {
                CurrentDisplay = waitCursor;
            }
            else if (StartingCount > 0 && (Current == CursorType.Default || Current == CursorType.Hand))
            {
                CurrentDisplay = System.Windows.Forms.Cursors.AppStarting;
            }
            else
            {
                switch (Current)
                {
                    case CursorType.Default:
                        CurrentDisplay = normalCursor;
                        break;
                    case CursorType.Hand:
                        CurrentDisplay = handCursor;
                        break;
                    case CursorType.黑子:
                        CurrentDisplay = playBlackCursor;
                        break;
                    case CursorType.白子:
                        CurrentDisplay = playWhiteCursor;
                        break;
                    case CursorType.清除棋子:
                        CurrentDisplay = playEmptyCursor;
                        break;
                    case CursorType.禁止:
                        CurrentDisplay = playForbidCursor;
                        break;
                    default:
                        CurrentDisplay = normalCursor;
                        break;
                }
            }
        }

        PageService Page;

        /// <summary>
        /// Only unhooking is wired here; Initialize must be called to subscribe.
        /// </summary>
        public Cursor(PageService page)
        {
            this.Page = page;
            Page.Disposed += (a, b) =>
                {
                    Gbl.MainForm.MouseMove -= MainForm_MouseMove;
                    Gbl.MainForm.MouseDown -= MainForm_MouseDown;
                    Gbl.MainForm.MouseUp -= MainForm_MouseUp;
                    Gbl.MainForm.MouseClick -= MainForm_MouseClick;
                };
        }

        public void Initialize()
        {
            Gbl.MainForm.MouseMove += MainForm_MouseMove;
            Gbl.MainForm.MouseDown += MainForm_MouseDown;
            Gbl.MainForm.MouseUp += MainForm_MouseUp;
            Gbl.MainForm.MouseClick += MainForm_MouseClick;
        }

        /// <summary>
        /// Uses X/Y from the last mouse event and requires the press to still be bound to the same
        /// sprite. dX is the Manhattan distance from the mouse-down point. Above 20 px the click is
        /// dropped. From 3 to 20 px, elapsed ms + dX*200 must not exceed 5000: with dX 10, a press
        /// of up to 3000 ms still clicks. 2 px or less always clicks.
        /// </summary>
        void MainForm_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // 优化: 防止鼠标快速移动
            if (BindingSprite == null)
            {
                return;
            }
            var sp = GetSprite(X, Y);
            if (sp != BindingSprite)
            {
                return;
            }
            int dX = Math.Abs(e.X - MouseDownPos.X) + Math.Abs(e.Y - MouseDownPos.Y);
            if (dX > 20)
            {
                return;
            }
            if (dX > 2)
            {
                var dTc = Environment.TickCount - MouseDownTc;
                if (dTc + dX * 200 > 5000)
                {
                    return;
                }
            }

            sp.OnClick();
        }

        System.Drawing.Point MouseDownPos;
        int MouseDownTc;

        /// <summary>
        /// Records where and when the press began for the click check in MainForm_MouseClick, then
        /// refreshes the cursor.
        /// </summary>
        void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseEvent(e);

            X = e.X;
            Y = e.Y;
            MouseDownPos = e.Location;
            MouseDownTc=Environment.TickCount;

            IsPressed = true;

            if (BindingSprite != null)
            {
                BindingSprite.OnMouseDown();
            }
            Inva();
        }

        void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseEvent(e);

            X = e.X;
            Y = e.Y;

            IsPressed = false;

            if (BindingSprite != null)
            {
                BindingSprite.OnMouseUp();
            }
            Inva();
        }

        void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseEvent(e);

            X = e.X;
            Y = e.Y;

            InvaCursorSprite();
        }

        /// <summary>
        /// Re-runs the hit test at the last known position without a new mouse event. The cursor is
        /// redrawn even when the bound sprite is unchanged.
        /// </summary>
        internal void InvaCursorSprite()
        {
            Sprite newSprite = GetSprite(X, Y);
            if (newSprite != BindingSprite)
            {
                SetCursorSprite(newSprite);
            }
            Inva();
        }

    }
}
