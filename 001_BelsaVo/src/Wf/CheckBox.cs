/*
 * Empty subclass of the WinForms CheckBox; it adds no behavior.
 */
namespace BelsaVo.Wf
{
	public class CheckBox : System.Windows.Forms.CheckBox
	{


		public CheckBox()
		{
		}


	}

}
