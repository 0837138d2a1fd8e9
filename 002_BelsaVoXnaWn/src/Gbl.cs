namespace BelsaVo.Xna.Wn
{
	public class Gbl : BelsaVo.Xna.Gbl
	{
		/// <summary>
		/// Forwards to the base BelsaVo.Gbl.MainPage so that code in this namespace can use
		/// Gbl.MainPage.
		/// </summary>
		public static PageService MainPage
		{
			get { return BelsaVo.Gbl.MainPage; }
		}
	}
}
