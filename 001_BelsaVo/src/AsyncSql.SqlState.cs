/*
 * Lifecycle states by value: -1 is destroyed, 0 is closed.
 */
namespace BelsaVo
{
    public enum SqlState
    {
        已销毁 = -1,
        已关闭 = 0,
        正在连接 = 1,
        就绪 = 2,
        没有回应 = 3,
        正在装载数据 = 4,
        正在提交数据 = 5
    }
}
