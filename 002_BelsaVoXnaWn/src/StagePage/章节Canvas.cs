/*
 * Lays out one chapter's level map and drives the shared level-info panel. Construct creates a
 * card for each level-1 task of this section, placing it with the matching 关卡位置 marker and showing
 * the sprite for its state. It also scrolls the map so the last open, unfinished card is on
 * screen. Clicking a card puts its task on 关卡信息框 and shows the panel, whose VisibleChanged handler
 * rebuilds the entries, and an entry's flower button starts that task. Update drags the map
 * sideways, and 刷新依赖项 moves newly unlocked cards from the locked sprite to the open one.
 */
using BelsaVo;
using System;
using System.Drawing;
using System.Linq;

namespace BelsaVo.Xna.Wn.StagePage
{
     public class 章节Canvas : Canvas
    {
    /// <summary>
    /// Chapter number from the subclass. It selects the task data, the level template and the name
    /// stored in Global.当前章节.
    /// </summary>
    private int section;
    /// <summary>
    /// Set on each pass of the card loop in Construct, so after Construct it holds the last card
    /// created.
    /// </summary>
    private Canvas 章节;
    /// <summary>
    /// Cursor X at the previous frame of a drag. Any negative value, -99 by default, means no drag
    /// is in progress.
    /// </summary>
    private float MouseDownX = -99;
    public 章节Canvas(int section)
    {
        this.section = section;
    }

    public Layout.章节选择框Canvas 章节选择框 { get; set; }
    public 关卡信息框 关卡信息框 { get; set; }

    public override void Construct(Sprite cntr, PnxElm e)
    {
        base.Construct(cntr, e);

        // The container must be the Layout, which owns the chapter selector and the level-info
        // panel shared by every chapter canvas.
        章节选择框 = ((Layout)cntr).z章节选择框;
        关卡信息框 = ((Layout)cntr).z关卡信息框;

        // The panel starts hidden and is shown only by a card click. Its VisibleChanged handler
        // rebuilds its contents on every show.
        关卡信息框.Visible = false;
        关卡信息框.VisibleChanged += 关卡信息框_VisibleChanged;

        关卡信息框.z关闭.Click += (a) =>
        {
            关卡信息框.Visible = false;
        };

        Canvas 进度章节 = null;
        // Each matching task is a chapter root, and only its children with Lv 1 get a card.
        foreach (var item in WnData.SysTaskInfoRoot.FindChildren(t => t.Int("章节") == section))
        {
            foreach (var item2 in item.Children.Where(p => p.Lv == 1))
            {
                switch (section)
                {
                    case 1:
                        章节 = Invoker.Create<章节1.关卡Canvas>(this, GetElm(RK.StagePage.章节1, "关卡"));
                        break;
                    case 2:
                        章节 = Invoker.Create<章节2.关卡Canvas>(this, GetElm(RK.StagePage.章节2, "关卡"));
                        break;
                    case 3:
                        章节 = Invoker.Create<章节3.关卡Canvas>(this, GetElm(RK.StagePage.章节3, "关卡"));
                        break;
                    case 4:
                        章节 = Invoker.Create<章节4.关卡Canvas>(this, GetElm(RK.StagePage.章节4, "关卡"));
                        break;
                    case 5:
                        章节 = Invoker.Create<章节5.关卡Canvas>(this, GetElm(RK.StagePage.章节5, "关卡"));
                        break;
                    case 6:
                        章节 = Invoker.Create<章节6.关卡Canvas>(this, GetElm(RK.StagePage.章节6, "关卡"));
                        break;
                    case 7:
                        章节 = Invoker.Create<章节7.关卡Canvas>(this, GetElm(RK.StagePage.章节7, "关卡"));
                        break;
                    case 8:
                        章节 = Invoker.Create<章节8.关卡Canvas>(this, GetElm(RK.StagePage.章节8, "关卡"));
                        break;
                    case 9:
                        章节 = Invoker.Create<章节9.关卡Canvas>(this, GetElm(RK.StagePage.章节9, "关卡"));
                        break;
                    case 10:
                        章节 = Invoker.Create<章节10.关卡Canvas>(this, GetElm(RK.StagePage.章节10, "关卡"));
                        break;
                    case 11:
                        章节 = Invoker.Create<章节11.关卡Canvas>(this, GetElm(RK.StagePage.章节11, "关卡"));
                        break;
                }
                // The card's Tag holds the task, and 刷新依赖项 reads it back later.
                章节.Tag = item2;
                章节["标题"].Text = item2.课程;
                // The MainLv value picks the marker. For example, MainLv 20 takes the position and
                // scale of 关卡位置20.
                章节.V2 = this["关卡位置" + item2.MainLv].V2;
                章节.Scale = this["关卡位置" + item2.MainLv].Scale;

                // Maps the task to a state: not allowed gives 0, allowed and finished gives 2,
                // allowed and unfinished gives 1.
                int 关卡状态 = item2.Is允许 ? (item2.Is完成 ? 2 : 1) : 0;
                if (item2.Is允许 && !item2.Is完成)
                {
                    // A later open, unfinished card overwrites an earlier one, so the map scrolls
                    // to the last one created.
                    进度章节 = 章节;
                }
                // The chosen state sprite is renamed to the task's 标题. That rename is how 刷新依赖项
                // finds a locked sprite again, since no child is left named 关卡状态0.
                Sprite 关卡状态0 = 章节["关卡状态" + 关卡状态];
                关卡状态0.Name = item2.标题;
                关卡状态0.Tag = item2;
                关卡状态0.Visible = true;
                关卡状态0.Click += 章节点击;
            }
        }

        if (进度章节 != null && 进度章节.X > Scrn.Width)
        {
            // Shifts the map left so the card's right edge meets the screen's right edge. For
            // example, a card at X 1500 with width 200 on a 1280-wide screen moves the map by 420.
            float X = 进度章节.X + 进度章节.Width - Scrn.Width;
            this.X -= X;
        }
    }

    /// <summary>
    /// Reacts only to the panel being shown. Hiding it leaves the old entries until the next show
    /// clears them.
    /// </summary>
    private void 关卡信息框_VisibleChanged(Sprite obj)
    {
        if (!obj.Visible)
        {
            return;
        }
        关卡任务(obj.Tag as SysTask);
    }

    /// <summary>
    /// Rebuilds the panel for the clicked level: it clears the old entries, then adds one entry for
    /// each child of every task sharing that level's Key.
    /// </summary>
    private void 关卡任务(SysTask s)
    {
        清理旧关卡();
        int Lv = 0;
        foreach (SysTask key in WnData.SysTaskInfoRoot.FindChildren(t => t.Key == s.Key))
        {
            foreach (SysTask item in key)
            {
                // Lv counts entries across all matching tasks, so the third entry is placed at the
                // marker 关卡信息3位置.
                Lv += 1;
                var 关卡信息 = Invoker.Create<Canvas>(this.关卡信息框, GetElm(RK.StagePage.关卡信息框, "关卡信息"));
                关卡信息.V2 = ((this.关卡信息框)["关卡信息" + Lv + "位置"]).V2;

                // The title is rewritten for each entry, so the last entry's 课程 and Title are what
                // remain shown.
                this.关卡信息框["标题"].Text = item.课程 + " " + item.Title;

                // Reward icons appear while a reward can still be earned. For Lv below 4 that
                // means the entry is not yet finished; for Lv 4 and up it means the entry has not
                // reached 三星.
                if ((item.完成度 == 完成度State.未完成 && item.Lv < 4) || (item.完成度 != 完成度State.三星 && item.Lv >= 4))
                {
                    if (item.显示奖励.Has金币)
                    {
                        关卡信息["金币图标"].Visible = true;
                        关卡信息["金币图标"].Status = "正常";
                        关卡信息["金币"].Text = item.显示奖励.金币.ToString();
                    }
                    if (item.显示奖励.Has钻石)
                    {
                        关卡信息["钻石图标"].Visible = true;
                        关卡信息["钻石图标"].Status = "正常";
                        关卡信息["钻石"].Text = item.显示奖励.钻石.ToString();
                    }
                }

                if (!item.Is允许)
                {
                    关卡信息["花"].Status = "禁止";
                    关卡信息["花.禁止"].Tag = item;
                    关卡信息["锁"].Visible = true;
                    关卡信息["完成"].Visible = false;
                    关卡信息["金币图标"].Status = "禁止";
                    关卡信息["钻石图标"].Status = "禁止";
                }
                else
                {
                    // The star count is the completion value minus one. If the enum value is 3,
                    // stars 1 and 2 are shown. An unfinished entry shows none.
                    int 星星叠加 = item.Is完成 ? ((int)item.完成度) - 1 : 0;
                    for (int i = 1; i <= 星星叠加; i++)
                        关卡信息["星星" + i].Visible = true;
                    关卡信息["完成"].Visible = item.Is完成;
                    关卡信息["花"].Status = "正常";
                    Button btn = 关卡信息["花.正常"] as Button;
                    btn.Tag = item;
                    // Only allowed entries get a working button. A locked entry keeps the task on
                    // its 禁止 sprite with no click handler.
                    btn.Click += 关卡点击;
                }
            }
        }
    }

    /// <summary>
    /// Disposes every panel entry (named "关卡信息" after its layout element). It restarts from the top after
    /// each disposal because Dispose changes Items while it is being indexed.
    /// </summary>
    private void 清理旧关卡()
    {
        for (int i = 0; i < 关卡信息框.Items.Count; i++)
        {
            Sprite sprite = 关卡信息框.Items[i];
            if (sprite.Name.Equals("关卡信息"))
            {
                sprite.Dispose();
                清理旧关卡();
            }
        }
    }

    private void 章节点击(Sprite obj)
    {
        // The Tag must be set before Visible, because the VisibleChanged handler reads the task
        // from it at once.
        关卡信息框.Tag = obj.Tag;
        关卡信息框.Visible = true;
    }

    private void 关卡点击(Sprite obj)
    {
        // Records the chapter by name, for example 章节2 for section 2, before the task page starts.
        Global.当前章节 = "章节" + section;
        PageStarter.Start(obj.Tag as SysTask);
    }

    public override void Update()
    {
        base.Update();
        // Ignores input while the cursor lies inside the chapter selector's rectangle, so using
        // the selector never drags the map.
        if (Cursor.X >= 章节选择框.X && Cursor.X <= 章节选择框.X + 章节选择框.Width && Cursor.Y >= 章节选择框.Y && Cursor.Y <= 章节选择框.Y + 章节选择框.Height)
        {
            return;
        }
        // Dragging is skipped while the panel is open, while the cursor is outside this canvas, or
        // while the press began on Dy.Icon.
        if (!(关卡信息框.Visible ||
        !Scrn.GetBounds(this).Contains(Cursor.X, Cursor.Y) ||
        (Dy.Icon != null && Cursor.MouseDownSprite == Dy.Icon)))
        {
            if (Cursor.IsTouchInput)
            {
                if (Cursor.IsTouchDown)
                {
                    // The first frame of a press only records X. Later frames move the map by the
                    // cursor's change, clamped between Scrn.Width minus Width and the layout's own
                    // X. For example, width 3000 on a 1280 screen with layout X 0 allows X from
                    // -1720 to 0.
                    if (MouseDownX >= 0) this.X = Math.Max(Scrn.Width - this.Width, Math.Min(this.Elm.V2.X, this.X + Cursor.X - MouseDownX));
                    MouseDownX = Cursor.X;
                }
                else
                {
                    MouseDownX = -99;
                }
            }
            else
            {

                if (!Cursor.IsPressed)
                {
                    // Releasing resets the sentinel, so the next press starts a new drag instead
                    // of jumping.
                    MouseDownX = -99;
                }
                else
                {
                    if (MouseDownX >= 0) this.X = Math.Max(Scrn.Width - this.Width, Math.Min(this.Elm.V2.X, this.X + Cursor.X - MouseDownX));
                    MouseDownX = Cursor.X;
                }
            }

        }
    }

    /// <summary>
    /// Updates cards after task data changes. It finds this chapter's level cards by their template
    /// type and switches each newly unlocked one from its locked sprite to its open sprite.
    /// </summary>
    public void 刷新依赖项()
    {
        Type type = null;
        switch (section)
        {
            case 1:
                type = typeof(章节1.关卡Canvas);
                break;
            case 2:
                type = typeof(章节2.关卡Canvas);
                break;
            case 3:
                type = typeof(章节3.关卡Canvas);
                break;
            case 4:
                type = typeof(章节4.关卡Canvas);
                break;
            case 5:
                type = typeof(章节5.关卡Canvas);
                break;
            case 6:
                type = typeof(章节6.关卡Canvas);
                break;
        }


        foreach (Canvas item in Items.FindAll(s => s.GetType() == type))
        {
            SysTask task = item.Tag as SysTask;
            // A missing 关卡状态0 child means the locked sprite is still renamed to the title. That is
            // true for a card that was locked when built and has not been refreshed since.
            if (!task.Is完成 && task.Is允许 && item["关卡状态0"] == null)
            {
                Sprite 背景0 = item[task.标题];
                背景0.Visible = false;
                // Restoring the name 关卡状态0 marks the card as done, so a later refresh skips it.
                背景0.Name = "关卡状态0";
                背景0.Tag = null;
                背景0.Click -= 章节点击;

                Sprite 背景1 = item["关卡状态1"];
                背景1.Visible = true;
                背景1.Name = task.标题;
                背景1.Tag = task;
                背景1.Click += 章节点击;
            }
        }
    }
}
}
