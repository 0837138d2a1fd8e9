using System;

namespace BelsaVo
{
    public class ResSndItem : ResItem<ISound>
    {
        public ResElm ResElm;

        /// <summary>
        /// Always throws; sound data is never loaded through a path.
        /// </summary>
        protected override ISound Load(string path)
        {
            throw Gbl.Exception();
        }
    }
}
