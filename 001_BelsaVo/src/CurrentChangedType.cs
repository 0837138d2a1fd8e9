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
        /// <summary>整盘更新：与 Initialize 同值（棋谱浏览页据此刷新对局信息、总手数和滑块的范围）。</summary>
        Character = Initialize,
        /// <summary>走到下一手：与 MoveNext 同值（棋谱浏览页的滑块据此前进一格）。</summary>
        Child = MoveNext,
        /// <summary>整盘重建：与 Initialize 同值（AnswerManager 开始做题时发出 Initialize，做题页据此重建解题方案）。</summary>
        RebuildAll = Initialize
    }
}
