/*
 * WinForms DateTimePicker that disables the input method editor on construction.
 */
namespace BelsaVo.Wf
{
    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {



        public DateTimePicker()
        {
            ImeMode = System.Windows.Forms.ImeMode.Disable;

        }


    }

}
