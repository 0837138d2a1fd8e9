/*
 * Empty WinForms Timer subclass that keeps both base constructors, including the container one.
 */
using System.ComponentModel;

namespace BelsaVo.Wf
{
    public class Timer : System.Windows.Forms.Timer
    {
        public Timer()
        {
        }
        public Timer(IContainer cont)
            : base(cont)
        {
        }
    }
}
