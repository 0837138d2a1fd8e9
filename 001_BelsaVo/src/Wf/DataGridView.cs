/*
 * Empty subclass of the WinForms DataGridView with no added behavior.
 */
namespace BelsaVo.Wf
{
	public class DataGridView : System.Windows.Forms.DataGridView
	{

        public DataGridView()
        {
        }

    }
}
