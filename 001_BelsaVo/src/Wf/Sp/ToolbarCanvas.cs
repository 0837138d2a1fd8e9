/*
 * Builds a toolbar canvas from a PnxElm, walking its children last to first: "Item" nodes become
 * ToolButtons, and any other node is passed to Invoker.Reflect.
 */
namespace BelsaVo.Wf.Sp
{
	public class ToolbarCanvas : Canvas
	{
		public override void Construct(Canvas cntr, PnxElm e)
		{
			Name = e.Key;
			CurrentSprite = new SpriteData(e);
			V2 = new System.Drawing.PointF();

			for (var childElm = e.LastChild; !object.ReferenceEquals(childElm, null); childElm = childElm.PreviousSibling)
			{
				childElm.Point("V2");
				if (childElm.NodeName == "Item")
				{
					Invoker.Create<ToolButton>(this, childElm);
				}
				else
				{
					Invoker.Reflect(this, childElm);
				}
			}
		}
	}
}
