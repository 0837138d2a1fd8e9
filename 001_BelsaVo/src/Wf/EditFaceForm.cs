/*
 * A dialog for lining up a user's photo with a character's face. panel5 shows the whole photo at
 * its current scale and position, with a fixed blue face rectangle. panel1–4 show the character
 * canvas and paint the cropped face into the same rectangle. Dragging, the wheel, the zoom and
 * arrow buttons, and the brightness options change the scale, the photo position or the source
 * photo. Each of these then calls RebuildRegions, which crops the photo under the rectangle, fades
 * it with the mask and repaints.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using BelsaVo.Wf.Sp;
using System.Drawing.Drawing2D;
namespace BelsaVo.Wf
{
	public class EditFaceForm : Form
	{
		#region Initial code
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		BelsaVo.Wf.Sp.PnxPanel panel1;
		BelsaVo.Wf.Sp.PnxPanel panel2;
		BelsaVo.Wf.Sp.PnxPanel panel3;
		BelsaVo.Wf.Sp.PnxPanel panel4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btn确定;
		private System.Windows.Forms.Button btn取消;
		private System.Windows.Forms.Button btn缩小;
		private System.Windows.Forms.Button btn放大;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btn下;
		private System.Windows.Forms.Button btn右;
		private System.Windows.Forms.Button btn左;
		private System.Windows.Forms.Button btn上;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rb高亮;
		private System.Windows.Forms.RadioButton rb加亮;
		private System.Windows.Forms.RadioButton rb正常;
		private System.Windows.Forms.PictureBox pictureBox自定义头像Mask;

		private void InitializeComponent()
		{
			this.panel1 = new BelsaVo.Wf.Sp.PnxPanel();
			this.panel2 = new BelsaVo.Wf.Sp.PnxPanel();
			this.panel3 = new BelsaVo.Wf.Sp.PnxPanel();
			this.panel4 = new BelsaVo.Wf.Sp.PnxPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btn确定 = new System.Windows.Forms.Button();
			this.btn取消 = new System.Windows.Forms.Button();
			this.btn缩小 = new System.Windows.Forms.Button();
			this.btn放大 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btn下 = new System.Windows.Forms.Button();
			this.btn右 = new System.Windows.Forms.Button();
			this.btn左 = new System.Windows.Forms.Button();
			this.btn上 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rb高亮 = new System.Windows.Forms.RadioButton();
			this.rb加亮 = new System.Windows.Forms.RadioButton();
			this.rb正常 = new System.Windows.Forms.RadioButton();
			this.pictureBox自定义头像Mask = new System.Windows.Forms.PictureBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox自定义头像Mask)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Location = new System.Drawing.Point(1, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(150, 260);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Location = new System.Drawing.Point(152, 2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(150, 260);
			this.panel2.TabIndex = 0;
			this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.panel2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Location = new System.Drawing.Point(303, 2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(150, 260);
			this.panel3.TabIndex = 0;
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.panel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.panel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.White;
			this.panel4.Location = new System.Drawing.Point(454, 2);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(150, 260);
			this.panel4.TabIndex = 0;
			this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			this.panel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.panel4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.panel4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 265);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(279, 65);
			this.label1.TabIndex = 1;
			this.label1.Text = "图片操作方式：\r\n按下鼠标左键可以移动图片；\r\n转动鼠标滚轮可以缩放图片；\r\n直至把图片中你的脸部对准实际角色的脸部。";
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.White;
			this.panel5.Location = new System.Drawing.Point(616, 2);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(150, 260);
			this.panel5.TabIndex = 0;
			this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4_Paint);
			this.panel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.panel5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.panel5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			// 
			// btn确定
			// 
			this.btn确定.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn确定.Location = new System.Drawing.Point(695, 273);
			this.btn确定.Name = "btn确定";
			this.btn确定.Size = new System.Drawing.Size(71, 23);
			this.btn确定.TabIndex = 3;
			this.btn确定.Text = "确定(&O)";
			this.btn确定.UseVisualStyleBackColor = true;
			// 
			// btn取消
			// 
			this.btn取消.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn取消.Location = new System.Drawing.Point(695, 297);
			this.btn取消.Name = "btn取消";
			this.btn取消.Size = new System.Drawing.Size(71, 23);
			this.btn取消.TabIndex = 3;
			this.btn取消.Text = "取消(&C)";
			this.btn取消.UseVisualStyleBackColor = true;
			// 
			// btn缩小
			// 
			this.btn缩小.Location = new System.Drawing.Point(324, 265);
			this.btn缩小.Name = "btn缩小";
			this.btn缩小.Size = new System.Drawing.Size(38, 55);
			this.btn缩小.TabIndex = 6;
			this.btn缩小.UseVisualStyleBackColor = true;
			this.btn缩小.Click += new System.EventHandler(this.btn缩小_Click);
			// 
			// btn放大
			// 
			this.btn放大.Location = new System.Drawing.Point(280, 265);
			this.btn放大.Name = "btn放大";
			this.btn放大.Size = new System.Drawing.Size(38, 55);
			this.btn放大.TabIndex = 5;
			this.btn放大.UseVisualStyleBackColor = true;
			this.btn放大.Click += new System.EventHandler(this.btn放大_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btn下);
			this.groupBox2.Controls.Add(this.btn右);
			this.groupBox2.Controls.Add(this.btn左);
			this.groupBox2.Controls.Add(this.btn上);
			this.groupBox2.Location = new System.Drawing.Point(380, 265);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(85, 55);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "位置微调";
			// 
			// btn下
			// 
			this.btn下.Location = new System.Drawing.Point(31, 32);
			this.btn下.Name = "btn下";
			this.btn下.Size = new System.Drawing.Size(22, 22);
			this.btn下.TabIndex = 2;
			this.btn下.UseVisualStyleBackColor = true;
			this.btn下.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn右
			// 
			this.btn右.Location = new System.Drawing.Point(53, 22);
			this.btn右.Name = "btn右";
			this.btn右.Size = new System.Drawing.Size(22, 22);
			this.btn右.TabIndex = 3;
			this.btn右.UseVisualStyleBackColor = true;
			this.btn右.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn左
			// 
			this.btn左.Location = new System.Drawing.Point(9, 22);
			this.btn左.Name = "btn左";
			this.btn左.Size = new System.Drawing.Size(22, 22);
			this.btn左.TabIndex = 1;
			this.btn左.UseVisualStyleBackColor = true;
			this.btn左.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn上
			// 
			this.btn上.Location = new System.Drawing.Point(31, 11);
			this.btn上.Name = "btn上";
			this.btn上.Size = new System.Drawing.Size(22, 22);
			this.btn上.TabIndex = 0;
			this.btn上.UseVisualStyleBackColor = true;
			this.btn上.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rb高亮);
			this.groupBox1.Controls.Add(this.rb加亮);
			this.groupBox1.Controls.Add(this.rb正常);
			this.groupBox1.Location = new System.Drawing.Point(481, 265);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(165, 37);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "亮度调整";
			// 
			// rb高亮
			// 
			this.rb高亮.AutoSize = true;
			this.rb高亮.Location = new System.Drawing.Point(112, 15);
			this.rb高亮.Name = "rb高亮";
			this.rb高亮.Size = new System.Drawing.Size(47, 16);
			this.rb高亮.TabIndex = 0;
			this.rb高亮.Text = "高亮";
			this.rb高亮.UseVisualStyleBackColor = true;
			this.rb高亮.Click += new System.EventHandler(this.rb亮度调整_Click);
			// 
			// rb加亮
			// 
			this.rb加亮.AutoSize = true;
			this.rb加亮.Checked = true;
			this.rb加亮.Location = new System.Drawing.Point(59, 15);
			this.rb加亮.Name = "rb加亮";
			this.rb加亮.Size = new System.Drawing.Size(47, 16);
			this.rb加亮.TabIndex = 0;
			this.rb加亮.TabStop = true;
			this.rb加亮.Text = "加亮";
			this.rb加亮.UseVisualStyleBackColor = true;
			this.rb加亮.Click += new System.EventHandler(this.rb亮度调整_Click);
			// 
			// rb正常
			// 
			this.rb正常.AutoSize = true;
			this.rb正常.Location = new System.Drawing.Point(6, 15);
			this.rb正常.Name = "rb正常";
			this.rb正常.Size = new System.Drawing.Size(47, 16);
			this.rb正常.TabIndex = 0;
			this.rb正常.Text = "正常";
			this.rb正常.UseVisualStyleBackColor = true;
			this.rb正常.Click += new System.EventHandler(this.rb亮度调整_Click);
			// 
			// pictureBox自定义头像Mask
			// 
			this.pictureBox自定义头像Mask.ErrorImage = null;
			this.pictureBox自定义头像Mask.Location = new System.Drawing.Point(540, 265);
			this.pictureBox自定义头像Mask.Name = "pictureBox自定义头像Mask";
			this.pictureBox自定义头像Mask.Size = new System.Drawing.Size(156, 62);
			this.pictureBox自定义头像Mask.TabIndex = 8;
			this.pictureBox自定义头像Mask.TabStop = false;
			this.pictureBox自定义头像Mask.Visible = false;
			// 
			// EditFaceForm
			// 
			this.AcceptButton = this.btn确定;
			this.CancelButton = this.btn取消;
			this.ClientSize = new System.Drawing.Size(768, 329);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btn缩小);
			this.Controls.Add(this.btn放大);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.btn取消);
			this.Controls.Add(this.btn确定);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox自定义头像Mask);
			this.Name = "EditFaceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "丹朱用户资料 - 设置游戏玩家脸部区域";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseUp);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox自定义头像Mask)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// The mask image is loaded into a hidden picture box in the constructor before the first
		/// RebuildRegions, which reads its pixels.
		/// </summary>
		private System.Drawing.Bitmap 自定义头像Mask
		{
			get
			{
				return (System.Drawing.Bitmap)(pictureBox自定义头像Mask.Image);
			}
		}

		/// <summary>
		/// Either the original photo or a lightened copy of it; both the panel5 view and the crop
		/// read from it.
		/// </summary>
		System.Drawing.Bitmap bmpPhoto全部区域;
		System.Drawing.Bitmap bmpPhotoOrg;
		Rectangle MsgRegion = new Rectangle(0, 0, 80, 20);
		/// <summary>
		/// Given in panel coordinates and shared by all five panels, so the crop taken in panel5
		/// lands at the same place on each preview.
		/// </summary>
		private System.Drawing.Rectangle FaceRegion;//1:1 蓝色框框大小
		ResPnxItem PngElm;
		/// <summary>
		/// Always FaceRegion-sized and replaced by a new bitmap on every RebuildRegions.
		/// </summary>
		public System.Drawing.Bitmap bmpPhoto最终区域;


		/// <summary>
		/// Where the scaled photo sits in panel5. X and Y move with dragging and the arrow buttons;
		/// Width and Height are photo size times Scale. It starts at the origin.
		/// </summary>
		RectangleF Panel4ObjectRegion;//实际显示图片大小
		/// <summary>
		/// Display pixels per photo pixel.
		/// </summary>
		private float _Scale = 1.0f;
		private float Scale
		{
			get { return this._Scale; }
			set { this._Scale = value; }
		}

		bool Capturing = false;
		Point CurrentMousePos;
		bool IsMale = false;
		public EditFaceForm(bool isMale, System.Drawing.Bitmap bmpPhotoOrg)
		{
			this.InitializeComponent();

			btn缩小.Image = Page.Res.Load<ResBmpItem>("EditImage.缩小");
			btn放大.Image = Page.Res.Load<ResBmpItem>("EditImage.放大");
			btn下.Image = Page.Res.Load<ResBmpItem>("EditImage.方向下");
			btn右.Image = Page.Res.Load<ResBmpItem>("EditImage.方向右");
			btn左.Image = Page.Res.Load<ResBmpItem>("EditImage.方向左");
			btn上.Image = Page.Res.Load<ResBmpItem>("EditImage.方向上");

			this.pictureBox自定义头像Mask.Image = Page.Res.Load<ResBmpItem>("EditImage.EditFaceForm_Mask");
			this.IsMale = isMale;
			this.bmpPhotoOrg = bmpPhotoOrg;
			this.bmpPhoto全部区域 = this.bmpPhotoOrg;//全部区域 放大显示

			this.PngElm = Gbl.MainPage.Res.Load<ResPnxItem>(IsMale ? "Misc.PlayerInfo_男玩家1" : "Misc.PlayerInfo_女玩家1");
			// FaceRegion is this rectangle shifted 3 px right and down, e.g. male (55,66,53,51)
			// gives (58,69,53,51).
			Rectangle region = IsMale
				? new Rectangle(55 + 0, 66 + 0, 53, 51)
				: new Rectangle(29 + 0, 53 + 0, 53, 46);
			if (isMale)
			{// 给定1：1 蓝色框框的初始大小
				this.FaceRegion = new Rectangle(region.X + 3, region.Y + 3, region.Width, region.Height);
			}
			else
			{
				this.FaceRegion = new Rectangle(region.X + 3, region.Y + 3, region.Width, region.Height);
			}

			#region  Right Logo
			//  Right Logo
			Canvas can1 = (Canvas)panel1.CreateRootComponent(this.PngElm);
			// Each preview hides the expression layer. panel2–4 pick frames 1–3 of the four outfit
			// layers; can1 keeps their default frames.
			can1.V2 = new System.Drawing.PointF(0, 0);
			can1["脸部表情"].Visible = false;

			Canvas can2 = (Canvas)panel2.CreateRootComponent(this.PngElm);
			can2.V2 = new System.Drawing.PointF(0, 0);
			can2["脸部表情"].Visible = false;
			can2["头饰"].DisplayFrame = 1;
			can2["武器"].DisplayFrame = 1;
			can2["衣服"].DisplayFrame = 1;
			can2["鞋子"].DisplayFrame = 1;

			Canvas can3 = (Canvas)panel3.CreateRootComponent(this.PngElm);
			can3.V2 = new System.Drawing.PointF(0, 0);
			can3["脸部表情"].Visible = false;
			can3["头饰"].DisplayFrame = 2;
			can3["武器"].DisplayFrame = 2;
			can3["衣服"].DisplayFrame = 2;
			can3["鞋子"].DisplayFrame = 2;

			Canvas can4 = (Canvas)panel4.CreateRootComponent(this.PngElm);
			can4.V2 = new System.Drawing.PointF(0, 0);
			can4["脸部表情"].Visible = false;
			can4["头饰"].DisplayFrame = 3;
			can4["武器"].DisplayFrame = 3;
			can4["衣服"].DisplayFrame = 3;
			can4["鞋子"].DisplayFrame = 3;
			#endregion

			// Only the form receives wheel events, so zooming works while the form has focus.
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.RegisterSuccessNewUserFaceLogoForm_MouseWheel);

			// 加亮 starts checked, so this builds a lightened photo (Lighten 50) and runs the first
			// RebuildRegions before any paint.
			this.rb亮度调整_Click(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// The face bitmap is FaceRegion-sized, so drawing it into FaceRegion is 1:1.
		/// </summary>
		private void panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this.bmpPhoto最终区域 != null)
			{
				e.Graphics.DrawImage(
					bmpPhoto最终区域,
					this.FaceRegion,
					new RectangleF(0, 0, this.bmpPhoto最终区域.Width, this.bmpPhoto最终区域.Height),
					GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// panel5's handler. It stretches the photo into Panel4ObjectRegion, writes the scale,
		/// mouse position, crop size and region at y 0, 14 and 28, then outlines FaceRegion.
		/// </summary>
		private void panel4_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this.bmpPhoto全部区域 != null)
			{
				e.Graphics.DrawImage(
					bmpPhoto全部区域,
					this.Panel4ObjectRegion,
					new RectangleF(0, 0, this.bmpPhoto全部区域.Width, this.bmpPhoto全部区域.Height),
					GraphicsUnit.Pixel);
			}
			e.Graphics.DrawString("Scale=" + this.Scale.ToString("0.0000") + ",Pos=" + this.CurrentMousePos, this.Font, Brushes.Blue, 0, 0);
			if (this.bmpPhoto最终区域 != null)
			{
				e.Graphics.DrawString("最终区域=(" + this.bmpPhoto最终区域.Width + "," + this.bmpPhoto最终区域.Height + ")", this.Font, Brushes.Blue, 0, 14);
			}
			e.Graphics.DrawString("Panel4=" + this.Panel4ObjectRegion, this.Font, Brushes.Blue, 0, 28);

			e.Graphics.DrawRectangle(Pens.Blue, this.FaceRegion);
		}

		/// <summary>
		/// On panel1–4 only the face rectangle changes, so only that area is repainted; the whole
		/// of panel5 is, because the photo itself moves.
		/// </summary>
		private void InvalidatePanels()
		{
			panel1.Invalidate(FaceRegion);
			panel2.Invalidate(FaceRegion);
			panel3.Invalidate(FaceRegion);
			panel4.Invalidate(FaceRegion);
			panel5.Invalidate();
		}
		/// <summary>
		/// Maps FaceRegion back into photo pixels. With Scale 2, FaceRegion (58,69,53,51) and the
		/// photo at (-10,-20), the source is (34,44,26,25), stretched to 53×51; integer casts
		/// truncate.
		/// </summary>
		private void RebuildRegions()// 通过 Panel4ObjectRegion，FaceRegion 推算 bmpPhoto最终区域
		{
			// With no photo nothing is rebuilt or repainted.
			if (bmpPhoto全部区域 == null) return;

			Panel4ObjectRegion.Width = this.bmpPhoto全部区域.Width * Scale;
			Panel4ObjectRegion.Height = this.bmpPhoto全部区域.Height * Scale;//实际图片显示大小，根据 缩放比例自动变化

			int width = (int)(this.FaceRegion.Width / Scale);
			int height = (int)(this.FaceRegion.Height / Scale);
			int dx = (int)((FaceRegion.X - this.Panel4ObjectRegion.X) / Scale);//FaceRegion 相对于 原始图片位置
			int dy = (int)((FaceRegion.Y - this.Panel4ObjectRegion.Y) / Scale);

			Rectangle source = new Rectangle(dx, dy, width, height);
			//source 实际表示的是 源图像的矩形区域
			this.bmpPhoto最终区域 = new System.Drawing.Bitmap(FaceRegion.Width, FaceRegion.Height);

			Rectangle target = new Rectangle(0, 0, FaceRegion.Width, FaceRegion.Height);
			//target 实际表示的是 目标图像的矩形区域
			Graphics gp = Graphics.FromImage(bmpPhoto最终区域);
			gp.DrawImage(this.bmpPhoto全部区域, target, source, GraphicsUnit.Pixel);
			gp.Dispose();

			// Where the mask's alpha is above zero, the pixel's alpha is replaced by 255 − A·4/3,
			// clamped at 0. For example, A=90 gives 135, and A≥192 gives a fully transparent
			// pixel. Pixels where the mask is transparent keep their colour.
			for (int y = 0; y < this.FaceRegion.Height; y++)
			{
				for (int x = 0; x < this.FaceRegion.Width; x++)
				{
					int ExW = x;
					// Female faces read the mask 100 px further right, so the mask must be at
					// least FaceRegion.Width+100 wide or GetPixel throws.
					if (!this.IsMale) ExW += 100;
					Color color_Mask = this.自定义头像Mask.GetPixel(ExW, y);
					if (color_Mask.A > 0)
					{
						Color color_最终区域 = this.bmpPhoto最终区域.GetPixel(x, y);
                        int Temp = 255 - color_Mask.A * 4 / 3;
						color_最终区域 = Color.FromArgb((byte)(Temp < 0 ? 0 : Temp), color_最终区域);
						this.bmpPhoto最终区域.SetPixel(x, y, color_最终区域);
					}
				}
			}

			this.InvalidatePanels();
		}

		private void RegisterSuccessNewUserFaceLogoForm_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// One notch is ±120. Deltas under 120 give 0 and are ignored; 240 gives two steps.
			int Delta = System.Math.Abs(e.Delta / 120);
			//每 + - 1 ，Delta= -120 or 120 ，Delta /=120
			if (Delta == 0) return;
			bool ZoomIn = e.Delta > 0;
			this.Run缩放(Delta, ZoomIn);
		}
		/// <summary>
		/// Keeps the photo point under the face centre fixed while zooming. Centre x 84.5, X 0,
		/// Scale 1: T1=84.5; zoom in gives Scale 1.04 and T2≈81.25. X moves by −3.38, and
		/// (84.5+3.38)/1.04 is 84.5 again.
		/// </summary>
		private void Run缩放(int d, bool is放大)///*d=1;Zoom=+/-120;d=2,Zoom=+/-240... */
		{
			float TimeCenterX1 = (FaceRegion.X + FaceRegion.Width / 2.0f - this.Panel4ObjectRegion.X) / Scale;//脸到图片中心的距离
			float TimeCenterY1 = (FaceRegion.Y + FaceRegion.Height / 2.0f - this.Panel4ObjectRegion.Y) / Scale;

			// 1.04 and 0.96 are not inverses: one step in and one out leaves Scale at 0.9984.
			this.Scale *= (float)System.Math.Pow(is放大 ? 1.04f : 0.96f, d);//新的缩放比例

			float TimeCenterX2 = (FaceRegion.X + FaceRegion.Width / 2.0f - this.Panel4ObjectRegion.X) / Scale;
			float TimeCenterY2 = (FaceRegion.Y + FaceRegion.Height / 2.0f - this.Panel4ObjectRegion.Y) / Scale;

			this.Panel4ObjectRegion.X -= (TimeCenterX1 - TimeCenterX2) * Scale;//根据到 脸到图片中心的距离 调整图片起始位置
			this.Panel4ObjectRegion.Y -= (TimeCenterY1 - TimeCenterY2) * Scale;

			this.RebuildRegions();
		}
		private void btn放大_Click(object sender, System.EventArgs e)
		{
			this.Run缩放(1, true);
		}
		private void btn缩小_Click(object sender, System.EventArgs e)
		{
			this.Run缩放(1, false);
		}
		private void btn位置_Click(object sender, System.EventArgs e)
		{
			// Moves one display pixel whatever the scale; any sender other than up, down and left
			// moves right.
			if (sender.Equals(btn上)) this.Panel4ObjectRegion.Y -= 1;
			else if (sender.Equals(btn下)) this.Panel4ObjectRegion.Y += 1;
			else if (sender.Equals(btn左)) this.Panel4ObjectRegion.X -= 1;
			else this.Panel4ObjectRegion.X += 1;
			this.RebuildRegions();
		}

		/// <summary>
		/// Shared by the form and all panels and started by any mouse button. Positions are
		/// relative to the control that raised the event.
		/// </summary>
		private void RegisterSuccessNewUserFaceLogoForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Capturing = true;
			this.CurrentMousePos = new Point(e.X, e.Y);
		}
		private void RegisterSuccessNewUserFaceLogoForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Capturing = false;
		}
		private void RegisterSuccessNewUserFaceLogoForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.Capturing == false) return;
			// The photo follows the mouse delta while FaceRegion stays put, so a different part of
			// the photo slides under it.
			this.Panel4ObjectRegion.X += e.X - this.CurrentMousePos.X;
			this.Panel4ObjectRegion.Y += e.Y - this.CurrentMousePos.Y;
			this.CurrentMousePos = new Point(e.X, e.Y);
			this.RebuildRegions();
		}
		private void rb亮度调整_Click(object sender, System.EventArgs e)
		{
			// With no original photo the current source stays and RebuildRegions returns at once
			// if it is null.
			if (this.bmpPhotoOrg != null)
			{
				if (rb正常.Checked)
				{
					// 正常 reuses the original bitmap itself; the other two build a new lightened
					// copy each click.
					this.bmpPhoto全部区域 = this.bmpPhotoOrg;
				}
				else if (rb加亮.Checked)
				{
					this.bmpPhoto全部区域 = BmpHelper.Lighten(this.bmpPhotoOrg, 50);
				}
				else if (rb高亮.Checked)
				{
					this.bmpPhoto全部区域 = BmpHelper.Lighten(this.bmpPhotoOrg, 80);
				}
			}
			this.RebuildRegions();
		}

	}
}
