// Stand-in for Windows7.Multitouch.TouchHandler from the Windows 7 multitouch interop library, which is
// not available on Mono/Linux. Plain stand-in with only the members BelsaVo's Cursor uses; there is no
// touch device here, so none of its events is ever raised.
using System;

namespace Windows7.Multitouch
{
    public class TouchHandler
    {
        public event EventHandler<TouchEventArgs> TouchDown;
        public event EventHandler<TouchEventArgs> TouchUp;
        public event EventHandler<TouchEventArgs> TouchMove;
        public event EventHandler<GestureNotifyEventArgs> GestureNotify;
    }
}
