namespace BelsaVo
{
    /// <summary>
    /// ListChanged 事件的原因：节点被加入、删除，或整个序列重建。
    /// </summary>
    public enum ListChangedType
    {
        Reset,
        AddNew,
        Remove
    }
}
