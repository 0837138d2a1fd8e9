/*
 * Empty Canvas subclass with no members or behaviour of its own.
 */
namespace BelsaVo.Wf.Sp
{
	public class GsPage : Canvas
	{
	}
}
