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
        /// <summary>整盘重建：与 Initialize 同值（AnswerManager 开始做题时发出 Initialize，做题页据此重建解题方案）。</summary>
        RebuildAll = Initialize
    }
}
