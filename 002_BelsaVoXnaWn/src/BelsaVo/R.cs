/*
 * Exposes named static properties that turn fixed resource keys into objects, so other code can
 * refer to images by property instead of by literal string. R returns the item that
 * ResItem.Create<ResBmpItem> builds for a key, and RK returns only the key that ResKey.From builds
 * for the same string. Both classes list the same property names with the same key strings in the
 * same order, so a property in R and its namesake in RK always use one key text. Every key string
 * is the property name with a leading dot. Neither class holds state, and each read runs its
 * factory call again.
 */
using BelsaVo.Xna;

namespace BelsaVo
{
    /// <summary>
    /// Every getter builds its result on each read and keeps no field, so whether repeated reads
    /// share one object depends on ResItem.Create. To add a resource, add a property here whose key
    /// string is a dot plus the property name, and add the matching entry to RK.
    /// </summary>
    public class R
    {
        /// <summary>
        /// For example, reading R.DisplayBox calls ResItem.Create&lt;ResBmpItem&gt;(".DisplayBox"),
        /// while RK.DisplayBox yields ResKey.From(".DisplayBox") with the same text.
        /// </summary>
        public static ResBmpItem DisplayBox
        {
            // Nothing here checks the key, so a key with no matching resource is left to
            // ResItem.Create to handle.
            get { return ResItem.Create<ResBmpItem>(".DisplayBox"); }
        }
        public static ResBmpItem InputBox添加
        {
            get { return ResItem.Create<ResBmpItem>(".InputBox添加"); }
        }
        /// <summary>
        /// Names ending in On pair with the property of the same stem, and each has its own key:
        /// here ".InputBox添加" and ".InputBox添加On".
        /// </summary>
        public static ResBmpItem InputBox添加On
        {
            get { return ResItem.Create<ResBmpItem>(".InputBox添加On"); }
        }
        /// <summary>
        /// The key string copies the property name exactly, Chinese characters included, so
        /// renaming a property without its string, or the string without the property, breaks the
        /// match between name and key.
        /// </summary>
        public static ResBmpItem 保存
        {
            get { return ResItem.Create<ResBmpItem>(".保存"); }
        }
        public static ResBmpItem 编辑
        {
            get { return ResItem.Create<ResBmpItem>(".编辑"); }
        }
        public static ResBmpItem 编辑项添加
        {
            get { return ResItem.Create<ResBmpItem>(".编辑项添加"); }
        }
        public static ResBmpItem 标题等待
        {
            get { return ResItem.Create<ResBmpItem>(".标题等待"); }
        }
        public static ResBmpItem 标题关闭
        {
            get { return ResItem.Create<ResBmpItem>(".标题关闭"); }
        }
        public static ResBmpItem 标题关闭On
        {
            get { return ResItem.Create<ResBmpItem>(".标题关闭On"); }
        }
        public static ResBmpItem 标题锁
        {
            get { return ResItem.Create<ResBmpItem>(".标题锁"); }
        }
        public static ResBmpItem 菜单
        {
            get { return ResItem.Create<ResBmpItem>(".菜单"); }
        }
        public static ResBmpItem 打印
        {
            get { return ResItem.Create<ResBmpItem>(".打印"); }
        }
        public static ResBmpItem 导出
        {
            get { return ResItem.Create<ResBmpItem>(".导出"); }
        }
        public static ResBmpItem 导入
        {
            get { return ResItem.Create<ResBmpItem>(".导入"); }
        }
        public static ResBmpItem 返回
        {
            get { return ResItem.Create<ResBmpItem>(".返回"); }
        }
        public static ResBmpItem 关闭所有
        {
            get { return ResItem.Create<ResBmpItem>(".关闭所有"); }
        }
        public static ResBmpItem 关于软件
        {
            get { return ResItem.Create<ResBmpItem>(".关于软件"); }
        }
        public static ResBmpItem 浏览
        {
            get { return ResItem.Create<ResBmpItem>(".浏览"); }
        }
        public static ResBmpItem 末条
        {
            get { return ResItem.Create<ResBmpItem>(".末条"); }
        }
        public static ResBmpItem 配置
        {
            get { return ResItem.Create<ResBmpItem>(".配置"); }
        }
        public static ResBmpItem 皮肤
        {
            get { return ResItem.Create<ResBmpItem>(".皮肤"); }
        }
        public static ResBmpItem 皮肤On
        {
            get { return ResItem.Create<ResBmpItem>(".皮肤On"); }
        }
        public static ResBmpItem 清空
        {
            get { return ResItem.Create<ResBmpItem>(".清空"); }
        }
        public static ResBmpItem 筛选
        {
            get { return ResItem.Create<ResBmpItem>(".筛选"); }
        }
        public static ResBmpItem 删除
        {
            get { return ResItem.Create<ResBmpItem>(".删除"); }
        }
        public static ResBmpItem 上条
        {
            get { return ResItem.Create<ResBmpItem>(".上条"); }
        }
        public static ResBmpItem 首条
        {
            get { return ResItem.Create<ResBmpItem>(".首条"); }
        }
        public static ResBmpItem 刷新
        {
            get { return ResItem.Create<ResBmpItem>(".刷新"); }
        }
        public static ResBmpItem 添加
        {
            get { return ResItem.Create<ResBmpItem>(".添加"); }
        }
        public static ResBmpItem 退出
        {
            get { return ResItem.Create<ResBmpItem>(".退出"); }
        }
        public static ResBmpItem 下条
        {
            get { return ResItem.Create<ResBmpItem>(".下条"); }
        }
        public static ResBmpItem 信息中心
        {
            get { return ResItem.Create<ResBmpItem>(".信息中心"); }
        }
        public static ResBmpItem 意见反馈
        {
            get { return ResItem.Create<ResBmpItem>(".意见反馈"); }
        }
        public static ResBmpItem 隐藏菜单
        {
            get { return ResItem.Create<ResBmpItem>(".隐藏菜单"); }
        }
        public static ResBmpItem 在线充值
        {
            get { return ResItem.Create<ResBmpItem>(".在线充值"); }
        }
        public static ResBmpItem 展开菜单
        {
            get { return ResItem.Create<ResBmpItem>(".展开菜单"); }
        }
        public static ResBmpItem 网格删除
        {
            get { return ResItem.Create<ResBmpItem>(".网格删除"); }
        }
        public static ResBmpItem 网格添加
        {
            get { return ResItem.Create<ResBmpItem>(".网格添加"); }
        }
        public static ResBmpItem 充值失败
        {
            // This is the last entry of R, and RK ends with the same name and key. Keep the two
            // lists in step when entries are added or removed.
            get { return ResItem.Create<ResBmpItem>(".充值失败"); }
        }
    }
    /// <summary>
    /// Key-only counterpart of R. Each getter returns ResKey.From on the same key string and
    /// creates no resource item, for code that needs the key rather than the loaded item.
    /// </summary>
    public class RK
    {
        /// <summary>
        /// Each read calls ResKey.From again, so code that compares keys from two reads depends on
        /// ResKey's own equality.
        /// </summary>
        public static ResKey DisplayBox
        {
            get { return ResKey.From(".DisplayBox"); }
        }
        public static ResKey InputBox添加
        {
            get { return ResKey.From(".InputBox添加"); }
        }
        public static ResKey InputBox添加On
        {
            get { return ResKey.From(".InputBox添加On"); }
        }
        public static ResKey 保存
        {
            get { return ResKey.From(".保存"); }
        }
        public static ResKey 编辑
        {
            get { return ResKey.From(".编辑"); }
        }
        public static ResKey 编辑项添加
        {
            get { return ResKey.From(".编辑项添加"); }
        }
        public static ResKey 标题等待
        {
            get { return ResKey.From(".标题等待"); }
        }
        public static ResKey 标题关闭
        {
            get { return ResKey.From(".标题关闭"); }
        }
        public static ResKey 标题关闭On
        {
            get { return ResKey.From(".标题关闭On"); }
        }
        public static ResKey 标题锁
        {
            get { return ResKey.From(".标题锁"); }
        }
        public static ResKey 菜单
        {
            get { return ResKey.From(".菜单"); }
        }
        public static ResKey 打印
        {
            get { return ResKey.From(".打印"); }
        }
        public static ResKey 导出
        {
            get { return ResKey.From(".导出"); }
        }
        public static ResKey 导入
        {
            get { return ResKey.From(".导入"); }
        }
        public static ResKey 返回
        {
            get { return ResKey.From(".返回"); }
        }
        public static ResKey 关闭所有
        {
            get { return ResKey.From(".关闭所有"); }
        }
        public static ResKey 关于软件
        {
            get { return ResKey.From(".关于软件"); }
        }
        public static ResKey 浏览
        {
            get { return ResKey.From(".浏览"); }
        }
        public static ResKey 末条
        {
            get { return ResKey.From(".末条"); }
        }
        public static ResKey 配置
        {
            get { return ResKey.From(".配置"); }
        }
        public static ResKey 皮肤
        {
            get { return ResKey.From(".皮肤"); }
        }
        public static ResKey 皮肤On
        {
            get { return ResKey.From(".皮肤On"); }
        }
        public static ResKey 清空
        {
            get { return ResKey.From(".清空"); }
        }
        public static ResKey 筛选
        {
            get { return ResKey.From(".筛选"); }
        }
        public static ResKey 删除
        {
            get { return ResKey.From(".删除"); }
        }
        public static ResKey 上条
        {
            get { return ResKey.From(".上条"); }
        }
        public static ResKey 首条
        {
            get { return ResKey.From(".首条"); }
        }
        public static ResKey 刷新
        {
            get { return ResKey.From(".刷新"); }
        }
        public static ResKey 添加
        {
            get { return ResKey.From(".添加"); }
        }
        public static ResKey 退出
        {
            get { return ResKey.From(".退出"); }
        }
        public static ResKey 下条
        {
            get { return ResKey.From(".下条"); }
        }
        public static ResKey 信息中心
        {
            get { return ResKey.From(".信息中心"); }
        }
        public static ResKey 意见反馈
        {
            get { return ResKey.From(".意见反馈"); }
        }
        public static ResKey 隐藏菜单
        {
            get { return ResKey.From(".隐藏菜单"); }
        }
        public static ResKey 在线充值
        {
            get { return ResKey.From(".在线充值"); }
        }
        public static ResKey 展开菜单
        {
            get { return ResKey.From(".展开菜单"); }
        }
        public static ResKey 网格删除
        {
            get { return ResKey.From(".网格删除"); }
        }
        public static ResKey 网格添加
        {
            get { return ResKey.From(".网格添加"); }
        }
        /// <summary>
        /// This is the final key, paired with R.充值失败, and its string must stay identical to the one
        /// used there.
        /// </summary>
        public static ResKey 充值失败
        {
            get { return ResKey.From(".充值失败"); }
        }
    }
}
