/*
 * Runs a four-panel sign-up wizard for a new player account: a welcome panel where a learning
 * stage is picked, a basic-details panel, a contact-details panel, and an avatar panel that is
 * shown after the server confirms the account. Panels are switched with SiblingPanel.Activate, and
 * the static Simple_UserInfo lets a later instance of the form skip the welcome panel. OnLoad
 * opens the SrData connection So注册 and fills the province, city and club lists before the first
 * Next button is enabled. Registration validates both detail panels, picks a random avatar, sends
 * one packet and stores the returned user as 新注册的用户数据, which the avatar-change handler then needs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public partial class NewUserForm : Form
    {

        #region 欢迎页面添加

        /// <summary>
        /// Minimal details from the welcome panel, kept in a static field so they outlive one form
        /// instance.
        /// </summary>
        public class SimpleUserInfo
        {
            public string 姓名 { get; set; }
            public string 性别 { get; set; }
            public string 水平 { get; set; }
            /// <summary>
            /// True only when 水平 is exactly "老师"; the welcome handler only ever sets "启蒙", "入门" or
            /// "初级".
            /// </summary>
            public bool Is老师
            {
                get
                {
                    return 水平 == "老师";
                }
            }
            public SimpleUserInfo(string 姓名, string 性别, string 水平)
            {
                this.姓名 = 姓名;
                this.性别 = 性别;
                this.水平 = 水平;
            }
        }



        /// <summary>
        /// 欢迎页面，学生与老师信息，乱点一气。
        /// </summary>
        public static SimpleUserInfo Simple_UserInfo;

        #endregion



        /// <summary>
        /// Read straight from the password box, so it reflects whatever is typed there when it is
        /// read.
        /// </summary>
        public string 新注册用户的密码 { get { return tb密码.Text; } }
        /// <summary>
        /// Stays null until the server answers the registration; the avatar handlers dereference it
        /// and assume registration succeeded.
        /// </summary>
        public HumanUserInfo 新注册的用户数据;
        /// <summary>
        /// When false, OnLoad relabels the first-details Next button and halves its width once the
        /// area data has loaded.
        /// </summary>
        public bool 支持注册老师账号 = false;
        public NewUserForm()
        {
            InitializeComponent();
            this.Text = SV.注册游戏账号的通行证_丹朱号;

            // Routes page messages into the read-only message box on the right of the split
            // container.
            Page.MessageUI = tbMsg;

            #region 欢迎页面添加

            // A previous welcome choice skips the welcome panel; clearing ParentPanel makes the
            // basic-details panel the first one.
            if (Simple_UserInfo != null)
            {
                欢迎页面.Visible = false;
                基础资料.Visible = true;
                基础资料.ParentPanel = null;

            }

            #endregion

            this.Load += delegate
               {
                   // Runs on Load, after the designer and resources have set the radio buttons, so
                   // no learning stage starts selected.
                   rb启蒙阶段.Checked = rb入门阶段.Checked = false;
                   rb初级阶段.Checked = false;
               };

            设定角色形象.Visible = false;

            // Province names come from the keys of the top-level area elements; cities are filled
            // later by cb省份_SelectedIndexChanged.
            foreach (GsElm element in AreaService.Root)
            {
                cb省份.Items.Add(element.Key);
            }

            // Index 0 is the "请选择" placeholder that cbo年月_SelectedIndexChanged skips and Get生日
            // fails to parse; years run from last year down to 1920, so the current year is not
            // offered.
            cbo年.Items.Add("请选择");
            for (int i = DateTime.Today.Year - 1; i >= 1920; --i)
            {
                cbo年.Items.Add(i);
            }
            cbo年.SelectedIndex = 0;

           ch记住密码.Checked = true;
        }



        #region 欢迎页面添加

        private void btn下一步_欢迎页面_Click(object sender, EventArgs e)
        {
            #region 快速方式，新建一个数据 姓名 性别 水平，存在应用级静态变量中

            // Simple_UserInfo is assigned before the stage checks, so it stays set, with a null
            // 水平, even when no stage is chosen and the warning is shown.
            Simple_UserInfo = new SimpleUserInfo(Environment.UserName, Gbl.Rand(1, 3) == 1 ? "男" : "女", null);

            // The three stages are checked in order and the first checked one wins; each then
            // moves to the basic-details panel.
            if (rb启蒙阶段.Checked)
            {
                Simple_UserInfo.水平 = "启蒙";
                基础资料.Activate(true);
                return;
            }
            if (rb入门阶段.Checked)
            {
                Simple_UserInfo.水平 = "入门";
                基础资料.Activate(true);
                return;
            }
            if (rb初级阶段.Checked)
            {
                Simple_UserInfo.水平 = "初级";
                基础资料.Activate(true);
                return;
            }

            Gbl.Show("请选择您的学棋时间！");

            #endregion
        }

        #endregion


        private void Show(string msg) { Gbl.Show(this, msg); }




        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // So注册 must exist before any Query call; every server request in this form goes
            // through it.
            So注册 = new SrData(Page);

            //在数据未定完之前 请不要干任何的费话
            btn下一步_欢迎页面.Enabled = false;
            // On connect, the connection is closed with the form, and the welcome Next button is
            // only re-enabled from the callback of 获取并填入棋院和地区资料. On failure a message is shown and
            // the form closes.
            So注册.ConnectCore(delegate
            {
                FormClosed += delegate { So注册.Close(); };
                获取并填入棋院和地区资料(() =>
                {
                    btn下一步_欢迎页面.Enabled = true;
                    刷新提示信息();
                    if (!支持注册老师账号)
                    {
                        btn下一步_其他资料.Text = "下一步...";
                        btn下一步_其他资料.Width /= 2;
                    }
                });
            }, delegate
            {
                BelsaVo.Gbl.Show(SV.未能连接服务器进行注册_请稍后再尝试重新连接);
                this.Close();
            });

        }



        /// <summary>
        /// Tab-selection guard: page 2 opens only once the account exists, every other page is
        /// locked after registration, and page 1 needs silently valid basic details before it shows
        /// teacher or student fields and a gender-coloured heading.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPageIndex == 2)
            {
                if (新注册的用户数据 != null)
                {
                    lbl说明.Text = SV.说明_丹朱号是您登录丹朱棋战队游戏的通行证_;
                    tb丹朱号.Text = 新注册的用户数据.丹朱号;
                }
                else
                    e.Cancel = true;
                return;
            }
            if (新注册的用户数据 != null)
            {
                e.Cancel = true;
                return;
            }
            if (e.TabPageIndex == 1 && !检查注册资料第一页合法性(false))
            {
                e.Cancel = true;
                return;
            }
            if (e.TabPageIndex == 1)
            {
                lbl联系资料Msg.Text = string.Format(IsTeacher ? SV.X老师的联系资料 : SV.X同学的联系资料, tb姓名.Text);
                if (IsTeacher)
                {
                    lbl所属棋院.Visible = cb所属棋院.Visible = false;
                    lbl棋力.Visible = cb棋力.Visible = true;
                }
                else
                {
                    lbl所属棋院.Visible = cb所属棋院.Visible = true;
                    lbl棋力.Visible = cb棋力.Visible = false;
                }

                lbl联系资料Msg.ForeColor = rb男.Checked ? Color.DarkGreen : Color.DarkViolet;
            }
        }

        /// <summary>
        /// Chooses the teacher or student wording and field set; it starts as false and nothing in
        /// this class sets it.
        /// </summary>
        bool IsTeacher;
        private void 刷新提示信息()
        {
            tbMsg.Text = SV.提示_你必须注册成功才能使用丹朱系列的游戏教学系统;
        }

        SrData So注册;

        /// <summary>
        /// Update repaints the form before any waiting. For 丹朱棋战队 the province and city are looked
        /// up by the server; setting the province text first selects that item and fills the city
        /// list, which setting the city text then needs. Otherwise the agent itself becomes the
        /// only, locked club and the location is fixed to the agent's.
        /// </summary>
        private void 获取并填入棋院和地区资料(Action callback)
        {
            Update();
            if (DzProduct.Agent.Is丹朱棋战队)
            {
                So注册.Query("qIP2地区", (PkElm rv) =>
                {
                    cb省份.Text = rv.Attr("省份");
                    cb城市.Text = rv.Attr("地区");
                    刷新所属棋院();
                    cb省份.TabStop = cb城市.TabStop = false;
                    Gbl.Call(callback);
                }, null);
            }
            else
            {
                cb所属棋院.Items.Clear();
                cb所属棋院.Items.Add(new 所属棋院Item { DzID = DzProduct.Agent.丹朱号, Name = DzProduct.Agent.Name });

                cb省份.Text = DzProduct.Agent.省份;             cb省份.Enabled = false;
                cb城市.Text = DzProduct.Agent.地区;             cb城市.Enabled = false;

                cb所属棋院.SelectedIndex = 0;             cb所属棋院.Enabled = false;

                Gbl.Call(callback);
            }
        }

        /// <summary>
        /// Combo item for a club; ToString gives the displayed name, DzID is what the registration
        /// packet sends.
        /// </summary>
        private class 所属棋院Item : IPacketData
        {
            public string DzID;
            public string Name;


            public override string ToString()
            {
                return Name;
            }


            public void GetFromPacket(PkElm rv)
            {
                DzID = rv.Attr("丹朱号");
                Name = rv.Attr("名称");
            }
        }

        /// <summary>
        /// Needs both province and city and only queries for 丹朱棋战队 agents; otherwise the current
        /// club list is left as it is.
        /// </summary>
        private void 刷新所属棋院()
        {
            if (cb省份.Text == "" || cb城市.Text == "" || !DzProduct.Agent.Is丹朱棋战队) return;
            So注册.Query地区棋院列表(cb省份.Text, cb城市.Text, rv =>
            {
                cb所属棋院.Items.Clear();
                // Every club whose 丹朱号 has three characters and parses above 200 is listed.
                // When none matches, the list stays empty.
                foreach (var item in rv.棋院List.Create<GsList<所属棋院Item>>().Where(i => i.DzID.Length == 3 && Parser.ToInt(i.DzID) > 200))
                    cb所属棋院.Items.Add(item);
                if (cb所属棋院.Items.Count > 0) cb所属棋院.SelectedIndex = 0;
                #region 当前地区没有棋院，则换成战队，允许用户选择，如果有棋院 名称才是 所属棋院
                // With one club (or none) the combo is locked and the label reads 所属战队; with two
                // or more the user may choose and it reads 所属棋院.
                if (cb所属棋院.Items.Count >= 2)
                {
                    cb所属棋院.Enabled = true;
                    lbl所属棋院.Text = "所属棋院";
                }
                else
                {
                    cb所属棋院.Enabled = false;
                    lbl所属棋院.Text = "所属战队";
                }
                #endregion
            }, null);
        }

        /// <summary>
        /// Rebuilds cities for the chosen province; a province unknown to AreaService leaves the
        /// city list empty.
        /// </summary>
        private void cb省份_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cb城市.Items.Clear();
            var item = AreaService.GetElement(cb省份.Text);
            if (item == null) return;
            foreach (GsElm element in item)
            {
                cb城市.Items.Add(element.Key);
            }
        }

        /// <summary>
        /// 可以处理 选择事件，也可以处理文本事件，如果用户反复修改，则正确
        /// </summary>
        private void cb省份城市_Validated(object sender, EventArgs e)
        {
            // Runs after the city box passes validation, so each edit, selected or typed,
            // re-queries the club list.
            刷新所属棋院();
        }


        /// <summary>
        /// Setting Text on a drop-down list only takes effect when a matching item exists; a year
        /// outside 1920 to last year leaves the year unchanged and month and day are skipped.
        /// </summary>
        public void Set生日(System.DateTime dt)
        {
            cbo年.Text = dt.Year.ToString();
            if (cbo年.Text != dt.Year.ToString()) return;
            cbo月.Text = dt.Month.ToString();
            cbo日.Text = dt.Day.ToString();
        }

        /// <summary>
        /// Keeps the day list equal to the days of the chosen month, e.g. 2001 and 2: DaysInMonth
        /// gives 28, so "29" to "31" are removed; switching to 3 appends them again in ascending
        /// order. int.Parse needs numeric month text, and the match needs day items to be plain
        /// number strings.
        /// </summary>
        private void cbo年月_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbo年.SelectedIndex <= 0) return;
            if (cbo月.SelectedIndex < 0) cbo月.SelectedIndex = 0;

            int days = DateTime.DaysInMonth(int.Parse(cbo年.Text), int.Parse(cbo月.Text));

            for (int d = 1; d <= 31; d++)
            {
                if (d <= days)
                {
                    if (!cbo日.Items.Contains(d.ToString()))
                        cbo日.Items.Add(d.ToString());
                }
                else
                {
                    if (cbo日.Items.Contains(d.ToString()))
                        cbo日.Items.Remove(d.ToString());
                }
            }

            // Removing the selected day can clear the selection, so the first day is chosen again.
            if (cbo日.SelectedIndex < 0) cbo日.SelectedIndex = 0;
        }

        private void btn我要注册一个账号_Click(object sender, System.EventArgs e)
        {

            // Messages are shown here, unlike the silent check used when switching tabs.
            if (!检查注册资料第一页合法性(true)) return;
            其他资料.Activate(true);
            lbl联系资料Msg.Text = string.Format(IsTeacher ? SV.X老师的联系资料 : SV.X同学的联系资料, tb姓名.Text);
        }
        private void btn返回_Click(object sender, EventArgs e)
        {

        }
        private void btn立即申请_Click(object sender, System.EventArgs e)
        {
            // Both pages are checked again because the user can edit page one after moving on.
            if (!检查注册资料第一页合法性(true)) return;
            if (!检查注册资料第二页合法性(true)) return;

            //形像 
            int i = Gbl.Rand(1, 7);
            // Photo and face use the same random number, so they form a pair, e.g. 3 gives "男形象03"
            // and "男脸部03正常".
            string name = (rb男.Checked ? "男" : "女") + "形象" + i.ToString("00");
            PhotoRK = new ResUploadByte(GblRes.FindElm((ResKey)("PlayerLogo." + name)).FullPath);
            PhotoRK.RKey = "PlayerLogo." + name;

            name = (rb男.Checked ? "男脸部" : "女脸部") + i.ToString("00") + "正常";
            FaceRK = new ResUploadByte(GblRes.FindElm((ResKey)("PlayerLogo." + name)).FullPath);
            FaceRK.RKey = "PlayerLogo." + name;

            // PhotoRK and FaceRK must be set before Run注册新账号, since the packet sends their Id
            // values.
            Page.Res.Load<ResBmpItem>((ResKey)PhotoRK.RKey, pb头像);

            tbMsg.Text = SV.正在通过网络注册用户_请稍候; tbMsg.Update();

            Run注册新账号();
        }

        private void Run注册新账号()
        {
            CreatePacket注册新账号(rv =>
            {
                PkElm 用户信息 = rv.AttrObj("o用户信息");

                string dzID = 用户信息.Attr("丹朱号");
                tb丹朱号.Text = dzID;

                UserInfo.PacketToAppData(用户信息);

                // The saved password is encrypted with the new 丹朱号 as key, under a per-user path.
                if (ch记住密码.Checked)
                {
                    PkElm pc = PkElm.CreateAsEmpty("PwCheck");
                    pc.Doc.AppPath = "Users\\" + dzID + "\\PwCheck";
                    pc.SetAttr("密码", Crypto2.EncryptToBase64(dzID, tb密码.Text));
                    AppData.SaveFile(pc);
                }

                // An ID longer than six characters is loaded as a student (e.g. an 11-digit phone
                // number); six or fewer as a teacher.
                if (dzID.Length > 6)
                    新注册的用户数据 = 用户信息.Create<StudentInfo>();
                else
                    新注册的用户数据 = 用户信息.Create<TeacherInfo>();

                // Compares with the box text as typed, not the normalized number used in
                // Check联系电话.
                if (dzID == tb联系电话.Text)
                    tbMsg.Text = SV.创建账号成功_系统已把你的手机号作为你的丹朱号分配给你;
                else if (dzID == tbQQ号码.Text)
                    tbMsg.Text = SV.创建账号成功_系统已把你的QQ号作为你的丹朱号分配给你;
                else
                    tbMsg.Text = SV.创建账号成功;

                // The avatar panel only opens after a successful reply.
                设定角色形象.Activate(true);
            });
        }

        private void CreatePacket注册新账号(Action<SrData.Pk注册新账号> callback)
        {
            PkElm pk;
            if (IsTeacher)
            {
                pk = PkElm.CreateAsEmpty("TeacherInfo");
                pk.SetBool("IsTeacher", true);
                pk.SetInt("i注册棋力", cb棋力.Value.Val);
                PkDoc.CreateAsEmpty("Misc");
            }
            else
            {
                pk = PkElm.CreateAsEmpty("StudentInfo");
                // Requires a selected club item; 检查注册资料第二页合法性 rejects an empty club text first.
                pk.SetAttr("所属棋院", ((所属棋院Item)cb所属棋院.SelectedItem).DzID);
            }
            pk.SetAttr("姓名", tb姓名.Text.Trim());
            pk.SetAttr("省份", cb省份.Text);
            pk.SetAttr("地区", cb城市.Text);
            pk.SetAttr("性别", rb男.Checked ? "男" : "女");
            pk.SetAttr("邮箱", tb电子邮箱.Text.Trim());
            pk.SetAttr("r照片", PhotoRK.Id);
            pk.SetAttr("r脸部", FaceRK.Id);
            pk.SetAttr("密码", tb密码.Text);

            PkElm 杂项 = PkElm.CreateAsEmpty("Misc");
            // An unparsable or out-of-range birthday is sent as default(DateTime).
            杂项.SetDateTime("d生日", Get生日());
            杂项.SetAttr("QQ", tbQQ号码.Text.Trim());
            杂项.SetAttr("电话", tb联系电话.Text.Trim());
            // The Misc packet is attached only when it has attributes.
            if (杂项.AttrCount > 0) pk.SetPacket("o杂项", 杂项);
            So注册.Query注册新账号(pk.Clone<SrData.Pk用户信息>(), callback, null);
        }

        /// <summary>
        /// Name must be 2 to 4 characters and the password 6 to 16; a password mismatch is reported
        /// before its length. Only name failures move focus.
        /// </summary>
        private bool 检查注册资料第一页合法性(bool showMsg)
        {
            if (string.IsNullOrEmpty(tb姓名.Text))
            {
                if (showMsg) Show(SV.请输入您的姓名);
                tb姓名.Focus(); return false;
            }
            if (tb姓名.Text.Length > 4)
            {
                if (showMsg) Show(SV.姓名不应该超过4个字符_请重新输入您的姓名);
                tb姓名.Focus(); return false;
            }
            if (tb姓名.Text.Length < 2)
            {
                if (showMsg) Show(SV.姓名不允许少于2个字符_请重新输入您的姓名);
                tb姓名.Focus(); return false;
            }
            if (! rb男.Checked && !rb女.Checked)
            {
                if (showMsg) Show(SV.请选择性别);
                return false;
            }
            if (tb密码.Text != tb密码确认.Text)
            {
                if (showMsg) Show(SV.密码与密码确认必须一致);
                return false;
            }
            if (tb密码.Text.Length < 6)
            {
                if (showMsg) Show(SV.密码长度至少6位);
                return false;
            }
            if (tb密码.Text.Length > 16)
            {
                if (showMsg) Show(SV.密码长度最多16位);
                return false;
            }

            return true;
        }

        private bool 检查注册资料第二页合法性(bool showMsg)
        {
            // Order matters: location, club, phone, then birthday; the first failure stops the
            // check.
            if (cb省份.Text == "" || cb城市.Text == "")
            {
                if (showMsg) Show(SV.请指定所在地中的项);
                return false;
            }
            if (cb所属棋院.Text == "")
            {
                if (showMsg) Show(SV.您必须输入所属棋院项);
                return false;
            }
            if (!Check联系电话(showMsg))
            {
                tb联系电话.Focus();
                return false;
            }
            if (!Check生日(showMsg))
            {
                return false;
            }
            return true;
        }

        private bool Check生日(bool showMsg)
        {
            DateTime dt = Get生日();

            return true;
        }

        private DateTime Get生日()
        {
            int year;
            // Any failed step returns default(DateTime) instead of throwing, e.g. year text "请选择"
            // fails TryParse. The day list is trimmed to the month's length by
            // cbo年月_SelectedIndexChanged.
            if (!Int32.TryParse(cbo年.Text, out year)) return default(DateTime);
            if (year < 1920 || year > 2020) return default(DateTime);
            int month;
            if (!Int32.TryParse(cbo月.Text, out month)) return default(DateTime);
            int day;
            if (!Int32.TryParse(cbo日.Text, out day)) return default(DateTime);

            return new DateTime(year, month, day);
        }


        private bool Check电子邮箱()
        {
            return true;
        }

        private bool CheckQQ号码()
        {
            return true;
        }

        private bool Check联系电话(bool showMsg)
        {
            // Spaces are removed before any check, so "010 1234 5678" is treated as "01012345678".
            string phoneNumber = tb联系电话.Text.Replace(" ", "");
            if (phoneNumber == "")
            {
                // Empty input fails silently in quiet mode; with messages, a Yes answer keeps the
                // user on the page and any other answer accepts an empty number.
                if (!showMsg) return false;

                if (Gbl.ShowYesNo(SV.你还没有输入联系电话_如果您现在没有填写您的联系电话号码_))
                    return false;
            }
            else
            {
                // Full-width digits and dash become ASCII so the later checks see one form, e.g.
                // "０１０－１２３４５６７８" becomes "010-12345678".
                phoneNumber = phoneNumber.Replace('０', '0')
                    .Replace('１', '1')
                    .Replace('２', '2')
                    .Replace('３', '3')
                    .Replace('４', '4');
                phoneNumber = phoneNumber.Replace('５', '5')
                    .Replace('６', '6')
                    .Replace('７', '7')
                    .Replace('８', '8')
                    .Replace('９', '9');
                phoneNumber = phoneNumber.Replace('－', '-');

                // char.IsDigit also accepts other Unicode decimal digits, which then reach the
                // length checks.
                foreach (char c in phoneNumber)
                    if (!char.IsDigit(c) && c != '-')
                    {
                        Show(SV.电话号码无法识别_我们建议您填写手机号码_);
                        return false;
                    }

                int index = phoneNumber.IndexOf('-');
                if (index >= 0)    //带分隔符 区号[2-4] - 电话号码[7-8]  
                {
                    // With a dash: leading 0, area code of 3 or 4 characters before it, total 11
                    // to 13, e.g. "010-12345678" has the dash at 3 and length 12.
                    if (phoneNumber[0] != '0' || index < 3 || index > 4 || phoneNumber.Length < 11 || phoneNumber.Length > 13)
                    {
                        if (showMsg) Show(SV.电话号码无法识别_您可能没有输入正确的地区区号_);
                        return false;
                    }
                }
                else
                {
                    // Without a dash it must be a mobile number: leading 1 and exactly 11
                    // characters.
                    if (phoneNumber[0] != '1' || phoneNumber.Length != 11)
                    {
                        if (showMsg) Show(SV.手机号码无法识别_您可能没有输入正确的地区区号_);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The current avatar pair; set by btn立即申请_Click and replaced when the picker returns
        /// built-in images.
        /// </summary>
        private ResUploadByte FaceRK, PhotoRK;

        private void btn更换头像_Click(object sender, EventArgs e)
        {
            SelectPhotoForm spForm = new SelectPhotoForm(新注册的用户数据.IsMale);
            ResElm me = GblRes.FindElm((ResKey)PhotoRK.RKey);
            // Uses only the last character of the element name as a 1-based number, e.g. a name
            // ending in "03" selects index 2.
            int index = int.Parse(me.Name.Substring(me.Name.Length - 1)) - 1;
            spForm.Lv.SelectedIndices.Add(index);

            if (spForm.ShowDialog(this) != DialogResult.OK) return;

            // Custom image bytes are uploaded as PNG; the face is cropped only when the editor
            // runs and returns OK.
            if (spForm.PhotoRK.字节内容 != null)
            {
                Bitmap photo = BmpHelper.Bytes2Bitmap(spForm.PhotoRK.字节内容), face = null;
                if (WjProduct.Is成才系列)               
                {
                    EditFaceForm ef = new EditFaceForm(新注册的用户数据.IsMale, photo);
                    if (ef.ShowDialog() == DialogResult.OK)
                        face = ef.bmpPhoto最终区域;
                }
                tbMsg.Text = SV.正在上传自定义形像;
                byte[] photoBytes = BmpHelper.Bitmap2Bytes(photo);
                ResUploadByte photoRk = new ResUploadByte(Res8.Type.Png图像, photoBytes), faceRk = null;
                if (face != null)
                {
                    byte[] faceBytes = BmpHelper.Bitmap2Bytes(face);
                    faceRk = new ResUploadByte(Res8.Type.Png图像, faceBytes);
                }

                So注册.Query修改用户头像(新注册的用户数据.丹朱号, photoRk, faceRk, rv =>
                {
                    pb头像.Image = photo;
                    新注册的用户数据.r形象 = rv.用户信息.照片;
                    // Without a new face, the face stays the one from registration.
                    新注册的用户数据.r脸部 = face == null ? (ResKey)FaceRK.RKey : rv.用户信息.脸部;

                    UserInfo.PacketToAppData(rv.AttrObj("o用户信息"));

                    tbMsg.Text = SV.上传自定义形像成功;
                }, null);
            }
            else
            {
                // The same built-in pair as now needs no request.
                if ((object)PhotoRK == (object)spForm.PhotoRK) return;
                PhotoRK = spForm.PhotoRK;
                FaceRK = spForm.FaceRK;
                tbMsg.Text = SV.正在请求更换形像;

                So注册.Query修改用户头像(新注册的用户数据.丹朱号, PhotoRK, FaceRK, rv =>
                {
                    Page.Res.Load<ResBmpItem>((ResKey)PhotoRK.RKey, pb头像);
                    新注册的用户数据.r形象 = (ResKey)PhotoRK.RKey;
                    新注册的用户数据.r脸部 = (ResKey)FaceRK.RKey;
                    tbMsg.Text = SV.上传自定义形像成功;
                }, null);
            }
        }

        private void btn完成_Click(object sender, EventArgs e)
        {
            // Closes the modal dialog with OK; the button already has DialogResult OK from the
            // designer.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
