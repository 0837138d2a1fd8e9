/*
 * Runs a problem-solving page that serves as course practice, homework, or a rank test, depending
 * on the page's start parameter. InitializeItems on each canvas binds its fields to the same-named
 * children of the loaded layout. Initialize then wires the buttons, starts the problem manager and
 * hides the toolbar. When a problem finishes, On做题完毕 either feeds the answer to the rank-test
 * policy or runs the practice flow. In both cases the toolbar slides back in, offering next, redo,
 * report or submit. Submitting, finishing a rank test, or confirming exit all end at RunEndScreen.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.Linq;

namespace BelsaVo.Xna.Wn.Wp {
	public class Layout : ProblemBase,IInitializeItems {
		/// <summary>
		/// Tracks which side of the screen edge the toolbar sits on. It starts true, so the first
		/// 工具栏移出 call slides the toolbar off-screen, and every later call moves it the other way.
		/// </summary>
		bool Is工具栏Shown = true;

		public Sprite z背景;
		public ProblemBoard z棋盘;
		public 工具栏Canvas z工具栏;
		public 题目框Canvas z题目框;

		public override ProblemBoard Board {
			get { return z棋盘; }
		}

		/// <summary>
		/// Each field is looked up by its child name in the layout, so the names here must match
		/// the layout loaded in LoadContent.
		/// </summary>
		public void InitializeItems() {
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z棋盘 = Invoker.Create<ProblemBoard>(this, Elm.Child("棋盘"));
			z工具栏 = Invoker.Create<工具栏Canvas>(this, Elm.Child("工具栏"));
			z题目框 = Invoker.Create<题目框Canvas>(this, Elm.Child("题目框"));
		}
		
		public class 工具栏Canvas : Canvas,IInitializeItems {
			public Sprite z背景;
			public Button z报错;
			public Button z下一题;
			public Button z提交;
			public Button z重做;
			public TextBox z过关信息;

			public void InitializeItems() {
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z报错 = Invoker.Create<Button>(this, Elm.Child("报错"));
				z下一题 = Invoker.Create<Button>(this, Elm.Child("下一题"));
				z提交 = Invoker.Create<Button>(this, Elm.Child("提交"));
				z重做 = Invoker.Create<Button>(this, Elm.Child("重做"));
				z过关信息 = Invoker.Create<TextBox>(this, Elm.Child("过关信息"));
			}
		}
		public class 题目框Canvas : Canvas, IInitializeItems {
			public Button z退出;
			public Sprite z退出文字;
			public Sprite z题目背景;
			public TextBox z课程标题文本;
			public SpeakingTextBox z题目信息;
			public Sprite z星背景3;
			public Sprite z星背景2;
			public Sprite z星背景1;
			public 星Canvas z星;
			public Button z成绩单;

			public void InitializeItems() {
				z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));
				z退出文字 = Invoker.Create<Sprite>(this, Elm.Child("退出文字"));
				z题目背景 = Invoker.Create<Sprite>(this, Elm.Child("题目背景"));
				z课程标题文本 = Invoker.Create<TextBox>(this, Elm.Child("课程标题文本"));
				z题目信息 = Invoker.Create<SpeakingTextBox>(this, Elm.Child("题目信息"));
				z星背景3 = Invoker.Create<Sprite>(this, Elm.Child("星背景3"));
				z星背景2 = Invoker.Create<Sprite>(this, Elm.Child("星背景2"));
				z星背景1 = Invoker.Create<Sprite>(this, Elm.Child("星背景1"));
				z星 = Invoker.Create<星Canvas>(this, Elm.Child("星"));
				z成绩单 = Invoker.Create<Button>(this, Elm.Child("成绩单"));
			}

			/// <summary>
			/// Three star sprites that 加载用户数据 and 获得星星效果 reveal by index; they start hidden and are
			/// set visible as stars are earned.
			/// </summary>
			public class 星Canvas : Canvas, IInitializeItems {
				public Sprite z星星3;
				public Sprite z星星2;
				public Sprite z星星1;

				public void InitializeItems() {
					z星星3 = Invoker.Create<Sprite>(this, Elm.Child("星星3"));
					z星星2 = Invoker.Create<Sprite>(this, Elm.Child("星星2"));
					z星星1 = Invoker.Create<Sprite>(this, Elm.Child("星星1"));
				}
			}
		}
		public class 是否框Canvas : Canvas,IInitializeItems {
			public Sprite z背景;
			public Button z按钮Y;
			public Button z按钮N;

			public void InitializeItems() {
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z按钮Y = Invoker.Create<Button>(this, Elm.Child("按钮Y"));
				z按钮N = Invoker.Create<Button>(this, Elm.Child("按钮N"));
			}
		}
		public class 选择框Canvas : Canvas, IInitializeItems {
			public Sprite z背景;
			public Button z按钮A;
			public Button z按钮B;
			public Button z按钮C;

			public void InitializeItems() {
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z按钮A = Invoker.Create<Button>(this, Elm.Child("按钮A"));
				z按钮B = Invoker.Create<Button>(this, Elm.Child("按钮B"));
				z按钮C = Invoker.Create<Button>(this, Elm.Child("按钮C"));
			}
		}
		
		#region 布局
        public override void LoadContent() {
            base.LoadContent();
            // The problem layout is loaded after the base content so that the InitializeItems
            // lookups can find their children.
            Page.Res.LoadPnxLayout(RK.Wp.ProblemOL);
        }

        public override void Initialize() {
            base.Initialize();

            this.Page.MessageUI = this.z题目框.z题目信息;

            this.DisplayBox.Visible = false;

			this.z工具栏.z下一题.Click += z下一题_Click;
			this.z工具栏.z重做.Click += z重做_Click;

			this.z工具栏.z报错.Click += z报错_Click;
			this.z工具栏.z提交.Click += z提交_Click;

			this.z题目框.z成绩单.Visible = false;

			this.z棋盘.ClickOnPoint += Board_ClickOnPoint;

			// Exit checks run in order: an unfinished rank test (fewer than 20 answers), then
			// remaining problems, then a submit still in flight (which only prompts and blocks
			// exit), and otherwise a confirmation that nothing was submitted.
			this.z题目框.z退出.Click += _ => {
				if (this.Policy != null && this.Policy.Answers.Count < 20) {
					DialogService.ShowYesNo_AnswerYes("评测还没完成，是否确认退出？", this.OnEndScreen);
					return;
				}
				if (this.Pm.HasNextGame) {
					DialogService.ShowYesNo_AnswerYes("习题还没完成，是否确认退出？", this.OnEndScreen);
					return;
				}

				if (this.Is正在提交答案) {
					Page.Prompt("正在提交答案，请稍候！");
					return;
				}
				DialogService.ShowYesNo_AnswerYes("还没提交答卷，是否确认退出？", this.OnEndScreen);
			};
			// A school-line task shows its own title, while other tasks show chapter and course.
			// With no task, only a rank test gets a fixed title.
			if (this.Task != null) {
				if (this.Task.任务线 == TaskLineType.学校) {
					this.z题目框.z课程标题文本.Text = this.Task.标题;
				} else {
					this.z题目框.z课程标题文本.Text = $"第{this.Task.章节}章  {this.Task.课程}";
				}
			} else if (this.启动参数1 == "RankTest") {
				this.z题目框.z课程标题文本.Text = "棋力评测";
			}

			// The answer manager must exist before the board and page register with it, and the
			// bar is bound to Pm before its problem count sizes the dots.
			ProblemData.根据页面启动参数创建Am(this.PageStarter);
			ProblemData.Am.AddItem(this.Board);
			ProblemData.Am.AddItem(this);
			this.Bar.SetProblemManager(this.Pm);
			根据题目数量调整圆点(this.Bar.题目总数);

			ProblemData.开始做题();

			加载用户数据();
			// Because Is工具栏Shown starts true, this call hides the toolbar. Is允许反馈 is assigned only
			// after this call.
			工具栏移出(true);
			this.Is允许反馈 = !Global.演示动画 || Bar.Is1段以上题目;
		}

		/// <summary>
		/// Null when the page's Task is not a system task, as with homework or a rank test; the
		/// star and reward code depends on this.
		/// </summary>
		private SysTask 当前任务 { get => Task as SysTask; }

		private void 加载用户数据() {
			if (WnData.Player != null) {
				var rank = WnData.Player.棋力;
				if (rank.DispMsg != null) {
					_ = WnData.Player.棋力.DispMsg;
				}
			}

			if (当前任务 != null) {
				// Stars are offset by two from the completion value. For example, a completion of
				// 3 makes stars 0 and 1 visible, which matches 获得星星效果 using index score − 2.
				for (int i = 0; i < (int)当前任务.完成度 -1; i++) {
					this.z题目框.z星.Items[i].Visible = true;
				}
			}

			this.z工具栏.z过关信息.Text = this.Bar.过关文字;
		}
		
		void 根据题目数量调整圆点(int cnt) {
			// One dot a problem: the layout holds 20 (a rank test's count), those past the count are hidden.
			var dots = this["圆点"] ?? Invoker.Create<Canvas>(this, Elm.Child("圆点"));
			for (int i = 0; i < dots.Items.Count; i++) {
				dots.Items[i].Visible = i < cnt;
			}
		}

		/// <summary>
		/// Success and failure verbs are replaced by the bar's result animation, which calls the
		/// callback. All other verbs fall through to the base speech.
		/// </summary>
		public override void Speak(BelsaVo.Wq.Wp.SpeakVerb v,string text,Action callback) {
			switch (v) {
			case BelsaVo.Wq.Wp.SpeakVerb.答题成功:
				this.Bar.Run动画答题结果(true, callback);
				break;
			case BelsaVo.Wq.Wp.SpeakVerb.答题失败:
				this.Bar.Run动画答题结果(false, callback);
				break;
			default:
				base.Speak(v,text,callback);
				break;
			}
		}

		bool Is允许反馈;
		public override void On做题完毕(bool success) {
			if (Solution is Wq.Wp.ExeciseSolutionBase.Base使用落子指示答案) {
				ProblemData.发送答题结果(success);
			}

			this.z题目框.z题目信息.Text = null;

			// In register or rank-test mode, the policy records the answer before the test flow
			// decides whether to load another problem or finish.
			if (启动参数1 == "Register" || 启动参数1 == "RankTest") {
				if (this.Policy != null) {
					if (success) {
						this.Policy.Run答对();
					} else {
						this.Policy.Run答错();
					}
				}
				On做题完毕_测试方式(success);
			} else {
				On做题完毕_练习方式(success);
			}
			this.z工具栏.z过关信息.Text = this.Bar.过关文字;
		}

		private void 星效果() {
			// A star is awarded only when the bar's current score exceeds the completion already
			// stored on the task.
			if (当前任务 != null && this.Bar.当前成绩 > (int)当前任务.完成度) {
				获得星星效果(this.Bar.当前成绩);
			}
		}

		private void 获得星星效果(int i) {
			// A score of 3 maps to star index 1. An already visible star is skipped, so the sound
			// and scale animation never replay.
			if (this.z题目框.z星.Items[i - 2].Visible) {
				return;
			}
			var s = this.z题目框.z星.Items[i - 2];
			s.Visible = true;
			Page.Snd.Effect.获得星();
			s.ScaleTo(BelsaVo.AlignType.中间, 3f, 1f,0.3f,() => { });
		}

		private void On做题完毕_测试方式(bool success) {
			// Test mode uses Policy without a null check, so it needs Policy to be set. After 10
			// answers a registering user gets the profile prompt; at 20 answers the test ends.
			if (Policy.Answers.Count == 10 && this.启动参数1 == "Register") {
				BeginDialog.Show(this, "填写完整用户资料","祝贺您已完成了10道测试题，请填写完整的用户资料，您将有可能获得新手大礼包！", 注册用户);
				return;
			}

			if (Policy.Answers.Count == 20) {
				if (this.启动参数1 == "Register") {
					注册完毕_第一次考级();
					return;
				}
				// If a daily rank-test task is pending, it is submitted first, and the grading
				// path is chosen only in its completion callback.
				if (WnData.Player.日常任务.当前日常任务("棋力评测") != null) {
					WnData.Player.Run提交日常任务(
						WnData.Player.日常任务.当前日常任务("棋力评测"),
						() => {
							if (WnData.Player.Is未评测) {
								测试完毕_第一次考级();
							} else {
								测试完毕_升降级();
							}
						}
					);
				} else {
					if (WnData.Player.Is未评测) {
						测试完毕_第一次考级();
					} else {
						测试完毕_升降级();
					}
				}
			} else {
				// Below 20 answers, after 300 ms the old game is dropped and the policy moves to
				// its next level. The new random problem is added to Pm, or the page ends if
				// loading returned null.
				base.Sleep(300, () => {
					{
						ProblemData.Am.Game = null;
						this.Pm.Clear();
						this.Policy.Make下一个级别();
						var game = this.Policy.RandomLoad(); {
							if (game == null) {
								DialogService.Show("题目装载异常，请重新进行评测。如有需要，请联系我们的客服人员。", OnEndScreen);
							} else {
								this.Pm.Add(game);
							}

						}
					}
				});
			}
		}

		private void On做题完毕_练习方式(bool success) {
			string spk;
			// Stars are updated before the toolbar returns. On the fast path the toolbar waits for
			// the result sound; otherwise it slides in while the spoken line plays.
			星效果();
			if (Global.正在使用跳过演示画面的秘技 || Bar.Is1段以上题目) {
				无动画调用ProBlemResult声音(success,()=> {
					工具栏移出(success);
				});
			} else {
				spk = success ? SJ.我们继续下一题吧 : SJ.不要泄气_我们继续下一题吧;
				工具栏移出(success);
				Page.Snd.Speak(spk,() => {
					if (this.IsDisposed) {
						return;
					}
				});
			}
		}
		private void 无动画调用ProBlemResult声音(bool result,Action callback) {
			var prefix = result ? "Succ" : "Fail";
			// Picks a random ProblemResult resource whose name starts with Succ or Fail. The same
			// item is played as sound and its text shown as a prompt.
			var items = GblRes.Enum("ProblemResult", e => e.Name.StartsWith(prefix));
			var idx = Gbl.Rand(items.Count());
			var item = ResItem.Create<ResSndItem>(items.ElementAt(idx));
			this.Page.Snd.SpeakItem(item,callback);
			this.Page.Prompt(items.ElementAt(idx).Text);
		}

		private TextBox tb剩余时间;
		private void 工具栏移出(bool Is答对 = true) {
			if (tb剩余时间 != null && !tb剩余时间.IsDisposed) {
				tb剩余时间.Dispose();
			}
			// Exactly one of next and submit is visible: next while problems remain, submit after
			// the last one. Redo appears only after a wrong answer.
			this.z工具栏.z下一题.Visible = this.Pm.HasNextGame;
			this.z工具栏.z提交.Visible = !this.z工具栏.z下一题.Visible;
			this.z工具栏.z报错.Visible = Is允许反馈;
			this.z工具栏.z重做.Visible = !Is答对;

			// The target depends on the current side. Showing targets Scrn.Height − Height − 10,
			// for example 720 − 80 − 10 = 630. Hiding targets Scrn.Height + Height, which is 800.
			// The flag flips only when the 0.3 s move completes, and only a correct answer with a
			// next problem starts the countdown.
			this.z工具栏.MoveTo(new PointF(this.z工具栏.X, this.Is工具栏Shown ? Scrn.Height + this.z工具栏.Height : Scrn.Height - this.z工具栏.Height - 10),0.3f,() => {
				this.Is工具栏Shown = !this.Is工具栏Shown;
				if (Is答对 && this.Is工具栏Shown && this.Pm.HasNextGame) {
					自动下一题剩余时间();
				}
			});
		}

		/// <summary>
		/// Set when a passing submit starts. It blocks exit, and only a failed reward submission
		/// clears it.
		/// </summary>
		bool Is正在提交答案 = false;
		private void z提交_Click(Sprite obj) {
			if (this.Bar.Has过关) {
				Is正在提交答案 = true;
				if (this.启动参数1 == "Course") {
					// The daily "题目闯关" task is submitted first only when this submit is the first
					// to reach three stars: the stored result is not three stars but the bar's
					// result is.
					if (WnData.Player.日常任务.当前日常任务("题目闯关") != null && 当前任务.计算完成度(当前任务.结果) != 完成度State.三星 && 当前任务.计算完成度(this.Bar.结果) == 完成度State.三星) {
						WnData.Player.Run提交日常任务(
							WnData.Player.日常任务.当前日常任务("题目闯关"),
							() => {
								获得奖励(当前任务);
							}
						);
						return;
					}
					获得奖励(当前任务);
					return;
				}
				if (this.启动参数1 == "Homework") {
					var task = (SchoolTask)this.Task;
					task.保存任务完成结果(this.Bar.结果);
					WnData.Player.Run提交学校任务(task,() => {
						RunEndScreen(0.5f);
					});
					return;
				}
			} else {
				PlayerInfo.失败Dialog.Run(this).Disposed += (a, b) => {
					RunEndScreen(0.5f);
				};
			}
		}

		private void 获得奖励(SysTask task) {
			// The previous attributes are kept so that a failed submission can restore both and a
			// retry starts from the same state.
			var oldOld=task.Attr("旧结果");
			var old=task.Attr("结果");
			task.SetAttr("旧结果", task.结果);
			task.SetAttr("结果", this.Bar.结果);
			
			WnData.Player.Run提交系统任务(task, () => {
				task.清理旧结果();
				RunEndScreen(0.5f);
			},err => {
				Is正在提交答案 = false;
				Page.Prompt("提交答案失败，请稍后重试！");
				task.SetAttr("旧结果", oldOld);
				task.SetAttr("结果", old);			
			});
		}

		private void 注册完毕_第一次考级() {
		}

		private void 测试完毕_第一次考级() {
			// First grading sends the rank's standard rating, then sets the player's rating to
			// that value and clears the unrated flag. The completion dialog's own dispose leads to
			// the end screen.
			var rank = ((BelsaVo.Wq.Wp.RankTestPolicy第一次考级)this.Policy).On测试完毕();
			BelsaVo.Wq.Wd.Dy.So.Query调整等级分(
				User.DzID,
				rank.To标准等级分(),
				rv => {
					if (WnData.Player.Is未评测) {
						WnData.Player.User.Is未评测 = false;
					}
					string msg = null;
					if (User.Info.Is老师) {
						msg = $"{User.Info.Name}老师，谢谢您参与了丹朱体系的级位测试！您这次的测试成绩为{rank.DispMsg}，相当于对弈等级分 {rank.To标准等级分()}";
					} else {
						msg = $"{User.Info.Name}小朋友，这次测试您获得了不错的成绩啦！教官现在授予您 {rank.DispMsg}的棋力等级，马上进入平台进行学习吧！";
					}
					WnData.Player.User.等级分 = rank.To标准等级分();
					BeginDialog.Show(this, "测试完成", msg, () => {
						var dialog = new PlayerInfo.完成任务Dialog(this);
						dialog.Run(() => {
							dialog.Dispose();
						});
						dialog.Disposed += (a,b) => {
							RunEndScreen(0.5f);
						};
					});
				}
			);
		}
		private void 测试完毕_升降级() {
			var delta等级分 = ((BelsaVo.Wq.Wp.RankTestPolicy升降级)this.Policy).On测试完毕();
			// A zero change skips the server calls entirely and shows the unchanged message.
			if (delta等级分 == 0) {
				测试完毕_升降级_成绩不变();
				return;
			}
			// The old rank is taken before the update, so comparing it with newRank after
			// Run更新玩家等级分 gives the level step. For example, old Val 5 and new Val 6 select case 1.
			// Steps outside −2..2 leave msg null.
			Wq.Rank old = Wq.Rank.From等级分(WnData.Player.等级分);
			BelsaVo.Wq.Wd.Dy.So.Query调整等级分(
				User.DzID,
				delta等级分,
				rv => {
					WnData.Player.Run更新玩家等级分(
						delta等级分,
						() => {
							var newRank = Wq.Rank.From等级分(WnData.Player.等级分);
							string msg = null;

							if (User.Info.Is老师) {
								msg = $"{User.Name}老师，谢谢您参与了丹朱体系的级位测试！";
								if (delta等级分 > 0) {
									msg += $"您这次的测试成绩比你的对弈能力好，你的对弈等级分已作调整：{WnData.Player.等级分} => {WnData.Player.等级分 + delta等级分}";
								} else {
									msg += $"您这次的测试成绩比你的对弈能力差，你的对弈等级分已作调整：{WnData.Player.等级分} => {WnData.Player.等级分 + delta等级分}";
								}
							} else {
								switch ((newRank.Val - old.Val)) {
								case 2:
									msg = $"你的成绩非常棒！达到升两级的分数。教官现在授予你 {newRank.DispMsg} 的棋力等级，希望你再接再厉！";
									break;
								case 1:
									msg = $"你取得了优良的成绩！达到升级的分数。教官现在授予你 {newRank.DispMsg} 的棋力等级，希望你再接再厉！";
									break;
								case 0:
									msg = $"你的测试成绩符合你目前的棋力，{(delta等级分 > 0 ? $"等级分增加了：{delta等级分}" : $"等级分减少了：{-delta等级分}")}";
									break;
								case -1:
									msg = $"你的成绩不太理想！你被降级为 {newRank.DispMsg} 的棋力等级，希望你今后能努力向上，争取进步！";
									break;
								case -2:
									msg = $"你的成绩非常不理想！你被降级为 {newRank.DispMsg} 的棋力等级，希望你今后能努力向上，争取进步！";
									break;
								}
							}
							评测完成效果(delta等级分,msg);
						}
					);
				}
			);
		}

		private void 评测完成效果(int delta等级分, string msg) {
			BeginDialog.Show(this, "测试完成", msg, () => {
				// A rise, or no change, shows the completion dialog and a drop shows the failure
				// dialog. Either one leads to the end screen once disposed.
				if (delta等级分 >= 0) {
					var dialog = new PlayerInfo.完成任务Dialog(this);
					dialog.Run(() => {
						dialog.Dispose();
					});
					dialog.Disposed += (a,b) => {
						RunEndScreen(0.5f);
					};
				} else {
					PlayerInfo.失败Dialog.Run(this).Disposed += (a, b) => {
						RunEndScreen(0.5f);
					};
				}
			});
		}
		
		private void 测试完毕_升降级_成绩不变() {
			string msg = null;

			if (User.Info.Is老师) {
				msg = $"{User.Name}老师，谢谢您参与了丹朱体系的级位测试！您这次的测试成绩与你目前的棋力相符。";
			} else {
				msg = $"{User.Name}小朋友，你的测试成绩符合你目前的棋力！";
			}
			BeginDialog.Show(this, "测试完成", msg, () => {
				var dialog = new PlayerInfo.完成任务Dialog(this);
				dialog.Run(() => {
					dialog.Dispose();
				});
				dialog.Disposed += (a,b) => {
					RunEndScreen(0.5f);
				};
			});
		}

		/// <summary>
		/// The initial 10 is overwritten before each countdown starts.
		/// </summary>
		private int count = 10;
		private void 自动下一题剩余时间() {
			count = Bar.Is1段以上题目 ? 3 : 5;
			tb剩余时间 = new TextBox() {
				Color = Color.White,
				Text = Bar.Is1段以上题目 ? "(3)" : "(5)"
			};
			// The countdown label is right-aligned inside the next button and centred vertically.
			// For example, a button at Y 10 with height 60 and a label of height 20 puts the label
			// at Y 30.
			tb剩余时间.V2 = new PointF(z工具栏.z下一题.Right - tb剩余时间.MapWidth,z工具栏.z下一题.Y + (z工具栏.z下一题.Height - tb剩余时间.Height) / 2);
			tb剩余时间.Cntr = this.z工具栏;

			开始计时();
		}
		private void 开始计时() {
			// The label's disposal is the stop signal. Hiding the toolbar or pressing report
			// disposes it, and each tick checks this before decrementing.
			if (tb剩余时间.IsDisposed) {
				return;
			}
			Gbl.Sleep(1000,() => {
				if (tb剩余时间.IsDisposed) {
					return;
				}
				count--;
				// Starting from 5, the ticks show 4, 3, 2 and 1, and after about 5 seconds the
				// page advances through the same handler as the next button.
				if (count == 0) {
					tb剩余时间.Text = $"({count.ToString()})";
					tb剩余时间.Dispose();
					Gbl.Call(() => z下一题_Click(null));
				} else {
					tb剩余时间.Text = $"({count.ToString()})";
					开始计时();
				}
			});
		}

		private void z报错_Click(Sprite obj) {
			// Disposing the label stops any running countdown, so the page does not advance while
			// the feedback dialog is open.
			if (tb剩余时间 != null) {
				tb剩余时间.Dispose();
			}
			DialogService.ShowFeedBack(this.Pm.Game);
		}
		private void z重做_Click(Sprite obj) {
			// Hides the shown toolbar, restores the current game and sets it back to solving. The
			// Seek change event makes views refresh to the restored position.
			工具栏移出();
			this.Pm.RestoreGame(this.Pm.Current);
			this.Pm.Current.Status = Wq.GameState.Browse_DoingProblem;
			this.Pm.Current.RaiseCurrentChanged(BelsaVo.CurrentChangedType.Seek, null);
		}

		#region 工具栏事件

		/// <summary>
		/// Also called with a null sender by the countdown, and the sender is not read.
		/// </summary>
		private void z下一题_Click(Sprite obj) {
			工具栏移出();
			this.Pm.GotoNext();
		}

		#endregion

		#endregion

		private void 注册用户() {
		}
	}
}
