/*
 * Project-local UserControl base that adds nothing to the Windows Forms one.
 */
namespace BelsaVo.Wf
{
    public class UserControl : System.Windows.Forms.UserControl
    {
        public UserControl()
        {
        }
    }
}
