/*
 * Declares a hook that builds content on a Canvas from a PnxElm.
 */
namespace BelsaVo.Wf.Sp
{
    public interface IPnxConstruct
    {
        void Construct(Canvas cntr, PnxElm e);
    }
}
