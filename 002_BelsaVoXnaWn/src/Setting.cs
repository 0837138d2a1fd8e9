using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelsaVo.Xna.Wn.MainPage;
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
	public class Setting : GsDialog,IInitializeItems
	{
		public  Sprite						z背景;
		public  Sprite						z标题;
		public  Button						z退出平台;
		public  Button						z重新登录;
		public  动画效果StateCanvas			z动画效果;
		public  显示方式StateCanvas			z显示方式;
		public  Button						z音量调整;
		public  Button						z关闭;

		#region Construct

		/// <summary>
		/// Pressing the settings button while the dialog is already open closes it instead of
		/// opening a second one.
		/// </summary>
		public static void On设置按钮Click(Sprite btn)
		{
			var 已打开 = GameForm.Screen["Setting"] as Setting;
			if (已打开 != null)
			{
				已打开.关闭按钮_Click(null);
				return;
			}

			var 布局 = GameForm.Screen as Layout;
			var 设置 = Invoker.Create<Setting>(GameForm.Screen, null);
			设置["动画效果"].Status = Global.演示动画 ? "开" : "关";
			// Without a Layout screen the open animation starts from the origin; otherwise it
			// starts from the toolbar's settings button.
			设置.V2 = 布局 == null ? PointF.Empty : 布局.z工具栏.z设置.ScrnCenterPoint;
			var p = new PointF((Scrn.Width - 设置.z背景.Width) / 2, (Scrn.Height - 设置.z背景.Height) / 2);
			设置.MoveTo(p , Layout.子菜单动画延时, null);
			设置.ScaleTo(Layout.MinScale, 1F, Layout.子菜单动画延时, null);
		}

		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, cntr.GetElm(RK.Dialog.Setting, null));
			// The page under the shade still takes input, so 设置 pressed again reaches On设置按钮Click and closes the panel.
			IsDialog = false;

			z关闭.Click += 关闭按钮_Click;
			// The volume button disposes this dialog right away without the shrink animation.
			z音量调整.Click += btn =>
				{
					VolSetting.Toggle对话框();
					this.Dispose();
				};
			z动画效果["开"].Click += z动画效果_Click;
			z动画效果["关"].Click += z动画效果_Click;
			z显示方式["全屏"].Click += 显示方式_Click;
			z显示方式["窗口"].Click += 显示方式_Click;
			z退出平台.Click += 退出游戏_Click;
			z重新登录.Click += 重新登录_Click;
		}

		/// <summary>
		/// Switches the animation option, updates Global.演示动画 and saves it to the
		/// "AnimationEffect" config entry, as the F6 key does.
		/// </summary>
		private void z动画效果_Click(Sprite obj)
		{
			z动画效果.Status = z动画效果.Status == 动画效果State.开 ? 动画效果State.关 : 动画效果State.开;
			Global.演示动画 = z动画效果.Status == 动画效果State.开;
			AppData.SetConfigValue("AnimationEffect", Global.演示动画.ToString());
		}

		/// <summary>
		/// The F6 key: switches the animation option and saves it to the "AnimationEffect" config
		/// entry.
		/// </summary>
		public static void Toggle动画效果()
		{
			Global.演示动画 = !Global.演示动画;
			AppData.SetConfigValue("AnimationEffect", Global.演示动画.ToString());
		}

		private void 重新登录_Click(Sprite obj)
		{
			// A click mostly comes from the frame's DoEvents (OnDrawCore), which under Mono goes on pumping and takes
			// Restart's quit message, so the old program ran on: restarting in the next frame's update leaves the quit
			// message to the main loop.
			Sleep(0, Application.Restart);
		}

		/// <summary>
		/// Without a Layout screen there is no button to shrink back into, so the dialog is
		/// disposed at once.
		/// </summary>
		private void 关闭按钮_Click(Sprite btn)
		{
			var 布局 = GameForm.Screen as Layout;
			if (布局 == null)
			{
				this.Dispose();
				return;
			}

			this.MoveTo(布局.z工具栏.z设置.ScrnCenterPoint, Layout.子菜单动画延时,
				() =>
				{
					this.Dispose();
				});

			new Display缩放Manager(this, Layout.MinScale, Layout.子菜单动画延时, null);
		}

		private void 显示方式_Click(Sprite btn)
		{
			Scrn.ToggleDisplayMode();
			// Any mode ordered below 全屏 is shown as windowed.
			z显示方式.Status = Scrn.Mode < ScrnMode.全屏放大扩展 ? 显示方式State.窗口 : 显示方式State.全屏;
		}

		private void 退出游戏_Click(Sprite btn)
		{
			// As 重新登录: closed in the next frame's update, so the main loop and not the frame's DoEvents gets the quit message.
			Sleep(0, Gbl.MainForm.Close);
		}

		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z标题 = Invoker.Create<Sprite>(this, Elm.Child("标题"));
			z退出平台 = Invoker.Create<Button>(this, Elm.Child("退出平台"));
			z重新登录 = Invoker.Create<Button>(this, Elm.Child("重新登录"));
			z动画效果 = Invoker.Create<动画效果StateCanvas>(this, Elm.Child("动画效果"));
			z显示方式 = Invoker.Create<显示方式StateCanvas>(this, Elm.Child("显示方式"));
			z音量调整 = Invoker.Create<Button>(this, Elm.Child("音量调整"));
			z关闭 = Invoker.Create<Button>(this, Elm.Child("关闭"));
		}
		#endregion
		#region class 动画效果StateCanvas
		public class 动画效果StateCanvas : StateCanvas
		{

			#region Properties

			/// <summary>
			/// Typed view over the base string status; the enum names must match the status strings
			/// used by the layout.
			/// </summary>
			public 动画效果State Status
			{
				get
				{
					return Parser.ToEnum<动画效果State>(base.Status);
				}
				set
				{
					base.Status = value.ToString();
				}
			}
			#endregion
		}
		#endregion
		#region class 显示方式StateCanvas
		public class 显示方式StateCanvas : StateCanvas
		{
			#region Properties

			public 显示方式State Status
			{
				get
				{
					return Parser.ToEnum<显示方式State>(base.Status);
				}
				set
				{
					base.Status = value.ToString();
				}
			}

			#endregion
		}
		#endregion
		#region enums

		public enum 动画效果State
		{
			开 = 0,
			关 = 1,
		}

		public enum 显示方式State
		{
			全屏 = 0,
			窗口 = 1,
		}

		#endregion
	}
}
