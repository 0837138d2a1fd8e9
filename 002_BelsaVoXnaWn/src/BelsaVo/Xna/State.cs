/*
 * Groups named-state enums under the static class State, which has no other members. Most of these
 * enums use implicit numbering from 0, so a member's position is its value and reordering it
 * changes that value. 页面标题 is the exception: it pins its values to PageType members. Enums with
 * matching member names do not always share values; for example, Idle is 0 in Evvito but 3 in
 * Teacher1.
 */
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;

namespace BelsaVo.Xna {
	public static class State {
		/// <summary>
		/// Boss1 and XBoss1 list the same twenty-four members in the same order, so equal names
		/// share values; for example, WalkR is 16 in both.
		/// </summary>
		public enum Boss1 {
			JumpR,
			JumpB,
			JumpRB,
			JumpLB,
			JumpF,
			JumpRF,
			JumpLF,
			JumpL,
			ShoutR,
			ShoutB,
			ShoutF,
			ShoutRB,
			ShoutLB,
			ShoutRF,
			ShoutL,
			ShoutLF,
			WalkR,
			WalkL,
			WalkLF,
			WalkRF,
			WalkF,
			WalkLB,
			WalkRB,
			WalkB,
		}

		public enum CanvasStone {
			白, 黑
		}

		public enum Evvito {
			Idle,
			Speak1,
			Speak2,
		}

		public enum Evvito_Idle {
			Idle,
		}

		public enum Evvito_Speak1 {
			Speak1,
		}

		public enum Evvito_Speak2 {
			Speak2,
		}

		public enum Layout_兵法标题 {
			反客为主,
			擒贼擒王,
			借刀杀人,
			关门捉贼,
			金蝉脱壳,
			假痴不癫,
			趁火打劫,
			抛砖引玉,
			借尸还魂,
			李代桃僵,
			无中生有,
			苦肉计,
			以逸待劳,
			美人计,
			暗度陈仓,
			指桑骂槐,
			连环计,
			瞒天过海,
			笑里藏刀,
			欲擒故纵,
			上楼抽梯,
			声东击西,
			假途伐虢,
			隔岸观火,
			釜底抽薪,
			顺手牵羊,
			打草惊蛇,
			浑水摸鱼,
			偷梁换柱,
			空城计,
			反间计,
			树上开花,
			走为上,
			远交近攻,
			围魏救赵,
			调虎离山,
		}

		public enum Layout_动物兵法标题 {
			反客为主,
			擒贼擒王,
			借刀杀人,
			关门捉贼,
			金蝉脱壳,
			假痴不癫,
			趁火打劫,
			抛砖引玉,
			借尸还魂,
			李代桃僵,
			无中生有,
			苦肉计,
			以逸待劳,
			美人计,
			暗度陈仓,
			指桑骂槐,
			连环计,
			瞒天过海,
			笑里藏刀,
			欲擒故纵,
			上楼抽梯,
			声东击西,
			假途伐虢,
			隔岸观火,
			釜底抽薪,
			顺手牵羊,
			打草惊蛇,
			浑水摸鱼,
			偷梁换柱,
			空城计,
			反间计,
			树上开花,
			走为上,
			远交近攻,
			围魏救赵,
			调虎离山,
		}

		/// <summary>
		/// Unlike Opponent_教官2 through 6, which start with 正常, this enum puts 正常 last, so 正常 is 3
		/// here but 0 in the others.
		/// </summary>
		public enum Opponent_教官1 {
			思考,
			哀伤,
			高兴,
			正常,
		}

		public enum Opponent_教官2 {
			正常,
			思考,
			哀伤,
			高兴,
		}

		public enum Opponent_教官3 {
			正常,
			思考,
			哀伤,
			高兴,
		}

		public enum Opponent_教官4 {
			正常,
			思考,
			哀伤,
			高兴,
		}

		public enum Opponent_教官5 {
			正常,
			思考,
			哀伤,
			高兴,
		}

		public enum Opponent_教官6 {
			正常,
			思考,
			哀伤,
			高兴,
		}

		public enum PauseButton {
			显示播放,
			显示暂停,

		}

		public enum Player1 {
			男,
			女,
		}

		public enum ProblemResultDialog_文字_对 {
			对,
		}

		public enum ProblemResultDialog_文字_错 {
			错,
		}

		/// <summary>
		/// Teacher1 through Teacher6 and 教官 share one layout: Speak3 is 0, Speak2 is 1, Speak1 is 2
		/// and Idle is 3.
		/// </summary>
		public enum Teacher1 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Teacher2 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Teacher3 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Teacher4 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Teacher5 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Teacher6 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum Tips {
			左上,
			右上,
			左下,
			右下,
			左边,
			右边,
			下边,
			上边,
			中间,
			分隔条,
		}

		public enum XBoss1 {
			JumpR,
			JumpB,
			JumpRB,
			JumpLB,
			JumpF,
			JumpRF,
			JumpLF,
			JumpL,
			ShoutR,
			ShoutB,
			ShoutF,
			ShoutRB,
			ShoutLB,
			ShoutRF,
			ShoutL,
			ShoutLF,
			WalkR,
			WalkL,
			WalkLF,
			WalkRF,
			WalkF,
			WalkLB,
			WalkRB,
			WalkB,
		}

		public enum renrenia {
			Idle,
			Speak1,
			Speak2,
		}

		public enum 丹朱图标 {
			图标DZ01,
			图标DZ02,
			图标DZ03,
			图标DZ04,
			图标DZ05,
			图标DZ06,
			图标DZ07,
			图标DZ08,
			图标DZ09,
			图标DZ10,
			图标DZ11,
			图标DZ12,
			图标DZ13,
			图标DZ14,
			图标DZ15,
			图标DZ16,
			图标DZ17,
			图标DZ18,
			图标DZ19,
			图标DZ20,
		}

		/// <summary>
		/// After 釜底抽薪 (24), the members run in a different order from Layout_兵法标题 and 动物兵法标题, so a
		/// shared name can carry another value: 调虎离山 is 25 here but 35 there, and 顺手牵羊 is 35 here
		/// but 25 there.
		/// </summary>
		public enum 兵法标题 {
			反客为主,
			擒贼擒王,
			借刀杀人,
			关门捉贼,
			金蝉脱壳,
			假痴不癫,
			趁火打劫,
			抛砖引玉,
			借尸还魂,
			李代桃僵,
			无中生有,
			苦肉计,
			以逸待劳,
			美人计,
			暗度陈仓,
			指桑骂槐,
			连环计,
			瞒天过海,
			笑里藏刀,
			欲擒故纵,
			上楼抽梯,
			声东击西,
			假途伐虢,
			隔岸观火,
			釜底抽薪,
			调虎离山,
			围魏救赵,
			远交近攻,
			走为上,
			书上开花,
			反间计,
			空城计,
			偷梁换柱,
			浑水摸鱼,
			打草惊蛇,
			顺手牵羊,
		}

		public enum 动物兵法标题 {
			反客为主,
			擒贼擒王,
			借刀杀人,
			关门捉贼,
			金蝉脱壳,
			假痴不癫,
			趁火打劫,
			抛砖引玉,
			借尸还魂,
			李代桃僵,
			无中生有,
			苦肉计,
			以逸待劳,
			美人计,
			暗度陈仓,
			指桑骂槐,
			连环计,
			瞒天过海,
			笑里藏刀,
			欲擒故纵,
			上楼抽梯,
			声东击西,
			假途伐虢,
			隔岸观火,
			釜底抽薪,
			顺手牵羊,
			打草惊蛇,
			浑水摸鱼,
			偷梁换柱,
			空城计,
			反间计,
			树上开花,
			走为上,
			远交近攻,
			围魏救赵,
			调虎离山,
		}

		/// <summary>
		/// 快乐猫 and 智慧鼠 have three members, with Idle last at 2.
		/// </summary>
		public enum 快乐猫 {
			Speak2,
			Speak1,
			Idle,
		}

		public enum 教官 {
			Speak3,
			Speak2,
			Speak1,
			Idle,
		}

		public enum 智慧鼠 {
			Speak2,
			Speak1,
			Idle,
		}

		public enum 背景 {
			右脑,
			左脑,
		}

		/// <summary>
		/// Each value is a PageType cast, so 基础练习 through 棋院作业 are 0 through 6, and
		/// (PageType)页面标题.棋力评测 yields TitlesOL. Reordering PageType's first seven members changes
		/// these values.
		/// </summary>
		public enum 页面标题 {
			基础练习 = (int)PageType.Default,
			提高练习 = (int)PageType.Movie,
			强化练习 = (int)PageType.Introduce,
			进阶练习 = (int)PageType.Menu,
			终极练习 = (int)PageType.Maker,
			棋力评测 = (int)PageType.TitlesOL,
			棋院作业 = (int)PageType.Equipment,
		}
	}
}
