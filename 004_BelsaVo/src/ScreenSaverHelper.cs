/*
 * Turns the Windows screen saver on or off by calling SystemParametersInfo with
 * SPI_SETSCREENSAVEACTIVE and 1 or 0 as the flag.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace BelsaVo
{
	public static class ScreenSaverHelper
	{
		private const uint SPI_SETSCREENSAVEACTIVE = 0x0011;//启用屏幕保护

		[DllImport("User32", EntryPoint = "SystemParametersInfo")]
		private static extern bool SystemParametersInfo(uint uAction, uint uParam, System.Text.StringBuilder lpvParam, uint init);

		public static void 启用屏保()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder(100);
			// The last argument 0 means the change is not written to the user profile, so it lasts
			// only for the current session.
			SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 1, str, 0);
		}

		public static void 关闭屏保()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder(100);
			SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 0, str, 0);
		}
	}
}
