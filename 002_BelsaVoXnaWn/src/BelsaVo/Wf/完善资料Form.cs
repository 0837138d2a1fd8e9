/*
 * Collects a user's name, birthday and phone number, checks them on the client, and sends them to
 * the server through an SrData connection. The connection is opened in OnLoad; if it fails, a
 * message is shown and the form closes. After the server accepts the data, the returned user info
 * is copied into User.Info and the app data, the player's 完善资料 step runs, and the form closes.
 * When the form closes without that success while the player is expired, an expiry notice is
 * created.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
using System.Drawing.Drawing2D;
using BelsaVo.Wf;
namespace BelsaVo.Wf {
    public partial class 完善资料Form : Form
    {
        public HumanUserInfo 新注册的用户数据;
        public Canvas canvas { get; private set; }
        /// <summary>
        /// Created in OnLoad and closed when the form closes; CreatePacket验证资料 relies on it already
        /// existing.
        /// </summary>
        SrData So修改;

        void Show(string msg) { Gbl.Show(this, msg); }
        public 完善资料Form(Canvas c)
            : base()
        {
            InitializeComponent();

            this.canvas = c;

            this.Page.MessageUI = this.tbMsg;
            // Year items are ints, newest first: in 2025 the list runs from 2024 (index 0) down to
            // 1920.
            for (var i = DateTime.Today.Year - 1; i >= 1920; i--)
                this.cbo年.Items.Add(i);
            this.cbo年.SelectedIndex = 0;

            this.tb联系电话.Text = User.Info.电话;
            this.tb姓名.Text = User.Info.Name;

            // Year and month are set before day because each change runs
            // cbo年月_SelectedIndexChanged, which can grow the day list. For a birthday of
            // 1990-01-31, "29" to "31" are added first, so day index 30 exists.
            this.cbo年.SelectedItem = User.Info.生日.Year;
            this.cbo月.SelectedIndex = User.Info.生日.Month - 1;
            this.cbo日.SelectedIndex = User.Info.生日.Day - 1;

            this.FormClosed += new FormClosedEventHandler(完善资料Form_FormClosed);
        }
        bool Is验证成功;
        private void 完善资料Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This also runs after a failed connection closes the form, because Is验证成功 is still
            // false then.
            if (!this.Is验证成功 && WnData.Player.Is已过期)
            {
                到期Dialog.创建到期通知();
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.So修改 = new SrData(this.Page);
            // On success, the connection is set to close when the form closes. On failure, a
            // message is shown and the form closes.
            this.So修改.ConnectCore(() =>
                this.FormClosed += (a, b) => this.So修改.Close(),
                () => { Gbl.Show(SV.未能连接服务器进行验证_请稍后再尝试重新连接); this.Close(); });
        }

        /// <summary>
        /// 检测手机号码的有效性
        /// </summary>
        /// <param name="showMsg">为真时报错误时弹出信息框</param>
        /// <returns>真为成功</returns>
        bool Check联系电话(bool showMsg)
        {
            // Spaces are removed, then full-width digits and the full-width dash are mapped to
            // ASCII before the format checks.
            var ph = this.tb联系电话.Text.Replace(" ", "");
            if (ph.Length == 0)
            {
                if (showMsg) this.Show(SV.你还没有输入联系电话_未能成功完成验证);
                return false;
            }
            ph = ph.Replace('０', '0')
                   .Replace('１', '1')
                   .Replace('２', '2')
                   .Replace('３', '3')
                   .Replace('４', '4');
            ph = ph.Replace('５', '5')
                   .Replace('６', '6')
                   .Replace('７', '7')
                   .Replace('８', '8')
                   .Replace('９', '9');
            ph = ph.Replace('－', '-');
            // Any character other than a digit or '-' rejects the number.
            foreach (var ch in ph)
                if (!char.IsDigit(ch) && ch != '-')
                {
                    this.Show(SV.电话号码无法识别_我们建议您填写手机号码_);
                    return false;
                }

            // A landline must start with 0, have its dash at index 3 or 4, and be 11 to 13
            // characters long; "010-12345678" passes. A number with no dash must be 11 digits
            // starting with 1, e.g. "13800000000".
            var idx = ph.IndexOf('-');
            if (idx >= 0)
            {
                if (ph[0] != '0' || idx < 3 || idx > 4 || ph.Length < 11 || ph.Length > 13)
                {
                    if (showMsg)
                        this.Show(SV.电话号码无法识别_您可能没有输入正确的地区区号_);
                    return false;
                }
            }
            else
            {
                if (ph[0] != '1' || ph.Length != 11)
                {
                    if (showMsg)
                        this.Show(SV.手机号码无法识别_您可能没有输入正确的地区区号_);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 验证姓名 正则表达式
        /// </summary>
        /// <param name="hm"></param>
        /// <returns></returns>
        bool Check姓名(string hm)
        {
            // The pattern allows zero or more CJK ideographs, so an empty name matches; the length
            // checks in btn立即申请_Click reject it first.
            string pattern = "^[\u4e00-\u9fa5]{0,}$";//只匹配中文的名字
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
            return regex.IsMatch(hm);
        }
        /// <summary>
        /// 验证QQ号码 正则表达式
        /// </summary>
        /// <param name="hm"></param>
        /// <returns></returns>
        bool CheckQQ号码(string hm)
        {
            string pattern = @"^\d{5,10}$";
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
            return regex.IsMatch(hm);
        }
        public void Set生日(DateTime dt)
        {
            // The year combo is a DropDownList, so the text is only accepted if that year is in
            // the list; month and day are set only then.
            this.cbo年.Text = dt.Year.ToString();
            if (this.cbo年.Text == dt.Year.ToString())
            {
                this.cbo月.Text = dt.Month.ToString();
                this.cbo日.Text = dt.Day.ToString();
            }
        }

        private void cbo年月_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing while no year or the first listed year is selected.
            if (this.cbo年.SelectedIndex <= 0) return;
            if (this.cbo月.SelectedIndex < 0)
                this.cbo月.SelectedIndex = 0;
            // For example, 2000 and February give 29 days, so "29" is added if missing and "30"
            // and "31" are removed.
            var dc = DateTime.DaysInMonth(
                int.Parse(this.cbo年.Text),
                int.Parse(this.cbo月.Text));
            for (var i = 1; i <= 31; i++)
            {
                if (i <= dc)
                {
                    if (!this.cbo日.Items.Contains(i.ToString()))
                        this.cbo日.Items.Add(i.ToString());
                }
                else
                {
                    if (this.cbo日.Items.Contains(i.ToString()))
                        this.cbo日.Items.Remove(i.ToString());
                }
            }
            // If no day is selected after the list changes, the first day is chosen.
            if (this.cbo日.SelectedIndex < 0)
                this.cbo日.SelectedIndex = 0;
        }

        private void btn立即申请_Click(object sender, EventArgs e)
        {
            // The length limits (2 to 4) use the untrimmed text; the Chinese-only check uses the
            // trimmed text.
            if (this.tb姓名.Text.Length > 4)
            {
                this.Show(SV.姓名不应该超过4个字符_请重新输入您的姓名);
                this.tb姓名.Focus(); return;
            }
            if (this.tb姓名.Text.Length < 2)
            {
                this.Show(SV.姓名不允许少于2个字符_请重新输入您的姓名);
                this.tb姓名.Focus(); return;
            }
            if (!this.Check姓名(this.tb姓名.Text.Trim()))
            {
                this.Show(SV.姓名只能使用中文字符_请重新输入您的姓名);
                this.tb姓名.Focus(); return;
            }


            if (!this.Check生日(true)) return;
            if (!this.Check联系电话(true))
            {
                this.tb联系电话.Focus();
                return;
            }

            // Update repaints the message box so the text shows before the request is sent.
            this.tbMsg.Text = SV.正在验证资料_请稍候;
            this.tbMsg.Update();
            // The callback runs only when the server replies. It disables the button and copies
            // the returned info. It sets Is验证成功 before Close, so the FormClosed handler skips the
            // expiry notice.
            this.CreatePacket验证资料(rv =>
            {
                this.tbMsg.Text = SV.资料验证成功_正在准备派发礼包;
                this.tbMsg.Update();
                this.btn立即验证.Enabled = false;

                User.Info.GetFromPacket(rv.用户信息);
                UserInfo.PacketToAppData(rv.用户信息);

                WnData.Player.Run完善资料(null, null);
                this.Is验证成功 = true;
                this.Close();
            });
        }
        /// <summary>
        /// 检查生日：目前只读取当前填写的生日，总是视为有效
        /// </summary>
        /// <param name="showMsg">为真时报错误时弹出信息框</param>
        /// <returns>真为成功</returns>
        bool Check生日(bool showMsg)
        {
            // Only reads the birthday; it never fails.
            var dt = this.Get生日();
            return true;
        }
        /// <summary>
        /// 取得当前填写的生日
        /// </summary>
        /// <returns>没有填写时返回DateTime.MinValue</returns>
        DateTime Get生日()
        {
            int y;
            // Returns DateTime.MinValue if the year, month or day is not a number, or the year is
            // outside 1920 to 2020.
            if (!int.TryParse(this.cbo年.Text, out y)) return DateTime.MinValue;
            if (y < 1920 || y > 2020) return DateTime.MinValue;
            int m;
            if (!int.TryParse(this.cbo月.Text, out m)) return DateTime.MinValue;
            int d;
            if (!int.TryParse(this.cbo日.Text, out d)) return DateTime.MinValue;
            return new DateTime(y, m, d);
        }
        /// <summary>
        /// 根据填写的资料向服务器提交修改用户资料的请求，完成后调用callback。
        /// </summary>
        void CreatePacket验证资料(Action<SrData.Pk修改用户资料> callback)
        {
            // Only the name, birthday and phone come from the form; the other fields are sent
            // unchanged from User.Info.
            this.So修改.Query修改用户资料(
            User.DzID,
            this.tb姓名.Text.Trim(),
            User.Info.省份,
            User.Info.地区,
            User.Info.Sexual,
            this.Get生日(),
            User.Info.邮箱,
            User.Info.QQ,
            this.tb联系电话.Text.Trim(),
            callback,
            null);
        }
    }
}
