/*
 * Twenty-seven page kinds valued 0 to 26; State.页面标题 takes its values from the first seven.
 */
namespace BelsaVo.Xna.Wn {
	public enum PageType {
		Default,
		Movie,
		Introduce,
		Menu,
		Maker,
		TitlesOL,
		Equipment,
		ClassRoom,
		RandomEvent,
		CourseAnimation,
		Course,
		CourseSong,
		Problem,
		DuiYi,
		InternetDuiYi,//互联网对弈
		Question,
		Tao,
		Emotion,
		History,
		Tactics,
		AnimalTactics,
		StageMedal,
		Intelligent,
		Stage,
		Game,
		MpxPlay,
		SgfPlay,
	}
}
