namespace BelsaVo.Wq
{
    /// <summary>
    /// GameState 的大类，数值是各组 GameState 的起始值（MainStatus = Status - Status % 100）。
    /// </summary>
    public enum GameMainState
    {
        Stop = 0,
        开始 = Stop,
        Playing = 100,
        对弈中 = Playing,
        Edit = 200,
        Browse = 300,
        Other = 800,
        Waiting = 900,
        Finish = 1000,
        数棋成功 = Finish
    }
}
