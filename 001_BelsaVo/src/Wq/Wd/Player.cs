/*
 * Models a game participant whose turn is tracked by one pending callback. ThinkNext stores the
 * callback, StopThinking drops it, and On思考完毕Callback hands the chosen move to it on the main
 * thread. ComputerPlayer announces that thinking has started and holds back its answer until a
 * minimum thinking time has passed.
 */
using System;
using System.Drawing;

namespace BelsaVo.Wq.Wd
{
	public class Player
	{
		public string Name;
		public string Team;
		public Rank Rank = Wq.Rank.Unknown;
		protected PlayerType Type;
		public ColorType Color;

		public string NameAndRank
		{
			get
			{
				// For an unknown rank the bracketed part is null, so only the name is returned.
				return this.Name + (this.Rank.IsUnknown ? null : '(' + this.Rank.DispMsg + ')');
			}
		}

		public bool IsHuman { get { return this.Type == PlayerType.玩家; } }
		public bool IsComputer { get { return this.Type == PlayerType.电脑; } }
		public bool IsNet { get { return this.Type == PlayerType.网络; } }

		public virtual bool IsThinking { get { return this.ThinkingCallback != null; } }
		protected PlayerDelegate ThinkingCallback;
		public void StopThinking()
		{
			this.ThinkingCallback = null;
		}
		public virtual void ThinkNext(ColorType who, PlayerDelegate callback)
		{
			this.ThinkingCallback = callback;
			this.Color = who;
		}
		public void On思考完毕Callback(Move thinkingMove)
		{
			Gbl.Assert在主线程中运行();
			if (!this.IsThinking)
			{
				return;
			}
			PlayerDelegate callback = this.ThinkingCallback;
			// The callback is cleared before it is invoked, so it can call ThinkNext again without
			// its new callback being wiped out.
			this.ThinkingCallback = null;
			callback(this, thinkingMove);
		}
	}

	public class ComputerPlayer : Player
	{
		public System.Action ThinkStarted;
		public System.Action ThinkStartedAsync;

		public int Min思考时间InMs;
		private int TickCountAtBegin;

		public ComputerPlayer()
		{
			this.Type = PlayerType.电脑;
		}

		public override void ThinkNext(ColorType who, PlayerDelegate callback)
		{
			base.ThinkNext(who, callback);
			if (this.Min思考时间InMs > 0)
			{
				this.TickCountAtBegin = Environment.TickCount;
			}

			System.Action func = () => { this.ThinkStartedAsync(); return; };
			// ThinkStartedAsync wins when it is set; otherwise ThinkStarted runs on the calling
			// thread.
			if (this.ThinkStartedAsync != null)
			{
				Invoker.RunWorker(func);
			}
			else if (this.ThinkStarted != null)
			{
				this.ThinkStarted();
			}
		}

		protected void CallbackAsync(Move thinkingMove)
		{
			PlayerDelegate tmp = this.ThinkingCallback;
			if (this.Min思考时间InMs > 0)
			{
				int delta = Gbl.Rand(4000);
				// Time already spent is subtracted: with a 2000 ms minimum, a random extra of 1000
				// and 1200 elapsed, it sleeps 1800 ms.
				int sleepTime = this.Min思考时间InMs + delta - (Environment.TickCount - this.TickCountAtBegin);
				if (sleepTime > 0)
				{
					System.Threading.Thread.Sleep(sleepTime);
				}
			}

			// Captured before the delay so the posted lambda delivers only to the request that
			// is still pending, not after StopThinking or to a new request.
			Invoker.Async(() => { if (ReferenceEquals(this.ThinkingCallback, tmp)) this.On思考完毕Callback(thinkingMove); });
		}

		delegate void CallbackDelegate(Player gi, Move thinkingMove);
	}
}
