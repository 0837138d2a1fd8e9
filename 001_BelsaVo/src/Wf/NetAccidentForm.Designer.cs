namespace BelsaVo.Wf
{
    partial class NetAccidentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pb图片;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btn退出程序;
        private System.Windows.Forms.Button btn重试;
        private TextBox tb信息;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetAccidentForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pb图片 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btn退出程序 = new System.Windows.Forms.Button();
            this.btn重试 = new System.Windows.Forms.Button();
            this.tb信息 = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb图片)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.AliceBlue;
            this.splitContainer1.Panel1.Controls.Add(this.pb图片);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.progressBar1);
            this.splitContainer1.Panel2.Controls.Add(this.btn退出程序);
            this.splitContainer1.Panel2.Controls.Add(this.btn重试);
            this.splitContainer1.Panel2.Controls.Add(this.tb信息);
            // 
            // pb图片
            // 
            resources.ApplyResources(this.pb图片, "pb图片");
            this.pb图片.Name = "pb图片";
            this.pb图片.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Value = 100;
            // 
            // btn退出程序
            // 
            resources.ApplyResources(this.btn退出程序, "btn退出程序");
            this.btn退出程序.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn退出程序.Name = "btn退出程序";
            this.btn退出程序.UseVisualStyleBackColor = true;
            // 
            // btn重试
            // 
            resources.ApplyResources(this.btn重试, "btn重试");
            this.btn重试.Name = "btn重试";
            this.btn重试.UseVisualStyleBackColor = true;
            this.btn重试.Click += new System.EventHandler(this.btn重试_Click);
            // 
            // tb信息
            // 
            resources.ApplyResources(this.tb信息, "tb信息");
            this.tb信息.BackColor = System.Drawing.SystemColors.Window;
            this.tb信息.Name = "tb信息";
            this.tb信息.ReadOnly = true;
            this.tb信息.TabStop = false;
            // 
            // NetAccidentForm
            // 
            this.AcceptButton = this.btn重试;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NetAccidentForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb图片)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
