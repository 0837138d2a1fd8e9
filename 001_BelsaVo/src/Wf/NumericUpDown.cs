/*
 * Spin box whose arrows, when held, step by 5 from the start.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        public NumericUpDown()
        {
            Accelerations.Add(new NumericUpDownAcceleration(0, 5));
        }
    }
}
