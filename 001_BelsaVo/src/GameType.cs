/*
 * Unknown is declared first and so is the default value; each other member pairs a game with a
 * kind of record.
 */
namespace BelsaVo
{
    /// <summary>
    /// SgfHelperBase.检测对局类型 得出的棋谱类型。
    /// </summary>
    public enum GameType
    {
        Unknown,
        围棋对局,
        围棋课件,
        围棋题目,
        围棋故事,
        象棋对局,
        象棋课件,
        象棋题目,
        国象对局,
        国象课件,
        国象题目
    }
}
