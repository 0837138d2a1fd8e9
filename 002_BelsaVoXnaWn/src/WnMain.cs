/*
 * Opens and closes an animated bag dialog that shows the player's owned cards for one category in
 * a grid of cells, and builds tooltip layouts for task and card sprites. Bag lays out 18 named
 * cells in 6 columns from the position of z格子位置. It then fills the cells with icons of the cards
 * in the chosen category and rebuilds them when a category canvas is clicked. WnTips picks a
 * tooltip template by the type of a sprite's Tag, clones it, and rewrites the text, colour and
 * visibility of its children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
    public class Bag : GsDialog, IInitializeItems
    {
        /// <summary>
        /// These are static, so they keep the buttons from the last On背包按钮Click. Closing animates
        /// back to 背包按钮, and the mall opens from 商城按钮.
        /// </summary>
        static Sprite 背包按钮;
        static Sprite 商城按钮;
        float minScale = 0.05f, animationDuration = 0.4f;

        /// <summary>
        /// width and height are cell spacing and num is the column count. 创建卡片框 overwrites width
        /// and height with 100 and 103 before laying out the cells.
        /// </summary>
        int width = 106, height = 106, num = 6;

        /// <summary>
        /// Icons on display now; they are disposed and cleared on every rebuild.
        /// </summary>
        BelsaVo.List<Sprite> 卡片 = new BelsaVo.List<Sprite>(); 

        public Sprite z背景;
        public Sprite z格子背景;
        public DataComponent z格子位置;
        public Button z关闭;
        public 新手StateCanvas z新手;
        public 启蒙StateCanvas z启蒙;
        public 入门StateCanvas z入门;
        public 初级StateCanvas z初级;
        public 中级StateCanvas z中级;
        public 高级StateCanvas z高级;
        public 精英StateCanvas z精英;
        public 软件StateCanvas z软件;
        public 棋具StateCanvas z棋具;
        public 腕带StateCanvas z腕带;
        public Button z商城;
        public Sprite z自动整理;

        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, cntr.GetElm(RK.Misc.Bag));
            z关闭.Click += 关闭按钮_Click;
            z商城.Click += 打开商城; 
            // Cells must exist before 创建卡片 runs, because it looks them up by the names "格0", "格1"
            // and so on.
            创建卡片框();
            创建卡片(CardInfo.ClassType.新手);
            z初级.Click += z分类_Click;
            z中级.Click += z分类_Click;
            z新手.Click += z分类_Click;
            z腕带.Click += z分类_Click;
            z软件.Click += z分类_Click;
            z入门.Click += z分类_Click;
            z启蒙.Click += z分类_Click;
            z棋具.Click += z分类_Click;
            z精英.Click += z分类_Click;
            z高级.Click += z分类_Click;
        }

        /// <summary>
        /// Maps the clicked canvas's name to a category with CardInfo.分类转换 and rebuilds the icons
        /// for it.
        /// </summary>
        void z分类_Click(Sprite obj)
        {
            创建卡片(CardInfo.分类转换(obj.Name)); 
        }

        /// <summary>
        /// Works as a toggle: if the owner already has a child named "Bag", that dialog is closed
        /// instead. Otherwise a new dialog flies from the bag button to the screen centre. Example:
        /// an 800x600 screen and a 500x400 background give a target of (150,100). At the same time
        /// it scales from 0.05 to 1.
        /// </summary>
        public static void On背包按钮Click(Sprite btn)
        {
            背包按钮 = btn;
            商城按钮 = btn.Page.Owner["按钮.商城"];
            var d = btn.Page.Owner["Bag"] as Bag ;
            if (d != null)
            {
                d.关闭按钮_Click(null);
                return;
            }
            d = Invoker.Create<Bag>(btn.Page.Owner, null);
            d.Move(GameFormBase.GetSd(背包按钮).Viewport.Location, new PointF((Scrn.Width - d["背景"].Width) / 2f, (Scrn.Height - d["背景"].Height) / 2f), d.animationDuration, null);
            d.ScaleTo(0.05f, 1f, d.animationDuration, null);
        }

        /// <summary>
        /// The default 18 cells fill 3 rows of 6. For i=7 the column is 7%6=1 and the row is 7/6=1,
        /// so the cell sits at offset (100,103) from z格子位置.
        /// </summary>
        void 创建卡片框(int 数量 = 18)
        {
            width = 100;
            height = 103; 
            for (int i = 0; i < 数量; i++)
            {
                var sp = Invoker.Create(this, base.GetElm(RK.Misc.Bag, "格子"));
                sp.Name = "格" + i;
                sp.V2 = z格子位置.V2.Add((i % num) * width, (i / num) * height);
            }
        }

        /// <summary>
        /// Filters the owned cards by category and places them in order. Once "格i" does not exist,
        /// the loop stops, so with 18 cells a 20th card gets no icon.
        /// </summary>
        void 创建卡片(CardInfo.ClassType ct = CardInfo.ClassType.新手)
        {
            //清理所有卡片 
            foreach (var item in 卡片) item.Dispose();
            卡片.Clear();
            //重建卡片 
            var data = WnData.Player.拥有卡片.FindAll(card => card.Info.分类 == ct);
            for (int i = 0; i < data.Count; i++)
            {
                var 格子 = this["格" + i];
                if (格子 == null) break;
                var card = data[i];
                ResKey key = ResKey.From("Card." + card.名称);
                // Cards with no image resource fall back to a fixed card image.
                if (!GblRes.IsExists(key)) key = "Card.丹朱笔头套";
                var 卡片图标 = new Sprite()
                {
                    Scale = 0.8f,
                    Name = card.名称,
                    Cntr = this,
                    HasTips = true,
                    Tag = card,
                };
                Page.Res.Load<ResBmpItem>(key, bmp => 卡片图标.Bmp = bmp.Data);
                // Centres the icon in its cell using half the size difference on each axis.
                卡片图标.V2 = 格子.V2.Add((格子.Width - 卡片图标.Width) / 2f, (格子.Height - 卡片图标.Height) / 2f);
                卡片.Add(卡片图标);
            }
        }

        void 打开商城(Sprite s)
        {
            // Closes the bag before the mall dialog opens.
            关闭按钮_Click(null);
            MallDialog.On商城按钮Click(商城按钮);
        }

        void 关闭按钮_Click(Sprite btn)
        {
            // Moves back to the bag button and disposes when the move finishes, while
            // Display缩放Manager shrinks the dialog to minScale over the same duration.
            var v2 = GameFormBase.GetSd(背包按钮).Viewport.Location;
            MoveTo(v2, animationDuration, () => Dispose());
            new Display缩放Manager(this, minScale, animationDuration, null);
        }

        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z格子背景 = Invoker.Create<Sprite>(this, Elm.Child("格子背景"));
            z格子位置 = Invoker.Create<DataComponent>(this, Elm.Child("格子位置"));
            z关闭 = Invoker.Create<Button>(this, Elm.Child("关闭"));
            z新手 = Invoker.Create<新手StateCanvas>(this, Elm.Child("新手"));
            z启蒙 = Invoker.Create<启蒙StateCanvas>(this, Elm.Child("启蒙"));
            z入门 = Invoker.Create<入门StateCanvas>(this, Elm.Child("入门"));
            z初级 = Invoker.Create<初级StateCanvas>(this, Elm.Child("初级"));
            z中级 = Invoker.Create<中级StateCanvas>(this, Elm.Child("中级"));
            z高级 = Invoker.Create<高级StateCanvas>(this, Elm.Child("高级"));
            z精英 = Invoker.Create<精英StateCanvas>(this, Elm.Child("精英"));
            z软件 = Invoker.Create<软件StateCanvas>(this, Elm.Child("软件"));
            z棋具 = Invoker.Create<棋具StateCanvas>(this, Elm.Child("棋具"));
            z腕带 = Invoker.Create<腕带StateCanvas>(this, Elm.Child("腕带"));
            z商城 = Invoker.Create<Button>(this, Elm.Child("商城"));
            z自动整理 = Invoker.Create<Sprite>(this, Elm.Child("自动整理"));
        }

        /// <summary>
        /// Each StateCanvas subclass exposes Status as its own enum. The getter parses the base
        /// string with Parser.ToEnum, and the setter writes the enum name.
        /// </summary>
        public class 新手StateCanvas : StateCanvas
        {
            public new 新手State Status
            {
                get { return Parser.ToEnum<新手State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 启蒙StateCanvas : StateCanvas
        {
            public new 启蒙State Status
            {
                get { return Parser.ToEnum<启蒙State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 入门StateCanvas : StateCanvas
        {
            public new 入门State Status
            {
                get { return Parser.ToEnum<入门State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 初级StateCanvas : StateCanvas
        {
            public new 初级State Status
            {
                get { return Parser.ToEnum<初级State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 中级StateCanvas : StateCanvas
        {
            public new 中级State Status
            {
                get { return Parser.ToEnum<中级State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 高级StateCanvas : StateCanvas
        {
            public new 高级State Status
            {
                get { return Parser.ToEnum<高级State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 精英StateCanvas : StateCanvas
        {
            public new 精英State Status
            {
                get { return Parser.ToEnum<精英State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 软件StateCanvas : StateCanvas
        {
            public new 软件State Status
            {
                get { return Parser.ToEnum<软件State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 棋具StateCanvas : StateCanvas
        {
            public new 棋具State Status
            {
                get { return Parser.ToEnum<棋具State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        public class 腕带StateCanvas : StateCanvas
        {
            public new 腕带State Status
            {
                get { return Parser.ToEnum<腕带State>(base.Status); }
                set { base.Status = value.ToString(); }
            }
        }

        /// <summary>
        /// Every category uses the same two states, 当前 and 正常.
        /// </summary>
        public enum 中级State { 当前 = 0, 正常 = 1 }
        public enum 入门State { 当前 = 0, 正常 = 1 }
        public enum 初级State { 当前 = 0, 正常 = 1 }
        public enum 启蒙State { 当前 = 0, 正常 = 1 }
        public enum 新手State { 当前 = 0, 正常 = 1 }
        public enum 棋具State { 当前 = 0, 正常 = 1 }
        public enum 精英State { 当前 = 0, 正常 = 1 }
        public enum 腕带State { 当前 = 0, 正常 = 1 }
        public enum 软件State { 当前 = 0, 正常 = 1 }
        public enum 高级State { 当前 = 0, 正常 = 1 }
    }

    public class WnTips : Tips
    {
        /// <summary>
        /// The new modifier hides the base class's static DialogTips with one built from
        /// RK.Dialog.Tips.
        /// </summary>
        new public static ResPnxItem DialogTips = ResItem.Create<ResPnxItem>(RK.Dialog.Tips);

        /// <summary>
        /// A SysTask tag selects the "任务" template and a CardInfo tag selects the "卡片" template.
        /// Any other tag goes to the base implementation. The template is cloned so the rewrites do
        /// not change the shared page config.
        /// </summary>
        protected override PageConfigElm 获取ConfigElm(Sprite sp)
        {
            if (sp.Tag is SysTask)
            {
                PageConfigElm elm = Tips.Current.Page.Config["TipsInfo"].Child("任务").Clone<PageConfigElm>();
                重设Elm内容(elm, sp);
                return elm;
            }
            else if (sp.Tag is CardInfo)
            {
                PageConfigElm elm = Tips.Current.Page.Config["TipsInfo"].Child("卡片").Clone<PageConfigElm>();
                重设Elm内容(elm, sp);
                return elm;
            }
            return base.获取ConfigElm(sp);
        }

        /// <summary>
        /// Branches on the key of the cloned template, which tells which of the two templates
        /// 获取ConfigElm chose.
        /// </summary>
        private void 重设Elm内容(PageConfigElm elm, Sprite sp)
        {
            if (elm.Key == "任务")
            {
                var task = sp.Tag as SysTask;
                elm.Child("标题").SetAttr("Text", task.标题);
                elm.Child("描述").SetAttr("Text", task.描述);

                // Starts as null. C# string concatenation treats null as empty, so with no rewards
                // the text is only the header and the fixed closing line.
                string 奖励 = null;
                if (task.显示奖励.Has金币) 奖励 += "金币:" + task.显示奖励.金币 + "  \r\n";
                if (task.显示奖励.Has经验) 奖励 += "经验:" + task.显示奖励.经验 + "  \r\n";
                if (task.显示奖励.Has钻石) 奖励 += "钻石:" + task.显示奖励.钻石 + "  \r\n";
                奖励 = "通关奖励：\r\n" + 奖励 + "\r\n完美通过第4小关可获得钻石哦";
                elm.Child("奖励").SetAttr("Text", 奖励);

                if (task.依赖 != null)
                {
                    // Each dependency key is classified by substring: keys containing 等级 set the
                    // level row, keys containing 题目 set the stage row, and any other key sets the
                    // card row. Yellow means the check passed and Red means it failed.
                    foreach (string str in task.Depend.Keys)
                    {
                        // 等级
                        if (str.Contains("等级"))
                        {
                            elm.Child("等级").SetAttr("Text", "等级达到 " + str);
                            elm.Child("等级").SetAttr("Color", task.Is等级允许("等级") ? "Yellow" : "Red");
                        }
                        // 题目
                        else if (str.Contains("题目"))
                        {
                            // The stage number is padded to two digits, so 3 becomes "03".
                            int skillId = task.Depend.Int(str);
                            string title = WnData.SysTaskInfoRoot.Child(str).Attr("Title");

                            elm.Child("题目").SetAttr("Text", "通关 " + title + "-" + skillId.ToString("00") ?? str);
                            elm.Child("题目").SetAttr("Color", task.Is题目允许(str) ? "Yellow" : "Red");
                        }
                        // 卡片
                        else
                        {
                            elm.Child("卡片").SetAttr("Text", "需要 " + task.Depend.Val(str));
                            elm.Child("卡片").SetAttr("Color", task.Is卡片允许("Card") ? "Yellow" : "Red");
                        }
                    }
                    // Hides each row whose kind matches no dependency key.
                    if (task.Depend.AllKeys.All(str => !str.Contains("等级"))) elm.Child("等级").SetAttr("Visible", "False");
                    if (task.Depend.AllKeys.All(str => !str.Contains("题目"))) elm.Child("题目").SetAttr("Visible", "False");
                    if (task.Depend.AllKeys.All(str => !str.Contains("Card"))) elm.Child("卡片").SetAttr("Visible", "False");
                }
                else
                {
                    // Without dependencies, every dependency-related row is hidden.
                    elm.Child("依赖分隔条").SetAttr("Visible", "False");
                    elm.Child("依赖").SetAttr("Visible", "False");

                    elm.Child("等级").SetAttr("Visible", "False");
                    elm.Child("题目").SetAttr("Visible", "False");
                    elm.Child("卡片").SetAttr("Visible", "False");
                }
                return;
            }
            else if (elm.Key == "卡片")
            {
                var card = sp.Tag as CardInfo;
                elm.Child("标题").SetAttr("Text", card.名称);
                elm.Child("描述").SetAttr("Text", card.效果);
                // The dependency text turns White if the player owns any card whose name is
                // contained in 依赖的卡片, and Red otherwise.
                if (card.依赖的卡片 != null)
                {
                    elm.Child("依赖分隔条").SetAttr("Visible", "True");
                    elm.Child("依赖").SetAttr("Visible", "True");
                    elm.Child("依赖").SetAttr("Text", "购买条件：" + Environment.NewLine + card.依赖的卡片);
                    if (WnData.Player.拥有卡片.Exists(c => card.依赖的卡片.Contains(c.名称))) elm.Child("依赖").SetAttr("Color", "White");
                    else elm.Child("依赖").SetAttr("Color", "Red");
                }
                else
                {
                    elm.Child("依赖分隔条").SetAttr("Visible", "False");
                    elm.Child("依赖").SetAttr("Visible", "False");
                }
            }
        }
    }
}
