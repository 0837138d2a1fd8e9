/*
 * Base page that, after the base content, loads the Board9, Board13 and Board19 resources plus
 * WqMisc.Mark for derived play pages.
 */
using BelsaVo;
using BelsaVo.Xna;
using WnPage = BelsaVo.Xna.Wn.WnPageBase;

namespace BelsaVo.Xna.Wn.MpxPlayPage
{
	public abstract class MpxPlayBase : WnPageBase
	{
		public override void LoadContent()
		{
			base.LoadContent();
			Page.Res.LoadPnx(RK.Wd.Board9);
			Page.Res.LoadPnx(RK.Wd.Board13);
			Page.Res.LoadPnx(RK.Wd.Board19);
			Page.Res.LoadPnx(RK.WqMisc.Mark);
		}
	}
}
