/*
 * Shows a splash window with a startup message and a progress bar, held in the static CurrentForm.
 * ShowForm creates and shows it, and SetMessage updates the label and advances the bar. CloseForm
 * waits until the form is visible, then closes it on its own thread. Closing fades the window out
 * over 1.5 seconds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelsaVo.Xna;


namespace BelsaVo.Xna
{

	public class StartingForm : Form, IDisplayBox
	{
		/// <summary>
		/// The steps sum to 100, the ProgressBar's default maximum. Each SetMessage consumes one
		/// step through the static index i, which nothing here resets.
		/// </summary>
		public static int[] step = new int[]{20, 20, 30, 29, 1};
		static int i = 0;

		public static StartingForm CurrentForm;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbl信息;
		private System.Windows.Forms.ProgressBar progressBar1;

		public StartingForm()
		{
			InitializeComponent();
			// Zero alpha makes the label background transparent.
			lbl信息.BackColor = System.Drawing.Color.FromArgb(0, System.Drawing.Color.Blue);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Initialize

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(StartingForm));
			this.lbl信息 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lbl信息
			// 
			this.lbl信息.BackColor = System.Drawing.Color.Transparent;
			this.lbl信息.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold);
			this.lbl信息.ForeColor = System.Drawing.Color.Yellow;
			this.lbl信息.Location = new System.Drawing.Point(134, 113);
			this.lbl信息.Name = "lbl信息";
			this.lbl信息.Size = new System.Drawing.Size(406, 58);
			this.lbl信息.TabIndex = 4;
			this.lbl信息.Text = "正在启动 青松围棋教室III——启蒙篇";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(134, 85);
			this.progressBar1.MarqueeAnimationSpeed = 34;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(354, 22);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 1;
			// 
			// StartingForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(598, 195);
			this.ControlBox = false;
			this.Controls.Add(this.lbl信息);
			this.Controls.Add(this.progressBar1);
			this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "StartingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}

		#endregion

		public static void ShowForm()
		{
			CurrentForm = new StartingForm();
			CurrentForm.lbl信息.Text = "正在启动 " + Gbl.ProductName;

			// Busy loop fading opacity from 1 to 0 over 1500 ms, repainting each pass; with 750 ms
			// left, opacity is 0.5.
			CurrentForm.FormClosing += delegate
			{
				int time = Environment.TickCount + 1500;
				while (true)
				{
					int c = Environment.TickCount;
					if (c >= time)
						break;
					double d = ((double)(time - c)) / 1500;
					CurrentForm.Opacity = d;
					CurrentForm.Update();
				}
			};
			CurrentForm.Show();
			// Lets the form paint before the caller continues.
			Application.DoEvents();
		}

		/// <summary>
		/// CurrentForm is cleared only after Close returns, because the FormClosing fade still uses
		/// it.
		/// </summary>
		static void Close(object sender, EventArgs e)
		{
			CurrentForm.Close();
			CurrentForm = null;
		}

		public static void CloseForm()
		{
			// Stops the message target from pointing at a form that is about to close.
			if (SuData.So仅更新使用 != null && SuData.So仅更新使用.MessageUI == CurrentForm)
				SuData.So仅更新使用.MessageUI = null;

			if (CurrentForm != null)
			{
				// Invoke needs a created, shown form, and it runs Close on the thread that owns
				// it.
				do { } while (!CurrentForm.Visible);
				CurrentForm.Invoke(new EventHandler(Close));
			}
		}

		static FormClosingEventHandler yj;

		public static void SetMessage(string msg)
		{
			if (CurrentForm != null)
			{
				CurrentForm.lbl信息.Text = msg;
				// A sixth call indexes past step and throws.
				CurrentForm.progressBar1.Value += step[i++];
				Application.DoEvents();
			}
		}

		#region IDisplayBox 成员

		void IDisplayBox.Display(string msg)
		{
			lbl信息.Text = msg;
		}

		void IDisplayBox.DisplayOK(string lastMsg)
		{
			lbl信息.Text = lastMsg + "OK";
		}

		void IDisplayBox.DisplayError(string errorMsg)
		{
			lbl信息.Text = errorMsg;
		}

		#endregion
	}
}
