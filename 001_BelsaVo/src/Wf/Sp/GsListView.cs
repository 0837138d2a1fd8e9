using System.Windows.Forms;
using BelsaVo.Wf.Design;
using BelsaVo.Runtime;
using BelsaVo.Collections;

namespace BelsaVo.Wf.Sp
{
    public class GsListView : Sprite
    {
    }
}
