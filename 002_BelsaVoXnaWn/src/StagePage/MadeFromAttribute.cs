using System;

namespace BelsaVo.Xna.Wn.StagePage
{
    /// <summary>
    /// Marks a page class with the design file it was made from (e.g. "章节4/P04-01"); nothing reads it.
    /// </summary>
    public class MadeFromAttribute : Attribute
    {
        public MadeFromAttribute(string source)
        {
        }
    }
}
