using System.Collections.Generic;

namespace BelsaVo
{
    /// <summary>
    /// 带一个路径参数的对象管理类
    /// </summary>
    public abstract class GsxManagerBase : List<GsxManagerBase.Item>
    {
        /// <summary>
        /// One managed entry: a key with a path.
        /// </summary>
        public class Item
        {
            public string Key;
            /// <summary>
            /// 相对于 res.gsk 的路径
            /// </summary>
            public string Val;
        }
    }
}
