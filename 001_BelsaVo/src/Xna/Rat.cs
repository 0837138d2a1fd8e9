/*
 * Character sprite that loads its resource package before constructing and takes the shared 智慧鼠
 * slot if it is empty. Speaking picks a random Speak status and goes back to Idle when the sound
 * ends.
 */
using System;

namespace BelsaVo.Xna
{
	public class Rat : StateCanvas, ICharactor
	{
		public override void Construct(Sprite cntr, PnxElm e)
		{
			Page.Res.LoadPnx("Character.Rat");
			base.Construct(cntr, cntr.GetElm("Character.Rat").Merge(e));

			if (GameFormBase.Screen.Charactors["智慧鼠"] == null)
			{
				GameFormBase.Screen.Charactors["智慧鼠"] = this;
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
