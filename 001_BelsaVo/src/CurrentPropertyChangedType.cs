/*
 * Names the part of the current node that changed, from setup stones to the node's children.
 */
namespace BelsaVo
{
    /// <summary>
    /// CurrentPropertyChanged 事件的原因：当前节点的哪一项内容改变了。
    /// </summary>
    public enum CurrentPropertyChangedType
    {
        Setup,
        Freehand,
        Picture,
        Comment,
        Present,
        Mark,
        Name,
        Snd,
        ChildrenChanged
    }
}
