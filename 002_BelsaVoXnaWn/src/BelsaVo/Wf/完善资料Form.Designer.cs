using System;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
namespace BelsaVo.Wf {
    partial class 完善资料Form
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(完善资料Form));
            this.tbMsg = new MsgTextBox();
            this.其他资料 = new SiblingPanel();
            this.label2 = new Label();
            this.label14 = new Label();
            this.label7 = new Label();
            this.label16 = new Label();
            this.cbo日 = new ComboBox();
            this.cbo月 = new ComboBox();
            this.cbo年 = new ComboBox();
            this.label18 = new Label();
            this.label21 = new Label();
            this.btn立即验证 = new Button();
            this.tb姓名 = new TextBox();
            this.label1 = new Label();
            this.label19 = new Label();
            this.tb联系电话 = new TextBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.其他资料.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbMsg
            // 
            this.tbMsg.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.tbMsg.ForeColor = System.Drawing.Color.RoyalBlue;
            resources.ApplyResources(this.tbMsg, "tbMsg");
            this.tbMsg.Name = "tbMsg";
            this.tbMsg.ReadOnly = true;
            // 
            // 其他资料
            // 
            this.其他资料.BackColor = System.Drawing.Color.FromArgb(143, 195, 31);
            this.其他资料.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.其他资料.Controls.Add(this.label2);
            this.其他资料.Controls.Add(this.label14);
            this.其他资料.Controls.Add(this.label7);
            this.其他资料.Controls.Add(this.label16);
            this.其他资料.Controls.Add(this.cbo日);
            this.其他资料.Controls.Add(this.cbo月);
            this.其他资料.Controls.Add(this.cbo年);
            this.其他资料.Controls.Add(this.label18);
            this.其他资料.Controls.Add(this.label21);
            this.其他资料.Controls.Add(this.btn立即验证);
            this.其他资料.Controls.Add(this.tb姓名);
            this.其他资料.Controls.Add(this.label1);
            this.其他资料.Controls.Add(this.label19);
            this.其他资料.Controls.Add(this.tb联系电话);
            this.其他资料.Controls.Add(this.label8);
            this.其他资料.Controls.Add(this.label9);
            resources.ApplyResources(this.其他资料, "其他资料");
            this.其他资料.Name = "其他资料";
            this.其他资料.ParentPanel = null;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cbo日
            // 
            this.cbo日.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo日.FormattingEnabled = true;
            this.cbo日.Items.AddRange(new object[] {
            resources.GetString("cbo日.Items"),
            resources.GetString("cbo日.Items1"),
            resources.GetString("cbo日.Items2"),
            resources.GetString("cbo日.Items3"),
            resources.GetString("cbo日.Items4"),
            resources.GetString("cbo日.Items5"),
            resources.GetString("cbo日.Items6"),
            resources.GetString("cbo日.Items7"),
            resources.GetString("cbo日.Items8"),
            resources.GetString("cbo日.Items9"),
            resources.GetString("cbo日.Items10"),
            resources.GetString("cbo日.Items11"),
            resources.GetString("cbo日.Items12"),
            resources.GetString("cbo日.Items13"),
            resources.GetString("cbo日.Items14"),
            resources.GetString("cbo日.Items15"),
            resources.GetString("cbo日.Items16"),
            resources.GetString("cbo日.Items17"),
            resources.GetString("cbo日.Items18"),
            resources.GetString("cbo日.Items19"),
            resources.GetString("cbo日.Items20"),
            resources.GetString("cbo日.Items21"),
            resources.GetString("cbo日.Items22"),
            resources.GetString("cbo日.Items23"),
            resources.GetString("cbo日.Items24"),
            resources.GetString("cbo日.Items25"),
            resources.GetString("cbo日.Items26"),
            resources.GetString("cbo日.Items27")});
            resources.ApplyResources(this.cbo日, "cbo日");
            this.cbo日.Name = "cbo日";
            // 
            // cbo月
            // 
            this.cbo月.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo月.FormattingEnabled = true;
            this.cbo月.Items.AddRange(new object[] {
            resources.GetString("cbo月.Items"),
            resources.GetString("cbo月.Items1"),
            resources.GetString("cbo月.Items2"),
            resources.GetString("cbo月.Items3"),
            resources.GetString("cbo月.Items4"),
            resources.GetString("cbo月.Items5"),
            resources.GetString("cbo月.Items6"),
            resources.GetString("cbo月.Items7"),
            resources.GetString("cbo月.Items8"),
            resources.GetString("cbo月.Items9"),
            resources.GetString("cbo月.Items10"),
            resources.GetString("cbo月.Items11")});
            resources.ApplyResources(this.cbo月, "cbo月");
            this.cbo月.Name = "cbo月";
            this.cbo月.SelectedIndexChanged += new System.EventHandler(this.cbo年月_SelectedIndexChanged);
            // 
            // cbo年
            // 
            this.cbo年.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo年.FormattingEnabled = true;
            resources.ApplyResources(this.cbo年, "cbo年");
            this.cbo年.Name = "cbo年";
            this.cbo年.SelectedIndexChanged += new System.EventHandler(this.cbo年月_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.label18.Name = "label18";
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.Color.Blue;
            this.label21.Name = "label21";
            // 
            // btn立即验证
            // 
            resources.ApplyResources(this.btn立即验证, "btn立即验证");
            this.btn立即验证.Name = "btn立即验证";
            this.btn立即验证.UseVisualStyleBackColor = true;
            this.btn立即验证.Click += new System.EventHandler(this.btn立即申请_Click);
            // 
            // tb姓名
            // 
            resources.ApplyResources(this.tb姓名, "tb姓名");
            this.tb姓名.Name = "tb姓名";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label19, "label19");
            this.label19.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.label19.Name = "label19";
            // 
            // tb联系电话
            // 
            resources.ApplyResources(this.tb联系电话, "tb联系电话");
            this.tb联系电话.Name = "tb联系电话";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.label8.Name = "label8";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(143, 195, 31);
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.其他资料);
            this.splitContainer1.Panel2.Controls.Add(this.tbMsg);
            // 
            // 完善资料Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "完善资料Form";
            this.其他资料.ResumeLayout(false);
            this.其他资料.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private MsgTextBox tbMsg;
        public SiblingPanel 其他资料;
        private Label label21;
        private Button btn立即验证;
        public TextBox tb姓名;
        private Label label1;
        private Label label19;
        public TextBox tb联系电话;
        private Label label8;
        private Label label9;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Label label2;
        private Label label14;
        private Label label7;
        private Label label16;
        private ComboBox cbo日;
        private ComboBox cbo月;
        private ComboBox cbo年;
        private Label label18;
    }
}
