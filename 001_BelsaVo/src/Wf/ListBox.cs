/*
 * Empty subclass of the WinForms ListBox with no added behavior.
 */
namespace BelsaVo.Wf
{

	public class ListBox : System.Windows.Forms.ListBox
	{
        public ListBox()
	    {
	    }
	}
}
