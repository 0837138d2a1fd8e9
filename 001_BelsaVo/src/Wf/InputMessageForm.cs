/*
 * Shows a modal one-line text prompt with OK and Cancel buttons and returns what was typed. The
 * Run overloads chain down to the three-argument one, which builds the form, fills in the title,
 * default text and note, and reads tb文本 after the dialog closes. The constructor is private, so
 * Run is the only way to show it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class InputMessageForm : Form
    {
        //停用，请使用框架的输入控件
        public static string Run(string title) { return Run(title, null); }
        public static string Run(string title, string defaultValue) { return Run(title, defaultValue, null); }
        public static string Run(string title, string defaultValue, string note)
        {
            InputMessageForm f = new InputMessageForm();
            f.Text = title;
            f.tb文本.Text = defaultValue;
            f.lbl说明.Text = note;
            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
            // Cancel gives null. An empty box also gives null when no default was passed, but with
            // a default the empty text is returned.
            if (f.tb文本.Text == "" && defaultValue == null) return null;
            return f.tb文本.Text;
        }
        private InputMessageForm() { InitializeComponent(); }

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Button btn确定;
        private Button btn取消;
        public TextBox tb文本;
        public Label lbl说明;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tb文本 = new TextBox();
            this.btn确定 = new Button();
            this.btn取消 = new Button();
            this.lbl说明 = new Label();
            this.SuspendLayout();
            // tb文本
            this.tb文本.Location = new Point(31, 12);
            this.tb文本.Name = "tb文本";
            this.tb文本.Size = new Size(196, 21);
            this.tb文本.TabIndex = 0;
            // btn确定
            this.btn确定.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn确定.Location = new Point(44, 65);
            this.btn确定.Name = "btn确定";
            this.btn确定.Size = new Size(75, 23);
            this.btn确定.TabIndex = 1;
            this.btn确定.Text = "确定(&O)";
            this.btn确定.UseVisualStyleBackColor = true;
            // btn取消
            this.btn取消.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn取消.Location = new Point(134, 65);
            this.btn取消.Name = "btn取消";
            this.btn取消.Size = new Size(75, 23);
            this.btn取消.TabIndex = 1;
            this.btn取消.Text = "取消(&C)";
            this.btn取消.UseVisualStyleBackColor = true;
            // lbl说明
            this.lbl说明.AutoSize = true;
            this.lbl说明.ForeColor = Color.DodgerBlue;
            this.lbl说明.Location = new Point(29, 36);
            this.lbl说明.Name = "lbl说明";
            this.lbl说明.Size = new Size(203, 12);
            this.lbl说明.TabIndex = 2;
            this.lbl说明.Text = "注：棋盘上的标记最多能显示3个字符";
            // InputMessageForm
            this.AcceptButton = this.btn确定;
            this.CancelButton = this.btn取消;
            this.ClientSize = new Size(253, 98);
            this.Controls.Add(this.lbl说明);
            this.Controls.Add(this.btn取消);
            this.Controls.Add(this.btn确定);
            this.Controls.Add(this.tb文本);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputMessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "请输入：";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
