/*
 * Shows the player's school tasks in a dialog that grows out of the task button and shrinks back
 * into it. On任务按钮Click creates the dialog and fills the list once its opening animation ends.
 * Selecting a row copies the task's texts and rewards into the detail fields and stores the task
 * in the start button's Tag. Starting a task may download its content first, then routes by task
 * type to a page, a level challenge or the arena's daily task. The clicked button is kept in a
 * static field shared by all instances and is the target of the closing animation.
 */
namespace BelsaVo.Xna.Wn
{
    using System;
    using System.Drawing;
    using System.Linq;

    public class OnlineClassDialog : GsDialog, IInitializeItems
    {
        private static Sprite 任务按钮;
        
        public Sprite z背景;
        public GsListView z列表框;
        public Button z关闭;
        public Button z开始任务;

        public TextBox z钻石;
        public TextBox z金币;
        public TextBox z任务条件文字;
        public TextBox z任务目标文字;
        public TextBox z任务描述文字;

        public static void On任务按钮Click(Sprite btn)
        {
            // Kept so that 缩小关闭 can later animate back to the same button.
            任务按钮 = btn;

            OnlineClassDialog scrn = Invoker.Create<OnlineClassDialog>(GameForm.Screen, null);
            PointF pos = new PointF((Scrn.Width - scrn["背景"].Width) / 2f, (Scrn.Height - scrn["背景"].Height) / 2f);
            // The dialog starts at the button's center and moves to the centered position while
            // scaling from MinScale to 1; the list is built only when the scaling finishes.
            scrn.V2 = 任务按钮.ScrnCenterPoint;
            scrn.MoveTo(pos, MainPage.Layout.子菜单动画延时, null);
            scrn.ScaleTo(MainPage.Layout.MinScale, 1, MainPage.Layout.子菜单动画延时, scrn.创建任务列表);
        }
        
        private void 关闭按钮_Click(Sprite btn)
        {
            缩小关闭();
        }

        private void 缩小关闭(Action callback = null)
        {
            // Reverses the opening animation; the callback runs and the dialog is disposed only
            // after the shrink completes.
            this.MoveTo(任务按钮.ScrnCenterPoint, MainPage.Layout.子菜单动画延时, null);
            new Display缩放Manager(this, MainPage.Layout.MinScale, MainPage.Layout.子菜单动画延时, () =>
                {
                    callback.Call();
                    this.Dispose();
                });
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            // The passed element is ignored, and the layout always comes from
            // RK.MainPage.OnlineClassDialog. Handlers are then attached to z列表框, z关闭 and z开始任务,
            // which must be non-null at this point.
            base.Construct(cntr, cntr.GetElm(RK.MainPage.OnlineClassDialog));
            z列表框.SelectedIndexChanged += new EventHandler(z列表框_SelectedIndexChanged);
            z关闭.Click += new Action<Sprite>(关闭按钮_Click);
            z开始任务.Click += new Action<Sprite>(开始任务_Click);
        }

        private void z列表框_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every row is restyled on each change: the selected one shows its 选择框 and a white
            // title, and the rest get black titles. CreateTexture is called for every title after
            // its color is set.
            foreach (GsListView.ListItem item in z列表框.Items.OfType<GsListView.ListItem>())
            {
                if (item == z列表框.SelectedItem)
                {
                    item["选择框"].Visible = true;
                    (item["任务名称"] as TextBox).Color = Color.White;
                    
                    ITask task = (ITask)item.Tag;

                    z任务目标文字.Text = task.目标;
                    z任务描述文字.Text = task.描述;
                    z任务条件文字.Text = task.要求;
                    z金币.Text = task.奖励.金币.ToString();
                    z钻石.Text = task.奖励.钻石.ToString();

                    z开始任务.Tag = task;
                    z开始任务.Visible = true;
                    // The button is shown for any selected task but enabled only when task.Is允许 is
                    // true.
                    z开始任务.Enabled = task.Is允许;
                }
                else
                {
                    item["选择框"].Visible = false;
                    (item["任务名称"] as TextBox).Color = Color.Black;
                }
                (item["任务名称"] as TextBox).CreateTexture();
            }
        }

        private void 开始任务_Click(Sprite btn)
        {
            if (btn.Tag != null)
            {
                // The Tag holds the task stored by the selection handler. If the task has r内容,
                // that resource is downloaded first and the task starts in the download callback.
                SchoolTask task = btn.Tag as SchoolTask;
                if (task.r内容 != null)
                {
                    DownloadResList.StartDownload(Page, task.r内容, resItem => 开始任务Core(task), null);
                }
                else
                {
                    开始任务Core(task);
                }
            }
            else
            {
                DialogService.Show("当前没有作业可以完成。");
            }
        }
        
        private void 开始任务Core(SchoolTask task)
        {
            // Recorded as the player's current school task before any branch runs, even if the
            // branch ends in a message.
            WnData.Player.正在进行的学校任务 = task;
            if (task.类型 == 任务类型.题目)
            {
                if (task.Is题目闯关)
                {
                    string err = null;
                    // Has未完成关卡 can return a level and an error together; in that case the error is
                    // shown instead of starting the level.
                    SysTask sysTask = SysTask.Has未完成关卡(ref err);
                    if (sysTask != null)
                    {
                        if (err != null)
                        {
                            DialogService.Show(err);
                        }
                        else
                        {
                            PageStarter.Start(sysTask);
                        }
                    }
                    else
                    {
                        DialogService.Show("没有符合条件的关卡！");
                    }
                }
                else
                {
                    PageStarter.Start(task);
                }
            }
            else if (task.类型 == 任务类型.对弈)
            {
                // The dialog shrinks away first, and the arena's daily task opens in the
                // completion callback, followed by a reset of the elapsed game time.
                缩小关闭(() =>
                {
                    MainPage.JJCDialog.日常任务();
                    GameFormBase.ResetElapsedGameSeconds();
                });
            }
            else if (task.类型 == 任务类型.复盘 || task.类型 == 任务类型.课件)
            {
                // The content text is read, embedded resources it names that are not present are
                // queued, and the page starts once that download completes.
                string text = GblRes.LoadText(task.r内容);
                DownloadResList res = new DownloadResList();
                res.AddSgf不存在的内嵌关键资源列表(text);
                res.StartDownload(Page, () => PageStarter.Start(task));
            }
            else
            {
                PageStarter.Start(task);
            }
        }

        private void 创建任务列表()
        {
            z列表框.ClearItems();

            PnxElm itemElm = Elm.Child("任务");
            int rowSpacing = 2;
            foreach (SchoolTask task in WnData.Player.学校任务)
            {
                GsListView.ListItem item = z列表框.CreateItem(itemElm);
                // Set from each created item, so the final row height is the last item's height
                // plus 2.
                z列表框.DefRowHeight = item.Height + rowSpacing;
                item["任务名称"].Text = task.标题;
                item.Tag = task; 
            }

            // With no tasks nothing is selected, so the detail fields are blanked here.
            if (z列表框.Items.Any())
            {
                z列表框.Items.OfType<GsListView.ListItem>().First().Selected = true;
            }
            else
            {
                z任务目标文字.Text = string.Empty;
                z任务描述文字.Text = string.Empty;
                z任务条件文字.Text = string.Empty;
                z金币.Text = string.Empty;
                z钻石.Text = string.Empty;
            }
        }

        public void InitializeItems()
        {
            z背景  = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z列表框 = Invoker.Create<GsListView>(this, Elm.Child("列表框"));
            z关闭  = Invoker.Create<Button>(this, Elm.Child("关闭"));
            z开始任务 = Invoker.Create<Button>(this, Elm.Child("开始任务"));

            z钻石  = Invoker.Create<TextBox>(this, Elm.Child("钻石"));
            z金币  = Invoker.Create<TextBox>(this, Elm.Child("金币"));
            z任务条件文字 = Invoker.Create<TextBox>(this, Elm.Child("任务条件文字"));
            z任务目标文字 = Invoker.Create<TextBox>(this, Elm.Child("任务目标文字"));
            z任务描述文字 = Invoker.Create<TextBox>(this, Elm.Child("任务描述文字"));
        }

        /// <summary>
        /// Row template for the list; the selection handler looks up 选择框 and 任务名称 by name on each
        /// row.
        /// </summary>
        public class 任务Canvas : Canvas, IInitializeItems
        {
            public Sprite z背景;
            public Sprite z选择框;
            public TextBox z任务名称;

            public void InitializeItems()
            {
                z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
                z选择框 = Invoker.Create<Sprite>(this, Elm.Child("选择框"));
                z任务名称 = Invoker.Create<TextBox>(this, Elm.Child("任务名称"));
            }
        }
    }
}
