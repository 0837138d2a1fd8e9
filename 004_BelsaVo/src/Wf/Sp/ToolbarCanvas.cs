/*
 * Builds a toolbar canvas from a PnxElm, creating a ToolButton for each "Item" child and handing
 * every other child to Invoker.Reflect.
 */
using BelsaVo;
using BelsaVo.Wf;

namespace BelsaVo.Wf.Sp
{
public class ToolbarCanvas : Canvas
{
    // 构造

    public override void Construct(Canvas cntr, PnxElm e)
    {
        Name = e.Key;
        CurrentSprite = new SpriteData(e);

        V2 = new System.Drawing.PointF();
        // The children are visited from last to first.
        for (var child = e.LastChild; child != null; child = child.PreviousSibling)
        {
            child.Point("V2");
            if (child.NodeName == "Item")
            {
                Invoker.Create<ToolButton>(this, child);
            }
            else
            {
                Invoker.Reflect(this, child);
            }
        }
    }
}

}
