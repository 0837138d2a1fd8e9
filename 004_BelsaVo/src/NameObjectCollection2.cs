/*
 * A keyed collection in which each entry holds two values of different types, stored together as
 * the struct h. It offers per-key and whole-collection accessors for each half.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo
{
    public class NameObjectCollection2<T1, T2> : NameObjectCollection<NameObjectCollection2<T1, T2>.h>
    {
        public struct h
        {
            public T1 Val1;

            public T2 Val2;

            public h(T1 val1, T2 val2)
            {
                this.Val1 = val1;
                this.Val2 = val2;
            }
        }

        public bool Contains(T1 val1, T2 val2)
        {
            h v = new h(val1, val2);
            // Builds a pair and tests for an equal stored value (Equals), not for a key.
            return ValueToKey(v) != null;
        }

        public T1 V1(string key)
        {
            // A missing key gives default(T1) without going through the indexer.
            return ContainsKey(key)?this[key].Val1:default(T1);
        }

        public T2 V2(string key)
        {
            return ContainsKey(key)? this[key].Val2:default(T2);
        }

        public IEnumerable<T1> V1List
        {
            get
            {
                // Lazy query that reads the collection again each time it is enumerated.
                return from v in this select v.Val1;
            }
        }

        public IEnumerable<T2> V2List
        {
            get
            {
                return from v in this select v.Val2;
            }
        }

        public h Add(string key, T1 v1, T2 v2)
        {
            // h is a struct, so the returned pair is a copy; changing it leaves the stored entry
            // unchanged.
            var t = new h(v1, v2);
            Add(key, t);
            return t;
        }
    }
}
