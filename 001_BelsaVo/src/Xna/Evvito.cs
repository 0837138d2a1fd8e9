using System;

namespace BelsaVo.Xna
{
	public class Evvito : StateCanvas, ICharactor
	{
		public override void Construct(Sprite cntr, PnxElm e)
		{
			// Loads the Evvito resource package before the base construct reads its element from
			// the container.
			Page.Res.LoadPnx("Character.Evvito");
			base.Construct(cntr, cntr.GetElm("Character.Evvito").Merge(e));

			// The first Evvito constructed claims the shared character slot; later ones leave it
			// unchanged.
			if (GameFormBase.Screen.Charactors["丹朱"] == null)
			{
				GameFormBase.Screen.Charactors["丹朱"] = this;
			}

			Stop();
		}

		public void Speak()
		{
			Status = "Speak" + Gbl.Rand(1, 3);
		}

		public void Speak(PageConfigElm e, Action callback)
		{
			Speak();
			// Returns to idle before the caller's callback runs, so the callback sees the
			// character at rest.
			Page.Snd.Speak(e, delegate
			{
				Stop();
				callback();
			});
		}

		public void Stop()
		{
			if (!IsDisposed)
			{
				Status = "Idle";
			}
		}
	}
}
