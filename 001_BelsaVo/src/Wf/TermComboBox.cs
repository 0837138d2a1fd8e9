/*
 * A list-only combo box that, at run time, lists the display text of each three-character entry of
 * User.All套账学期 and selects User.CurrentTermText.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf			 
{
	public class TermComboBox : ComboBox
	{
		public TermComboBox()
		{
            DropDownStyle = ComboBoxStyle.DropDownList;
			if (Gbl.RunTime)
			{
				foreach (string item in User.All套账学期)
					if (item.Length == 3)
						Items.Add(User.GetTermDisplayText(item));
				Text = User.CurrentTermText;
			}
		}
	}
}
