namespace BelsaVo
{
    /// <summary>
    /// CurrentChanged 事件的原因：当前节点是怎样改变的。
    /// </summary>
    public enum CurrentChangedType
    {
        Initialize,
        MoveNext,
        MovePrev,
        Reset,
        Seek,
        Character,
        Child,
        RebuildAll
    }
}
