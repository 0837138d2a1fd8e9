/*
 * A background timer thread paces frames at about 60 per second, runs each update and draw on the
 * UI thread through Invoker.Wait, and retunes its wait interval once per second from how many
 * frames actually ran. OnUpdateAndDraw feeds the measured interval into ActionManagement, updates
 * the page, then OnDrawCore builds a frame and repaints synchronously. OnPaint draws only while
 * InternalInvalidate is set; any other paint just sets a flag that forces a redraw on the next
 * frame. GameForm adds assembly resolution from resources, screen-saver and topmost handling, and
 * the title suffix.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo;
using System.Reflection;

using Microsoft.Win32;

namespace BelsaVo.Xna
{
	// 简述过程
	// 计时线程约每1/60秒调用一次OnUpdate，由PageBase.Update更改Prop值和事件状态（非精确值）。
	// OnDrawCore生成新的一帧后通过Invalidate引发OnPaint，将绘图指令画到窗体上。

	public abstract class GameFormBase : Wf.Form
	{
		public static PageBase Screen { get { return screen; } set {
			// Assigning the current page does nothing; otherwise the old page is disposed before
			// it is replaced.
			if (Screen == value)
				return;
			if (screen != null)
				screen.Dispose();
			screen = value;
		} }
		static PageBase screen = null;
		private const double V60 = 1.0 / 60;
		double wait60 = 1.0 / 60;

		public GameFormBase()
		{
			Gbl.Initialise(this, null);

			// 让重绘窗体后不产生潜在的底色白影
			SetStyle(ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();

			ClientSize = new Size(960, 480);

			hpcUpdate = Wf.HiPerformenceCounter.Create();
			hpcDraw = Wf.HiPerformenceCounter.Create();
		}
		public static void ResetElapsedGameSeconds()
		{
			// Reading and discarding the counter keeps the skipped time out of the next update's
			// elapsed seconds. This requires MainForm to be a GameForm.
			double ignore = ((GameForm)Gbl.MainForm).hpcUpdate.ElipseSecond();
			Console.WriteLine("Skip Update Elapsed=" + ignore);
		}
		Wf.HiPerformenceCounter hpcUpdate;
		static Wf.HiPerformenceCounter hpcDraw;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// 启用一个线程计算FPS决定对OnUpdate的调用频率
			new Thread(TimerWorking) { IsBackground = true }.Start();
		}
		Wf.HiPerformenceCounter hpcWorking;
		int callTime;
		int updateTime;
		int wait;
		int nowait;
		static int drawTimes;

		private void TimerWorking()
		{
			hpcWorking = Wf.HiPerformenceCounter.Create();
			double total = 0;
			while (true) {
				double second = hpcWorking.ElipseSecond();
				// This is the time left in the current slot. If any remains the thread waits;
				// otherwise it pumps messages and counts a slot with no wait.
				double time = wait60 - second;
				if (time > 0) {
					second += hpcWorking.Wait(time);
					wait++;
				}
				else {
					Application.DoEvents();
					nowait++;
				}

				total += second;

				// 窗体关闭（退出平台、重新登录）后句柄已销毁：不再向它调用
				if (!IsHandleCreated)
					continue;

				// 当Screen不为空时
				if (Screen != null)
					Invoker.Wait(OnUpdateAndDraw);

				callTime++;
				if (total > 1) {
					// Subtracting 1 instead of zeroing keeps the overshoot, so the one-second
					// windows do not drift.
					total--;
					AsyncUpdateText();
					// Over 60 calls lengthens the slot by 0.0002, or by 0.00007 at 65 or fewer.
					// Under 60 shortens it, down to a floor of 0.01. For example, 58 calls give
					// −0.00004, and 55 calls give −0.0001 with more than 50 updates or −0.0003
					// otherwise.
					if (callTime != 60) {
						if (callTime > 60) {
							wait60 += callTime > 65 ? 0.0002 : 0.00007;
						}
						else {
							if (wait60 > 0.01)
								wait60 -= callTime > 57 ? 0.00004 : updateTime > 50 ? 0.0001 : 0.0003;
						}
					}
					callTime = 0;
					updateTime = 0;
					drawTimes = 0;
					wait = 0;
					nowait = 0;
				}
			}
		}
		private void AsyncUpdateText()
		{
			Invoker.Wait(() => {
			});
		}

		private void OnUpdateAndDraw()
		{
			// This is the real interval since the previous update, which becomes both the
			// per-frame and the running game time.
			float eg = (float)hpcUpdate.ElipseSecond(); //真实间隔时间
			ActionManagement.TotalGameSeconds += eg;
			ActionManagement.ElapsedGameSeconds = eg;

			OnUpdate();

			updateTime++;

			// 窗体已关闭（Application.Restart、Exit）：不再绘制，OnDrawCore 的 DoEvents 会取走退出消息，主循环便不结束
			if (!IsHandleCreated)
				return;

			OnDrawCore();
		}

		// 根据界面元素寻找绘图指令数据
		public static ScrnData GetSd(Sprite sp) { return Sdm.FirstOrDefault(sd => sd.Sprite == sp); }

		protected abstract void OnUpdate();

		public static ScrnDataManager Sdm = new ScrnDataManager();
		private static void OnDrawCore()
		{
			hpcDraw.ElipseSecond();
			// 生成新的一帧
			bool craeteLogical = Sdm.CreateNewFrame();
			double elapsed = hpcDraw.ElipseSecond();

			// 非内部刷新时发生过Paint，则强制重绘
			if (OnPaintOccured) {
				OnPaintOccured = false;
				craeteLogical = true; // 强制重绘一帧
			}

			if (craeteLogical) {
				InternalInvalidate = true;
				Gbl.MainForm.Invalidate();
				// Update forces the paint to run now, while InternalInvalidate is still true, so
				// OnPaint actually draws.
				Gbl.MainForm.Update();  // 立即更新Paint事件
				drawTimes++;
				InternalInvalidate = false;
			}

			// This combines the time to build the frame with the time to paint it, capped at 1
			// second.
			lastDrawSecond = hpcDraw.ElipseSecond() + elapsed;
			if (lastDrawSecond > 1)
				lastDrawSecond = 1;

			Application.DoEvents();
		}
		private static double lastDrawSecond;
		private static bool InternalInvalidate;
		private static bool OnPaintOccured;

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// 底层屏蔽了WM_ERASEBKGND消息
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// 此内部标志用来启用每逻辑帧的绘图，避免第三方更改Form而引发的Invaliate事件
			if (Screen == null)
				return;

			// A paint not started by OnDrawCore, such as one caused by uncovering the window, only
			// sets a flag that forces a full redraw on the next frame.
			if (!InternalInvalidate) {
				OnPaintOccured = true;
				return;
			}

			// The static Graphics holds the paint surface only during the draw loop and is cleared
			// afterwards.
			GameForm.Graphics = e.Graphics;

			try {
				foreach (ScrnData sd in Sdm) {
					if (sd.Dd != null)
						sd.Dd.Draw();
				}
			}
			catch (Exception ex) {
				// An exception is logged, and the remaining items of that frame are skipped.
				Console.WriteLine(Gbl.GetExceptionMsg(ex));
			}
			GameForm.Graphics = null;
		}
	}

	public class GameForm : GameFormBase
	{
		public static Graphics Graphics;

		public GameForm()
		{
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			ScreenSaverHelper.关闭屏保();
			FormClosed += (a, b) => ScreenSaverHelper.启用屏保();

			// The window stays topmost only while it is active in the 全屏放大扩展 mode.
			Gbl.MainForm.Deactivate += (a, b) => Gbl.MainForm.TopMost = false;
			Gbl.MainForm.Activated += (a, b) => {
				if (Scrn.Mode == ScrnMode.全屏放大扩展) 
					Gbl.MainForm.TopMost = true;
			};
			// Resizes are forwarded only once a page exists.
			Gbl.MainForm.ClientSizeChanged += (a, b) => { if (GameFormBase.Screen != null) Scrn.OnClientSizeChanged(Gbl.MainForm.ClientSize); };
			Microsoft.Win32.SystemEvents.DisplaySettingsChanged += (a, b) => { Scrn.OnModeChanged(); };

			ClientSize = new Size(Scrn.Width_Std, Scrn.Height_Std);

			刷新窗体标题();
			Gbl.MainForm.ShowInTaskbar = true; // 全屏模式时不通过任务栏也可访问
		}

		// 由AppDomain提供的系统调用函数，当程序集依赖库时
		Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// The simple name is the part before the first comma; for example, "Foo, Version=1.0"
			// gives "Foo".
			string code = args.Name.Split(',')[0];
			// Framework and satellite resource assemblies are left to the default loader.
			if (code.StartsWith("System.") || code.StartsWith("mscorlib.") || code.EndsWith(".resources"))
				return null;

			if(code == "Microsoft.DirectX.AudioVideoPlayback") code = "DirectX.Playback";

			// The assembly is looked up as the resource key "Global." plus its name. A null path
			// or a missing file returns null, so loading fails normally.
			string path = ResElm.GetPath((ResKey)("Global." + code));
			if (path == null)
				return null;
			if (!File.Exists(path))
				return null;
			return Assembly.LoadFrom(path);
		}

		public static void 刷新窗体标题()
		{
			// The first matching case wins, in this order: internal test, beta, then the Wj
			// checks. A Wj product that matches none of the Wj checks gets no suffix.
			if (DzProduct.Is内部测试版)
				Gbl.AddExtraTitleTexts("Version", SV.内部测试版本);
			else if (DzProduct.Is测试版本)
				Gbl.AddExtraTitleTexts("Version", "Beta");
			else if (DzProduct.IsWj系列) {
				if (WjProduct.Is老师免费版)
					Gbl.AddExtraTitleTexts("Version", "*");
				else if (!DzProduct.Agent.Is丹朱棋战队)
					Gbl.AddExtraTitleTexts("Version", DzProduct.Agent.Name + SU.专用);
				else if (WjProduct.Is试用版)
					Gbl.AddExtraTitleTexts("Version", SU.试用版);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			BelsaVo.Xna.Cursor.Initialize(this);
		}

		// 由计时线程约每1/60秒调用一次，用于更新当前页面
		override protected void OnUpdate()
		{
			Gbl.Update();

			// Gbl.Update runs every frame, while the cursor and page update only when a page is
			// set and enabled.
			if (GameFormBase.Screen != null && GameFormBase.Screen.Enabled) {
				BelsaVo.Xna.Cursor.OnUpdate();
				GameFormBase.Screen.Update();
			}
		}
	}
}
