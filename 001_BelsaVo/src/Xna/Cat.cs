/*
 * Character sprite that loads its resource package before constructing and claims the shared 快乐猫
 * slot if it is empty. It switches between Idle and a random Speak status, and returns to Idle
 * after speech.
 */
using System;

namespace BelsaVo.Xna
{
	public class Cat : StateCanvas, ICharactor
	{
		public override void Construct(Sprite cntr, PnxElm e)
		{
			Page.Res.LoadPnx("Character.Cat");
			base.Construct(cntr, cntr.GetElm("Character.Cat").Merge(e));

			if (GameFormBase.Screen.Charactors["快乐猫"] == null)
			{
				GameFormBase.Screen.Charactors["快乐猫"] = this;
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
