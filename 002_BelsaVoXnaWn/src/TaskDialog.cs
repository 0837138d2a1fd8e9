/*
 * Shows the daily task dialog. On任务按钮Click creates it over the current screen and keeps the
 * pressed button in a static field. It animates the dialog from that button's center to the middle
 * of the screen while scaling it up, and builds the list once the animation ends. Selecting a row
 * fills the detail texts and reward amounts and hands the task to the start button. Closing runs
 * the animation back toward the stored button and then disposes the dialog. Starting a task
 * branches on the kind of daily task before falling back to PageStarter.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BelsaVo.Xna.Wn.MainPage;
using BelsaVo;
using System.Windows.Forms;

namespace BelsaVo.Xna.Wn
{
	public class TaskDialog : GsDialog,IInitializeItems
	{
		public  Sprite		z背景;
		public  Sprite		z日常任务;
		public  GsListView	z列表框;
		public  Sprite		z任务奖励;
		public  Sprite		z任务信息;
		public  Sprite		z任务目标;
		public  Sprite		z任务条件;
		public  Sprite		z钻石图标;
		public  Sprite		z金币图标;
		public  TextBox		z钻石;
		public  TextBox		z金币;
		public  TextBox		z任务条件文字;
		public  TextBox		z任务目标文字;
		public  TextBox		z任务描述文字;
		public  Button		z关闭;
		public  Button		z开始任务;

		/// <summary>
		/// Static so the close animation can still reach the button after On任务按钮Click returns; each
		/// opening replaces it.
		/// </summary>
		private static Sprite 任务按钮;

		#region Construct

		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z日常任务 = Invoker.Create<Sprite>(this, Elm.Child("日常任务"));
			z列表框 = Invoker.Create<GsListView>(this, Elm.Child("列表框"));
			z任务奖励 = Invoker.Create<Sprite>(this, Elm.Child("任务奖励"));
			z任务信息 = Invoker.Create<Sprite>(this, Elm.Child("任务信息"));
			z任务目标 = Invoker.Create<Sprite>(this, Elm.Child("任务目标"));
			z任务条件 = Invoker.Create<Sprite>(this, Elm.Child("任务条件"));
			z钻石图标 = Invoker.Create<Sprite>(this, Elm.Child("钻石图标"));
			z金币图标 = Invoker.Create<Sprite>(this, Elm.Child("金币图标"));
			z钻石 = Invoker.Create<TextBox>(this, Elm.Child("钻石"));
			z金币 = Invoker.Create<TextBox>(this, Elm.Child("金币"));
			z任务条件文字 = Invoker.Create<TextBox>(this, Elm.Child("任务条件文字"));
			z任务目标文字 = Invoker.Create<TextBox>(this, Elm.Child("任务目标文字"));
			z任务描述文字 = Invoker.Create<TextBox>(this, Elm.Child("任务描述文字"));
			z关闭 = Invoker.Create<Button>(this, Elm.Child("关闭"));
			z开始任务 = Invoker.Create<Button>(this, Elm.Child("开始任务"));
		}

		public static void On任务按钮Click(Sprite btn)
		{
			任务按钮 = btn;
			var 任务 = Invoker.Create<TaskDialog>(GameForm.Screen, null);
			// The target point centres the dialog on screen using the background's size; V2 sets
			// where the move starts, at the button's centre.
			var p = new PointF((Scrn.Width - 任务.z背景.Width) / 2, (Scrn.Height - 任务.z背景.Height) / 2);

			任务.V2 = 任务按钮.ScrnCenterPoint;
			任务.MoveTo(p, Layout.子菜单动画延时, null);
			任务.ScaleTo(Layout.MinScale, 1F, Layout.子菜单动画延时, () =>
				{
					// The list is built only after the scale-up finishes.
					任务.定位一个合适的任务列表();
				});
		}

		private void 关闭按钮_Click(Sprite btn)
		{
			缩小关闭(null);
		}

		private void 缩小关闭(Action callback = null)
		{
			this.MoveTo(任务按钮.ScrnCenterPoint, Layout.子菜单动画延时, null);
			// Both animations share the same delay. The callback runs before Dispose, inside the
			// scale manager's completion.
			new Display缩放Manager(this, Layout.MinScale, Layout.子菜单动画延时, () =>
				{
					Gbl.Call(callback);
					this.Dispose();
				});
		}

		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, cntr.GetElm(RK.MainPage.TaskDialog, null));

			z列表框.SelectedIndexChanged += z列表框_SelectedIndexChanged;
			z关闭.Click += 关闭按钮_Click;
			z开始任务.Click += 开始任务_Click;
		}

		private void z列表框_SelectedIndexChanged(object sender, EventArgs e)
		{

			// Every row is restyled on each change: the selected one shows its frame with a white
			// name, and the others turn black. CreateTexture rebuilds each name after its colour
			// changes.
			foreach (GsListView.ListItem item in z列表框.Items.OfType<GsListView.ListItem>())
			{
				if (item == z列表框.SelectedItem)
				{
					item["选择框"].Visible = true;
					((TextBox)item["任务名称"]).Color = Color.White;

					var task = (ITask)item.Tag;
					z任务条件文字.Text = task.要求;
					z任务目标文字.Text = task.目标;
					z任务描述文字.Text = task.描述;
					z金币.Text = task.奖励.金币.ToString();
					z钻石.Text = task.奖励.钻石.ToString();

					z开始任务.Tag = task;
					z开始任务.Visible = true;
					// A task that is not allowed keeps the button visible but disabled.
					z开始任务.Enabled = task.Is允许; 

				}
				else
				{
					item["选择框"].Visible = false;
					((TextBox)item["任务名称"]).Color = Color.Black;
				}
				((TextBox)item["任务名称"]).CreateTexture();
			}
		}

		private void 开始任务_Click(Sprite btn)
		{
			var task = (ITask)btn.Tag;
			// Tag stays null until a row has been selected, as with an empty list.
			if (task == null)
			{
				DialogService.Show("当前没有作业可以完成。");
				return;
			}

			if (task.任务线 == TaskLineType.日常)
			{
				var 日常 = task as DailyTask;
				if (日常.Is对弈任务)
				{
					// A match task closes this dialog first; the match dialog opens and the
					// game-seconds count resets only in the close callback.
					缩小关闭(() =>
				{
					JJCDialog.日常任务();
					GameFormBase.ResetElapsedGameSeconds();
				});
					return;
				}
				else if (日常.Is题目闯关)
				{
					string tip = null;
					// When a stage is found, a tip is shown instead of starting it if one is set.
					// When none is found, a message is shown. Both paths return before the generic
					// start below.
					var stage = SysTask.Has未完成关卡(ref tip);
					if (stage != null)
					{
						if (tip != null)
						{
							DialogService.Show(tip);
						}
						else
						{
							PageStarter.Start(stage);
						}
						return;
					}
					else
					{
						DialogService.Show("没有符合条件的关卡！");
					}
					return;
				}
			}

			// School tasks, and daily tasks that are neither match nor stage tasks, are started
			// here.
			PageStarter.Start(task);
		}

		private void 定位一个合适的任务列表()
		{
			创建任务列表(TaskLineType.日常);
		}

		private void 创建任务列表(TaskLineType line)
		{
			z列表框.ClearItems();

			var itemElm = Elm.Child("任务");
			// Row height is the item height plus 2. It is reassigned for every row, so the last
			// created row decides it.
			int height = 2;

			if (line == TaskLineType.学校)
			{
				foreach (var task in WnData.Player.学校任务)
				{
					var 列表框 = z列表框.CreateItem(itemElm);
					z列表框.DefRowHeight = 列表框.Height + height;
					列表框["任务名称"].Text = task.标题;
					列表框.Tag = task;
				}
			}
			else
			{
				foreach (var task in WnData.Player.日常任务)
				{
					// Daily tasks already done their allowed number of times are left out; one
					// done once of three shows as 标题(1/3).
					if (task.完成次数 < task.允许次数)
					{
						var 列表框 = z列表框.CreateItem(itemElm);
						z列表框.DefRowHeight = 列表框.Height + height;
						列表框["任务名称"].Text = task.标题 + "(" + task.完成次数 + "/" + task.允许次数 + ")";

						列表框.Tag = task;
					}
				}
			}

			// With no rows, nothing will be selected to fill the details, so their texts are
			// cleared here instead.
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
		#endregion
		#region class 任务Canvas
		public class 任务Canvas : Canvas, IInitializeItems
		{
			public  Sprite	z背景;
			public  Sprite	z选择框;
			public  TextBox	z任务名称;

			#region Construct

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z选择框 = Invoker.Create<Sprite>(this, Elm.Child("选择框"));
				z任务名称 = Invoker.Create<TextBox>(this, Elm.Child("任务名称"));
			}

			#endregion
		}
		#endregion
	}
}
