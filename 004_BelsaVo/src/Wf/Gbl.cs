/*
 * Adds WinForms helpers to the base Gbl: message boxes owned by MainForm by default, loading
 * embedded resources, and menu item bitmaps set through the user32 SetMenuItemBitmaps call.
 * Resource loads look in the assembly of MainForm's runtime type under ResourcePath, so MainForm
 * must be set before any of them run. A missing resource gives null rather than an error. MainPage
 * hides the base property and returns it cast to PageService.
 */
using System;
using System.IO;

using System.Reflection;
using System.Runtime.InteropServices;


using System.Windows.Forms;
using System.Drawing;

using BelsaVo;
using BelsaVo.Wf;

namespace BelsaVo.Wf
{
public class Gbl : BelsaVo.Gbl
{
    public static bool Is数据库应用 = false;

    const int MF_BYPOSITION = 0x00000400;

    [DllImport("user32", EntryPoint = "SetMenuItemBitmaps")]
    static extern int SetMenuItemBitmaps(IntPtr hMenu, int nPosition, int wFlags, IntPtr hBitmapUnchecked, IntPtr hBitmapChecked);

    /// <summary>
    /// This is computed once when the type initialises. For example, "a.png" resolves to
    /// ProcessName + ".Resources.a.png".
    /// </summary>
    internal static string ResourcePath = ProcessName + ".Resources.";

    public static new PageService MainPage
    {
        get
        {
            // The cast goes through PageServiceBase. It throws InvalidCastException if the base
            // page is another type; null passes through.
            return (PageService)(PageServiceBase)BelsaVo.Gbl.MainPage;
        }
    }

    // 设置菜单项图标

    public static void SetMenuIcon(MenuItem mi, Bitmap icon)
    {
        // The same handle serves the checked and unchecked states, and a null icon passes
        // IntPtr.Zero.
        IntPtr hBitmap = icon == null ? IntPtr.Zero : icon.GetHbitmap();
        // MF_BYPOSITION makes the API read nPosition as the index within the parent's MenuItems.
        int nPosition = mi.Parent.MenuItems.IndexOf(mi);
        SetMenuItemBitmaps(mi.Parent.Handle, nPosition, MF_BYPOSITION, hBitmap, hBitmap);
    }

    // Show

    [System.Diagnostics.DebuggerNonUserCode]
    public static new void Show(IWin32Window owner, string msg)
    {
        MessageBox.Show(owner, msg, MessageBoxTitle);
    }

    [System.Diagnostics.DebuggerStepThrough()]
    public static DialogResult Show(string msg, MessageBoxButtons mbb)
    {
        // This overload uses Title, not MessageBoxTitle, and always shows the question icon.
        return MessageBox.Show(msg, Title, mbb, MessageBoxIcon.Question);
    }

    /// <summary>
    /// The Conditional attribute removes calls to this from builds where DEBUG is not defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.DebuggerNonUserCode()]
    public static void Show_Debug(string msg)
    {
        Show(msg);
    }

    // ShowYesNo

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool ShowYesNo(string msg)
    {
        return ShowYesNo(MainForm, msg);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool ShowYesNo(IWin32Window owner, string msg)
    {
        return (MessageBox.Show(owner, msg, MessageBoxTitle, MessageBoxButtons.YesNo) == DialogResult.Yes ? true : false);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool? ShowYesNoCancel(string msg)
    {
        return ShowYesNoCancel(MainForm, msg);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool? ShowYesNoCancel(IWin32Window owner, string msg)
    {
        // Cancel maps to null, Yes to true and No to false.
        DialogResult dr = MessageBox.Show(owner, msg, MessageBoxTitle, MessageBoxButtons.YesNoCancel);
        if (dr == DialogResult.Cancel)
        {
            return null;
        }
        return dr == DialogResult.Yes;
    }

    // ShowRetryCancel

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool ShowRetryCancel(string msg)
    {
        return ShowRetryCancel(MainForm, msg);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public static bool ShowRetryCancel(IWin32Window owner, string msg)
    {
        return MessageBox.Show(owner, msg, MessageBoxTitle, MessageBoxButtons.RetryCancel) == DialogResult.Retry;
    }

    public static bool ShowOKCancel(string msg)
    {
        // The cast chooses the owner overload.
        return ShowOKCancel((IWin32Window)MainForm, msg);
    }
    public static bool ShowOKCancel(IWin32Window owner, string msg)
    {
        return MessageBox.Show(owner, msg, MessageBoxTitle, MessageBoxButtons.OKCancel) == DialogResult.OK;
    }

    public static DialogResult ShowDialog(Form form)
    {
        return form.ShowDialog();
    }

    // LoadResource

    public static Image LoadImage(string embededFileName)
    {
        Module mod = MainForm.GetType().Module;
        Stream stream = mod.Assembly.GetManifestResourceStream(ResourcePath + embededFileName);
        if (stream == null)
        {
            return null;
        }
        return Image.FromStream(stream);
    }

    public static Bitmap LoadBitmap(string embededFileName)
    {
        // The cast throws if the stream decodes to an Image that is not a Bitmap, such as a
        // metafile.
        return (Bitmap)LoadImage(embededFileName);
    }

    public static Icon LoadIcon(string embededFileName)
    {
        Module mod = MainForm.GetType().Module;
        // ".ico" is added unless the name already ends with it in any case, so "app" becomes
        // "app.ico" and "App.ICO" stays as it is.
        Stream stream = mod.Assembly.GetManifestResourceStream(ResourcePath + embededFileName + (embededFileName.ToLower().EndsWith(".ico") ? null : ".ico"));
        if (stream == null)
        {
            return null;
        }
        return new Icon(stream);
    }

    public static Cursor LoadCursor(string embededFileName)
    {
        Module mod = MainForm.GetType().Module;
        Stream stream = mod.Assembly.GetManifestResourceStream(ResourcePath + embededFileName + (embededFileName.ToLower().EndsWith(".cur") ? null : ".cur"));
        if (stream == null)
        {
            return null;
        }
        return new Cursor(stream);
    }

    public static string LoadString(string embededFileName)
    {
        Module mod = MainForm.GetType().Module;
        Stream stream = mod.Assembly.GetManifestResourceStream(ResourcePath + embededFileName);
        if (stream == null)
        {
            return null;
        }
        StreamReader sr = new StreamReader(stream);
        string text = sr.ReadToEnd();
        sr.Close();
        return text;
    }

    public static ImageList IconImageList;
}

}
