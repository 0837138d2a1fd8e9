/*
 * Plays a story parsed from an SGF resource whose key is the page's launch parameter; the same
 * parameter chooses "Tao" or "History" styling. LoadContent parses the story and hooks node
 * changes. Initialize finds the background canvas, sets the title, snapshots the sprites already
 * present, then starts the StoryManager asynchronously and ends the page if loading fails. On each
 * node change, picture sprites are matched to the node's picture data by Tag: missing ones are
 * created inside the story frame and stale ones are disposed. The file also declares the shop
 * dialog, with a category list and a goods list of two cards per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelsaVo;
using System.Drawing;


namespace BelsaVo.Xna.Wn.课件播放Page
{
    public class 课件播放Page : WnPageBase
    {
        /// <summary>
        /// Drives playback; Update advances it each frame before the base page updates.
        /// </summary>
        StoryManager sm;
        
        Story story;

        Canvas 故事背景;
        DataComponent 故事框;

        /// <summary>
        /// Used as a resource key in LoadContent and searched for "Tao" or "History" to choose
        /// title and picture styling.
        /// </summary>
        string 页面参数 { get { return PageStarter.启动参数1; } }

        StoryPlayerBar spb;

        /// <summary>
        /// Snapshot taken in Initialize; any canvas child not in it counts as a story sprite and
        /// may be disposed on a node change.
        /// </summary>
        List<Sprite> OrgSprites; //原有Sprites

        IEnumerable<Sprite> StorySprites //故事新添Sprite
        { get { return 故事背景 != null ? 故事背景.Items.Except(OrgSprites) : Items.Except(OrgSprites); } }

        public override void LoadContent()
        {
            base.LoadContent();
            // The launch parameter string is cast straight to a resource key.
            ResSgfItem sgfItem = Page.Res.Load<ResSgfItem>((ResKey)页面参数);
            story = SgfHelperBase.ParseStory(sgfItem.Data);

            sm = new StoryManager();
            // The handler uses 故事背景, 故事框 and OrgSprites, which are set only in Initialize, so the
            // story must not change node before then.
            story.CurrentChanged += story_CurrentChanged;
        }
         
        void 清除WJ按钮()
        {
            // The exit button is shown, and the skip and previous/next buttons are disposed; each
            // lookup is null-checked, so layouts without a given button still work.
            if (故事背景["退出按钮"] != null) 故事背景["退出按钮"].Visible = true;
            if (故事背景["跳过按钮"] != null) 故事背景["跳过按钮"].Dispose();
            if (故事背景["上一篇"] != null) 故事背景["上一篇"].Dispose();
            if (故事背景["下一篇"] != null) 故事背景["下一篇"].Dispose();
        }

        public override void Initialize()
        {
            base.Initialize();
            // The background canvas is the page child named after the page's layout item.
            故事背景 = this[Page.Res.PnxLayoutItem.Name] as Canvas;
            故事框 = 故事背景["故事框"] as DataComponent;
            课件标题();
            
            // Taken after 课件标题, so the History logo created there counts as original and is never
            // removed by the picture diff.
            OrgSprites = new List<Sprite>(故事背景.Items);

            spb = Invoker.Create<StoryPlayerBar>(this, null);
            sm.AddItem(spb);


            // The callback gets true when resources loaded: the bar is then bound to the manager;
            // false shows a prompt and ends the page.
            sm.Initialize(Page, story, b =>
                {
                    if (b)
                        spb.Init(sm);
                    else
                    {
                        Page.Prompt("加载资源失败，无法播放！");
                        OnEndScreen();
                    }
                });

            sm.Ending += sm_Ending;
            // Higher than the 8 given to History pictures.
            spb.DrawOrder = 10;

            // The bar takes the position of the layout's 导航栏 element.
            spb.V2 = 故事背景["导航栏"].V2;
            清除WJ按钮();
        }

        void sm_Ending(object sender, System.EventArgs e)
        {
            // As on the course page: a story opened for a school assignment is saved as watched and
            // submitted.
            var t = Task as SchoolTask;
            if (t != null)
            {
                t.保存任务完成结果("已观看");
                WnData.Player.Run提交学校任务(t, null);
            }
        }

        void 课件标题()
        {
            // The last two characters select the title frame, zero-based, e.g. "...Tao07" gives
            // "07", then 7, then frame 6.
            if (页面参数.Contains("Tao"))
            {
                故事背景["棋道标题"].CurrentFrame
                        = int.Parse(页面参数.Remove(0, 页面参数.Length - 2)) - 1;
            }
            else if(页面参数.Contains("History"))
            {
                故事背景["围棋课件"].Visible = false;
                故事背景["标题"].Text = story.Info.GameName;
                LogoWithoutBackground imgW = Invoker.Create<LogoWithoutBackground>(故事背景, null);
                imgW.V2 = 故事背景["棋院图标"].V2;
            }
        }



        void story_CurrentChanged(CurrentChangedType type, StoryNode old, StoryNode curr)
        {
            // Picture data that no story sprite has as its Tag yet, compared with ==.
            PicBoardData[] currPics = curr.BoardMisc.Pictures
                //没有精灵对应的图片数据：
                .Where(pbd => !StorySprites.Any(s => s.Tag == pbd)).ToArray();

            // Story sprites whose Tag is no longer among the current node's pictures.
            Sprite[] oldPics = StorySprites
                //没有图片数据对应的精灵
                .Where(s => !curr.BoardMisc.Pictures.Any(pbd => s.Tag == pbd)).ToArray();

            foreach (var item in currPics)
            {
                // Each new sprite is shifted by the story frame's position and given its scale,
                // e.g. a picture at (10,20) in a frame at (100,50) lands at (110,70).
                var spr = PicSpriteHelper<StoryNode>.Create(Page, 故事背景, sm.Game, item);
                spr.X += 故事框.X;
                spr.Y += 故事框.Y;
                spr.Scale = 故事框.Scale;
                if (页面参数.Contains("Tao"))
                {
                    DisplayManagement.CreateRandom(spr,2,null);
                }
                else if(页面参数.Contains("History"))
                {
                    spr.DrawOrder = 8;
                }
            }

            foreach (var item in oldPics)
            {
                item.Dispose();
            }

            // The comment text is replaced only when there was no previous node or the comment
            // differs.
            if (old == null && curr != null || (old.Comment != curr.Comment))
            {
                故事背景["文本内容"].Text = curr.Comment;
            }
        }
        
        

        public override void Update()
        {
            sm.Update();
            base.Update();
        }
    }
}

namespace BelsaVo.Xna.Wn
{
    /// <summary>
    /// Shop dialog: a category list, built from the card class enum, drives a goods list that shows
    /// two cards per row; coin and diamond balances refresh every frame.
    /// </summary>
    public class MallDialog : GsDialog, IInitializeItems
    {


        /// <summary>
        /// Static, so they are shared by every instance: set when the shop opens and used by
        /// 关闭按钮_Click as the fly-back target.
        /// </summary>
        private static Sprite 商城按钮, 背包按钮;

        public Sprite z背景;
        public Button z充值;
        public TextBox z金币;
        public TextBox z钻石;
        public GsListView z商品列表;
        public GsListView z分类列表;
        public Button z关闭;
        public override void Construct(Sprite cntr, PnxElm e)
        {
            // The element argument is not used; the layout always comes from the shop resource.
            base.Construct(cntr, cntr.GetElm(RK.Misc.Shop));
            z关闭.Click += 关闭按钮_Click;
            // Top-up first starts closing the shop, then opens the top-up screen at the cursor.
            z充值.Click += btn => { 关闭按钮_Click(z充值); TopUp.启动充值界面(Cntr.GetCursorV2()); };

            z钻石.Text = WnData.Player.钻石.ToString();
            z金币.Text = WnData.Player.金币.ToString();

            // Row height is the card height plus 15 pixels of spacing.
            z商品列表.DefRowHeight = Elm.Child("商品信息").SizeF("Size").Height + 15;

            z分类列表.SelectedIndexChanged += z分类列表_SelectedIndexChanged;
            初始化分类列表();

        }


        void 初始化分类列表()
        {
            GsListView.ListItem item;
            foreach (var type in Enum.GetNames(typeof(CardInfo.ClassType)))
            {
                item = z分类列表.CreateItem(GetElm(RK.Misc.Shop, "分类"));
                // Row height is reset to each new item's height, so the last item's height wins.
                z分类列表.DefRowHeight = item.Height;//列表的行高为所添加内容的仔高
                item["分类名称"].Text = type + "套装";
                item.Tag = type;
            }
            z分类列表.Items.OfType<GsListView.ListItem>().First().Selected = true;
        }

        void z分类列表_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            foreach (var item in z分类列表.Items.OfType<GsListView.ListItem>())
            {

                if (item == z分类列表.SelectedItem)
                {
                    item["选中"].Visible = true;
                    (item["分类名称"] as TextBox).Color = System.Drawing.Color.White;
                    // The Tag holds the enum name as text; it is parsed back to choose which goods
                    // to list.
                    初始化商品列表((CardInfo.ClassType)Enum.Parse(typeof(CardInfo.ClassType), item.Tag.ToString()));  //选择商品列表，数据：
                }
                else
                {
                    item["选中"].Visible = false;
                    (item["分类名称"] as TextBox).Color = System.Drawing.Color.Black;
                }

                (item["分类名称"] as TextBox).CreateTexture();
            }
        }

        /// <summary>
        /// Two cards share a row: an even n creates a row, an odd n adds to it at 参考位置1; e.g. 5
        /// goods give 3 rows, the last with one card at 参考位置0.
        /// </summary>
        void 初始化商品列表(CardInfo.ClassType ct = CardInfo.ClassType.新手) //参数默认新手
        {
            
            z商品列表.Clear();

            // Only cards that have a 分类 attribute equal to the chosen class are listed.
            var infos = WnData.CardRoot.FindChildren(t => t.HasAttr("分类") && t.分类 == ct);

            int n = 0;
            GsListView.ListItem item = null;
            foreach (var info in infos)
            {
                if (info.名称.Contains("笔头套"))  continue;// 1.3.2 暂时 去除笔头套 
            
                var flag = WnData.Player.存在卡片(info.名称);
                if (n % 2 == 0)
                {
                    item = z商品列表.CreateItem(Elm.Child("参考位置"));
                }
                var good = Invoker.Create<GoodInfoCard>(item, Elm.Child("商品信息"));
                good.V2 = (n % 2 == 0)
                    ? item.Elm.Child("参考位置0").V2
                    : item.Elm.Child("参考位置1").V2;
                good.CardInfo = info;
                good.Tag = info; //存一下信息

                n++;
            }
        }



        /// <summary>
        /// Works as a toggle: if a child named "Shop" is already open, it is closed instead of
        /// opening a second one.
        /// </summary>
        public static void On商城按钮Click(Sprite btn)
        {
            商城按钮 = btn;
            背包按钮 = btn.Page.Owner["按钮.背包"];
            var md0 = btn.Page.Owner["Shop"] as MallDialog;
            if (md0 != null)
            {
                md0.关闭按钮_Click(null);
                return;
            }

            var md = Invoker.Create<MallDialog>(btn.Page.Owner, null);


            // Centred using the size of the 背景 child rather than the dialog itself.
            var v2 = new PointF((Scrn.Width - md["背景"].Width) / 2, (Scrn.Height - md["背景"].Height) / 2);

            md.Move(商城按钮.ScrnCenterPoint, v2, Xna.Wn.MainPage.Layout.子菜单动画延时, null);
            md.ScaleTo(Xna.Wn.MainPage.Layout.MinScale, 1, Xna.Wn.MainPage.Layout.子菜单动画延时, null);
        }

        void 关闭按钮_Click(Sprite btn)
        {
            // The dialog flies back to the shop button while scaling down, and is disposed when
            // the move ends.
            MoveTo(商城按钮.ScrnCenterPoint,
            Xna.Wn.MainPage.Layout.子菜单动画延时,
            () => Dispose());

            new Display缩放Manager(this,
                Xna.Wn.MainPage.Layout.MinScale,
                Xna.Wn.MainPage.Layout.子菜单动画延时, null);
        }

        public override void Update()
        {
            // Refreshed every frame, so purchases and top-ups show at once.
            z钻石.Text = WnData.Player.钻石.ToString();
            z金币.Text = WnData.Player.金币.ToString();

            base.Update();
        }
        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z充值 = Invoker.Create<Button>(this, Elm.Child("充值"));
            z金币 = Invoker.Create<TextBox>(this, Elm.Child("金币"));
            z钻石 = Invoker.Create<TextBox>(this, Elm.Child("钻石"));
            z商品列表 = Invoker.Create<GsListView>(this, Elm.Child("商品列表"));
            z分类列表 = Invoker.Create<GsListView>(this, Elm.Child("分类列表"));
            z关闭 = Invoker.Create<Button>(this, Elm.Child("关闭"));
        }

        public class GoodInfoCard : Canvas, IClick, IMouseOn
        {
            CardInfo ci;
            public CardInfo CardInfo
            {
                get { return ci; }
                set
                {
                    // Setting the same card again does not rebuild the display.
                    if(ci==value) return;
                    ci = value;
                    设置显示内容();
                }
            }

            void 设置显示内容()
            {
                this["商品名称"].Text = ci.名称;
                this["货币"].Status = ci.返回价值单位();
                this["价格"].Text = ci.返回价格();
                this["已拥有"].Visible=WnData.Player.存在卡片(ci.名称);

                var key = (ResKey)("Card." + ci.名称);
                Page.Res.Find(key);
                key = (ResKey)("Card." + ci.名称);
                // If no image exists for the card, a fixed fallback card image is used.
                if (!GblRes.IsExists(key))
                    key = (ResKey)"Card.丹朱笔头套";
                // The image loads asynchronously; a null result adds nothing, otherwise a new
                // sprite is placed at 商品图片.
                Page.Res.Load<ResBmpItem>(key,
                    bmp =>
                    {
                        if(bmp==null) return;
                        var spr = new Sprite();
                        spr.Cntr = this;
                        spr.V2 = Elm.Child("商品图片").V2;
                        spr.Bmp = bmp.Data;
                    });
            }

            public override void OnClick()
            {
                base.OnClick();
                bool flag =WnData.Player.存在卡片(ci.名称);
                // Clicking a card the player already owns does nothing.
                if(flag) return;
                if (ci.Is允许购买)
                {
                    购买卡片();                  
                }else
                {
                    // The message follows the first failing check: coins, then diamonds, otherwise
                    // the first required card before a full-width semicolon.
                    string text = null;
                    if (ci.价格.金币 > WnData.Player.金币)
                    {
                        text = "金币不足，无法购买此物品！您可以通过过关小游戏或者对弈获得金币。";
                    }
                    else if(ci.价格.钻石 > WnData.Player.钻石)
                    {
                        text = "钻石不足，无法购买此物品！您可以通过充值或者完成习题的所有小关卡获得钻石！";
                    }
                    else
                    {
                        text = "购买失败，您需要" + ci.依赖的卡片.Split('；')[0] + " 才能购买此物品！";
                    }
                    var gdlg=DialogService.Show(text);
                    gdlg.Disposed += (a,b)=>{this.SupportUI=true;};
                    // The card ignores input until the message dialog is disposed.
                    this.SupportUI=false;
                }
            }

            void 购买卡片()
            {
                WnData.Player.Run购买卡片(ci.名称, 1,()=>
                    {
                        购买成功文字(()=>{
                        this["已拥有"].Visible=true;
                        });
                    });
            }

            void 购买成功文字(Action callback)
            {
                var tb = new TextBox
                             {
                                 Cntr = this,
                                 Font = Fonts.XXLarge,
                                 Color = System.Drawing.Color.Yellow,
                                 Text = "购买成功"
                             };
                tb.V2 = new PointF(this["背景"].X + (this["背景"].Width - tb.Width) / 2,
                                         this["背景"].Bottom - tb.Height);
                // The text rises from the bottom of 背景 to its vertical centre, e.g. bottom 200,
                // height 200, text 40 tall: from Y 160 to 80; it then fades, is disposed and calls
                // back after 200.
                new MoveManager(tb, new PointF(tb.X, this["背景"].Bottom - this["背景"].Height / 2 - tb.Height / 2),
                                  0.5f, () =>
                                     new Display减淡渐隐Manager(tb, null, 0.8f, () => { tb.Dispose(); Sleep(200, callback); }));

            }
        }

        public class 商品信息Canvas : Canvas, IInitializeItems
        {
            public Sprite z背景;
            public 货币StateCanvas z货币;
            public TextBox z价格;
            public TextBox z商品名称;
            public DataComponent z商品图片;
            public Sprite z已拥有;
            public void InitializeItems()
            {
                z背景 = Invoker.Create<Sprite>(this,Elm.Child("背景"));
                z货币 = Invoker.Create<货币StateCanvas>(this,Elm.Child("货币"));
                z价格 = Invoker.Create<TextBox>(this,Elm.Child("价格"));
                z商品名称 = Invoker.Create<TextBox>(this,Elm.Child("商品名称"));
                z商品图片 = Invoker.Create<DataComponent>(this,Elm.Child("商品图片"));
                z已拥有 = Invoker.Create<Sprite>(this,Elm.Child("已拥有"));
            }
            /// <summary>
            /// The names are stored as text in StateCanvas.Status and parsed back by the getter.
            /// </summary>
            public enum 货币State
            {
                钻石 = 0,
                金币 = 1,
            }

            public class 货币StateCanvas: StateCanvas
            {
                public 货币State Status
                {
                    get { return Parser.ToEnum<货币State>(base.Status); }
                    set { base.Status = value.ToString() ; }
                }
            }
        }


        public class 分类Canvas : Canvas, IInitializeItems
        {
            public Sprite z背景;
            public Sprite z选中;
            public TextBox z分类名称;
            public void InitializeItems()
            {
                z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
                z选中 = Invoker.Create<Sprite>(this, Elm.Child("选中"));
                z分类名称 = Invoker.Create<TextBox>(this, Elm.Child("分类名称"));
            }
        }
        public class 参考位置Canvas : Canvas, IInitializeItems
        {
            public DataComponent z参考位置1;
            public DataComponent z参考位置0;
            public void InitializeItems()
            {
                z参考位置1 = Invoker.Create<DataComponent>(this,Elm.Child("参考位置1"));
                z参考位置0 = Invoker.Create<DataComponent>(this,Elm.Child("参考位置0"));
            }
        }
    }
}
