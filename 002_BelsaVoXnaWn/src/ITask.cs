/*
 * Read-only contract of seventeen get-only properties: an int Lv, ten strings, a TaskLineType, two
 * Prize values and three bool flags.
 */
namespace BelsaVo.Xna.Wn {
	public interface ITask {
		int Lv { get; }
		string Title { get; }
		string 标题 { get; }
		string 目标 { get; }
		string 描述 { get; }
		string 要求 { get; }
		TaskLineType 任务线 { get; }
		Prize 奖励 { get; }
		Prize 显示奖励 { get; }
		bool Is允许 { get; }
		bool Is允许下一级 { get; }
		bool Is全部完成 { get; }
		string 页面参数 { get; }
		string Name { get; }
		string 依赖 { get; }
		string 课程 { get; }
		string 章节 { get; }
	}
}
