// Stand-in for Windows7.Multitouch.GestureNotifyEventArgs from the Windows 7 multitouch interop library,
// which is not available on Mono/Linux. Plain stand-in; BelsaVo's Cursor only names the type.
using System;

namespace Windows7.Multitouch
{
    public class GestureNotifyEventArgs : EventArgs
    {
    }
}
