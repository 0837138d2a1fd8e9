/*
 * WinForms RadioButton that turns on AutoSize when constructed.
 */
namespace BelsaVo.Wf
{
	public class RadioButton : System.Windows.Forms.RadioButton
	{
		public RadioButton()
        {
            AutoSize = true;
        }
	}
}
