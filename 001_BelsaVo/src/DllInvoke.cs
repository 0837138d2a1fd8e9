/*
 * Loads a native library by path when constructed and hands out managed delegates for its exported
 * functions by name. It frees the library through Dispose or the finalizer. All calls share one
 * handle, and Dispose sets it to zero, so the finalizer skips the second free.
 */
using System;
using System.Runtime.InteropServices;
namespace BelsaVo {
    /// <summary>
    /// 功能是从非托管DLL调用函数方法
    /// </summary>
    public class DllInvoke {
        #region 非托管代码声明
        //Win API Fun
        [DllImport("Kernel32.dll")]
        private static extern IntPtr LoadLibrary(string path);
        [DllImport("Kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr lib, string funcName);
        [DllImport("Kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr lib);
        #endregion end of 非托管代码声明

        #region 变量声明
        /// <summary>
        /// This holds the handle returned by LoadLibrary. It is zero when loading failed or after
        /// release, and both release paths check it before freeing.
        /// </summary>
        private IntPtr hLib;//Dll句柄
        #endregion end of 变量声明

        #region 托管方法
        ///<summary>构造函数</summary>
        public DllInvoke(string DLLPath) {
            //初始化时加载dll
            hLib = LoadLibrary(DLLPath);
        }
        ///<summary>析构函数</summary>
        ~DllInvoke() {
            //当hLib不为空时清空hLib句柄
            if (hLib != IntPtr.Zero) {
                FreeLibrary(hLib);
                hLib = IntPtr.Zero;
            }
        }

        ///<summary>释放commDll</summary>
        public void Dispose() {
            //当hLib不为空时清空hLib句柄
            if (hLib != IntPtr.Zero) {
                FreeLibrary(hLib);
                hLib = IntPtr.Zero;
            }
        }

        ///<summary>根据API方法名，将此方法"转换"为Delegate类的实例</summary>
        ///<param name="APIName">API方法名</param>
        ///<param name="t">Delegate类型</param>
        ///<returns>Delegate</returns>
        public Delegate Invoke(string APIName, Type t) {
            //首先获得指定的DLL函数的指针地址
            IntPtr api = GetProcAddress(hLib, APIName);
            //然后将转换为指定的Delegate委托.
            return Marshal.GetDelegateForFunctionPointer(api, t);
        }
        #endregion end of 托管方法

    }
}
