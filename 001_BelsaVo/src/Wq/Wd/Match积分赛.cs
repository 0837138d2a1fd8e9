/*
 * Drives one match through sign-up, cancelling and inviting by moving Status and sending So
 * queries. Each reply callback checks that Status is still the state it expects before changing
 * it, so a later state change wins over a late reply. While signed in, a once-per-second loop
 * counts elapsed seconds through 实际用时Changed. CreateListViewItems turns the match's "Info" and
 * "Prize" elements into label and value rows.
 */
using System;
using BelsaVo.Xna;
using System.Runtime.Remoting.Messaging;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Wq.Wd
{
	public class Match积分赛 : MatchBase
	{
		public Match积分赛(MatchElm m)
			: base(m)
		{

		}

		public event Action<Match积分赛, int> 实际用时Changed;
		public int 在线人数 { get; set; }

		/// <summary>
		/// This reschedules itself every 1000 ms and stops once Status leaves both states. While
		/// 正在报名 it only polls. Each tick in 已签到_对手未签到 adds one and raises the event, so a start of
		/// -1 raises 0, 1, 2 and so on.
		/// </summary>
		private void Run实际用时Core(int 实际用时)
		{
			if (Status != MatchState.正在报名 && Status != MatchState.已签到_对手未签到)
				return;		//没有报名不运行

			if (Status == MatchState.已签到_对手未签到)
			{
				实际用时 += 1;
				Gbl.Call(实际用时Changed, this, 实际用时);
			}
			Gbl.Sleep跨越页面(1000, delegate
			{
				Run实际用时Core(实际用时);
			});
		}

		public void Run报名()
		{
			// Sign-up can begin only from 已登录.
			if (Status != MatchState.已登录)
				return;	//一定已经登陆过了

			Status = MatchState.正在报名;
			So.Query报名(ID, User.Info.所属棋院.丹朱号,
				delegate(PkElm rv)
				{
					if (Status == MatchState.正在报名)
						Status = MatchState.已签到_对手未签到;
				},
				null);
			// The timer loop starts only when a handler is attached at this moment.
			if (实际用时Changed != null)
				Run实际用时Core(-1);
		}
		public void Run取消对弈()
		{
			if (Status.IsBelong("对弈中"))
				return;	//比赛已开始不能取消
			// This comparison depends on the enum order of MatchState.
			if (Status < MatchState.已签到_对手未签到)
				return;

			if (Status == MatchState.已签到_对手未签到 || Status == MatchState.正在邀请)
			{
				Status = MatchState.正在取消对弈请求;
				So.Query匹配过程取消对弈(ID,
					delegate(PkElm rv)
					{
						if (Status != MatchState.正在取消对弈请求)
							return;
						Status = MatchState.已登录;
					});
			}
		}

		#region 对弈请求指定玩家_邀请你对弈
		public event Action<WdData.Pk对弈请求指定玩家_邀请你对弈> 对弈请求指定玩家_邀请你对弈;
		public void On对弈请求指定玩家_邀请你对弈(WdData.Pk对弈请求指定玩家_邀请你对弈 rv)
		{
			if (对弈请求指定玩家_邀请你对弈!=null)
				Gbl.Call(对弈请求指定玩家_邀请你对弈,rv);
		}

		/// <summary>
		/// On success Status stays 正在邀请; on failure it returns to 已登录. The callback runs in both
		/// cases.
		/// </summary>
		public void Run邀请对局(string 对手丹朱号, string 对弈方式,Action callback)
		{
			Status = MatchState.正在邀请;
			So.Query对弈请求指定玩家(ID, 对手丹朱号, 对弈方式,
				delegate(WdData.Pk对弈请求指定玩家 rv)
				{
					if (callback != null)
						callback();
				},
				delegate(string str) 
				{
					Status = MatchState.已登录;
					if (callback != null)
						callback();
				});
		}
		#endregion

		public void CreateListViewItems(GsListView lv)
		{
			const float startX = 116;
			// The value column starts at x=116 and leaves a 15 px margin, so a 500-wide list gives
			// 369.
			int txtWidth = (int)(lv.Width - startX - 15);
			var mei = Root["Info"];
			foreach (var attrName in mei.AttrNames)
			{
				var lvi = lv.CreateItem(null);
				var itm1 = new TextBox() { V2 = new PointF(2, 2), Font = Fonts.LargeBold, Color = Color.DarkBlue };
				itm1.Text = attrName + "：";
				lvi.Items.Add(itm1);
				var itm2 = new TextBox() { V2 = new PointF(startX, 2), Font = Fonts.Large, Color = Color.Black };
				itm2.AlignType = TextAlignType.左上自动换行;
				itm2.DisplayRange = new PointF(txtWidth, 1000);
				itm2.Text = mei.Attr(attrName);
				lvi.Items.Add(itm2);
				// Row height is the taller of the two text boxes plus the 2 px top offset.
				lvi.SourceMapSize = new Size(lvi.MapWidth, 2 + Math.Max(itm2.MapHeight, itm1.MapHeight));
			}
			var prize = Root["Prize"];
			if (prize != null)
			{
				var lvi = lv.CreateItem(null);
				var itm1 = new TextBox() { V2 = new PointF(2, 2), Font = Fonts.LargeBold, Color = Color.DarkBlue };
				itm1.Text = "奖励内容：";
				lvi.Items.Add(itm1);
				string prizeTxt = null;
				// Entries are joined with CRLF. A "备注" entry shows only its value; every other
				// entry shows as name——value.
				foreach (var attrName in prize.AttrNames)
				{
					if (attrName == "备注")
						prizeTxt += (prizeTxt == null ? null : "\r\n") + prize.Attr(attrName);
					else
						prizeTxt += (prizeTxt == null ? null : "\r\n") + attrName + "——" + prize.Attr(attrName);
				}
				var itm2 = new TextBox() { V2 = new PointF(startX, 2), Font = Fonts.Large, Color = Color.Black };
				itm2.AlignType = TextAlignType.左上自动换行;
				itm2.DisplayRange = new PointF(txtWidth, 1000);
				itm2.Text = prizeTxt;
				lvi.SourceMapSize = new Size(lvi.MapWidth, Math.Max(itm2.MapHeight, itm1.MapHeight));
				lvi.Items.Add(itm2);
			}

			lv.重新排列Items();
		}
	}
}
