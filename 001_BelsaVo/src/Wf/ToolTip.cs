/*
 * Empty WinForms ToolTip subclass that keeps both base constructors.
 */
using System.ComponentModel;

namespace BelsaVo.Wf
{
	public class ToolTip : System.Windows.Forms.ToolTip
	{
		public ToolTip()
		{}
		public ToolTip(IContainer cont)
			: base(cont)
		{ }
	}
}
