using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    partial class NewUserForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserForm));
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.rb男 = new RadioButton();
            this.rb女 = new RadioButton();
            this.gb性别 = new GroupBox();
            this.label11 = new Label();
            this.label7 = new Label();
            this.cbo年 = new ComboBox();
            this.label2 = new Label();
            this.label14 = new Label();
            this.cbo月 = new ComboBox();
            this.label16 = new Label();
            this.cbo日 = new ComboBox();
            this.tb姓名 = new TextBox();
            this.label18 = new Label();
            this.lbl说明 = new Label();
            this.label23 = new Label();
            this.tb密码 = new TextBox();
            this.label24 = new Label();
            this.label25 = new Label();
            this.label26 = new Label();
            this.tb密码确认 = new TextBox();
            this.ch记住密码 = new System.Windows.Forms.CheckBox();
            this.tbMsg = new MsgTextBox();
            this.基础资料 = new SiblingPanel();
            this.btn下一步_其他资料 = new Button();
            this.欢迎页面 = new SiblingPanel();
            this.btn下一步_欢迎页面 = new Button();
            this.rb初级阶段 = new System.Windows.Forms.RadioButton();
            this.rb入门阶段 = new System.Windows.Forms.RadioButton();
            this.rb启蒙阶段 = new System.Windows.Forms.RadioButton();
            this.label15 = new Label();
            this.其他资料 = new SiblingPanel();
            this.lbl联系资料Msg = new Label();
            this.label21 = new Label();
            this.btn立即申请 = new Button();
            this.tbQQ号码 = new TextBox();
            this.label20 = new Label();
            this.tb电子邮箱 = new TextBox();
            this.label1 = new Label();
            this.label19 = new Label();
            this.label22 = new Label();
            this.tb联系电话 = new TextBox();
            this.label8 = new Label();
            this.lbl棋力 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.lbl所属棋院 = new Label();
            this.label6 = new Label();
            this.cb所属棋院 = new ComboBox();
            this.cb省份 = new ComboBox();
            this.cb城市 = new ComboBox();
            this.cb棋力 = new BelsaVo.Wq.RankComboBox();
            this.设定角色形象 = new SiblingPanel();
            this.btn完成 = new Button();
            this.pb头像 = new PictureBox();
            this.linkLabel2 = new LinkLabel();
            this.linkLabel1 = new LinkLabel();
            this.tb丹朱号 = new TextBox();
            this.label12 = new Label();
            this.label13 = new Label();
            this.btn更换头像 = new Button();
            this.label17 = new Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gb性别.SuspendLayout();
            this.基础资料.SuspendLayout();
            this.欢迎页面.SuspendLayout();
            this.其他资料.SuspendLayout();
            this.设定角色形象.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb头像)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // rb男
            // 
            resources.ApplyResources(this.rb男, "rb男");
            this.rb男.BackColor = System.Drawing.Color.Transparent;
            this.rb男.Name = "rb男";
            this.rb男.TabStop = true;
            this.rb男.UseVisualStyleBackColor = false;
            // 
            // rb女
            // 
            resources.ApplyResources(this.rb女, "rb女");
            this.rb女.BackColor = System.Drawing.Color.Transparent;
            this.rb女.Name = "rb女";
            this.rb女.TabStop = true;
            this.rb女.UseVisualStyleBackColor = false;
            // 
            // gb性别
            // 
            this.gb性别.BackColor = System.Drawing.Color.Transparent;
            this.gb性别.Controls.Add(this.rb女);
            this.gb性别.Controls.Add(this.rb男);
            resources.ApplyResources(this.gb性别, "gb性别");
            this.gb性别.Name = "gb性别";
            this.gb性别.TabStop = false;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Name = "label11";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbo年
            // 
            this.cbo年.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo年.FormattingEnabled = true;
            resources.ApplyResources(this.cbo年, "cbo年");
            this.cbo年.Name = "cbo年";
            this.cbo年.SelectedIndexChanged += new System.EventHandler(this.cbo年月_SelectedIndexChanged);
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
            // tb姓名
            // 
            resources.ApplyResources(this.tb姓名, "tb姓名");
            this.tb姓名.Name = "tb姓名";
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.label18.Name = "label18";
            // 
            // lbl说明
            // 
            this.lbl说明.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbl说明, "lbl说明");
            this.lbl说明.ForeColor = System.Drawing.Color.Blue;
            this.lbl说明.Name = "lbl说明";
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // tb密码
            // 
            resources.ApplyResources(this.tb密码, "tb密码");
            this.tb密码.Name = "tb密码";
            this.tb密码.UseSystemPasswordChar = true;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label24, "label24");
            this.label24.ForeColor = System.Drawing.Color.Red;
            this.label24.Name = "label24";
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label25, "label25");
            this.label25.ForeColor = System.Drawing.Color.Red;
            this.label25.Name = "label25";
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // tb密码确认
            // 
            resources.ApplyResources(this.tb密码确认, "tb密码确认");
            this.tb密码确认.Name = "tb密码确认";
            this.tb密码确认.UseSystemPasswordChar = true;
            // 
            // ch记住密码
            // 
            resources.ApplyResources(this.ch记住密码, "ch记住密码");
            this.ch记住密码.Name = "ch记住密码";
            this.ch记住密码.UseVisualStyleBackColor = true;
            // 
            // tbMsg
            // 
            this.tbMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.tbMsg.ForeColor = System.Drawing.Color.RoyalBlue;
            resources.ApplyResources(this.tbMsg, "tbMsg");
            this.tbMsg.Name = "tbMsg";
            this.tbMsg.ReadOnly = true;
            // 
            // 基础资料
            // 
            this.基础资料.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(195)))), ((int)(((byte)(31)))));
            this.基础资料.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.基础资料.Controls.Add(this.ch记住密码);
            this.基础资料.Controls.Add(this.lbl说明);
            this.基础资料.Controls.Add(this.label4);
            this.基础资料.Controls.Add(this.tb姓名);
            this.基础资料.Controls.Add(this.label2);
            this.基础资料.Controls.Add(this.btn下一步_其他资料);
            this.基础资料.Controls.Add(this.label14);
            this.基础资料.Controls.Add(this.label7);
            this.基础资料.Controls.Add(this.gb性别);
            this.基础资料.Controls.Add(this.label23);
            this.基础资料.Controls.Add(this.label11);
            this.基础资料.Controls.Add(this.label16);
            this.基础资料.Controls.Add(this.label3);
            this.基础资料.Controls.Add(this.label26);
            this.基础资料.Controls.Add(this.label5);
            this.基础资料.Controls.Add(this.tb密码);
            this.基础资料.Controls.Add(this.cbo日);
            this.基础资料.Controls.Add(this.tb密码确认);
            this.基础资料.Controls.Add(this.label24);
            this.基础资料.Controls.Add(this.label25);
            this.基础资料.Controls.Add(this.cbo月);
            this.基础资料.Controls.Add(this.cbo年);
            this.基础资料.Controls.Add(this.label18);
            resources.ApplyResources(this.基础资料, "基础资料");
            this.基础资料.Name = "基础资料";
            this.基础资料.ParentPanel = this.欢迎页面;
            // 
            // btn下一步_其他资料
            // 
            resources.ApplyResources(this.btn下一步_其他资料, "btn下一步_其他资料");
            this.btn下一步_其他资料.Name = "btn下一步_其他资料";
            this.btn下一步_其他资料.UseVisualStyleBackColor = true;
            this.btn下一步_其他资料.Click += new System.EventHandler(this.btn我要注册一个账号_Click);
            // 
            // 欢迎页面
            // 
            this.欢迎页面.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(195)))), ((int)(((byte)(31)))));
            this.欢迎页面.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.欢迎页面.Controls.Add(this.btn下一步_欢迎页面);
            this.欢迎页面.Controls.Add(this.rb初级阶段);
            this.欢迎页面.Controls.Add(this.rb入门阶段);
            this.欢迎页面.Controls.Add(this.rb启蒙阶段);
            this.欢迎页面.Controls.Add(this.label15);
            resources.ApplyResources(this.欢迎页面, "欢迎页面");
            this.欢迎页面.Name = "欢迎页面";
            this.欢迎页面.ParentPanel = null;
            // 
            // btn下一步_欢迎页面
            // 
            resources.ApplyResources(this.btn下一步_欢迎页面, "btn下一步_欢迎页面");
            this.btn下一步_欢迎页面.Name = "btn下一步_欢迎页面";
            this.btn下一步_欢迎页面.UseVisualStyleBackColor = true;
            this.btn下一步_欢迎页面.Click += new System.EventHandler(this.btn下一步_欢迎页面_Click);
            // 
            // rb初级阶段
            // 
            resources.ApplyResources(this.rb初级阶段, "rb初级阶段");
            this.rb初级阶段.Name = "rb初级阶段";
            this.rb初级阶段.TabStop = true;
            this.rb初级阶段.UseVisualStyleBackColor = true;
            // 
            // rb入门阶段
            // 
            resources.ApplyResources(this.rb入门阶段, "rb入门阶段");
            this.rb入门阶段.Name = "rb入门阶段";
            this.rb入门阶段.TabStop = true;
            this.rb入门阶段.UseVisualStyleBackColor = true;
            // 
            // rb启蒙阶段
            // 
            resources.ApplyResources(this.rb启蒙阶段, "rb启蒙阶段");
            this.rb启蒙阶段.Name = "rb启蒙阶段";
            this.rb启蒙阶段.TabStop = true;
            this.rb启蒙阶段.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.ForeColor = System.Drawing.Color.Blue;
            this.label15.Name = "label15";
            // 
            // 其他资料
            // 
            this.其他资料.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(195)))), ((int)(((byte)(31)))));
            this.其他资料.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.其他资料.Controls.Add(this.lbl联系资料Msg);
            this.其他资料.Controls.Add(this.label21);
            this.其他资料.Controls.Add(this.btn立即申请);
            this.其他资料.Controls.Add(this.tbQQ号码);
            this.其他资料.Controls.Add(this.label20);
            this.其他资料.Controls.Add(this.tb电子邮箱);
            this.其他资料.Controls.Add(this.label1);
            this.其他资料.Controls.Add(this.label19);
            this.其他资料.Controls.Add(this.label22);
            this.其他资料.Controls.Add(this.tb联系电话);
            this.其他资料.Controls.Add(this.label8);
            this.其他资料.Controls.Add(this.lbl棋力);
            this.其他资料.Controls.Add(this.label9);
            this.其他资料.Controls.Add(this.label10);
            this.其他资料.Controls.Add(this.lbl所属棋院);
            this.其他资料.Controls.Add(this.label6);
            this.其他资料.Controls.Add(this.cb所属棋院);
            this.其他资料.Controls.Add(this.cb省份);
            this.其他资料.Controls.Add(this.cb城市);
            this.其他资料.Controls.Add(this.cb棋力);
            resources.ApplyResources(this.其他资料, "其他资料");
            this.其他资料.Name = "其他资料";
            this.其他资料.ParentPanel = this.基础资料;
            // 
            // lbl联系资料Msg
            // 
            resources.ApplyResources(this.lbl联系资料Msg, "lbl联系资料Msg");
            this.lbl联系资料Msg.ForeColor = System.Drawing.Color.DarkViolet;
            this.lbl联系资料Msg.Name = "lbl联系资料Msg";
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.Color.Blue;
            this.label21.Name = "label21";
            // 
            // btn立即申请
            // 
            resources.ApplyResources(this.btn立即申请, "btn立即申请");
            this.btn立即申请.Name = "btn立即申请";
            this.btn立即申请.UseVisualStyleBackColor = true;
            this.btn立即申请.Click += new System.EventHandler(this.btn立即申请_Click);
            // 
            // tbQQ号码
            // 
            resources.ApplyResources(this.tbQQ号码, "tbQQ号码");
            this.tbQQ号码.Name = "tbQQ号码";
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // tb电子邮箱
            // 
            resources.ApplyResources(this.tb电子邮箱, "tb电子邮箱");
            this.tb电子邮箱.Name = "tb电子邮箱";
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
            this.label19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.label19.Name = "label19";
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label22, "label22");
            this.label22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.label22.Name = "label22";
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
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.label8.Name = "label8";
            // 
            // lbl棋力
            // 
            this.lbl棋力.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbl棋力, "lbl棋力");
            this.lbl棋力.Name = "lbl棋力";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lbl所属棋院
            // 
            this.lbl所属棋院.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbl所属棋院, "lbl所属棋院");
            this.lbl所属棋院.Name = "lbl所属棋院";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Name = "label6";
            // 
            // cb所属棋院
            // 
            this.cb所属棋院.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb所属棋院.FormattingEnabled = true;
            resources.ApplyResources(this.cb所属棋院, "cb所属棋院");
            this.cb所属棋院.Name = "cb所属棋院";
            // 
            // cb省份
            // 
            this.cb省份.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb省份.FormattingEnabled = true;
            resources.ApplyResources(this.cb省份, "cb省份");
            this.cb省份.Name = "cb省份";
            this.cb省份.SelectedIndexChanged += new System.EventHandler(this.cb省份_SelectedIndexChanged);
            // 
            // cb城市
            // 
            this.cb城市.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb城市.FormattingEnabled = true;
            resources.ApplyResources(this.cb城市, "cb城市");
            this.cb城市.Name = "cb城市";
            this.cb城市.Validated += new System.EventHandler(this.cb省份城市_Validated);
            // 
            // cb棋力
            // 
            this.cb棋力.Content = BelsaVo.Wq.RankComboBox.ContentType.无;
            this.cb棋力.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb棋力.FormattingEnabled = true;
            resources.ApplyResources(this.cb棋力, "cb棋力");
            this.cb棋力.Name = "cb棋力";
            // 
            // 设定角色形象
            // 
            this.设定角色形象.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(195)))), ((int)(((byte)(31)))));
            this.设定角色形象.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.设定角色形象.Controls.Add(this.btn完成);
            this.设定角色形象.Controls.Add(this.pb头像);
            this.设定角色形象.Controls.Add(this.linkLabel2);
            this.设定角色形象.Controls.Add(this.linkLabel1);
            this.设定角色形象.Controls.Add(this.tb丹朱号);
            this.设定角色形象.Controls.Add(this.label12);
            this.设定角色形象.Controls.Add(this.label13);
            this.设定角色形象.Controls.Add(this.btn更换头像);
            this.设定角色形象.Controls.Add(this.label17);
            resources.ApplyResources(this.设定角色形象, "设定角色形象");
            this.设定角色形象.Name = "设定角色形象";
            this.设定角色形象.ParentPanel = null;
            // 
            // btn完成
            // 
            this.btn完成.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btn完成, "btn完成");
            this.btn完成.Name = "btn完成";
            this.btn完成.UseVisualStyleBackColor = true;
            this.btn完成.Click += new System.EventHandler(this.btn完成_Click);
            // 
            // pb头像
            // 
            resources.ApplyResources(this.pb头像, "pb头像");
            this.pb头像.Name = "pb头像";
            this.pb头像.TabStop = false;
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.LinkText = null;
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.UseCompatibleTextRendering = true;
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.LinkText = null;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.UseCompatibleTextRendering = true;
            // 
            // tb丹朱号
            // 
            resources.ApplyResources(this.tb丹朱号, "tb丹朱号");
            this.tb丹朱号.Name = "tb丹朱号";
            this.tb丹朱号.ReadOnly = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Green;
            this.label13.Name = "label13";
            // 
            // btn更换头像
            // 
            resources.ApplyResources(this.btn更换头像, "btn更换头像");
            this.btn更换头像.Name = "btn更换头像";
            this.btn更换头像.UseVisualStyleBackColor = true;
            this.btn更换头像.Click += new System.EventHandler(this.btn更换头像_Click);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Name = "label17";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(195)))), ((int)(((byte)(31)))));
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.欢迎页面);
            this.splitContainer1.Panel1.Controls.Add(this.基础资料);
            this.splitContainer1.Panel1.Controls.Add(this.其他资料);
            this.splitContainer1.Panel1.Controls.Add(this.设定角色形象);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tbMsg);
            // 
            // NewUserForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUserForm";
            this.gb性别.ResumeLayout(false);
            this.gb性别.PerformLayout();
            this.基础资料.ResumeLayout(false);
            this.基础资料.PerformLayout();
            this.欢迎页面.ResumeLayout(false);
            this.欢迎页面.PerformLayout();
            this.其他资料.ResumeLayout(false);
            this.其他资料.PerformLayout();
            this.设定角色形象.ResumeLayout(false);
            this.设定角色形象.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb头像)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Label label3;
        private Label label4;
        private Label label5;
        private GroupBox gb性别;
        private Label label11;
        public RadioButton rb男;
        public RadioButton rb女;
        private Label label7;
        private ComboBox cbo年;
        private Label label2;
        private Label label14;
        private ComboBox cbo月;
        private Label label16;
        private ComboBox cbo日;
        public TextBox tb姓名;
        private Label label18;
        private MsgTextBox tbMsg;
        private Label lbl说明;
        private Label label23;
        public TextBox tb密码;
        private Label label24;
        private Label label25;
        private Label label26;
        public TextBox tb密码确认;
        private System.Windows.Forms.CheckBox ch记住密码;
        public SiblingPanel 基础资料;
        private Button btn下一步_其他资料;
        public SiblingPanel 其他资料;
        private Label lbl联系资料Msg;
        private Label label21;
        private Button btn立即申请;
        public TextBox tbQQ号码;
        private Label label20;
        public TextBox tb电子邮箱;
        private Label label1;
        private Label label19;
        private Label label22;
        public TextBox tb联系电话;
        private Label label8;
        private Label lbl棋力;
        private Label label9;
        private Label label10;
        private Label lbl所属棋院;
        private Label label6;
        public ComboBox cb所属棋院;
        public ComboBox cb省份;
        public ComboBox cb城市;
        public BelsaVo.Wq.RankComboBox cb棋力;
        private SiblingPanel 设定角色形象;
        private Button btn完成;
        private PictureBox pb头像;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel1;
        private TextBox tb丹朱号;
        private Label label12;
        private Label label13;
        private Button btn更换头像;
        private Label label17;
        public SiblingPanel 欢迎页面;
        private System.Windows.Forms.RadioButton rb启蒙阶段;
        private Label label15;
        private System.Windows.Forms.RadioButton rb入门阶段;
        private System.Windows.Forms.RadioButton rb初级阶段;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Button btn下一步_欢迎页面;
    }
}
