/*
 * Five game states, 正在初始化 through 游戏失败, valued 0 to 4 in order.
 */
namespace BelsaVo.Xna.Wn.GamePage {
	public enum GameState {
		正在初始化,
		准备开始,
		游戏中,
		暂停游戏,
		游戏失败,
	}
}
