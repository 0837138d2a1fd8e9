/*
 * Tracks one match's sign-up and handshake state. Server notices enter through the On methods and
 * our own steps go out through So queries; both move Status along MatchState values. Because the
 * two sides can report in either order, each step checks which half is already done. Where the UI
 * must act first, an event carries a continuation, and Raise runs it at once when nobody listens.
 * Comparisons with < and > rely on MatchState's declaration order.
 */
using System;

namespace BelsaVo.Wq.Wd
{
	/// <summary>
	/// 赛事的基类：保存比赛内容，并按对弈服务器的通知推进签到、准备、就绪的协商过程。
	/// 我方：签到 -> (创建对局) 准备 -> 就绪；对手的每一步由 s对手已签到/已准备/已就绪 通知。
	/// </summary>
	public class MatchBase
	{
		public MatchBase(MatchElm m)
		{
			Root = m;
		}

		/// <summary>比赛内容（s比赛内容 中的 o比赛内容）</summary>
		public MatchElm Root { get; private set; }
		public int ID { get { return Root.Int("赛事ID"); } }
		public string Name { get { return Root.比赛名称; } }
		/// <summary>默认为 Dy.So；NPC 玩家使用自己的连接</summary>
		public WdData So { get; set; } = Dy.So;
		/// <summary>已创建但界面还未接手的对局</summary>
		public OlGame 正在匹配的对局 { get; set; }
		public virtual bool Is对局开始后不允许报名 { get { return false; } }
		/// <summary>
		/// Counts as signed up only when Status lies strictly between 已销毁 and 正在取消对弈请求 in
		/// MatchState's order.
		/// </summary>
		public bool Is已报名 { get { return Status > MatchState.已销毁 && Status < MatchState.正在取消对弈请求; } }

		public event Action<MatchBase> StateChanged;
		private MatchState status = MatchState.已登录;
		public MatchState Status
		{
			get { return status; }
			set
			{
				// Assigning the current value returns here, so Gbl.Call(StateChanged, ...) is
				// reached only on a real change.
				if (status == value) return;
				status = value;
				Gbl.Call(StateChanged, this);
			}
		}

		private bool allowIcon;
		/// <summary>本赛事是否需要显示图标；修改后刷新 Dy.AllowIcon</summary>
		public bool AllowIcon
		{
			get { return allowIcon; }
			set
			{
				allowIcon = value;
				Dy.RefreshAllowIcon状态();
			}
		}

		#region 在线信息
		private Action<WdData.Pk在线信息改变> 在线信息Changed;
		/// <summary>接收或取消接收本赛事的在线信息；callback 为 null 时只取消原来的侦听</summary>
		public void Run管理在线信息(SyncDataType 操作, Action<WdData.Pk在线信息改变> callback)
		{
			// The previous handler is detached before the new one is attached, so repeated calls
			// never leave two handlers on So; the query is sent even when callback is null.
			if (在线信息Changed != null) So.On在线信息改变 -= 在线信息Changed;
			在线信息Changed = callback;
			if (callback != null) So.On在线信息改变 += callback;
			So.Query在线信息(ID, 操作, null);
		}
		#endregion

		#region 协商过程
		/// <summary>对局已创建，提示用户准备；回调时发出“我方已准备”</summary>
		public event Action<MatchBase, Action> 提示用户准备进入对局;
		/// <summary>双方已准备，启动对弈界面；界面启动后回调，发出“我方已就绪”</summary>
		public event Action<MatchBase, Action> 启动对弈界面;

		/// <summary>没有界面侦听时（如NPC玩家）直接继续</summary>
		private void Raise(Action<MatchBase, Action> e, Action callback)
		{
			if (e == null) callback();
			else e(this, callback);
		}

		public void On对手已签到(WdData.Pk对手已签到 rv)
		{
			if (Status == MatchState.已签到_对手未签到)
				Status = MatchState.已签到_双方未准备;
		}

		public void On创建对局(WdData.Pk创建对局 rv)
		{
			var g = rv.对局;
			g.设置网络对局PlayerType(rv.本方颜色);
			g.Status = OgState.对局协商中;
			正在匹配的对局 = g;
			if (Status == MatchState.已签到_对手未签到)
				Status = MatchState.已签到_双方未准备;
			Raise(提示用户准备进入对局, Run我方已准备);
		}

		private void Run我方已准备()
		{
			So.Query我方已准备(ID, rv =>
			{
				// Trace: if our reply comes first, 已签到_双方未准备 becomes 已准备_对手未准备 and On对手已准备 later
				// calls Set双方已准备; if the opponent's notice came first, Status is 已签到_我方未准备 and
				// this reply calls it. Any other state is left alone.
				if (Status == MatchState.已签到_双方未准备) Status = MatchState.已准备_对手未准备;
				else if (Status == MatchState.已签到_我方未准备) Set双方已准备();
			});
		}

		public void On对手已准备(WdData.Pk对手已准备 rv)
		{
			if (Status == MatchState.已签到_双方未准备) Status = MatchState.已签到_我方未准备;
			else if (Status == MatchState.已准备_对手未准备) Set双方已准备();
		}

		private void Set双方已准备()
		{
			Status = MatchState.已准备_双方未就绪;
			Raise(启动对弈界面, Run我方已就绪);
		}

		private void Run我方已就绪()
		{
			So.Query我方已就绪(ID, rv =>
			{
				// Same pattern one step later: whichever of our reply and On对手已就绪 arrives second
				// sets 已就绪_正在开始对弈.
				if (Status == MatchState.已准备_双方未就绪) Status = MatchState.已就绪_对手未就绪;
				else if (Status == MatchState.已准备_我方未就绪) Status = MatchState.已就绪_正在开始对弈;
			});
		}

		public void On对手已就绪(WdData.Pk对手已就绪 rv)
		{
			if (Status == MatchState.已准备_双方未就绪) Status = MatchState.已准备_我方未就绪;
			else if (Status == MatchState.已就绪_对手未就绪) Status = MatchState.已就绪_正在开始对弈;
		}

		/// <summary>协商过程中对手取消，放弃已创建的对局</summary>
		public void On对手已取消对局(WdData.Pk对手已取消对局 rv)
		{
			if (Status < MatchState.已签到_对手未签到 || Status > MatchState.已就绪_正在开始对弈) return;
			正在匹配的对局 = null;
			Status = MatchState.已登录;
		}
		#endregion
	}
}
