using System;
using System.Drawing;

namespace BelsaVo.Wf.Sp
{
	/// <summary>
	/// Timed changes of a window sprite, run on window timers. Times are counted in frames of a
	/// tenth of a second, the time unit of PicBoardData; a disposed sprite stops its animation.
	/// </summary>
	public static class SpriteAnimator
	{
		const int FrameMs = 100;

		/// <summary>
		/// Calls step with the progress 1/frames, 2/frames, ... 1, one frame apart, then callback.
		/// </summary>
		static void Run(Sprite sp, int frames, Action<float> step, Action callback)
		{
			if (frames <= 0)
			{
				step(1);
				Gbl.Call(callback);
				return;
			}
			int i = 0;
			var timer = new Timer();
			timer.Interval = FrameMs;
			timer.Tick += delegate
			{
				if (sp.IsDisposed)
				{
					timer.Dispose();
					return;
				}
				step((float)++i / frames);
				if (i >= frames)
				{
					timer.Dispose();
					Gbl.Call(callback);
				}
			};
			timer.Start();
		}

		public static void Move(Sprite sp, PointF obj, int time, Action callback)
		{
			var from = sp.V2;
			Run(sp, time, p => sp.V2 = new PointF(from.X + (obj.X - from.X) * p, from.Y + (obj.Y - from.Y) * p), callback);
		}

		public static void Scale(Sprite sp, float obj, int time, Action callback)
		{
			var from = sp.Scale;
			Run(sp, time, p => sp.Scale = from + (obj - from) * p, callback);
		}

		public static void Rotation(Sprite sp, float obj, int time, Action callback)
		{
			var from = sp.Rotation;
			Run(sp, time, p => sp.Rotation = from + (obj - from) * p, callback);
		}

		public static void FadeIn(Sprite sp, int frames, Action callback)
		{
			sp.Opacity = 0;
			sp.Visible = true;
			Run(sp, frames, p => sp.Opacity = p, callback);
		}

		/// <summary>
		/// Ends hidden, with the opacity put back to 1 for the next show.
		/// </summary>
		public static void FadeOut(Sprite sp, int frames, Action callback)
		{
			Run(sp, frames, p => sp.Opacity = 1 - p, () =>
			{
				sp.Visible = false;
				sp.Opacity = 1;
				Gbl.Call(callback);
			});
		}

		/// <summary>
		/// Slides by delta and back again for ever; notify "向右" starts with +delta.
		/// </summary>
		public static void LoopMove(Sprite sp, PointF delta, int time, string notify)
		{
			var d = notify == "向右" ? delta : new PointF(-delta.X, -delta.Y);
			Move(sp, new PointF(sp.X + d.X, sp.Y + d.Y), time, () => LoopMove(sp, delta, time, notify == "向右" ? "向左" : "向右"));
		}

		/// <summary>
		/// Swings by angle around the current rotation for ever: half the angle in half the time
		/// first, then whole swings turning back each time; notify "顺时针" starts with +angle.
		/// </summary>
		public static void LoopRotation(Sprite sp, float angle, int time, string notify)
		{
			var a = notify == "顺时针" ? angle : -angle;
			Rotation(sp, sp.Rotation + a / 2, time / 2, () => Swing(sp, -a, time));
		}

		static void Swing(Sprite sp, float angle, int time)
		{
			Rotation(sp, sp.Rotation + angle, time, () => Swing(sp, -angle, time));
		}

		/// <summary>
		/// Shows and hides the sprite in turn, t.Count times (0 means 9999): the change is followed
		/// by t.Duration1 frames after the first, t.Duration2 after the second, and so on.
		/// </summary>
		public static void Twinkle(Sprite sp, Twinkle t, Action callback)
		{
			int count = t.Count == 0 ? 9999 : t.Count;
			int done = 0;
			var timer = new Timer();
			EventHandler tick = delegate
			{
				if (sp.IsDisposed)
				{
					timer.Dispose();
					return;
				}
				sp.Visible = !sp.Visible;
				if (++done >= count)
				{
					timer.Dispose();
					Gbl.Call(callback);
					return;
				}
				timer.Interval = Math.Max(1, (done % 2 == 1 ? t.Duration1 : t.Duration2) * FrameMs);
				timer.Start();
			};
			timer.Tick += tick;
			tick(null, EventArgs.Empty);
		}
	}
}
