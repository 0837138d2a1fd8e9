/*
 * Wraps the WinForms panel; NoBackgroundPanel does all painting in WM_PAINT with double buffering
 * and no separate background erase.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class Panel : System.Windows.Forms.Panel
    {
    }

    public class NoBackgroundPanel : Panel
    {
        public NoBackgroundPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                                true);
        }
    }
}
