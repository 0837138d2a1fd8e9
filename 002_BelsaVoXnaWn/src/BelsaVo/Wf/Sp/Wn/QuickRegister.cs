/*
 * Runs a borderless dialog that asks for gender and a study level, then stores the answer in the
 * static UserInfo. Each option is a pair of buttons, one shown when the option is selected and one
 * when it is not, so a selection is just which button of each pair is visible. The constructor
 * loads the panel's resource and then 初始化 looks the buttons up by name and wires their clicks.
 * Confirm reads the visible buttons back into a SimpleUserInfo and sets DialogResult to OK only
 * when a level is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Wf;

namespace BelsaVo.Wf.Sp.Wn
{
	public class QuickRegister : BelsaVo.Wf.Form
	{
		/// <summary>
		/// Static, so it outlives the dialog; it stays null until confirm is first clicked.
		/// </summary>
		public static SimpleUserInfo UserInfo;

		PnxPanel LayoutPanel;
		Canvas layoutCanvas;
		Button btn已有账号;
		Button btn关闭按钮;
		Button btn确定;
		Button btn我是老师选中;
		Button btn我是老师正常;
		Button btn我已学棋一年以上选中;
		Button btn我已学棋一年以上正常;
		Button btn我已学棋一段时间选中;
		Button btn我已学棋一段时间正常;
		Button btn我刚开始学围棋选中;
		Button btn我刚开始学围棋正常;
		Button btn男选中;
		Button btn男正常;
		Button btn女选中;
		Button btn女正常;

		public QuickRegister()
		{
			InitializeComponent();

			LayoutPanel.PnxResKey = BelsaVo.Xna.Wn.RK.Misc.QuickRegister.ToString();
			// TopCanvas is read only after the resource key is set, so 初始化 finds the buttons of
			// that resource.
			layoutCanvas = LayoutPanel.TopCanvas;

			初始化();
		}

		private void 初始化()
		{
			// Each element is cast to Button, so an element of another type makes the cast throw.
			btn关闭按钮 = (Button)layoutCanvas["关闭按钮"];
			btn确定 = (Button)layoutCanvas["确定"];
			btn已有账号 = (Button)layoutCanvas["已有账号"];
			btn我是老师选中 = (Button)layoutCanvas["我是老师选中"];
			btn我是老师正常 = (Button)layoutCanvas["我是老师正常"];
			btn我已学棋一年以上选中 = (Button)layoutCanvas["我已学棋一年以上选中"];
			btn我已学棋一年以上正常 = (Button)layoutCanvas["我已学棋一年以上正常"];
			btn我已学棋一段时间选中 = (Button)layoutCanvas["我已学棋一段时间选中"];
			btn我已学棋一段时间正常 = (Button)layoutCanvas["我已学棋一段时间正常"];
			btn我刚开始学围棋选中 = (Button)layoutCanvas["我刚开始学围棋选中"];
			btn我刚开始学围棋正常 = (Button)layoutCanvas["我刚开始学围棋正常"];
			btn男选中 = (Button)layoutCanvas["男选中"];
			btn男正常 = (Button)layoutCanvas["男正常"];
			btn女选中 = (Button)layoutCanvas["女选中"];
			btn女正常 = (Button)layoutCanvas["女正常"];

			// Starting state: 男 selected, no level selected, and both teacher buttons hidden.
			btn我是老师正常.Visible = btn我是老师选中.Visible = false;
			btn男选中.Visible = btn女正常.Visible = btn我刚开始学围棋正常.Visible = btn我已学棋一段时间正常.Visible = btn我已学棋一年以上正常.Visible = true;
			btn男正常.Visible = btn女选中.Visible = btn我刚开始学围棋选中.Visible = btn我已学棋一段时间选中.Visible = btn我已学棋一年以上选中.Visible = false;

			btn关闭按钮.Click += (a =>
			{
				Close();
			});
			// Only the unselected buttons have handlers, so clicking an already selected option
			// changes nothing.
			btn女正常.Click += (a =>
			{
				btn男选中.Visible = btn女正常.Visible = false;
				btn男正常.Visible = btn女选中.Visible = true;
			});
			btn男正常.Click += (a =>
			{
				btn男选中.Visible = btn女正常.Visible = true;
				btn男正常.Visible = btn女选中.Visible = false;
			});
			// The four level buttons share one handler that picks its case from the sender's Name.
			btn我是老师正常.Click += 设置按钮状态;
			btn我已学棋一年以上正常.Click += 设置按钮状态;
			btn我已学棋一段时间正常.Click += 设置按钮状态;
			btn我刚开始学围棋正常.Click += 设置按钮状态;
			btn已有账号.Click += (a =>
			{
				Close();
			});
			btn确定.Click += (a =>
			{
				// Gender comes from whether 男选中 is visible; any other state gives 女. 水平 starts
				// null and is filled below.
				UserInfo = new SimpleUserInfo
					(
						System.Environment.UserName,
						btn男选中.Visible ? "男" : "女",
						null
					);

				// Checks run in this order and the first visible selected button wins; for
				// example, 我刚开始学围棋选中 visible gives 启蒙 even if another selected button is also
				// visible.
				if (btn我刚开始学围棋选中.Visible)
					UserInfo.水平 = "启蒙";
				else if (btn我已学棋一段时间选中.Visible)
					UserInfo.水平 = "入门";
				else if (btn我已学棋一年以上选中.Visible)
					UserInfo.水平 = "初级";
				else if (btn我是老师选中.Visible)
					UserInfo.水平 = "老师";
				else
				{
					// With no level chosen it warns and returns before DialogResult is set;
					// UserInfo has already been replaced, with 水平 still null.
					BelsaVo.Gbl.Show("请选择您的学棋时间！");
					return;
				}

				DialogResult = System.Windows.Forms.DialogResult.OK;
			});
		}

		/// <summary>
		/// Shows the clicked option's selected button and the other levels' normal buttons; the
		/// first three cases leave the teacher pair untouched, and a name not listed changes
		/// nothing.
		/// </summary>
		private void 设置按钮状态(Sprite btn)
		{
			switch (btn.Name)
			{
				case "我刚开始学围棋正常": btn我刚开始学围棋选中.Visible = btn我已学棋一段时间正常.Visible = btn我已学棋一年以上正常.Visible = true;
					btn我刚开始学围棋正常.Visible = btn我已学棋一段时间选中.Visible = btn我已学棋一年以上选中.Visible = false; break;
				case "我已学棋一段时间正常": btn我已学棋一段时间选中.Visible = btn我刚开始学围棋正常.Visible = btn我已学棋一年以上正常.Visible = true;
					btn我已学棋一段时间正常.Visible = btn我刚开始学围棋选中.Visible = btn我已学棋一年以上选中.Visible = false; break;
				case "我已学棋一年以上正常": btn我已学棋一年以上选中.Visible = btn我已学棋一段时间正常.Visible = btn我刚开始学围棋正常.Visible = true;
					btn我已学棋一年以上正常.Visible = btn我已学棋一段时间选中.Visible = btn我刚开始学围棋选中.Visible = false; break;
				case "我是老师正常": btn我是老师选中.Visible = btn我已学棋一段时间正常.Visible = btn我已学棋一年以上正常.Visible = btn我刚开始学围棋正常.Visible = true;
					btn我是老师正常.Visible = btn我已学棋一段时间选中.Visible = btn我已学棋一年以上选中.Visible = btn我刚开始学围棋选中.Visible = false; break;
				default:
					break;
			}
		}

		/// <summary>
		/// The panel fills a 499 by 348 client area, with no border, centred on the parent.
		/// </summary>
		private void InitializeComponent()
		{
			this.LayoutPanel = new BelsaVo.Wf.Sp.PnxPanel();
			this.SuspendLayout();
			// 
			// LayoutPanel
			// 
			this.LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.LayoutPanel.Name = "LayoutPanel";
			this.LayoutPanel.Size = new System.Drawing.Size(499, 348);
			this.LayoutPanel.TabIndex = 0;
			// 
			// QuickRegister
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(499, 348);
			this.Controls.Add(this.LayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "QuickRegister";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		public class StateButton : StateCanvas, IClick { }
		public class SimpleUserInfo
		{
			public string 姓名 { get; set; }
			public string 性别 { get; set; }
			public string 水平 { get; set; }
			/// <summary>
			/// True only when 水平 is exactly 老师.
			/// </summary>
			public bool Is老师 { get { return 水平 == "老师"; } }

			public SimpleUserInfo(string 姓名, string 性别, string 水平)
			{
				this.姓名 = 姓名;
				this.性别 = 性别;
				this.水平 = 水平;
			}
		}
	}
}
