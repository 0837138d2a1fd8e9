/*
 * Game states grouped in hundreds: 100 for playing, 200 for edit, 300 for browse, 800 for other,
 * 900 for waiting and 1000 for finished, so value / 100 gives the group; e.g. Edit_Mark_TR = 203,
 * and 203 / 100 = 2, which is Edit.
 */
namespace BelsaVo.Wq
{
    public enum GameState
    {
        Inactive,
        Playing_Black = 100,
        Playing_White,
        /// <summary>
        /// The value is 1, so XOR with it swaps Playing_Black (100) and Playing_White (101): 100 ^
        /// 1 = 101.
        /// </summary>
        Playing_SwapPlayerMask = 1,
        Edit = 200,
        Edit_Setup_Black,
        Edit_Setup_White,
        Edit_Mark_TR,
        Edit_Mark_SQ,
        Edit_Mark_CR,
        Edit_Mark_MA,
        Edit_Mark_DIAMOND,
        Edit_Mark_STAR,
        Edit_Mark_FORBID,
        Edit_Mark_FRAME,
        Edit_Mark_TB,
        Edit_Mark_TW,
        Edit_Mark_SAD,
        Edit_Mark_NORMAL,
        Edit_Mark_GLAD,
        Edit_Mark_Text,
        Edit_Mark_ABC,
        Edit_Mark_123,
        Edit_Mark_AR,
        Edit_Mark_LN,
        Edit_Mark_DD,
        Edit_Mark_SL,
        Edit_Mark_FRH,
        Edit_Mark_Last,
        Browse = 300,
        Browse_DoingProblem,
        Browse_AutoPlay,
        Other_InsertMove = 800,
        Other_IngsRuleSetupHandicap,
        Waiting = 900,
        Waiting_提示下一手,
        Waiting_显示答案,
        Waiting_请求数棋,
        Waiting_正在数棋,
        Waiting_玩家掉线,
        Finished = 1000
    }
}
