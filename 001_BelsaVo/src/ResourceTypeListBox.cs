/*
 * A ListBox subclass with an empty constructor; it adds no behavior.
 */
using System.Windows.Forms;
namespace BelsaVo
{
    public class ResourceTypeListBox : ListBox
    {
        public ResourceTypeListBox()
        {
        }
    }
}
