namespace BelsaVo.Wf.Sp
{
	/// <summary>
	/// A window panel that shows Pnx sprites: either the layout named by PnxResKey, or root sprites
	/// created from a loaded Pnx resource.
	/// </summary>
	public class PnxPanel : NoBackgroundPanel
	{
		/// <summary>
		/// The Pnx layout shown in the panel; it is built when TopCanvas is first read, once the
		/// panel sits on a form.
		/// </summary>
		public string PnxResKey { get; set; }

		Canvas topCanvas;
		public Canvas TopCanvas
		{
			get
			{
				if (topCanvas == null && PnxResKey != null)
				{
					topCanvas = (Canvas)CreateRootComponent(this.GetPage().Res.Load<ResPnxItem>(PnxResKey));
				}
				return topCanvas;
			}
		}

		public Sprite CreateRootComponent(ResPnxItem res)
		{
			return Invoker.CreateRootSprite(this, res.Root);
		}
	}
}
