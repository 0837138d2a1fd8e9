/*
 * Holds the user-facing text for start-up, login, network errors and feedback as read-only
 * properties. Each getter returns a constant, so every read yields the same string and nothing can
 * change it at run time. Callers show most of them as they are; the two that contain {0} must go
 * through string.Format first.
 */
namespace BelsaVo
{
    /// <summary>
    /// 提供字符串数据的静态类（程序启动、登录与问题反馈的提示文字）。含 {0} 的字符串用 string.Format 填入。
    /// </summary>
    public static class SU
    {
        /// <summary>
        /// {0} stands first, so the value passed to string.Format is placed directly before 程序已运行.
        /// </summary>
        public static string X程序已运行 { get { return "{0}程序已运行"; } }
        public static string 请重新启动程序 { get { return "请重新启动程序"; } }
        public static string 专用 { get { return "专用"; } }
        public static string 试用版 { get { return "试用版"; } }
        public static string 请输入登录的账号_账号可以是丹朱号或者注册时使用的电子邮箱 { get { return "请输入登录的账号，账号可以是丹朱号或者注册时使用的电子邮箱"; } }
        public static string 请输入密码_密码长度至少6位 { get { return "请输入密码，密码长度至少6位"; } }
        public static string 正在进行登录验证 { get { return "正在进行登录验证"; } }
        public static string 正在连接游戏平台 { get { return "正在连接游戏平台"; } }
        public static string 正在启动围棋教室 { get { return "正在启动围棋教室"; } }
        public static string 正在启动游戏 { get { return "正在启动游戏"; } }
        /// <summary>
        /// {0} receives the player shown in the confirmation question.
        /// </summary>
        public static string 确认在本机中清除玩家X的信息吗 { get { return "确认在本机中清除玩家{0}的信息吗？"; } }
        public static string 提示_请输入丹朱号和密码_或点击注册账号按钮进行注册 { get { return "提示：请输入丹朱号和密码，或点击注册账号按钮进行注册"; } }
        public static string 提示_请输入丹朱号和密码_或从列表中选择一个账号进行游戏 { get { return "提示：请输入丹朱号和密码，或从列表中选择一个账号进行游戏"; } }
        public static string 提示_请输入登录游戏的密码_然后点击开始游戏按钮进行游戏 { get { return "提示：请输入登录游戏的密码，然后点击开始游戏按钮进行游戏"; } }
        public static string 提示_充值卡密码后_请点击开始游戏按钮登录认证才能开始游戏 { get { return "提示：充值卡密码后，请点击开始游戏按钮登录认证才能开始游戏"; } }
        public static string 提示_确认密码后_请点击开始游戏按钮登录认证才能开始游戏 { get { return "提示：确认密码后，请点击开始游戏按钮登录认证才能开始游戏"; } }
        /// <summary>
        /// Comes in two forms, with and without the retry question, so the same network failure can
        /// be shown either as a yes/no prompt or as a plain notice.
        /// </summary>
        public static string 由于网络的原因_目前无法提交数据_需要重试提交数据吗 { get { return "由于网络的原因，目前无法提交数据，需要重试提交数据吗？"; } }
        public static string 由于网络的原因_目前无法提交数据 { get { return "由于网络的原因，目前无法提交数据"; } }
        public static string 点击这里进行软件使用意见和问题反馈 { get { return "点击这里进行软件使用意见和问题反馈"; } }
        public static string 丹朱软件问题反馈 { get { return "丹朱软件问题反馈"; } }
        public static string 目前无法通过网络提交您的建议_请确认网络正常后再重试 { get { return "目前无法通过网络提交您的建议，请确认网络正常后再重试"; } }
        public static string 丹朱产品故障排除和支持 { get { return "丹朱产品故障排除和支持"; } }
        public static string 您的建议已成功提交_感谢您对高星软件产品的支持_ { get { return "您的建议已成功提交，感谢您对高星软件产品的支持！"; } }
        public static string 服务器忙_目前无法提交您的建议_请稍后重试 { get { return "服务器忙，目前无法提交您的建议，请稍后重试"; } }
    }
}
