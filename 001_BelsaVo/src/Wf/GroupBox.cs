namespace BelsaVo.Wf
{
	public class GroupBox : System.Windows.Forms.GroupBox
	{

		/// <summary>
		/// Placeholder so forms can use this GroupBox type in place of the framework one.
		/// </summary>
		public GroupBox()
		{
		}

	}
}
