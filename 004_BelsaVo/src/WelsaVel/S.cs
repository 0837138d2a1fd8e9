/*
 * Supplies the user-facing texts of an installation and update wizard as static read-only
 * properties. Most getters read CultureInfo.CurrentCulture.Name on every call and return the
 * simplified-script form only when it is exactly zh-CN; every other culture, zh-TW, zh-SG or en-US
 * alike, gets the traditional form. A few properties return one fixed text for every culture.
 * Texts with {0} or {1} are composite format strings for string.Format, and some begin or end with
 * \r\n so they can be joined into longer messages.
 */
using System.Globalization;

namespace BelsaVo.WelsaVel
{
    static public class S
    {
        /// <summary>
        /// Fixed text, the same for every culture.
        /// </summary>
        static public string 公司 { get { return "BelsaVo"; } }
        /// <summary>
        /// Format string with a single {0} slot and no culture check, so traditional-script users
        /// see this same text.
        /// </summary>
        static public string X安装完成 { get { return "“{0}”安装完成"; } }
        /// <summary>
        /// Two lines joined by \r\n; {0} sits on the first.
        /// </summary>
        static public string X已成功安装
        {
            get
            {
                // CurrentCulture is the formatting culture, not CurrentUICulture, so regional
                // settings rather than the display language choose the script.
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "“{0}”已成功安装。\r\n单击【完成】按钮关闭安装向导。";
                else return "“{0}”已成功安裝。\r\n單擊【完成】按鈕關閉安裝向導。";
            }
        }
        /// <summary>
        /// No culture check; {0} is followed by a space and the fixed suffix.
        /// </summary>
        static public string X更新程序 { get { return "{0} 更新程序"; } }
        static public string 下载失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "下载失败";
                else return "下載失敗";
            }
        }
        static public string 下载完成_开始安装XNA
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "下载完成\r\n开始安装 Microsoft XNA Framework Redistributable 4.0……";
                else return "下載完成\r\n開始安裝 Microsoft XNA Framework Redistributable 4.0……";
            }
        }
        /// <summary>
        /// The {0} slot is on the first line; the text asks whether to retry, and its second line
        /// names the cancel button.
        /// </summary>
        static public string 从网络下载资源X失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "从网络下载资源 {0} 失败，是否重试？\r\n点击“取消”按钮将退出安装！";
                else return "從網路下載資源 {0} 失敗，是否重試？\r\n點擊“取消”按鈕將退出安裝！";
            }
        }
        static public string 从网络下载资源失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "从网络下载资源失败，安装不成功";
                else return "從網路下載資源失敗，安裝不成功";
            }
        }
        static public string 保存资源失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "保存资源失败";
                else return "保存資源失敗";
            }
        }
        /// <summary>
        /// The {0} slot starts after \r\n, so the filled-in detail stands on its own line.
        /// </summary>
        static public string 创建卸载信息失败X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "创建卸载信息失败：\r\n{0}";
                else return "創建卸載信息失敗：\r\n{0}";
            }
        }
        static public string 创建卸载方式
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "创建卸载方式......";
                else return "創建卸載方式......";
            }
        }
        /// <summary>
        /// One {0} slot on the second line, followed by text naming both the retry and the cancel
        /// button.
        /// </summary>
        static public string 创建安装目录发生以下错误X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "创建安装目录发生以下错误：\r\n{0}，点击“重试”将重新尝试，点击“取消”将中止程序安装。";
                else return "創建安裝目錄發生以下錯誤：\r\n{0}，點擊“重試”將重新嘗試，點擊“取消”將中止程序安裝。";
            }
        }
        static public string 创建快捷方式
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "创建快捷方式......";
                else return "創建快捷方式......";
            }
        }
        /// <summary>
        /// Unlike the other names ending in X it has no {0} slot and ends with \r\n, so arguments
        /// passed to string.Format with it do not show.
        /// </summary>
        static public string 创建快捷方式失败X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "创建快捷方式失败：\r\n";
                else return "創建快捷方式失敗：\r\n";
            }
        }
        /// <summary>
        /// Same layout as 创建安装目录发生以下错误X: the detail is on the second line, then the retry and
        /// cancel wording.
        /// </summary>
        static public string 复制文件发生以下错误X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "复制文件发生以下错误：\r\n{0}，点击“重试”将重新尝试，点击“取消”将中止程序安装。";
                else return "復制文件發生以下錯誤：\r\n{0}，點擊“重試”將重新嘗試，點擊“取消”將中止程序安裝。";
            }
        }
        static public string 安装向导
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装向导";
                else return "安裝向導";
            }
        }
        static public string 安装失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装失败";
                else return "安裝失敗";
            }
        }
        /// <summary>
        /// {0} follows a full-width comma and the Latin word Error in both scripts.
        /// </summary>
        static public string 安装失败ErrorX
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装失败，Error：{0}";
                else return "安裝失敗，Error：{0}";
            }
        }
        /// <summary>
        /// Fixed text in both scripts, starting with two line breaks and framed by asterisks so it
        /// stands apart after earlier text.
        /// </summary>
        static public string 安装完成
        {
            get
            {
                return "\r\n\r\n**************************  安装完成  **************************";
            }
        }
        static public string 安装时间比预计时间要长
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装时间比预计时间要长，请稍候……";
                else return "安裝時間比預計時間要長，請稍候……";
            }
        }
        /// <summary>
        /// Worded as a question about cancelling.
        /// </summary>
        static public string 安装未完成_确认取消安装吗
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装未完成，确认取消安装吗？";
                else return "安裝未完成，確認取消安裝嗎？";
            }
        }
        /// <summary>
        /// Ends with a full-width colon so a value can follow directly.
        /// </summary>
        static public string 安装进度
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "安装进度：";
                else return "安裝進度：";
            }
        }
        /// <summary>
        /// Fixed text; in Windows Forms the &amp; marks O as the access key, so Alt+O triggers a
        /// control showing it, and the &amp; itself is not displayed.
        /// </summary>
        static public string 完成
        {
            get { return "完成(&O)"; }
        }
        static public string 尝试安装XNA出现错误
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "尝试安装 Microsoft XNA Framework Redistributable 4.0 出现错误";
                else return "嘗試安裝 Microsoft XNA Framework Redistributable 4.0 出現錯誤";
            }
        }
        static public string 已重新启动计算机
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "已重新启动计算机";
                else return "已重新啟動計算機";
            }
        }
        static public string 开始下载资源文件
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "开始下载资源文件......";
                else return "開始下載資源文件......";
            }
        }
        static public string 开始复制程序集文件
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "开始复制程序集文件......";
                else return "開始復制程序集文件......";
            }
        }
        static public string 开始复制资源文件
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "开始复制资源文件......";
                else return "開始復制資源文件......";
            }
        }
        static public string 开始安装XNA
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "开始安装 Microsoft XNA Framework Redistributable 4.0……";
                else return "開始安裝 Microsoft XNA Framework Redistributable 4.0……";
            }
        }
        static public string 更新失败
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "更新失败";
                else return "更新失敗";
            }
        }
        /// <summary>
        /// {0} sits on the second line after \r\n.
        /// </summary>
        static public string 更新失败X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "更新失败，发生以下错误：\r\n{0}";
                else return "更新失敗，發生以下錯誤：\r\n{0}";
            }
        }
        /// <summary>
        /// Fixed text with no traditional variant.
        /// </summary>
        static public string 更新完成
        {
            get { return "更新完成......"; }
        }
        static public string 更新注册表信息
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "更新注册表信息......";
                else return "更新註冊表信息......";
            }
        }
        static public string 更新注册表信息失败X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "更新注册表信息失败：\r\n{0}";
                else return "更新註冊表信息失敗：\r\n{0}";
            }
        }
        static public string 更新进度
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "更新进度：";
                else return "更新進度：";
            }
        }
        /// <summary>
        /// {0} sits inside full-width quotation marks in the middle of the sentence.
        /// </summary>
        static public string 本向导将帮助你完成X的安装
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "本向导将帮助您完成“{0}”的安装";
                else return "本向導將幫助您完成“{0}”的安裝";
            }
        }
        /// <summary>
        /// Ends with \r\n, so text appended after it starts on a new line.
        /// </summary>
        static public string 本向导已为本次安装收集了足够的资料
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "本向导已为本次安装收集了足够的资料：\r\n";
                else return "本向導已為本次安裝收集了足夠的資料：\r\n";
            }
        }
        static public string 欢迎使用X安装向导
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "欢迎使用“{0}”安装向导";
                else return "歡迎使用“{0}”安裝向導";
            }
        }
        static public string 正在下载X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "正在下载 {0} ......";
                else return "正在下載 {0} ......";
            }
        }
        static public string 正在下载需更新的资源
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "正在下载需更新的资源......";
                else return "正在下載需更新的資源......";
            }
        }
        static public string 正在取消安装
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "正在取消安装，请稍候……";
                else return "正在取消安裝，請稍候……";
            }
        }
        static public string 正在复制X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "正在复制 {0} ......";
                else return "正在復制 {0} ......";
            }
        }
        static public string 正在收集资料
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "正在收集资料......";
                else return "正在收集資料......";
            }
        }
        /// <summary>
        /// Fixed text with no culture check.
        /// </summary>
        static public string 正在更新程序集文件
        {
            get
            {
                return "正在更新程序集文件......";
            }
        }
        /// <summary>
        /// Starts with two line breaks, leaving a blank line before it when appended to other text.
        /// </summary>
        static public string 点击下一步按钮开始安装
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "\r\n\r\n点击【下一步】按钮开始安装";
                else return "\r\n\r\n點擊【下一步】按鈕開始安裝";
            }
        }
        static public string 用户取消XNA安装
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "用户已取消安装，Microsoft XNA Framework Redistributable 4.0 安装未完成";
                else return "用戶已取消安裝，Microsoft XNA Framework Redistributable 4.0 安裝未完成";
            }
        }
        /// <summary>
        /// Starts with one line break.
        /// </summary>
        static public string 用户已取消安装
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "\r\n用户已取消安装";
                else return "\r\n用戶已取消安裝";
            }
        }
        static public string 运行X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "运行 {0}";
                else return "運行 {0}";
            }
        }
        /// <summary>
        /// Two slots, {0} then {1}, so string.Format needs at least two arguments or throws
        /// FormatException.
        /// </summary>
        static public string 需下载资源文件数X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "\r\n需下载资源文件数：{0}，所需空间：{1}";
                else return "\r\n需下載資源文件數：{0}，所需空間：{1}";
            }
        }
        /// <summary>
        /// Same two-slot layout as 需下载资源文件数X; both begin with \r\n.
        /// </summary>
        static public string 需复制资源文件数X
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "\r\n需复制资源文件数：{0}，所需空间：{1}";
                else return "\r\n需復制資源文件數：{0}，所需空間：{1}";
            }
        }
        static public string 需要下载组件XNA
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "需要从网络上下载组件，正在下载……";
                else return "需要從網路上下載組件，正在下載……";
            }
        }
        static public string 需要安装XNA
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "需要安装组件 Microsoft XNA Framework Redistributable 4.0......";
                else return "需要安裝組件 Microsoft XNA Framework Redistributable 4.0......";
            }
        }
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        static public string 已安装较新版本
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "您已安装了一个较新的版本，无法继续安装！";
                else return "您已安裝了一個較新的版本，無法繼續安裝！";
            }
        }
        /// <summary>
        /// {0} runs straight into the following text with no space.
        /// </summary>
        static public string X安装程序
        {
            get
            {
                var c = CultureInfo.CurrentCulture.Name;
                if (c == "zh-CN") return "{0}安装程序";
                else return "{0}安裝程序";
            }
        }
    }
}
