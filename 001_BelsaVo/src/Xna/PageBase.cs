/*
 * Base for a page canvas. Initialize sets up the message display, sound effects, cursor and layout
 * children, OnLayout makes the page follow the screen's location and scale, and OnInitFinished
 * plays background music. Part is a change-notified value that raises PartChanged. RunEndScreen
 * calls OnEndScreen at most once until it is re-armed, optionally after a delay. Construct
 * attaches a PageService, and Dispose calls OnActionReached on each management before disposing
 * Page.
 */
using System;
using System.Drawing;


namespace BelsaVo.Xna
{
    public abstract class PageBase : Canvas
    {
        private int part ;
        public bool InitializeFinished ;

        public abstract void LoadContent() ;
        public Tips Tips { get ; protected set ; }
        public PageService PageService { get; private set ; }

        /// <summary>
        /// 当前页面的MessageUI
        /// </summary>
        public DisplayBox DisplayBox { get; protected set; }

        protected bool 已运行RunEndScreen = false ;

        /// <summary>
        /// Raises PartChanged only when the value differs; assigning the same number does nothing.
        /// </summary>
        public int Part
        {
            get { return part ; }
            set
            {
                if ( part == value )
                {
                    return ;
                }
                part = value ;
                OnPartChanged() ;
            }
        }

        public virtual void OnPartChanged()
        {
            if ( this.PartChanged != null )
            {
                this.PartChanged() ;
            }
        }

        public virtual void OnInitFinished()
        {
            // The delta is the negated ViewLeft, or zero: ViewLeft -40 gives 40, and any ViewLeft
            // of 0 or more gives 0.
            this.OnLayout( Math.Max( 0, -Scrn.ViewLeft ) ) ;

            // 播放BGM

            SndDoc snd = Page.Snd ;
            if ( snd.Background != null )
            {
                snd.Background.Play() ;
            }
        }

        /// <summary>
        /// 舞台已完成resize，并且重新安置了Cntr（如有必要）
        /// </summary>
        /// <param name="delta">相对35:21这个比例，需要向左侧滚动delta个像素，才能看到完整图片</param>
        public override void OnLayout( int delta )
        {
            Console.WriteLine( "Calling OnLayout. delta=" + delta + ", Scrn.Loc=" + Scrn.Loc ) ;
            // Moves and scales the page to match Scrn, then lets the base layout run with the same
            // delta.
            this.V2 = new PointF( Scrn.Loc.X, Scrn.Loc.Y ) ;

            this.ScaleX = Scrn.ScaleX ;
            this.ScaleY = Scrn.ScaleY ;
            base.OnLayout( delta ) ;
        }

        /// <summary>
        /// Order matters here. The DisplayBox is created and also set as Page.MessageUI before
        /// effects matching "Effect.*" are loaded and the cursor is initialized. The layout
        /// children come last.
        /// </summary>
        public virtual void Initialize()
        {
            HudDebug.Create( this ) ;
            Page.MessageUI = this.DisplayBox = Invoker.Create<DisplayBox>( this, null ) ;

            DisplayBox.SetState( true, false ) ;

            var snd = Page.Snd ;

            snd.LoadMultiple( "Effect.*" ) ;

            ( ( Cursor ) Page.Cursor ).Initialize() ;

            // An Elm set earlier is kept; only a null Elm takes the layout root.
            if ( Page.Res.PnxLayoutItem != null && this.Elm == null )
            {
                this.Elm = Page.Res.PnxLayoutItem.Root ;
            }
            // Pages implementing IInitializeItems build their own children; otherwise every child
            // of the layout root is created.
            if ( this is IInitializeItems )
            {
                ( ( IInitializeItems ) this ).InitializeItems() ;
            }
            else if ( Page.Res.PnxLayoutItem != null ) // 默认实现
            {
                Invoker.Create( this, Page.Res.PnxLayoutItem.Root ) ;
            }
        }

        /// <summary>
        /// A named speaker that is an ICharactor plays Speak. The text "Resume" stops there without
        /// a prompt. Otherwise the speaker name is added as a prefix, so cha "A" and txt "Hi"
        /// prompt "[A]Hi".
        /// </summary>
        public virtual void OnSpeaking( string cha, string txt )
        {
            if ( cha != null && this[cha] is ICharactor )
            {
                ( ( ICharactor ) this[cha] ).Speak() ;
            }
            if ( txt == "Resume" )
            {
                return ;
            }
            if ( cha != null )
            {
                txt = "[" + cha + "]" + txt ;
            }
            Page.Prompt( txt ) ;
        }
        /// <summary>
        /// After the first run, calls are ignored until one passes a negative sleepSecond, and that
        /// call only re-arms. Before that, zero or less calls OnEndScreen at once, while 1.5 waits
        /// 1500 ms through Sleep first.
        /// </summary>
        public virtual void RunEndScreen( float sleepSecond )
        {
            if ( this.已运行RunEndScreen )
            {
                if ( sleepSecond < 0 )
                {
                    this.已运行RunEndScreen = false ;
                }
                return ;
            }

            this.已运行RunEndScreen = true ;
            if ( sleepSecond <= 0 )
            {
                OnEndScreen() ;
                return ;
            }

            Sleep( ( int ) ( 1000 * sleepSecond ), OnEndScreen ) ;
        }
        public abstract void OnEndScreen() ;

        public NameObjectCollection<ICharactor> Charactors = new NameObjectCollection<ICharactor>() ;

        public override void Construct( Sprite cntr, PnxElm e )
        {
            base.Construct( cntr, e ) ;
            this.PageService = new PageService( this, null ) ;
        }

        public override void Dispose()
        {
            base.Dispose() ;
            // Loops over a ToArray snapshot, so the loop is unaffected if OnActionReached changes
            // Managements.
            foreach ( var m in this.Managements.ToArray() )
            {
                m.OnActionReached() ;
            }
            Page.Dispose() ;
        }

        public event Action PartChanged;
    }
}
