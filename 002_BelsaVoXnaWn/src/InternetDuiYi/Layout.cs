/*
 * Runs the online game screen. Initialize takes either the game being watched or the game being
 * matched, wires up the buttons and server events, and then 初始化对局 builds a PlayManager over the
 * board, this layout, the net player and both player views. Changes to OlGame.Status drive the UI
 * in OlGame_StateChanged: a per-second disconnect countdown, computer takeover, and at the end a
 * result animation followed by task or reward submission. A restart with the same opponent first
 * calls 移除Gpm事件 and then calls 初始化对局 again on the new game, so those two methods must stay paired.
 * While Is观众 is true, most handlers return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using static BelsaVo.Xna.Wn.PlayerInfo;

namespace BelsaVo.Xna.Wn.InternetDuiYi
{
	public partial class Layout
	{
		/// <summary>
		/// The 对局结束获胜 child of this element supplies the prize that 获得奖励 passes on a win.
		/// </summary>
		private PrizeElm prizeElm = WnData.PrizeRoot.Child("竞技场");
		private BelsaVo.WdData So { get { return Dy.So; } }
		public BelsaVo.Wq.Wd.OlGame Og { get; set; }
		public BelsaVo.Wq.Wd.NetPlayer Np { get { return Og.Np; } }
		/// <summary>
		/// Lets the counting hint show at most once, on the first territory update that reports
		/// counting as not allowed.
		/// </summary>
		private bool FirstTime = true;
		private MessageCanvas z对局信息;
		/// <summary>
		/// Set by the 再来一局 button and cleared on restart; 退出 uses it to decide whether the request
		/// has to be cancelled before leaving.
		/// </summary>
		private bool Is请求再来一局;
		/// <summary>
		/// Holds the last counting result from 调整形势状态; 刷新按钮状态 combines it with the waiting state.
		/// </summary>
		private bool Can数棋;
		private InternetDuiYiPlayer 玩家 { get { return z玩家; } }
		private InternetDuiYiPlayer 对手 { get { return z对手; } }
		/// <summary>
		/// When both sides are network players, the local user is only watching.
		/// </summary>
		public bool Is观众 { get { return Og.Game.Info.PlayerSetting == PlayerSettingType.网络对网络; } }

		public override void LoadContent()
		{
			base.LoadContent();
			Page.Snd.LoadBackground((ResKey)("BackgroundMusic.NetDuiyi" + BelsaVo.Gbl.Rand(1, 3)));
			Page.Res.LoadPnxLayout(RK.Wd.InternetDuiYi);
			Page.Res.LoadPnx(RK.Wd.InternetDuiYiPlayer);
		}

		private void AskYesNo(string msg, Action<bool> callback)
		{
			// The result is the name of the clicked button, so the callback gets true only for
			// 按钮是.
			GsDialog dlg = GsDialog.Show(this, Elm.Child("是否对话框"), result =>
			{
				Gbl.Call(callback, result == "按钮是");
			});
			dlg["信息"].Text = msg;
			// Starts the dialog one screen width off to the left and slides it to its layout
			// position over 0.8.
			dlg.Move(new System.Drawing.PointF(-Scrn.Width, dlg.Y), dlg.V2, 0.8f, null);
		}

		public override void Initialize()
		{
			base.Initialize();
			z对局信息 = Invoker.Create<MessageCanvas>(this, Elm.Child("对局信息"));
			// Makes later game messages appear on this canvas.
			Page.MessageUI = z对局信息;

			// A 1000 ms interval makes each tick take one second off the disconnect countdown.
			Timer对手断线计数.Interval = 1000;
			Timer对手断线计数.Tick += new EventHandler(Timer对手断线计数_Tick);

			z地域["打钩"].Click += new Action<Sprite>(地域_Click);
			z地域["正常"].Click += new Action<Sprite>(地域_Click);

			z停一招.Click += 停一招_Click;
			z认输.Click += 认输_Click;
			z数棋.Click += a => Np.Run数棋Click();
			z再来一局.Click += a =>
			{
				z再来一局.Enabled = false;
				Is请求再来一局 = true;
				Np.Run再来一局();
			};
			z退出.Click += a =>
			{
				// After a pending rematch request, a finished non-spectator game first cancels the
				// request and only then leaves, inside the cancel callback; every other case
				// simply closes the screen.
				if (Is请求再来一局)
				{
					if (Og.Game.IsFinished && !Is观众)
					{
						Np.Run取消再来一局(() => { Np.Run离开(); RunEndScreen(0.2f); });
					}
					else { RunEndScreen(0.2f); }
				}
				else
				{
					if (Og.Game.IsFinished && !Is观众) Np.Run离开();
					RunEndScreen(0.2f);
				}
			};

			So.On对手请求接管对局 += On对手请求接管对局;
			So.On对手已重新进入对局 += On对手已重新进入对局;
			So.On与相同对手重新开始对局 += On与相同对手重新开始对局;

			// A spectator gets a read-only screen, so the move, counting and resign controls are
			// turned off.
			if (Dy.Is观看对局)
			{
				Og = Dy.用户准备观看的对局;
				z地域["正常"].Enabled = z地域["正常"].Enabled = false;
				z停一招.Enabled = z数棋.Enabled = false;
				z认输.Visible = z再来一局.Visible = false;
			}
			else
			{
				Og = Dy.界面启动时获取正在匹配的对局();
			}

			// Has to run after Og is assigned, because Np reads Og.Np.
			初始化对局();

			if (!Is观众) { z对局信息.Display("正在等待对手进入，对局即将开始......"); }

			Gbl.MainForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
			// Reverses every subscription made above, so handlers do not fire on a disposed
			// screen.
			Disposed += (a, b) =>
			{
				So.On对手请求接管对局 -= On对手请求接管对局;
				So.On对手已重新进入对局 -= On对手已重新进入对局;
				So.On与相同对手重新开始对局 -= On与相同对手重新开始对局;
				移除Gpm事件();
				Gbl.MainForm.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
				if (Timer对手断线计数 != null) Timer对手断线计数.Dispose();
			};
		}

		private void 移除Gpm事件()
		{
			if (Gpm != null)
			{
				Gpm.Territory.Is显示地域方式Changed -= TerritoryManager_Is显示地域方式Changed;
				Gpm.Territory.TerritoryChanged -= TerritoryManager_TerritoryChanged;
				Gpm.Dispose();
			}
			if (Og != null) { Og.StateChanged -= OlGame_StateChanged; }
			if (Game != null)
			{
				Game.ListChanged -= Game_ListChanged;
				if (!Is观众) { Game.CurrentChanged -= Game_CurrentChanged; }
			}
			// Pairs with AddCore in 初始化对局, so the game is tracked only while this screen uses it.
			Dy.OlGames.Remove(Og);
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing is allowed without a prompt while watching, after the game has finished, or
			// when disconnected from the server.
			if (Is观众 || Og.Game.IsFinished || !Dy.So.Is已连接) //关闭网络的情况不提示了
			{
				So.On对手已重新进入对局 -= On对手已重新进入对局;
				So.On与相同对手重新开始对局 -= On与相同对手重新开始对局;
				e.Cancel = false;
			}
			else
			{
				string msg = "目前正在与网络上的对手进行对弈，现在终止对局是不文明的行为。\r\n你确认现在认输退出吗？";
				DialogService.ShowYesNo(msg, answerYes =>
				{
					if (answerYes) { Run认输(); }
				});
				// The close is cancelled right away, because the answer arrives later through the
				// callback, and a yes only resigns.
				e.Cancel = true;
			}
		}

		private void 初始化对局()
		{
			Dy.OlGames.AddCore(Og);

			Np.AskYesNo = AskYesNo;
			// All parts are added before Initialize(Og.Game), and the game is then put into
			// Waiting until the server starts play.
			Gpm = new BelsaVo.Wq.Wd.PlayManager(Page, Bd, Np);
			Gpm.AddItem(Bd);
			Gpm.AddItem(new TorraNia(Page));
			Gpm.AddItem(this);
			Gpm.AddItem(Np);
			Gpm.AddItem(玩家);
			Gpm.AddItem(对手);

			Gpm.对弈双方PassOccupied += new System.Action(Np.Run对弈双方PassOccupied);
			Og.StateChanged += OlGame_StateChanged;

			Gpm.Initialize(Og.Game);
			Og.Game.Status = GameState.Waiting;
			// Sets the minimum thinking time, in milliseconds, for the AI that may take over a
			// disconnected opponent.
			Gpm.ComputerAI.Min思考时间InMs = 2500;

			Gpm.Territory.Is显示地域方式 = false;
			// Only players get territory computed after each move, which feeds the counting
			// button.
			if (!Is观众) { Gpm.Territory.Is每手棋计算地域 = true; }
			this["对局条件.对局条件文字"].Text = Og.Game.Info.对局条件信息;

			// Carries the elapsed time for both sides over when the game is re-entered.
			if (Og.杂项 != null)
			{
				Gpm.ProcessingInfo.BlackTimeMessage = Og.杂项.黑方用时;
				Gpm.ProcessingInfo.WhiteTimeMessage = Og.杂项.白方用时;
			}
		}

		private void On与相同对手重新开始对局(BelsaVo.WdData.Pk与相同对手重新开始对局 rv)
		{
			Is请求再来一局 = false;
			// Handlers must be removed while Og still points at the old game, otherwise they would
			// be detached from the new one.
			移除Gpm事件();
			Og = rv.对局;
			Og.设置网络对局PlayerType(rv.本方颜色);
			初始化对局();
			Og.Status = OgState.对弈中;
			Gpm.准备下一手();
			z地域.Status = 地域State.正常;
			Page.Prompt("与相同的对手重新开始对局。");
		}

		private void On对手请求接管对局(BelsaVo.WdData.Pk对手请求接管对局 rv)
		{
			Page.Prompt("对手请求重新接管对局。");
			// The reply is sent only during a computer takeover; in any other state just the
			// prompt is shown.
			if (Og.Status != OgState.对弈中_电脑接管) return;
			Timer对手断线计数.Stop();
			Gpm.StopThinking();
			Game.Status = GameState.Waiting;
			Dy.Run同意对手接管对局(Og.编号, rv.对手丹朱号);
		}

		private void On对手已重新进入对局(PkElm rv)
		{
			Page.Prompt("对手已重新进入对局。");
			if (Og.Status != OgState.对弈中_对手已断线 && Og.Status != OgState.对弈中_电脑接管)
			{
				return;
			} //可能会收到2条进入信息

			Timer对手断线计数.Stop();
			if (this["对手断线"] != null) { this["对手断线"].Dispose(); }
			if (this["断线对话框"] != null) { this["断线对话框"].Dispose(); }
			// Gives the color the computer had taken back to the NetPlayer, restoring the network
			// PlayerSetting.
			if (Og.Status == OgState.对弈中_电脑接管)
			{
				if (Game.Info.PlayerSetting == PlayerSettingType.电脑对玩家)
				{
					Game.Info.PlayerSetting = PlayerSettingType.网络对玩家;
					Gpm.Black = Gpm.NetPlayer;
				}
				else if (Game.Info.PlayerSetting == PlayerSettingType.玩家对电脑)
				{
					Game.Info.PlayerSetting = PlayerSettingType.玩家对网络;
					Gpm.White = Gpm.NetPlayer;
				}
			}
			Og.Status = OgState.对弈中;
			Gpm.准备下一手();
		}

		private void OlGame_StateChanged(BelsaVo.Wq.Wd.OlGame og)
		{
			if (Is观众) return;
			if (og.Status == OgState.对弈中)
			{
				DialogService.DisposeCurrent();
				Gpm.Territory.Is显示地域方式 = false;
			}
			else if (og.Status == OgState.对弈中_电脑接管)
			{
				DialogService.DisposeCurrent();
				Gpm.Territory.Is显示地域方式 = false;
				// The game resumes on the side whose color moves next, now that the computer plays
				// for the absent opponent.
				Og.Game.Status = Og.Game.NextColor == ColorType.Black ? GameState.Playing_Black : GameState.Playing_White;
				z再来一局.Enabled = false;
			}
			else if (og.Status == OgState.对弈中_对手已断线)
			{
				// The 对手断线 canvas must exist before the countdown setter writes to its 等待信息 text.
				CreateItems("对手断线");
				// A 丹朱积分赛 game waits 60 ticks; any other game waits 180.
				对手断线计数 = og.Is丹朱积分赛 ? 对手断线计数_默认值 : 对手断线计数_默认值_比赛;
				Timer对手断线计数.Start();
			}
			else if (og.Status == OgState.对弈结束)
			{
				// A match still in a 对弈中 state is returned to 已登录 before the result is shown.
				if (Og.Match.Status.IsBelong("对弈中")) { Og.Match.Status = MatchState.已登录; }
				On对弈完毕演示结果();
			}
			else if (og.Status == OgState.对弈结束_对手已离开)
			{
				z再来一局.Enabled = false;
			}
		}

		public override void SetGame(BelsaVo.Wq.Wd.Game game)
		{
			Gpm.Territory.Is显示地域方式Changed += TerritoryManager_Is显示地域方式Changed;
			Gpm.Territory.TerritoryChanged += TerritoryManager_TerritoryChanged;
			this["胜利失败标志"].Visible = false;

			Og.Game.ListChanged += Game_ListChanged;
			Og.Game.StatusChanged += game_Status => 刷新按钮状态();
			if (!Is观众) { Og.Game.CurrentChanged += Game_CurrentChanged; }

			if (Og.Game.Info.Is吃子游戏)
			{
				Page.Speak("本次对弈的规则是比赛吃子，" + Og.Game.Info.RuleExt, null);
			}
		}

		void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
		{
			// The capture sound plays only for standard moves that took at least one stone.
			if (curr.IsStandard && curr.Move.HasPrisoner)
			{
				if (curr.Move.Prisoners.Count() >= 1)
				{
					Page.Snd.Effect.抓起棋子();
				}
			}
		}

		void TerritoryManager_TerritoryChanged(TerrInfo ti)
		{
			string msg = ti.Check能否数棋();
			// Check能否数棋 returns null when counting is allowed, and a message otherwise.
			bool enable数棋 = msg == null;
			调整形势状态(ti.BlackLead, enable数棋);
		}

		void TerritoryManager_Is显示地域方式Changed(bool is显示地域方式)
		{
			z地域.Status = is显示地域方式 ? 地域State.打钩 : 地域State.正常;
			if (is显示地域方式)
			{
				TerrInfo ti = Gpm.Territory.CalcTerritory();
				// During 正在数棋, the computed territory ends the game and becomes its standard
				// result.
				if (Og.Game.Status == GameState.Waiting_正在数棋)
				{
					Og.Game.Info.Result.StdMessage = ti.MakeStandardResultMessage();
					Og.Game.Status = GameState.Finished;
					Page.Prompt("[系统]数棋结果：" + ti.ResultMsg);
				}
				else if (Og.Game.Info.Is吃子游戏)
				{
					Page.Speak("本次对弈的规则是：" + Og.Game.Info.RuleExt
						+ "。目前黑方已吃掉" + Gpm.ProcessingInfo.BlackPrisoner
						+ "个，白方已吃掉" + Gpm.ProcessingInfo.WhitePrisoner + "个", null);
				}
				else
				{
					Page.Speak(ti.ResultMsg, null);
				}
			}
		}

		void Game_ListChanged(ListChangedType type, GameNode node)
		{
			if (Is观众) return;
			// Only newly added standard nodes count; any old pass icon is removed first, so at
			// most one is shown.
			if (type == ListChangedType.AddNew && node.IsStandard)
			{
				if (this["停一招图标"] != null) { this["停一招图标"].Dispose(); }
				if (node.Xy.IsPass)
				{
					Sprite sp = Invoker.Create(this, Elm.Child("停一招图标"));
					// The side is picked by comparing the node's color with the player's color.
					string name = node.St == (ST)(玩家.颜色) ? "玩家" : "对手";
					System.Drawing.PointF pnt = ((PnxElm)Elm.Child(name + "停一招位置")).PointF("V2");
					if (name == "玩家") { sp.V2 = ((PnxElm)Elm.Child("玩家停一招开始位置")).PointF("V2"); }
					// After 1800 ms the icon moves to its side's slot and shrinks to 0.3888889
					// scale over 0.7.
					Sleep(1800, () =>
					{
						sp.MoveTo(pnt, 0.7f, null);
						sp.ScaleTo(0.3888889f, 0.7f, null);
					});
				}
			}
		}

		public override void 调整形势状态(float blackLead, bool can数棋)
		{
			Can数棋 = can数棋;
			if (FirstTime) { FirstTime = false; if (!can数棋) { 显示数棋提示信息(); } }
			// For example, if counting is allowed but the next player is not human, the button is
			// disabled while Can数棋 stays true.
			if (can数棋) { can数棋 = Og.Game.MainStatus == GameMainState.对弈中 && Gpm.NextPlayer.IsHuman; }
			z数棋.Enabled = can数棋;
		}

		private void 显示数棋提示信息()
		{
			Page.Prompt(SJ.提示_只有在允许数棋的局面_数棋按钮才被打开);
		}

		private void 刷新按钮状态()
		{
			if (Is观众) return;
			// While the computer has taken over, a pending server query does not count as waiting.
			bool isWaiting = Og.Status == OgState.对弈中_电脑接管
				? Og.Game.MainStatus == GameMainState.数棋成功 || !Gpm.NextPlayer.IsHuman
				: So.IsQuerying || Og.Game.MainStatus == GameMainState.数棋成功 || !Gpm.NextPlayer.IsHuman;

			z地域.Enabled = Og.Game.MainStatus != GameMainState.数棋成功;
			z停一招.Enabled = Gpm.NextPlayer.IsHuman;

			if (Og.Game.IsFinished)
			{
				// In a finished 丹朱积分赛 game, 数棋 is swapped for a disabled 再来一局 that 获得奖励 enables
				// later.
				if (Og.Is丹朱积分赛) { z数棋.Visible = false; z再来一局.Visible = true; z再来一局.Enabled = false; }
				else { z数棋.Enabled = false; }
				z停一招.Enabled = z认输.Visible = false;
				z退出.Visible = true;
			}
			else
			{
				z数棋.Visible = true;
				z再来一局.Visible = false;
				z数棋.Enabled = !isWaiting && Can数棋;
				z认输.Visible = true;
				z认输.Enabled = Og.Game.MainStatus != GameMainState.数棋成功 && !isWaiting;
				z退出.Visible = false;
			}
		}

		public override void RunEndScreen(float sleepSecond)
		{
			// Spectators first tell the server they stopped watching; an unfinished game asks for
			// a resignation before leaving.
			if (Og.Game.IsFinished || Is观众)
			{
				if (Is观众) { Dy.So.Query取消观看对局(Og.编号, null); }
				base.RunEndScreen(sleepSecond);
			}
			else
			{
				DialogService.ShowYesNo_AnswerYes("对局还没有结束，确定认输退出吗？"
					, Run认输);
			}
		}

		public override void OnEndScreen()
		{
			if (Gpm != null) { Gpm.StopThinking(); }

			// Without cached problem data, the next page depends on the launch parameter; any
			// other value opens nothing here.
			if (!ProblemData.Has缓存数据)
			{
				if (PageStarter.启动参数1 == "DuiYi")
				{
					PageStarter.Start(PageType.Menu, "网络竞技场");
				}
				else if (PageStarter.启动参数1 == "Game")
				{
					PageStarter.Start(PageType.Menu, null);
				}
			}
			else
			{
				base.OnEndScreen();
			}
		}

		/// <summary>
		/// A WinForms timer raises Tick on the UI thread, so the handler can touch UI items
		/// directly.
		/// </summary>
		private System.Windows.Forms.Timer Timer对手断线计数 = new System.Windows.Forms.Timer();
		private const int 对手断线计数_默认值 = 60, 对手断线计数_默认值_比赛 = 180;
		private int _对手断线计数 = 对手断线计数_默认值;
		private int 对手断线计数
		{
			get
			{
				return _对手断线计数;
			}
			set
			{
				_对手断线计数 = value;
				// Every assignment also refreshes the countdown text.
				this["对手断线.等待信息"].Text = string.Format(SJ.等待X秒, 对手断线计数);
			}
		}
		void Timer对手断线计数_Tick(object sender, EventArgs e)
		{
			// For example, starting at 60, the timer stops on the 60th tick, when the count
			// reaches 0.
			if (--对手断线计数 > 0) return;
			Timer对手断线计数.Stop();

			// When launched with "Game", the opponent loses on time automatically; otherwise the
			// player chooses to accept the takeover, quit, or wait.
			if (PageStarter.启动参数1 == "Game")
			{
				DialogService.Show("对手断线已超时5分钟，自动判负！");
				Game.Info.Result.SetAs超时胜(((ST)(玩家.颜色)));
				So.Query对手断线已超时(Og.编号, null);
			}
			else
			{
				GsDialog.Show(this, Elm.Child("断线对话框"), result =>
				{
					if (result == "接受")
					{
						So.Query对手断线电脑接管(Og.编号, rv => { Run对手断线电脑接管(); });
					}
					else if (result == "退出")
					{
						if (this["对手断线"] != null) { this["对手断线"].Dispose(); }
						So.Query对手断线放弃继续对局(Og.编号, rv =>
						{
							Game.Status = GameState.Finished;
							Og.Status = OgState.对弈结束_对手已离开;
							Page.Prompt(SJ.对手断线_你也放弃了继续对局_对弈结果无效);
						});
					}
					else if (result == "等待")
					{
						// Waiting restarts the count at 60 only while the opponent is still
						// disconnected; otherwise play resumes.
						if (Og.Status == OgState.对弈中_对手已断线)
						{
							对手断线计数 = 对手断线计数_默认值;
							Timer对手断线计数.Start();
						}
						else { Og.Status = OgState.对弈中; }
					}
				});
			}
		}

		private void Run对手断线电脑接管()
		{
			this["对手断线.等待信息"].Text = SJ.电脑接管;
			// The computer replaces whichever color the network player held.
			if (Game.Info.NetPlay == ColorType.Black)
			{
				Game.Info.PlayerSetting = PlayerSettingType.电脑对玩家;
				Gpm.Black = Gpm.ComputerAI;
				Gpm.ComputerAI.初始化电脑等级(Game.Info);
				Page.Prompt("围棋之星黑超人已接管了这盘棋，代替对手继续下棋。");
			}
			else if (Game.Info.NetPlay == ColorType.White)
			{
				Game.Info.PlayerSetting = PlayerSettingType.玩家对电脑;
				Gpm.White = Gpm.ComputerAI;
				Gpm.ComputerAI.初始化电脑等级(Game.Info);
				Page.Prompt("围棋之星白超人已接管了这盘棋，代替对手继续下棋。");
			}
			this.Og.Status = OgState.对弈中_电脑接管;
			this.z再来一局.Enabled = false;
			Gpm.准备下一手();
		}

		void 认输_Click(BelsaVo.Xna.Sprite btn)
		{
			DialogService.ShowYesNo_AnswerYes(SJ.确定认输吗, Run认输);
		}

		public void Run认输()
		{
			Np.Run我方认输(玩家.颜色);
		}

		private bool PlayerWin;

		private void On对弈完毕演示结果()
		{
			if (Is观众) return;
			if (Game.Info.Result.IsUnknown)
			{
				On对弈完毕Internal();
				return;
			}
			// The player wins when black won and the player is black, or white won and the player
			// is white.
			PlayerWin = Game.Info.Result.Is黑胜 == (玩家.颜色 == ColorType.Black);
			演示对局结果(PlayerWin, On对弈完毕Internal);
		}

		private void On对弈完毕Internal()
		{
			// The daily task is checked first, then the school task; every branch ends in 获得奖励,
			// either directly or as a callback.
			if (WnData.Player.日常任务.当前日常任务("网络对弈") != null && PlayerWin)
			{
				WnData.Player.Run提交日常任务(
					WnData.Player.日常任务.当前日常任务("网络对弈"), 获得奖励);
			}
			else if (WnData.Player.正在进行的学校任务 != null
				&& WnData.Player.正在进行的学校任务.类型 == 任务类型.对弈)
			{
				WnData.Player.正在进行的学校任务.保存任务完成结果("已完成");
				WnData.Player.Run提交学校任务(WnData.Player.正在进行的学校任务, 获得奖励);
			}
			else
			{
				获得奖励();
			}
		}

		private void 获得奖励()
		{
			// Only a win passes the prize attribute; a loss passes null.
			WnData.Player.Run对弈结束调整数据((Prize)(PlayerWin ? ((PrizeElm)prizeElm.Child("对局结束获胜")).Attr("Prize") : null),
				Np.调整等级分, () =>
				{
					z退出.Enabled = true;
					// A rematch is offered only after a normal finish, when the opponent has not
					// left and neither side is the computer.
					z再来一局.Enabled = Og.Status.IsBelong("对弈结束")
						&& Og.Status != OgState.对弈结束_对手已离开
						&& !Gpm.Black.IsComputer && !Gpm.White.IsComputer;
					// The rank suffix is left out while 等级分 is 0.
					玩家.z名称.Text = BelsaVo.User.Name + (
						WnData.Player.等级分 == 0 ? null
						: "(" + (Wq.Rank.From等级分(WnData.Player.等级分).DispMsg ?? SJ.学员) + ")");
				});
		}

		private void 演示对局结果(bool playerWin, Action callback)
		{
			z退出.Enabled = false;
			if (this["停一招图标"] != null) { this["停一招图标"].Dispose(); }
			if (playerWin) { Page.Snd.Effect.鼓掌声(); }
			else { Page.Snd.Effect.嘘声(); }

			Sprite cntr = this["胜利失败标志"];
			cntr.Visible = true;
			cntr.Opacity = 1;
			Sprite win = cntr["胜利"];
			Sprite lost = cntr["失败"];
			win.Scale = lost.Scale = 1;
			lost.Opacity = 0;
			// The two sprites start at each other's layout positions when the player wins; on a
			// loss each keeps its own.
			if (playerWin)
			{
				win.V2 = ((SimpleElmBase)cntr["失败"].Elm).PointF("V2");
				lost.V2 = ((SimpleElmBase)cntr["胜利"].Elm).PointF("V2");
			}
			else
			{
				lost.V2 = ((SimpleElmBase)cntr["失败"].Elm).PointF("V2");
				win.V2 = ((SimpleElmBase)cntr["胜利"].Elm).PointF("V2");
				失败Dialog.Run(this);
			}
			// The win sprite fades in over 0.8, waits 1000 ms, then moves to its side at half
			// scale while the lost sprite fades in; the callback runs once the lost sprite has
			// finished scaling.
			new Display渐显Manager(win, Display渐显Type.透明渐显, 0.8f, () =>
			{
				Sleep(1000, () =>
				{
					win.MoveTo(((SimpleElmBase)cntr.Elm.Child(playerWin ? "玩家位置" : "对手位置")).PointF("V2")
						, 0.6f, null);
					win.ScaleTo(0.5f, 0.6f, null);
					new Display渐显Manager(lost, Display渐显Type.透明渐显, 1, () =>
					{
						Sleep(1000, () =>
						{
							lost.MoveTo(((SimpleElmBase)cntr.Elm.Child(playerWin ? "对手位置" : "玩家位置")).PointF("V2")
								, 0.6f, () => { lost.Opacity = 1; });
							lost.ScaleTo(0.5f, 0.6f, callback);
						});
					});
				});
			});
		}
	}
}
