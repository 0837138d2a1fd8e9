/*
 * Three dependency kinds, 任务, 物品 and 等级, valued 0 to 2.
 */
namespace BelsaVo.Xna.Wn {
	public enum TaskDependType {
		任务,
		物品,
		等级,
	}
}
