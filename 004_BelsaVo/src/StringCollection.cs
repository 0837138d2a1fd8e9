/*
 * Makes the standard specialized StringCollection available under this namespace without adding
 * any members.
 */
using System.Collections.Specialized;

namespace BelsaVo
{
    public class StringCollection : System.Collections.Specialized.StringCollection
    {
    }
}
