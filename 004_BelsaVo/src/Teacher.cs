/*
 * Teacher is a sealed HumanUser that also implements IPacketData and adds no members.
 */
namespace BelsaVo
{
    public sealed class Teacher : HumanUser,IPacketData
    {
    }
}
