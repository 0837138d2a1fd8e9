/*
 * Fills the list from a packet element, creating one T per child element and letting that element
 * write its values into it.
 */
namespace BelsaVo
{
    public class GsList<T>:GsListBase<T>, IPacketData
        where T:new()
    {

        public virtual void GetFromPacket(PkElm rv)
        {
            foreach(var e in rv)
            {
                T t;
                if (default(T) != null)
                {
                    T tt;
                    tt = default(T);
                    t = tt;

                }
                else
                    t = new T();

                // Boxing first lets a struct T be filled through the object and then read back
                // from the same box.
                object o = t;
                e.SetToObject(o);

                this.Add((T)o);
            }
        }
    }
}
