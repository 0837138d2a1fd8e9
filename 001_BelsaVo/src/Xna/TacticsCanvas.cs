/*
 * Cross-fades the sprites 序列1 and 序列2 endlessly. Both start transparent, one fades in while the
 * other fades out, and each waits Sleep(6000) before reversing.
 */
using BelsaVo.Xna;
using BelsaVo;

namespace BelsaVo.Xna
{
	public class TacticsCanvas : Canvas
	{
		public override void Construct(Sprite cntr, PnxElm e)
		{
			base.Construct(cntr, e);

			this["序列1"].Opacity = 0;
			this["序列2"].Opacity = 0;

			Sprite s1 = this["序列1"];
			Sprite s2 = this["序列2"];
			RunMap1(s1, true);
			RunMap1(s2, false);
		}
		void RunMap1(Sprite sp, bool displaying)
		{
			// Stops the fade chain once the canvas is disposed.
			if (IsDisposed)
				return;

			Display渐显Type t = displaying ? Display渐显Type.透明渐显 : Display渐显Type.透明渐隐;
			if (displaying)
				new Display渐显Manager(sp, t, 2, () => Sleep(6000, () => RunMap1(sp, !displaying)));
			else
				new Display渐显Manager(sp, t, 2, () => Sleep(6000, () => RunMap1(sp, !displaying)));
		}
	}
}
