/*
 * Drives a match played in scheduled rounds. 设置开赛轮次 turns the round's server time into a local
 * start time and starts a countdown loop that checks in when the time is reached. After check-in a
 * second loop counts up while the opponent is awaited, and a forfeit notice moves on to the next
 * round. Each loop stops itself by re-checking Status, and the countdown also by comparing its
 * round with 开赛轮次.
 */
using System;
using BelsaVo.Xna;
using System.Drawing;

namespace BelsaVo.Wq.Wd
{
	/// <summary>
	/// 对抗赛按轮次定时开赛：开赛前倒计时，到时自动签到，然后等待对手签到（超时由服务器判对手弃权）。
	/// </summary>
	public class Match对抗赛 : MatchBase
	{
		public Match对抗赛(MatchElm m)
			: base(m)
		{

		}

		/// <summary>离下一轮开赛的秒数，每秒一次</summary>
		public event Action<int> 倒计时Changed;
		/// <summary>已签到后等待对手的秒数，每秒一次</summary>
		public event Action<int> 对手弃权计时Changed;

		private int 开赛轮次;
		/// <summary>按本机时钟换算的开赛时间</summary>
		private DateTime 开赛时间;

		public override bool Is对局开始后不允许报名 { get { return true; } }
		public bool Is赛事已结束 { get { return 开赛轮次 > Root.比赛轮次; } }
		public bool Is已签到 { get { return Status >= MatchState.已签到_对手已弃权 && Status <= MatchState.已就绪_正在开始对弈; } }

		/// <summary>
		/// Rounds 下 轮次 为 开赛轮次 的 Round 给出开赛的日期和时间；用服务器当前时间换算成本机时间后开始倒计时。
		/// 找不到该轮次表示赛事已结束。
		/// </summary>
		public void 设置开赛轮次(int 开赛轮次, DateTime 服务器当前时间)
		{
			this.开赛轮次 = 开赛轮次;
			var rnd = Root["Rounds"].FindChild(r => r.Int("轮次") == 开赛轮次);
			if (rnd == null) return;
			// Example: server time 10:00:00 and round time 10:05:00 give a start 5 minutes after
			// the local now, whatever the local clock reads.
			开赛时间 = DateTime.Now + (DateTime.Parse(rnd.Attr("日期") + " " + rnd.Attr("时间")) - 服务器当前时间);
			Run倒计时Core(开赛轮次);
		}

		/// <summary>
		/// Ticks every second until the match is destroyed or another round is set. Only an idle
		/// match follows the countdown; at the start time it checks in.
		/// </summary>
		private void Run倒计时Core(int 轮次)
		{
			// A loop started for an earlier round ends here once 开赛轮次 has changed, so only one
			// countdown keeps running.
			if (Status == MatchState.已销毁 || 轮次 != 开赛轮次)
				return;
			// Ceiling rounds up, so 0.2 s left shows 1 and check-in waits for 秒 <= 0; above 900 s
			// the status is 已报名_多于15分钟, at 900 or less 已报名_少于15分钟.
			int 秒 = (int)Math.Ceiling((开赛时间 - DateTime.Now).TotalSeconds);
			if (Status == MatchState.已登录 || Status.IsBelong("已报名"))
			{
				if (秒 <= 0)
				{
					Run签到();
					return;
				}
				Status = 秒 > 15 * 60 ? MatchState.已报名_多于15分钟 : MatchState.已报名_少于15分钟;
			}
			Gbl.Call(倒计时Changed, Math.Max(秒, 0));
			Gbl.Sleep跨越页面(1000, () => Run倒计时Core(轮次));
		}

		private void Run签到()
		{
			Status = MatchState.正在签到;
			So.Query签到(ID,
				delegate(WdData.Pk签到 rv)
				{
					// A reply that arrives after Status has left 正在签到 is dropped.
					if (Status != MatchState.正在签到)
						return;
					Status = MatchState.已签到_对手未签到;
					Run对手弃权计时Core(0);
				},
				delegate(string str)
				{
					Status = MatchState.已登录;
				});
		}

		private void Run对手弃权计时Core(int 秒)
		{
			if (Status != MatchState.已签到_对手未签到)
				return;
			Gbl.Call(对手弃权计时Changed, 秒);
			Gbl.Sleep跨越页面(1000, () => Run对手弃权计时Core(秒 + 1));
		}

		/// <summary>对手未在规定时间内签到，本轮我方获胜，开始下一轮的倒计时</summary>
		public void On对手已弃权(WdData.Pk对手已弃权 rv)
		{
			if (Status == MatchState.已签到_对手未签到)
				Status = MatchState.已签到_对手已弃权;
			设置开赛轮次(开赛轮次 + 1, rv.服务器当前时间);
		}

		public void CreateListViewItems(GsListView lv)
		{
			var mei = Root["Info"];
			foreach (var attrName in mei.AttrNames)
				CreateListViewItem(lv, attrName, mei.Attr(attrName));
			foreach (var rnd in Root["Rounds"])
				CreateListViewItem(lv, "第" + rnd.Attr("轮次") + "轮", rnd.Attr("日期") + " " + rnd.Attr("时间"));
			lv.重新排列Items();
		}

		private static void CreateListViewItem(GsListView lv, string title, string text)
		{
			const float startX = 116;
			var lvi = lv.CreateItem(null);
			var itm1 = new TextBox() { V2 = new PointF(2, 2), Font = Fonts.LargeBold, Color = Color.DarkBlue };
			itm1.Text = title + "：";
			lvi.Items.Add(itm1);
			var itm2 = new TextBox() { V2 = new PointF(startX, 2), Font = Fonts.Large, Color = Color.Black };
			itm2.AlignType = TextAlignType.左上自动换行;
			// The text column starts at x 116 and wraps 15 px short of the list's right edge: a
			// list 500 wide gives a width of 369.
			itm2.DisplayRange = new PointF((int)(lv.Width - startX - 15), 1000);
			itm2.Text = text;
			lvi.Items.Add(itm2);
			lvi.SourceMapSize = new Size(lvi.MapWidth, 2 + Math.Max(itm2.MapHeight, itm1.MapHeight));
		}
	}
}
