/*
 * Check box states; None is 0, the default value.
 */
namespace BelsaVo.Wf
{
    public enum CheckBoxState : int
    {
        None,
        Unchecked,
        Checked,
        Indeterminate
    }
}
