/*
 * Parses and rebuilds a comma-separated list of key:value pairs, with typed lookups through
 * Parser.
 */
using System;

namespace BelsaVo
{
    public class NameList : NameObjectCollection<string>
    {
        public NameList()
        {
        }

        public NameList(string val)
        {
            InitializeItems(val);
        }

        public void InitializeItems(string val)
        {
            if(string.IsNullOrEmpty(val))
                return;
            foreach(string s in val.Split(','))
            {
                // Splitting at the first colon lets values contain colons: "a:1,b:x:y" gives a = 1
                // and b = x:y. Pieces without a colon are skipped.
                int k = s.IndexOf(':');
                if (k < 0)
                    continue;
                Add(s.Substring(0, k), s.Substring(k + 1));
            }
        }

        public string Val(string key)
        {
            return this[key];
        }

        public int Int(string key)
        {
            return Parser.ToInt(this[key]);
        }

        public float Float(string key)
        {
            return Parser.ToFloat(this[key]);
        }

        public override string ToString()
        {
            // Because it starts from null, an empty collection yields null rather than an empty
            // string.
            string s = null;
            foreach(var k in Keys)
            {
                Gbl.AddMsgSeperateComma(ref s, k + ":" + this[k]);
            }
            return s;
        }
    }
}
