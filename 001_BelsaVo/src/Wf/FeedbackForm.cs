/*
 * Shows a dialog where the user submits a problem or suggestion, or lists problems already
 * submitted or answered. Run问题反馈 keeps one form in the static Current and makes sure the shared
 * static So exists and is connected. It then shows the form modally; clicking the tray icon from
 * GetNotifyIcon calls the same entry point. The form's buttons query through So and report results
 * with Gbl.Show. When the dialog closes, So is closed and the statics are cleared, except on the
 * exception path, which restarts the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class FeedbackForm : Form
    {
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private Label label5;
        private Button btn取消;
        private Button btn确认提交;
        public TextBox tb问题或建议;
        public TextBox tb提交人;
        public TextBox tb相关页面;
        private Label label3;
        private Label label4;
        private Label label2;
        protected TextBox tb产品名称;
        private Label label1;
        private PictureBox pb图片;
        private Button btn待处理问题;
        private Button btn已处理问题;

        /// <summary>
        /// Holds the open form, so a second call only activates it instead of opening another one.
        /// </summary>
        static FeedbackForm Current = null;

        #region On自动填写信息
            /// <summary>
            /// 自动填写信息
            /// </summary>
            public static event Action<FeedbackForm> On自动填写信息;
        #endregion

        #region 属性
            /// <summary>
            /// 只有登录后才会初始化此属性
            /// </summary>
            public static SuData So;

            static NotifyIcon icon;
        #endregion

        #region 方法
            #region ShowNotifyIcon:显示系统托盘区软件问题反馈的图标
                /// <summary>
                /// 显示系统托盘区软件问题反馈的图标
                /// </summary>
                public static void ShowNotifyIcon()
                {
                    icon = GetNotifyIcon();
                    // A balloon click and a mouse click on the icon both open the form outside the
                    // exception path.
                    icon.BalloonTipClicked += (a, b) => Run问题反馈(null, false);
                    icon.MouseClick += (a, b) => Run问题反馈(null, false);
                    // When the main form closes, the tray icon is hidden and disposed; its image
                    // is a clone of the main form's icon, so it is disposed on its own.
                    Gbl.MainForm.FormClosed += (a, b) =>
                    {
                        icon.Visible = false;
                        if (icon.Icon != null) icon.Icon.Dispose();
                        icon.Dispose();
                    };
                }

                static NotifyIcon GetNotifyIcon()
                {
                    // Returns the existing icon, so repeated calls share one tray icon.
                    if (icon != null) return icon;

                    icon = new NotifyIcon();
                    icon.Icon = (Icon)Gbl.MainForm.Icon.Clone();
                    icon.BalloonTipText = SU.点击这里进行软件使用意见和问题反馈;
                    icon.Text = SU.丹朱软件问题反馈;
                    icon.Visible = true;
                    icon.ShowBalloonTip(10000);
                    return icon;
                }
            #endregion

            #region Run问题反馈
            public static void Run问题反馈(string 问题或建议, bool insideException)
            {
                // 问题反馈窗口已在运行
                if (Current != null) { Current.Activate(); return; }
                
                // 已经连接，就不再连接
                if (So == null) So = new SuData(null);

                // Runs at once if already connected, otherwise from the connect success callback.
                Action OnShowForm = () =>
                {
                    Current = new FeedbackForm();
                    Current.tb问题或建议.Text = 问题或建议;

                    Gbl.Call(FeedbackForm.On自动填写信息, Current);
                    // ShowDialog blocks until the dialog closes, so the cleanup below runs only
                    // after the user is done.
                    Current.ShowDialog();

                    if (So != null) So.Close();
                    if (insideException)
                    {
                        // Current and So are left as they are because the process restarts.
                        Application.Restart();
                    }
                    else
                    {
                        So = null;
                        Current = null;
                    }
                };

                if (So.Is已连接)
                    OnShowForm.Invoke();
                else
                    So.ConnectCore(() => OnShowForm(), () =>
                    {
                        if (!insideException) // 异常情况下，不用显示没有连通服务器
                            Gbl.Show(SU.目前无法通过网络提交您的建议_请确认网络正常后再重试);
                    });
            }
            #endregion
        #endregion

        #region 構造函數
        protected FeedbackForm()
        {
            InitializeComponent();
            this.Text = SU.丹朱产品故障排除和支持;
            tb产品名称.Text = Gbl.ProductName + " V" + Gbl.ProductVersion;
            tb问题或建议.Focus();
        }
        #endregion

        //// 提交查询
        private void btn确认提交_Click(object sender, EventArgs e)
        {
            // Text that is empty or only whitespace is rejected before any query is built.
            if (tb问题或建议.Text.Trim() == "") { Gbl.Show(this, "请输入需要提交的内容！"); return; }

            // 生成数据库记录
            PkElm elm = PkElm.FromCommand("q问题反馈");
            elm.SetAttr("产品名称", tb产品名称.Text);
            elm.SetAttr("相关页面", tb相关页面.Text);
            elm.SetAttr("提交人", tb提交人.Text);

            // 防止 SQL 注入攻击
            elm.SetAttr("问题文本", tb问题或建议.Text.Length > 300
                ? tb问题或建议.Text.Substring(0, 300).Replace("'", "")
                : tb问题或建议.Text.Replace("'", ""));

            So.Query(elm, a =>
            {
                string msg = SU.您的建议已成功提交_感谢您对高星软件产品的支持_;
                Gbl.Show(this, msg);
                // Setting DialogResult closes the modal dialog, which returns control to Run问题反馈
                // for cleanup.
                DialogResult = DialogResult.OK;
            }, a =>
            {
                Gbl.Show(this, SU.服务器忙_目前无法提交您的建议_请稍后重试);
            });
        }

        // 我提交的、尚未处理的问题
        private void btn待处理问题_Click(object sender, EventArgs e)
        {
            So.Query获取已提交问题列表(tb产品名称.Text, tb提交人.Text, null, rv => Show问题列表(rv.问题列表),
                a => Gbl.Show(this, SU.服务器忙_目前无法提交您的建议_请稍后重试));
        }

        // 已经解答的问题
        private void btn已处理问题_Click(object sender, EventArgs e)
        {
            So.Query获取问题列表(tb产品名称.Text, null, false, rv => Show问题列表(rv.问题列表),
                a => Gbl.Show(this, SU.服务器忙_目前无法提交您的建议_请稍后重试));
        }

        void Show问题列表(PkList list)
        {
            // Each problem becomes one line of its text; an indented line "处理方式：解答内容" follows only
            // when 解答内容 is present. A null list gives no lines, shown as "没有问题".
            var lines = list == null ? new string[0] : list.Children.Select(q => q.Attr("问题文本") + (q.Attr("解答内容") == null ? null : "\r\n    " + q.Attr("处理方式") + "：" + q.Attr("解答内容"))).ToArray();
            Gbl.Show(this, lines.Length == 0 ? "没有问题" : string.Join("\r\n", lines));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel1, holding the picture and label5, starts collapsed. AcceptButton and CancelButton
        /// make Enter submit and Esc cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FeedbackForm));
            this.splitContainer1 = new SplitContainer();
            this.pb图片 = new PictureBox();
            this.label5 = new Label();
            this.btn已处理问题 = new Button();
            this.btn待处理问题 = new Button();
            this.btn取消 = new Button();
            this.btn确认提交 = new Button();
            this.tb问题或建议 = new TextBox();
            this.tb提交人 = new TextBox();
            this.tb相关页面 = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label2 = new Label();
            this.tb产品名称 = new TextBox();
            this.label1 = new Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.pb图片)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = Color.AliceBlue;
            this.splitContainer1.Panel1.Controls.Add(this.pb图片);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btn已处理问题);
            this.splitContainer1.Panel2.Controls.Add(this.btn待处理问题);
            this.splitContainer1.Panel2.Controls.Add(this.btn取消);
            this.splitContainer1.Panel2.Controls.Add(this.btn确认提交);
            this.splitContainer1.Panel2.Controls.Add(this.tb问题或建议);
            this.splitContainer1.Panel2.Controls.Add(this.tb提交人);
            this.splitContainer1.Panel2.Controls.Add(this.tb相关页面);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.tb产品名称);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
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
            // btn已处理问题
            // 
            resources.ApplyResources(this.btn已处理问题, "btn已处理问题");
            this.btn已处理问题.Name = "btn已处理问题";
            this.btn已处理问题.UseVisualStyleBackColor = true;
            this.btn已处理问题.Click += new EventHandler(this.btn已处理问题_Click);
            // 
            // btn待处理问题
            // 
            resources.ApplyResources(this.btn待处理问题, "btn待处理问题");
            this.btn待处理问题.Name = "btn待处理问题";
            this.btn待处理问题.UseVisualStyleBackColor = true;
            this.btn待处理问题.Click += new EventHandler(this.btn待处理问题_Click);
            // 
            // btn取消
            // 
            resources.ApplyResources(this.btn取消, "btn取消");
            this.btn取消.DialogResult = DialogResult.Cancel;
            this.btn取消.Name = "btn取消";
            this.btn取消.UseVisualStyleBackColor = true;
            // 
            // btn确认提交
            // 
            resources.ApplyResources(this.btn确认提交, "btn确认提交");
            this.btn确认提交.Name = "btn确认提交";
            this.btn确认提交.UseVisualStyleBackColor = true;
            this.btn确认提交.Click += new EventHandler(this.btn确认提交_Click);
            // 
            // tb问题或建议
            // 
            resources.ApplyResources(this.tb问题或建议, "tb问题或建议");
            this.tb问题或建议.Name = "tb问题或建议";
            // 
            // tb提交人
            // 
            resources.ApplyResources(this.tb提交人, "tb提交人");
            this.tb提交人.Name = "tb提交人";
            // 
            // tb相关页面
            // 
            resources.ApplyResources(this.tb相关页面, "tb相关页面");
            this.tb相关页面.Name = "tb相关页面";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tb产品名称
            // 
            resources.ApplyResources(this.tb产品名称, "tb产品名称");
            this.tb产品名称.Name = "tb产品名称";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FeedbackForm
            // 
            this.AcceptButton = this.btn确认提交;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btn取消;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FeedbackForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.pb图片)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
