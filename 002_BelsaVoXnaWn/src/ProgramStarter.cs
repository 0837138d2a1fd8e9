/*
 * Checks for a running copy of the program with a mutex named after the product, and handles
 * unhandled exceptions. The handler unhooks itself from MainDomain, sends a report through SuData
 * and shows a message that closes the main form. It then waits until the main form is disposed and
 * exits the application.
 */
using System; 
using System.Diagnostics; 
using System.Windows.Forms; 
using System.Threading;

namespace BelsaVo.Xna.Wn
{
	public static class ProgramStarter
	{
		/// <summary>
		/// 实例化一个命名互斥体，判断程序是否已经运行
		/// </summary>
		private static Mutex GlobalMutex;

		public static AppDomain MainDomain; 

		public static bool Check程序是否已经运行()
		{ 
			// IsRunNew comes back false when a mutex of this name already exists. Keeping the
			// mutex in a static field keeps it referenced for the life of the program.
			GlobalMutex = new Mutex(false, (Application.ProductName), out Boolean IsRunNew); //设置互斥体名称 
			if (!IsRunNew) 
			{ 
				try 
				{ 
					// On a clash, the handle is closed and the check is repeated after three
					// seconds. This gives an instance that is shutting down time to release the
					// name. A second clash stops this start.
					GlobalMutex.Close(); 
					Thread.Sleep(3000); 
					GlobalMutex = new Mutex(false, (Application.ProductName), out IsRunNew); //设置互斥体名称 
					if (!IsRunNew) 
					{ 
						GlobalMutex.Close(); 
						MessageBox.Show(String.Format(SU.X程序已运行, Gbl.ProductName), Gbl.MessageBoxTitle); 
						return false; 
					} 
				} catch (Exception ex) 
				{ 
					Gbl.ShowExceptionMsg(ex); 
					MessageBox.Show(SU.请重新启动程序, Application.ProductName); 
					return false; 
				} 
			} 
			return true; 
		}
		public static void SetProgramArgs(String[] args)
		{ 
			foreach (String StringArgs in args)
			{
			} 
		} 

		public static void CurrentDomain_UnhandledException( 
			object sender, 
			UnhandledExceptionEventArgs e) 
		{ 
			if (MainDomain != null) 
			{ 
				// Unhooking first keeps an exception raised while reporting from entering this
				// handler again.
				MainDomain.UnhandledException -= 
					new UnhandledExceptionEventHandler( 
					CurrentDomain_UnhandledException); 
			} 
			var ex = (Exception)e.ExceptionObject; 
			RunExceptionForReleaseVersion(ex); 
			// Mono ends the process as soon as this handler returns: the report's answer and the message it
			// brings (which closes the main form) come first.
			while (Gbl.MainForm != null && !Gbl.MainForm.IsDisposed) Thread.Sleep(100);
			if (Gbl.MainForm != null) 
			{ 
				Gbl.MainForm.Close(); 
			} 
			Application.Exit(); 
			Thread.CurrentThread.Abort(); 
		} 
			
		public static void RunExceptionForReleaseVersion(Exception ex)
		{ 
			SuData Su = null;
			try
			{ 
				Su = new SuData(null); 
				// The callback shows the message and closes the connection only once the report is
				// answered. If construction or the query throws, the catch closes any open
				// connection and shows the message with is已提交 false.
				Su.Query问题反馈(
					Gbl.ProductName + " V" + Gbl.ProductVersion,
					null,
					"未知",
					ex.Message + "\r\n" + ex.StackTrace,
					"系统",
					rv =>
					{
						显示异常信息(ex, is已提交: true); 
						Su.Close(); 
					},
					null);
			} 
			catch 
			{ 
				try 
				{ 
					if (Su != null && Su.Is已连接) 
					{ 
						Su.Close(); 
					} 
				} 
				catch { }
				显示异常信息(ex, false);
			} 
		}
		
		private static void 显示异常信息(Exception ex,Boolean is已提交)
		{
			// An asterisk in the caption marks a report that was submitted.
			var _Caption = Gbl.MessageBoxTitle + (is已提交 ? "*" : "");
			// Before the main form is made or once it is gone, only a generic message is shown.
			if (Gbl.MainForm == null || Gbl.MainForm.IsDisposed)
			{
				MessageBox.Show("产品运行出现异常，请检查您的系统配置，如有疑问，请联系我们的技术服务中心。",_Caption);
				return;
			}
			if (DzProduct.IsWj系列)
			{
				if (WjProduct.Is老师免费版 || WjProduct.Is试用版)
				{
					MessageBox.Show("产品运行出现异常，请检查您的系统配置，如有疑问，请联系我们的技术服务中心。", _Caption);
					return; 
				}	
			}
			Gbl.ShowExceptionMsg(ex); 
			Gbl.MainForm.Close(); 
		}
	}
} 
