/*
 * Declares a page that adds no behavior beyond its base.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wn.MiscPage
{
  public class MovieScreen : WnPageBase, IClick, IMouseOn
  {
    public MovieScreen()
    {
    }
  }
}
