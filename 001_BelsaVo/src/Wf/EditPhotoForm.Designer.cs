namespace BelsaVo.Wf
{
	public partial class EditPhotoForm
	{
		private System.ComponentModel.IContainer components = null;
		private NoBackgroundPanel panel1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The four direction buttons share btn位置_Click, which tells them apart by sender; any
		/// other button wired to it moves the photo right.
		/// </summary>
		private System.Windows.Forms.Button btn下;
		private System.Windows.Forms.Button btn右;
		private System.Windows.Forms.Button btn左;
		private System.Windows.Forms.Button btn上;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btn放大;
		private System.Windows.Forms.Button btn缩小;
		/// <summary>
		/// Cancel closes the dialog through DialogResult alone, so ResultPhoto stays null unless OK
		/// was pressed.
		/// </summary>
		private System.Windows.Forms.Button btn取消;
		private System.Windows.Forms.Button btn确定;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPhotoForm));
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btn下 = new System.Windows.Forms.Button();
			this.btn右 = new System.Windows.Forms.Button();
			this.btn左 = new System.Windows.Forms.Button();
			this.btn上 = new System.Windows.Forms.Button();
			this.btn取消 = new System.Windows.Forms.Button();
			this.btn确定 = new System.Windows.Forms.Button();
			this.btn缩小 = new System.Windows.Forms.Button();
			this.btn放大 = new System.Windows.Forms.Button();
			this.panel1 = new BelsaVo.Wf.NoBackgroundPanel();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.btn下);
			this.groupBox2.Controls.Add(this.btn右);
			this.groupBox2.Controls.Add(this.btn左);
			this.groupBox2.Controls.Add(this.btn上);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// btn下
			// 
			resources.ApplyResources(this.btn下, "btn下");
			this.btn下.Name = "btn下";
			this.btn下.UseVisualStyleBackColor = true;
			this.btn下.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn右
			// 
			resources.ApplyResources(this.btn右, "btn右");
			this.btn右.Name = "btn右";
			this.btn右.UseVisualStyleBackColor = true;
			this.btn右.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn左
			// 
			resources.ApplyResources(this.btn左, "btn左");
			this.btn左.Name = "btn左";
			this.btn左.UseVisualStyleBackColor = true;
			this.btn左.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn上
			// 
			resources.ApplyResources(this.btn上, "btn上");
			this.btn上.Name = "btn上";
			this.btn上.UseVisualStyleBackColor = true;
			this.btn上.Click += new System.EventHandler(this.btn位置_Click);
			// 
			// btn取消
			// 
			resources.ApplyResources(this.btn取消, "btn取消");
			this.btn取消.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn取消.Name = "btn取消";
			this.btn取消.UseVisualStyleBackColor = true;
			// 
			// btn确定
			// 
			resources.ApplyResources(this.btn确定, "btn确定");
			this.btn确定.Name = "btn确定";
			this.btn确定.UseVisualStyleBackColor = true;
			this.btn确定.Click += new System.EventHandler(this.btn确定_Click);
			// 
			// btn缩小
			// 
			resources.ApplyResources(this.btn缩小, "btn缩小");
			this.btn缩小.Name = "btn缩小";
			this.btn缩小.UseVisualStyleBackColor = true;
			this.btn缩小.Click += new System.EventHandler(this.btn缩小_Click);
			// 
			// btn放大
			// 
			resources.ApplyResources(this.btn放大, "btn放大");
			this.btn放大.Name = "btn放大";
			this.btn放大.UseVisualStyleBackColor = true;
			this.btn放大.Click += new System.EventHandler(this.btn放大_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditPhotoForm_MouseDown);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditPhotoForm_MouseMove);
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EditPhotoForm_MouseUp);
			// 
			// EditPhotoForm
			// 
			this.AcceptButton = this.btn确定;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btn取消;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btn缩小);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn取消);
			this.Controls.Add(this.btn确定);
			this.Controls.Add(this.btn放大);
			this.Controls.Add(this.panel1);
			this.Name = "EditPhotoForm";
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditPhotoForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EditPhotoForm_MouseUp);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
