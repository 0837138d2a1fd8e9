/*
 * Empty subclass of the WinForms TabControl with no added behavior.
 */
namespace BelsaVo.Wf
{
	public class TabControl : System.Windows.Forms.TabControl
	{
		public TabControl()
		{
		}

	}
}
