/*
 * A Label that accepts a transparent BackColor; here Label resolves to BelsaVo.Wf.Label.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class GsTransparentLabel : Label
    {
        public GsTransparentLabel()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();
        }
    }
}
