/*
 * Keeps the match name, time text, state and a countdown in seconds, all loaded from a packet
 * element by GetFromPacket. OnUpdate lowers the countdown once per game second, and at zero it
 * raises 比赛开始 and calls 同步比赛信息, which requeries and reloads after Screen.Sleep(1000).
 */
using System;

namespace BelsaVo.Xna.Wn
{
	public class Match比赛信息 : ActionManagement, IPacketData
	{
		private int 倒计时;
		private bool is正在获取信息;

		public event Action 比赛开始;
		public string Name { get; private set; }
		public string 比赛时间信息 { get; private set; }
		public MatchState 比赛状态{get;set;}
		public int 剩余秒数{get{return 倒计时;}set{倒计时=value;}}
		public string 倒计时显示
		{
			get
			{
				if(剩余秒数 == 0)
					return "00:00:00";
				int h = 剩余秒数 / 3600;
				int m = (剩余秒数 - h*3600) / 60;
				// Example: 3725 seconds gives h 1, m (3725-3600)/60 = 2 and s 125 % 60 = 5, so
				// "01:02:05".
				int s = (剩余秒数 - h*3600) % 60;
				return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
			}
		}

		public Match比赛信息()
			: base(GameForm.Screen, float.MaxValue, null)
		{
		}

		public enum MatchState
		{
			没有比赛,
			比赛未开始,
			比赛开始_当前轮次未开始,
			比赛开始_当前轮次开始,
			比赛开始_当前轮次结束,
			比赛结束,
		}

		/// <summary>
		/// Time carried toward the next tick; adding 1 rather than resetting keeps the overshoot,
		/// so ticks don't drift.
		/// </summary>
		double sec = 1;
		protected override void OnUpdate()
		{
			if (剩余秒数 == 0)
				return;
			if (sec > 0)
			{
				sec -= ElapsedGameSeconds;
			}
			else
			{
				sec += 1;
				剩余秒数 -= 1;
				if (剩余秒数 == 0)
				{
					比赛开始.Call();
					同步比赛信息(null);
				}
			}
		}

		public void 同步比赛信息(Action callback, Action callbackIfFail = null)
		{
			// Blocks a second request until the current one succeeds or fails.
			if (is正在获取信息)
				return;
			is正在获取信息 = true;
			GameForm.Screen.Sleep(1000, () =>
			{
				WnData.So.Query获取比赛信息(rv =>
				{
					GetFromPacket(rv.AttrObj("o参赛信息"));
					callback.Call();
					is正在获取信息 = false;
				}, str =>
				{
					callbackIfFail.Call();
					is正在获取信息 = false;
				});
			});
		}

		public void GetFromPacket(PkElm rv)
		{
			Name = rv.Attr("名称");
			比赛时间信息 = rv.AttrObj("o比赛内容").Attr("比赛时间");
			倒计时 = rv.Int("i倒计时");
			比赛状态 = rv.Enum<MatchState>("比赛状态");
		}
	}
}
