/*
 * Declares GsListView as a Sprite subclass that adds no members.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf.Sp
{
    public class GsListView : Sprite
    {
    }
}
