/*
 * Lets callers read and edit a board's non-stone layers through one contract, with InBoard telling
 * whether an XY lies on the board.
 */
using System.Collections.Generic;

namespace BelsaVo
{
    /// <summary>
    /// 棋盘上棋子以外的内容：标记、预置标记、手绘和图片。
    /// </summary>
    public interface IBoardMisc
    {
        Mark Marks { get; }
        Mark Presents { get; }
        string Comment { get; set; }
        List<string> Freehands { get; }
        List<PicBoardData> Pictures { get; }
        bool InBoard(XY xy);
    }
}
