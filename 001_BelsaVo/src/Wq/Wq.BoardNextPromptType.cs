/*
 * Next-move prompt modes; 提示变化图, value 0, is the default.
 */
namespace BelsaVo.Wq
{
    public enum BoardNextPromptType
    {
        提示变化图,
        不提示,
        总是提示
    }
}
