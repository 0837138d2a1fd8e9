// Stand-in for Windows7.Multitouch.Win32Helper.Factory from the Windows 7 multitouch interop library,
// which is not available on Mono/Linux. Plain stand-in: the handler it makes is bound to no device.
using System;

namespace Windows7.Multitouch.Win32Helper
{
    public static class Factory
    {
        public static T CreateHandler<T>(IntPtr hWnd) where T : TouchHandler, new()
        {
            return new T();
        }
    }
}
