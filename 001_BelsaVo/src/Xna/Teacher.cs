namespace BelsaVo.Xna
{
	/// <summary>
	/// The course page's 教官 character. Unlike Cat, Rat and Evvito it loads no resource package of
	/// its own: there are six teacher packages, so it is built from the element the page gives it.
	/// </summary>
	public class Teacher : StateCanvas, ICharactor
	{
		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, e);

			// The first Teacher constructed claims the shared character slot.
			if (GameFormBase.Screen.Charactors["教官"] == null)
			{
				GameFormBase.Screen.Charactors["教官"] = this;
			}

			Stop();
		}

		public void Speak()
		{
			Status = "Speak" + Gbl.Rand(1, 3);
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
