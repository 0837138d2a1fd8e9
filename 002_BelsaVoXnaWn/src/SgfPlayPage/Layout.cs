/*
 * Shows one SGF game record on a page with a board, a navigation bar, an exit button and a
 * game-information panel. Initialize loads the first game named by the launch argument, registers
 * the board and navigation bar with a BrowseManager, and fills the header fields. After that, each
 * change of the game's current node refreshes the move number and the commentary. Leaving the page
 * drops the game reference.
 */
using System;
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.SgfPlayPage
{
    /// <summary>
    /// PNX 文件代码 - 界面布局.pnx
    /// </summary>
    public partial class Layout : WnPageBase, IInitializeItems
    {
        /// <summary>
        /// Created in Initialize and given the loaded game after the board and navigation bar are
        /// added to it.
        /// </summary>
        public BrowseManager Bm;
        public Sprite z背景;
        public SgfPlayerBoard z棋盘;
        public 导航栏Canvas z导航栏;
        public Button z退出;
        public 对局信息栏Canvas z对局信息栏;

        public Game Game { get; set; }
        public SgfPlayerBoard Bd { get { return z棋盘; } }
        public 导航栏Canvas 导航栏 { get { return z导航栏; } }

        /// <summary>
        /// 初始化，载入 SGF 文件，并调用控件初始化方法。
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            DisplayBox.Visible = false;
            // An eight-character argument is resolved to a path through Res8.GetPath; any other
            // argument is used as the file path itself.
            string filePath = 启动参数1.Length == 8 ? Res8.GetPath(启动参数1) : 启动参数1;
            Game = SgfHelper.LoadFirstGame<Game>(filePath);

            // Subscribed right after loading, so the move number and commentary follow every later
            // change of the current node.
            Game.CurrentChanged += Game_CurrentChanged;
            Bm = new BrowseManager(Page);
            Bm.AddItem(Bd);
            Bm.AddItem(导航栏);
            Bm.Initialize(Game);
            // Fills the title, players and result. The total move count is written only by
            // OnGameInfoChanged, on a Character change.
            初始化();
            z退出.Click += new Action<Sprite>(z退出_Click);
        }

        void z退出_Click(Sprite obj)
        {
            OnEndScreen();
        }

        /// <summary>
        /// 页面关闭时，清空 Game，方便添加前一页的事件到垃圾收集器。
        /// </summary>
        public override void OnEndScreen()
        {
            // The exit button routes through this same method; the base hands on to the next page.
            Game = null;
            base.OnEndScreen();
        }
        /// <summary>
        /// Character changes refresh the header fields; every change updates the current move
        /// number and the move's comment.
        /// </summary>
        void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            if (type == CurrentChangedType.Character)
            {
                OnGameInfoChanged();
            }
            this.导航栏.z当前手数.Text = Game.Current.Number.ToString();
            this.对局信息栏.z讲解内容.Text = curr.Comment;
        }
        /// <summary>
        /// 对局信息发生变化，重新刷新页面上
        /// </summary>
        private void OnGameInfoChanged()
        {
            this.对局信息栏.z标题.Text = Game.Info.GameName;
            this.对局信息栏.z黑方.Text = Game.Info.Black.NameAndRank;
            this.对局信息栏.z白方.Text = Game.Info.White.NameAndRank;
            this.对局信息栏.z结果.Text = Game.Info.Result.DispMsg;
            // The total is read from the current node's sequence, so it is refreshed only on
            // Character changes and not on every move.
            this.导航栏.z总手数.Text = Game.Current.当前序列总手数.ToString();
        }

        private 对局信息栏Canvas 对局信息栏 { get { return z对局信息栏; } }

        public void 初始化()
        {
            this.对局信息栏.z标题.Text = Game.Info.GameName;
            this.对局信息栏.z黑方.Text = Game.Info.Black.NameAndRank;
            this.对局信息栏.z白方.Text = Game.Info.White.NameAndRank;
            this.对局信息栏.z结果.Text = Game.Info.Result.DispMsg;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // Loads the page's PNX layout resource after the base content has loaded.
            Page.Res.LoadPnxLayout(RK.Wd.MySgfPage);
        }

        public void InitializeItems()
        {
            // Each control is created from the layout child whose name matches its field name
            // without the z prefix.
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z棋盘 = Invoker.Create<SgfPlayerBoard>(this, Elm.Child("棋盘"));
            z导航栏 = Invoker.Create<导航栏Canvas>(this, Elm.Child("导航栏"));
            z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));
            z对局信息栏 = Invoker.Create<对局信息栏Canvas>(this, Elm.Child("对局信息栏"));
        }
    }
}
