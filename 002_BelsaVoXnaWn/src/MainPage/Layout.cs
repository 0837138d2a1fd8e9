/*
 * Drives the main page. InitializeItems creates the named children. Initialize may show an expiry
 * notice, shows the role bar, registers the page with WnData.So and clears it on dispose.
 * OnInitFinished either re-enters an interrupted game, waits for a takeover, or follows the
 * startup argument. On each Update it may offer a new-player gift, at most once per page.
 */
using System;

namespace BelsaVo.Xna.Wn.MainPage
{
	public class Layout : WnPageBase, IInitializeItems
	{
		public static float 子菜单动画延时 = 0.6f;
		public static float MinScale = 0.003f;

		public Sprite z背景;
		public 建筑 z建筑;
		public Sprite z名称网络竞技场;
		public Sprite z名称商城;
		public Sprite z名称自我评测室;
		public Sprite z名称习题过关室;
		public Sprite z名称围棋保卫战;
		public Sprite z名称围棋找不同;
		public Sprite z名称网上课堂;
		public Sprite z名称我的日常任务;
		public DataComponent z角色数据框;
		public 工具栏 z工具栏;

		/// <summary>
		/// Once set, it blocks the gift dialog from being shown again; nothing here resets it.
		/// </summary>
		GsDialog dlg;

		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z建筑 = Invoker.Create<建筑>(this, Elm.Child("建筑"));
			z名称网络竞技场 = Invoker.Create<Sprite>(this, Elm.Child("名称网络竞技场"));
			z名称商城 = Invoker.Create<Sprite>(this, Elm.Child("名称商城"));
			z名称自我评测室 = Invoker.Create<Sprite>(this, Elm.Child("名称自我评测室"));
			z名称习题过关室 = Invoker.Create<Sprite>(this, Elm.Child("名称习题过关室"));
			z名称围棋保卫战 = Invoker.Create<Sprite>(this, Elm.Child("名称围棋保卫战"));
			z名称围棋找不同 = Invoker.Create<Sprite>(this, Elm.Child("名称围棋找不同"));
			z名称网上课堂 = Invoker.Create<Sprite>(this, Elm.Child("名称网上课堂"));
			z名称我的日常任务 = Invoker.Create<Sprite>(this, Elm.Child("名称我的日常任务"));
			z角色数据框 = Invoker.Create<DataComponent>(this, Elm.Child("角色数据框"));
			z工具栏 = Invoker.Create<工具栏>(this, Elm.Child("工具栏"));
		}
		public override void Initialize()
		{
			// With 5 days left nothing happens; with 3 or fewer, the notice shows if the account
			// has expired or the 提示即将到期 flag is set.
			if (WnData.Player.剩余天数 <= 3)
			{
				if (WnData.Player.Is已过期 || Global.提示即将到期)
				{
					到期Dialog.创建到期通知();
				}
			}

			base.Initialize();

			PlayerInfo.Show角色栏(true);

			// Cleared on dispose so WnData.So does not keep pointing at a disposed page.
			WnData.So.Page = (PageServiceBase)Page;

			Disposed += (a, b) =>
			{
				if (WnData.So != null) WnData.So.Page = null;
			};

			// Both buttons route through Button_Click, which dispatches on the sender's Name.
			z工具栏.z设置.Click += Button_Click;
			z工具栏.z充值.Click += Button_Click;
		}
		public override void OnInitFinished()
		{
			base.OnInitFinished();

			//处理启动参数
			if (Wq.Wd.Dy.Has断线对局)
			{
				Page.Prompt("正在重新进入断线对局。");
				var starter = new PageStarter(PageType.InternetDuiYi, "DuiYi");
				starter.Start(Wq.Wd.Dy.Run重新进入断线对局);
			}
			else if (Wq.Wd.Dy.Is重新接管对局)
			{
				Page.Prompt("正在请求重新接管断线对局。");
			}
			else
			{
				// Any value other than 网络竞技场, null included, falls to the welcome prompt.
				switch (启动参数1)
				{
					case "网络竞技场":
						z建筑.Button_Click(z建筑.z网络竞技场);
						break;
					default:
						Page.Prompt("[系统]欢迎进入丹朱围棋教学平台。");
						break;
				}
			}
		}

		private void Button_Click(Sprite comp)
		{
			switch (comp.Name)
			{
				case "设置": Setting.On设置按钮Click(comp); break;
				case "排行":
					Gbl.Error("本功能暂未开放，敬请期待。");
					break;
				case "充值": TopUp.启动充值界面(GetCursorV2()); break;
				case "邮件":
					Gbl.Error("本功能暂未开放，敬请期待。");
					break;
				case "商城": MallDialog.On商城按钮Click(comp); break;
				// Any name without a case throws, so a newly wired button needs a case here.
				default: throw new Exception();
			}
		}
		public override void Update()
		{
			// Runs every frame before base.Update; dlg keeps it from opening repeatedly.
			创建新手礼包();

			base.Update();
		}

		private void 创建新手礼包()
		{
			// && binds tighter than ||: it skips when expired, or when 3 or fewer days remain and
			// the flag is set. With 2 days left and the flag off, it continues.
			if (WnData.Player.Is已过期 || WnData.Player.剩余天数 <= 3 && Global.提示即将到期) return;
			if (WnData.Player.礼包.Is已领取新手礼包) return;
			if (dlg != null) return;

			// Players registered before this cutoff get a card gift followed by the mall; later
			// ones get the standard gift.
			if (WnData.Player.注册时间 < DateTime.Parse("2014-4-28"))
			{
				dlg = DialogService.Show(WnData.Player.Name + "同学，欢迎进入丹朱在线教学平台，系统过关模式升级了，您将获得系统赠送的商城大礼包。",
					() =>
					{
						WnData.Player.Run领取新手礼包_卡片(() =>
						{
							MallDialog.On商城按钮Click(z建筑.z商城);
						}, null);
					});
			}
			else
			{
				dlg = DialogService.Show(WnData.Player.Name + "同学，欢迎进入丹朱在线教学平台，您将获得系统赠送的新手大礼包。", () =>
				{
					WnData.Player.Run领取新手礼包(null, null);
				});
			}
		}
	}
}
