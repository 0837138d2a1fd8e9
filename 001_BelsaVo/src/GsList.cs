/*
 * Fills the list from a packet, adding one new T per element.
 */
namespace BelsaVo
{
	[A接口]
	public class GsList<T> : GsListBase<T>, IPacketData where T : new()
	{
		public virtual void GetFromPacket(PkElm rv)
		{
			foreach (var e in rv) {
				// T is held as object so that, for a struct T, SetToObject fills the boxed copy,
				// which the cast then unboxes.
				object o = new T();
				e.SetToObject(o);
				Add((T)o);
			}
		}
	}
}
