/*
 * A context menu drawn at 85% opacity that will not open while it holds no items.
 */
namespace BelsaVo.Wf
{
    public class ContextMenuStrip : System.Windows.Forms.ContextMenuStrip
	{
		public ContextMenuStrip()
        {
            Opacity = .85;//整体透明度，仅WIN2000以上支持
        }
		public ContextMenuStrip(System.ComponentModel.IContainer cont)
			: base(cont)
		{
            Opacity = .85;
        }

		protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
		{
			base.OnOpening(e);
			// A cancel set by handlers during base.OnOpening is kept, and an empty menu is
			// cancelled as well.
			e.Cancel = e.Cancel || Items.Count == 0;
		}
	}
}
