/*
 * Eight task kinds valued 0 to 7, with 其它 last at 7.
 */
namespace BelsaVo.Xna.Wn {
	public enum 任务类型 {
		题目,
		棋谱,
		复盘,
		课件,
		对弈,
		故事,
		游戏,
		其它,
	}
}
