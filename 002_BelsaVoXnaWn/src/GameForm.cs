/*
 * Startup form: the static constructor sets the product key and default namespace, the constructor
 * initializes resources and quits the process if the network check reports an error, and OnLoad
 * runs the update check and base loading before 显示窗体 shows the login form, whose "登录" button
 * starts the menu page and shows the main form.
 */
using System;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
	public class GameForm : BelsaVo.Xna.GameForm
	{
		public static new WnPageBase Screen { get { return (WnPageBase)GameFormBase.Screen; } }

		static GameForm()
		{
			Gbl.ProductKey = "Wn";
			Gbl.DefaultNamespace = "BelsaVo.Xna.Wn";
		}

		public GameForm()
		{
			MaximizeBox = false;
			KeyPreview = true;
			StartingForm.SetMessage("正在启动 " + Gbl.ProductName);
			GblRes.InitializeDocuments();
			Sound.Initialise();
			Dy.Initialize();
			StartingForm.SetMessage("正在检查网络状态......");
			string err = Gbl.Initialize_确认丹朱网络状态();
			// Any non-null result is an error message: the startup form is closed, the error is
			// reported and the process exits.
			if (err != null)
			{
				StartingForm.CloseForm();
				Gbl.Error(err);
				Environment.Exit(0);
				return;
			}

			Gbl.MainForm.FormClosed += delegate(object a, FormClosedEventArgs b)
			{
				AppData.SetConfigValue("ScrnMode", Scrn.Mode.ToString());
			};
			Gbl.MainForm.FormBorderStyle = FormBorderStyle.FixedSingle;
		}

		protected override void OnLoad(EventArgs e)
		{
			StartingForm.SetMessage("正在检查更新......");
			SuData.同步更新检测(null, StartingForm.CurrentForm);
			StartingForm.SetMessage("正在装载资源......");
			Gbl.AddExtraTitleTexts("Version", null);
			base.OnLoad(e);
			KeyPressManager.Initialize();
			if (Gbl.FirstTimeRunning)
			{
				StartingForm.CloseForm();
			}
			Global.演示动画 = AppData.Config.BoolDefTrue("AnimationEffect");

			if (Gbl.MainForm.Top <= 16)
			{
				Gbl.MainForm.Top = Gbl.IsVistaOperatingSystem ? 4 : 1;
			}

			StartingForm.SetMessage("正在启动丹朱围棋对弈平台......");
			显示窗体();
		}

		public static void 显示窗体()
		{
			BelsaVo.Wf.Sp.Wn.LoginForm.Show(null, delegate(string btnName)
			{
				if (btnName == "登录")
				{
					PageStarter.Start(PageType.Menu, null);
					var m = AppData.Config.Enum<ScrnMode>("ScrnMode");
					// Restores the mode that the FormClosed handler saved under "ScrnMode"; 未指定
					// falls back to 全屏放大扩展.
					Scrn.Mode = m == ScrnMode.未指定 ? ScrnMode.全屏放大扩展 : m;
					Gbl.MainForm.Show();
					Gbl.MainForm.BringToFront();
					Gbl.MainForm.Activate();
				}
			}
			);
			StartingForm.CloseForm();
		}
	}
}
