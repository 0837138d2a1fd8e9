/*
 * Board sequence display modes; the first member, value 0, is the default.
 */
namespace BelsaVo.Wq
{
    public enum BoardSequenceType
    {
        使用表情指示最后一手,
        不显示,
        使用数字指示最后一手,
        显示所有棋子顺序,
        显示所有棋子顺序WP
    }
}
