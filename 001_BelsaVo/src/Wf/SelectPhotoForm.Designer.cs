namespace BelsaVo.Wf
{
    partial class SelectPhotoForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPhotoForm));
            this.Lv = new System.Windows.Forms.ListView();
            this.btn装入我的照片 = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Lv
            // 
            resources.ApplyResources(this.Lv, "Lv");
            this.Lv.HideSelection = false;
            this.Lv.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("Lv.Items5")))});
            this.Lv.Name = "Lv";
            this.Lv.UseCompatibleStateImageBehavior = false;
            this.Lv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Lv_MouseDoubleClick);
            // 
            // btn装入我的照片
            // 
            resources.ApplyResources(this.btn装入我的照片, "btn装入我的照片");
            this.btn装入我的照片.Name = "btn装入我的照片";
            this.btn装入我的照片.UseVisualStyleBackColor = true;
            this.btn装入我的照片.Click += new System.EventHandler(this.btn装入我的照片_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectPhotoForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btn装入我的照片);
            this.Controls.Add(this.Lv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPhotoForm";
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ListView Lv;
        private System.Windows.Forms.Button btn装入我的照片;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
