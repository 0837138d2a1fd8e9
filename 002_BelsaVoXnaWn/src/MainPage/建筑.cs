/*
 * Builds the main page's building canvas, where eight named child elements are bound as buttons
 * that open the rest of the program. InitializeItems must run before Construct, because Construct
 * attaches click handlers to the fields it fills and would otherwise dereference null. The mall
 * button has its own handler. The other seven share Button_Click, which dispatches on the element
 * name, first tries to resume a cached page and otherwise opens a dialog or starts a page.
 * Construct also adds count badges to the daily-task and online-class buttons.
 */
using System;
using System.Linq;


namespace BelsaVo.Xna.Wn.MainPage {
	public class 建筑 : Canvas, IInitializeItems {
		public Button z我的日常任务;
		public Button z网上课堂;
		public Button z习题过关室;
		public Button z商城;
		public Button z自我评测室;
		public Button z网络竞技场;
		public Button z欢乐操场;
		public Button z警卫室;
		public void InitializeItems() {
			z我的日常任务 = Invoker.Create<Button>(this, Elm.Child("我的日常任务"));
			z网上课堂 = Invoker.Create<Button>(this, Elm.Child("网上课堂"));
			z习题过关室 = Invoker.Create<Button>(this, Elm.Child("习题过关室"));
			z商城 = Invoker.Create<Button>(this, Elm.Child("商城"));
			z自我评测室 = Invoker.Create<Button>(this, Elm.Child("自我评测室"));
			z网络竞技场 = Invoker.Create<Button>(this, Elm.Child("网络竞技场"));
			z欢乐操场 = Invoker.Create<Button>(this, Elm.Child("欢乐操场"));
			z警卫室 = Invoker.Create<Button>(this, Elm.Child("警卫室"));
		}

		public override void Construct(Sprite cntr, BelsaVo.PnxElm e) {
			base.Construct(cntr, e);

			// The mall opens through its own dialog; every other button is routed through
			// Button_Click and told apart by name.
			z商城.Click += _ => MallDialog.On商城按钮Click(z商城);
			z欢乐操场.Click += Button_Click;
			z警卫室.Click += Button_Click;
			z网上课堂.Click += Button_Click;
			z我的日常任务.Click += Button_Click;
			z网络竞技场.Click += Button_Click;
			z习题过关室.Click += Button_Click;
			z自我评测室.Click += Button_Click;
			显示任务数量();
		}
		/// <summary>
		/// A badge is created only for a positive count, so zero unfinished daily tasks or zero
		/// school tasks leaves the button bare.
		/// </summary>
		private void 显示任务数量() {
			int count = WnData.Player.日常任务.未完成日常任务数量;
			if (count > 0)
				new 任务数字(z我的日常任务, count);
			count = WnData.Player.学校任务.Count;
			if (count > 0)
				new 任务数字(z网上课堂, count);
		}
		public void Button_Click(Sprite comp) {
			// The case labels must match the child names bound in InitializeItems; any other name
			// throws.
			switch (comp.Name) {
				case "欢乐操场":
					PageStarter.Start(PageType.Game, "找不同");
					break;
				case "警卫室":
					PageStarter.Start(PageType.Game, "打地鼠");
					break;
				case "网上课堂":
					// A false result means no cached page was resumed, so the normal entry point
					// is used instead.
					if (!ProblemData.根据缓存内容启动页面("Homework")) {
						启动网上课堂(comp);
					}
					break;
				case "我的日常任务":
					if (!ProblemData.根据缓存内容启动页面("Daily")) {
						启动图书馆(comp);
					}
					break;
				case "网络竞技场":
					启动网络竞技场();
					break;
				case "习题过关室":
					if (!ProblemData.根据缓存内容启动页面("Course")) {
						PageStarter.Start(PageType.Stage, null);
					}
					break;
				case "自我评测室":
					if (!ProblemData.根据缓存内容启动页面("RankTest")) {
						PageStarter.Start(PageType.Problem, "RankTest");
					}
					break;
				default: throw Gbl.Exception();
			}
		}

		private void 启动网上课堂(Sprite c) {
			// With no school tasks the player gets a message naming their institution and its
			// site, and no dialog opens.
			if (WnData.Player.学校任务.Count < 1) {
				DialogService.Show("当前没有课堂作业可以完成。如有任何疑问，请咨询 " + WnData.Player.User.所属棋院.名称 + "（" + WnData.Player.User.所属棋院.网站 + "）。");
				return;
			}
			// While the page cursor is in its wait state the click is ignored.
			if (this.Page.Cursor.IsWait)
				return;
			OnlineClassDialog.On任务按钮Click(c);
		}
		private void 启动图书馆(Sprite c) {
			if (WnData.Player.日常任务.未完成日常任务数量 < 1) {
				DialogService.Show("太棒了，你已完成今天的所有日常任务！你还可以进行其他练习继续提高棋力并获得奖励哦。");
				return;
			}
			if (this.Page.Cursor.IsWait)
				return;
			TaskDialog.On任务按钮Click(c);
		}
		private void 启动网络竞技场() {
			// An unassessed player is asked first: yes starts the rank test, while no sets the
			// rating to 100, clears the flag and then opens the arena as below.
			if (WnData.Player.Is未评测) {
				string s = "您尚未进行等级评测！\r\n在使用网络对弈功能前，您需要通过丹朱的题目评测系统(20题)鉴定您的棋力。\r\n如果您是初学者，可以选择否，则您的等级将从启蒙阶段(25级)开始。\r\n\r\n您希望现在进行评测吗？";
				DialogService.ShowYesNo(s,
					answerYes => {
						if (answerYes) {
							PageStarter.Start(PageType.Problem, "RankTest");
							return;
						}
						BelsaVo.Wq.Wd.Dy.So.Query调整等级分(User.DzID, 100, _ =>
							WnData.Player.Run更新玩家等级分(100, () => {
								User.Info.Is未评测 = false;
								if (Dy.Icon != null) Dy.ToggleIcon();
								else new JJCDialog();
							}));
					});
				return;
			}
			// An existing icon is toggled instead of opening a second dialog; the elapsed game
			// time is reset only when a new dialog is made here.
			if (Dy.Icon != null) {
				Dy.ToggleIcon();
				return;
			}
			new JJCDialog();
			GameFormBase.ResetElapsedGameSeconds();
		}
	}
}
