/*
 * Supplies user-interface text as static read-only properties. Many getters check
 * CurrentCulture.Name on every access and return simplified characters only when it is exactly
 * "zh-CN", otherwise traditional characters, so a culture change takes effect on the next read.
 * The rest return one fixed text for every culture. Texts containing {0} are composite-format
 * templates for string.Format, and \r\n marks line breaks.
 */
using System.Globalization;
using System.Windows.Forms;

namespace BelsaVo
{
    /// <summary>
    /// 提供字符串数据的静态类
    /// </summary>
    public static class SV
    {
        /// <summary>
        /// Fixed text because the character is the same in both scripts; 是, 否, 精英 and 英雄 below
        /// follow the same rule.
        /// </summary>
        public static string 人 { get { return "人"; } }
        /// <summary>
        /// Any culture other than "zh-CN", including "zh-SG" or "en-US", gets the traditional form.
        /// </summary>
        public static string _无 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "(无)"; } else { return "(無)"; } } }


        public static string 网络 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "网络"; } else { return "網路"; } } }
        public static string 不支持高性能计数器 {
            get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "不支持高性能计数器"; } else { return "不支持高性能計數器"; } }
        }

        public static string 请从列表选择一个值 {
            get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "请从列表选择一个值"; } else { return "請從列表選擇一個值"; } }
        }


        public static string 折叠所有节点 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "折叠所有节点"; } else { return "折疊所有節點"; } } }
        public static string 展开所有节点 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "展开所有节点"; } else { return "展開所有節點"; } } }
        public static string 折叠节点 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "折叠节点"; } else { return "折疊節點"; } } }
        public static string 展开节点 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "展开节点"; } else { return "展開節點"; } } }
        public static string 内部测试版本 {
            get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "内部测试版本"; } else { return "內部測試版本"; } }
        }

        /// <summary>
        /// These two return fixed uppercase English text for every culture.
        /// </summary>
        public static string 系统语音_MICROSOFT_SIMPLIFIED_CHINESE { get { return "MICROSOFT SIMPLIFIED CHINESE"; } }
        public static string 系统语音_MICROSOFT_LILI { get { return "MICROSOFT LILI"; } }
        /// <summary>
        /// {0} takes the count, so string.Format with 3 gives "丢失的资源数：3" under zh-CN.
        /// </summary>
        public static string 丢失的资源数X { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "丢失的资源数：{0}"; } else { return "丟失的資源數：{0}"; }
                                                                    } }
        public static string 是 { get { return "是"; } }
        public static string 否 { get { return "否"; } }
        public static string 正在装载数据 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在装载数据......"; } else { return "正在裝載數據......"; } } }
        public static string 正在更新数据 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在更新数据......"; } else { return "正在更新數據......"; } } }
        public static string 正在连接数据服务器 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在连接数据服务器..."; } else { return "正在連接數據服務器..."; }
        } }
        public static string 你的显示设备存储容量不足_一些动画效果可能无法正常显示 { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "你的显示设备存储容量不足，一些动画效果可能无法正常显示。"; } else { return "你的顯示設備存儲容量不足，一些動畫效果可能無法正常顯示。"; } } }

        /// <summary>
        /// {0} comes after a blank line, so the inserted detail text appears as a separate
        /// paragraph below the message.
        /// </summary>
        public static string 无法初始化声音设备_你的系统可能不支持声音播放_X { get { if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "无法初始化声音设备！你的系统可能不支持声音播放。\r\n\r\n{0}"; } else { return "無法初始化聲音設備！你的系統可能不支持聲音播放。\r\n\r\n{0}"; }
                
        } }
        public static string 正在下载更新包_请稍侯 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在下载更新包，请稍侯....."; } else { return "正在下載更新包，請稍侯....."; }
        } }
        public static string 是否下载更新包 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "是否下载更新包？"; } else { return "是否下載更新包？"; }
        } }
        
        /// <summary>
        /// The product name and the words for an available update sit on two lines, split by \r\n.
        /// </summary>
        public static string 丹朱软件可用更新 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "丹朱软件\r\n可用更新"; } else { return "丹朱軟件\r\n可用更新"; } } }
        public static string 点击这里进行软件更新升级 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN")
            {
                return "点击这里进行软件更新升级";
            }
            else { return "點擊這里進行軟件更新升級"; }
        } }


        

        public static string 网络传输超时_你可以继续等待_ { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "网络传输超时，你可以继续等待，也可以选择终止，并在稍后网络稳定时重新尝试。"; } else { return "網路傳輸超時，你可以繼續等待，也可以選擇終止，並在稍後網路穩定時重新嘗試。"; }
        } }
        public static string 网络传输缓慢_建议继续等待 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "网络传输缓慢，建议继续等待......"; } else { return "網路傳輸緩慢，建議繼續等待......"; }
        } }
        public static string 正在通过网络X { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在通过网络{0}..."; } else { return "正在通過網路{0}..."; }
        } }

        /// <summary>
        /// {0} sits right before 信息, so the inserted text names the kind of information being
        /// requested. The advice to retry later follows on a new line.
        /// </summary>
        public static string 也许因为网络的原因_目前无法连接服务器请求X信息_ { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "也许因为网络的原因，目前无法连接服务器请求{0}信息。\r\n我们建议您稍后再尝试。"; } else { return "也許因為網路的原因，目前無法連接服務器請求{0}信息。\r\n我們建議您稍後再嘗試。"; }
        } }

        /// <summary>
        /// The percent sign is literal text after {0}, so the caller passes a bare number: 45 gives
        /// "正在下载资源...45%" under zh-CN.
        /// </summary>
        public static string 正在下载资源X百分比 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在下载资源...{0}%"; } else { return "正在下載資源...{0}%"; }
        } }
        /// <summary>
        /// Both branches return identical text because these characters match in both scripts.
        /// </summary>
        public static string 已连接成功 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "已连接成功。"; } else { return "已連接成功。"; }
        } }
        public static string 由于网络的原因_您目前未能通过网络连接到服务器_请稍后再重试 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "由于网络的原因，您目前未能通过网络连接到服务器，请稍后再重试。"; } else { return "由於網路的原因，您目前未能通過網路連接到服務器，請稍後再重試。"; }
        } }
        public static string 正在连接服务 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "正在连接服务......"; } else { return "正在連接服務......"; }
        } }

        /// <summary>
        /// Level names from 启蒙 up to 专业 use the same culture switch, except the two whose
        /// characters do not differ.
        /// </summary>
        public static string 启蒙 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "启蒙"; } else { return "啟蒙"; }
        } }
        public static string 入门 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "入门"; } else { return "入門"; }
        } }
        public static string 初级 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "初级"; } else { return "初級"; }
        } }
        public static string 中级 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "中级"; } else { return "中級"; }
        } }
        public static string 高级 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "高级"; } else { return "高級"; }
        } }
        public static string 精英 { get { return "精英"; } }
        public static string 英雄 { get { return "英雄"; } }
        public static string 豪杰 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "豪杰"; } else { return "豪傑"; }
        } }
        public static string 专业 { get {
            if (CultureInfo.CurrentCulture.Name == "zh-CN") { return "专业"; } else { return "專業"; }
        } }

        

        /// <summary>
        /// From here to the end of the class every property returns simplified text for every
        /// culture, with no zh-CN check.
        /// </summary>
        public static string 未能连接服务器进行注册_请稍后再尝试重新连接 { get { return "未能连接服务器进行注册，请稍后再尝试重新连接。"; } }
        public static string 注册游戏账号的通行证_丹朱号 { get { return "注册游戏账号的通行证 - 丹朱号"; } }

        /// <summary>
        /// Two literals are joined with a line break after the first sentence, and the second ends
        /// with a colon.
        /// </summary>
        public static string 说明_丹朱号是您登录丹朱棋战队游戏的通行证_
        { get { return "说明：丹朱号是您登录丹朱棋战队游戏的通行证。\r\n" +
                                "本页面将帮助您设定一个在游戏中的形像："; } }
        /// <summary>
        /// {0} goes before the title word, so formatting with a name gives the heading for that
        /// person's contact details. The next property does the same.
        /// </summary>
        public static string X老师的联系资料 { get { return "{0}老师的联系资料："; } }
        public static string X同学的联系资料 { get { return "{0}同学的联系资料："; } }
        public static string 提示_你必须注册成功才能使用丹朱系列的游戏教学系统 { get { return "提示：你必须注册成功才能使用丹朱系列的游戏教学系统。"; } }
        public static string 我要注册一个老师账号 { get { return "我要注册一个老师账号"; } }

        public static string 正在通过网络注册用户_请稍候 { get { return "正在通过网络注册用户，请稍候......"; } }

        public static string 创建账号成功_系统已把你的手机号作为你的丹朱号分配给你 { get { return "创建账号成功！系统已把你的手机号作为你的丹朱号分配给你。"; } }
        public static string 创建账号成功_系统已把你的QQ号作为你的丹朱号分配给你 { get { return "创建账号成功！系统已把你的QQ号作为你的丹朱号分配给你。"; } }

        public static string 创建账号成功 { get { return "创建账号成功！"; } }

        public static string 请输入您的姓名 { get { return "请输入您的姓名。"; } }
        /// <summary>
        /// The limits 8, 4 and 2 exist here only inside message text; nothing in this class checks
        /// a name.
        /// </summary>
        public static string 姓名不应该超过8个字符_请重新输入您的姓名{ get { return "姓名不应该超过8个字符，请重新输入您的姓名。"; } }
        public static string 姓名不应该超过4个字符_请重新输入您的姓名 { get { return "姓名不应该超过4个字符，请重新输入您的姓名。"; } }
        public static string 姓名不允许少于2个字符_请重新输入您的姓名 { get { return "姓名不允许少于2个字符，请重新输入您的姓名。"; } }
        public static string 姓名只能使用中文字符_请重新输入您的姓名 { get { return "姓名只能使用中文字符，请重新输入您的姓名。"; } }

        

        public static string 请选择性别 { get { return "请选择性别。"; } }
        public static string 密码与密码确认必须一致 { get { return "密码与密码确认必须一致。"; } }
        /// <summary>
        /// The password limits of 6 and 16 are likewise message text only.
        /// </summary>
        public static string 密码长度至少6位 { get { return "密码长度至少6位。"; } }
        public static string 密码长度最多16位 { get { return "密码长度最多16位。"; } }
        /// <summary>
        /// Returns the same text as 您必须输入所属棋院项 below, so both names show one message.
        /// </summary>
        public static string 请指定所在地中的项 { get { return "您必须输入“所属棋院”项。"; } }
        public static string 您必须输入所属棋院项 { get { return "您必须输入“所属棋院”项。"; } }
        /// <summary>
        /// Paragraphs are separated by blank lines, and the text ends with a yes-or-no question.
        /// </summary>
        public static string 您还没有填写您的出生日期_如果您现在正确填写您的出生日期_ { get { return "您还没有填写您的出生日期！\r\n\r\n如果您现在正确填写您的出生日期，在以后的网络对弈练习中，\r\n我们将可以为您安排合适的对手进行对弈。\r\n\r\n现在要填写您的生日吗？"; } }
        public static string 你还没有输入联系电话_如果您现在没有填写您的联系电话号码_ { get { return "你还没有输入联系电话！\r\n\r\n如果您现在没有填写您的联系电话号码，\r\n您将无法收到“棋战队”定期更新的信息。\r\n我们建议您填写手机号码，以便我们的信息\r\n能通过短信的方式送达您的手机。\r\n\r\n需要重新填写您的联系电话吗？"; } }


        public static string 电话号码无法识别_我们建议您填写手机号码_ { get { return "电话号码无法识别！\r\n\r\n我们建议您填写手机号码，以便我们的信息\r\n能通过短信的方式送达您的手机。"; } }
        /// <summary>
        /// Differs from the property above only by the added sentence about the area code on the
        /// first line.
        /// </summary>
        public static string 电话号码无法识别_您可能没有输入正确的地区区号_ { get { return "电话号码无法识别！您可能没有输入正确的地区区号。\r\n\r\n我们建议您填写手机号码，以便我们的信息\r\n能通过短信的方式送达您的手机。"; } }


        public static string 手机号码无法识别_您可能没有输入正确的地区区号_ { get { return "手机号码无法识别！您可能没有输入正确的地区区号。\r\n\r\n我们建议您填写手机号码，以便我们的信息\r\n能通过短信的方式送达您的手机。"; } }


        public static string 正在上传自定义形像 { get { return "正在上传自定义形像......"; } }
        public static string 上传自定义形像成功 { get { return "上传自定义形像成功！"; } }
        public static string 正在请求更换形像 { get { return "正在请求更换形像......"; } }
        public static string 未能连接服务器进行验证_请稍后再尝试重新连接 { get { return "未能连接服务器进行验证，请稍后再尝试重新连接。"; } }
        public static string 你还没有输入联系电话_未能成功完成验证 { get { return "你还没有输入联系电话，未能成功完成验证。"; } }
        public static string 正在验证资料_请稍候 { get { return "正在验证资料，请稍候......"; } }
        public static string 资料验证成功_正在准备派发礼包 { get { return "资料验证成功，正在准备派发礼包......"; } }
        

    }
}
