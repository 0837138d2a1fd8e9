// Stand-in for Windows7.Multitouch.TouchEventArgs from the Windows 7 multitouch interop library, which is
// not available on Mono/Linux. Plain stand-in with only the members BelsaVo's Cursor reads.
using System;
using System.Drawing;

namespace Windows7.Multitouch
{
    public class TouchEventArgs : EventArgs
    {
        public Point Location { get; private set; }

        public DateTime AbsoluteTime { get; private set; }
    }
}
