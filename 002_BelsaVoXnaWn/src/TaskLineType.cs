/*
 * Five task lines valued 0 to 4, from 主线 first to 学校 last.
 */
namespace BelsaVo.Xna.Wn {
	public enum TaskLineType {
		主线, 支线, 成长,日常,学校,
	}
}
