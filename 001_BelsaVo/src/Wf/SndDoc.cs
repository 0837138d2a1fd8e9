/*
 * Document that builds a SndPlayer from the given page and exposes it as its ISndPlayer Speaker.
 */
using System;

namespace BelsaVo.Wf
{
    public class SndDoc : SndDocBase, IDisposable
    {
        private SndPlayer speaker;
        public PageService Page { get; private set; }
        public override ISndPlayer Speaker { get { return speaker; } }
        public SndDoc(PageService page)
        {
            Page = page; speaker = new SndPlayer(page);
        }
    }
}
