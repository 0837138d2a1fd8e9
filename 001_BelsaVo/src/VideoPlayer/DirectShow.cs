/*
 * Declares the DirectShow COM interfaces and small interop types a player needs to build a filter
 * graph, control and seek playback, take graph events, place the video window and read samples. An
 * object created from Clsid.FilterGraph is cast to these interfaces, and the runtime passes each
 * Guid attribute as the IID to QueryInterface. Every method carries PreserveSig, so it returns the
 * raw HRESULT instead of throwing: negative values are failures, while positive ones such as
 * S_FALSE still count as success. Interfaces marked InterfaceIsDual get IDispatch's slots placed
 * before their own methods, so that attribute must match the real base interface.
 */
using System;
using System.Runtime.InteropServices;

namespace BelsaVo.VideoPlayer
{
    /// <summary>
    /// DirectShow interfaces used by VideoPlayerX. As with ISampleGrabberCB, the GUIDs are the SDK
    /// IIDs and every method of the interface and of its bases is listed in the order of
    /// strmif.h / control.h, because COM calls by slot. Types that VideoPlayerX never touches
    /// (filters, pins, media types) are passed as IUnknown or IntPtr.
    /// </summary>
    [ComImport, Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IGraphBuilder
    {
        // IFilterGraph
        [PreserveSig] int AddFilter([In, MarshalAs(UnmanagedType.IUnknown)] object pFilter, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);
        /// <summary>
        /// Filters and pins cross as plain IUnknown objects; the caller casts them to the interface
        /// it needs.
        /// </summary>
        [PreserveSig] int RemoveFilter([In, MarshalAs(UnmanagedType.IUnknown)] object pFilter);
        [PreserveSig] int EnumFilters([MarshalAs(UnmanagedType.IUnknown)] out object ppEnum);
        [PreserveSig] int FindFilterByName([In, MarshalAs(UnmanagedType.LPWStr)] string pName, [MarshalAs(UnmanagedType.IUnknown)] out object ppFilter);
        /// <summary>
        /// pmt is an AM_MEDIA_TYPE pointer; IntPtr.Zero passes NULL, which leaves the two pins to
        /// agree on a type themselves.
        /// </summary>
        [PreserveSig] int ConnectDirect([In, MarshalAs(UnmanagedType.IUnknown)] object ppinOut, [In, MarshalAs(UnmanagedType.IUnknown)] object ppinIn, IntPtr pmt);
        [PreserveSig] int Reconnect([In, MarshalAs(UnmanagedType.IUnknown)] object ppin);
        [PreserveSig] int Disconnect([In, MarshalAs(UnmanagedType.IUnknown)] object ppin);
        /// <summary>
        /// Last IFilterGraph slot: Connect below is the first IGraphBuilder slot, so adding or
        /// dropping a line above shifts every call after it.
        /// </summary>
        [PreserveSig] int SetDefaultSyncSource();
        // IGraphBuilder
        [PreserveSig] int Connect([In, MarshalAs(UnmanagedType.IUnknown)] object ppinOut, [In, MarshalAs(UnmanagedType.IUnknown)] object ppinIn);
        [PreserveSig] int Render([In, MarshalAs(UnmanagedType.IUnknown)] object ppinOut);
        /// <summary>
        /// lpcwstrPlayList is reserved by DirectShow and is passed as null; RenderFile builds the
        /// whole chain from the file to the renderers.
        /// </summary>
        [PreserveSig] int RenderFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFile, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrPlayList);
        [PreserveSig] int AddSourceFilter([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFilterName, [MarshalAs(UnmanagedType.IUnknown)] out object ppFilter);
        [PreserveSig] int SetLogFile(IntPtr hFile);
        [PreserveSig] int Abort();
        [PreserveSig] int ShouldOperationContinue();
    }

    /// <summary>
    /// Dual interface: the runtime places IUnknown's three and IDispatch's four slots ahead of Run,
    /// so only the interface's own methods are listed.
    /// </summary>
    [ComImport, Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IMediaControl
    {
        /// <summary>
        /// Run can return S_FALSE while filters are still changing state, so test the result with
        /// &lt; 0, not != 0.
        /// </summary>
        [PreserveSig] int Run();
        [PreserveSig] int Pause();
        [PreserveSig] int Stop();
        /// <summary>
        /// pfs receives the FILTER_STATE value, 0 stopped, 1 paused, 2 running; msTimeout is how
        /// long to wait for a pending change, in milliseconds.
        /// </summary>
        [PreserveSig] int GetState(int msTimeout, out int pfs);
        /// <summary>
        /// This automation copy of RenderFile takes a BSTR where IGraphBuilder's takes an LPWStr;
        /// the marshalling follows the interface, not the method name.
        /// </summary>
        [PreserveSig] int RenderFile([In, MarshalAs(UnmanagedType.BStr)] string strFilename);
        [PreserveSig] int AddSourceFilter([In, MarshalAs(UnmanagedType.BStr)] string strFilename, [MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
        [PreserveSig] int get_FilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
        [PreserveSig] int get_RegFilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
        [PreserveSig] int StopWhenReady();
    }

    [ComImport, Guid("56a868c0-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IMediaEventEx
    {
        // IMediaEvent
        [PreserveSig] int GetEventHandle(out IntPtr hEvent);
        /// <summary>
        /// Only Complete is named in DsEvCode, so other codes arrive as unnamed enum values; every
        /// successful GetEvent must be followed by FreeEventParams with the same three values, or
        /// the parameters are never released.
        /// </summary>
        [PreserveSig] int GetEvent(out DsEvCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);
        [PreserveSig] int WaitForCompletion(int msTimeout, out int pEvCode);
        [PreserveSig] int CancelDefaultHandling(int lEvCode);
        [PreserveSig] int RestoreDefaultHandling(int lEvCode);
        [PreserveSig] int FreeEventParams(DsEvCode lEvCode, IntPtr lParam1, IntPtr lParam2);
        // IMediaEventEx
        [PreserveSig] int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
        [PreserveSig] int SetNotifyFlags(int lNoNotifyFlags);
        [PreserveSig] int GetNotifyFlags(out int lplNoNotifyFlags);
    }

    /// <summary>
    /// Based on IUnknown, not dual, so its own methods start right after the three IUnknown slots.
    /// </summary>
    [ComImport, Guid("36b73880-c2c8-11cf-8b46-00805f6cef60"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IMediaSeeking
    {
        [PreserveSig] int GetCapabilities(out SeekingCapabilities pCapabilities);
        [PreserveSig] int CheckCapabilities([In, Out] ref SeekingCapabilities pCapabilities);
        [PreserveSig] int IsFormatSupported([In] ref Guid pFormat);
        [PreserveSig] int QueryPreferredFormat(out Guid pFormat);
        [PreserveSig] int GetTimeFormat(out Guid pFormat);
        [PreserveSig] int IsUsingTimeFormat([In] ref Guid pFormat);
        [PreserveSig] int SetTimeFormat([In] ref Guid pFormat);
        /// <summary>
        /// In the default media-time format the result is in 100-nanosecond units: a 10-second clip
        /// gives 100,000,000.
        /// </summary>
        [PreserveSig] int GetDuration(out long pDuration);
        [PreserveSig] int GetStopPosition(out long pStop);
        [PreserveSig] int GetCurrentPosition(out long pCurrent);
        /// <summary>
        /// Target comes before source: the value Source, read in pSourceFormat, is converted and
        /// written to pTarget in pTargetFormat.
        /// </summary>
        [PreserveSig] int ConvertTimeFormat(out long pTarget, [In] ref Guid pTargetFormat, long Source, [In] ref Guid pSourceFormat);
        // LPStruct: Mono's COM interop hands a class over as an interface pointer unless told to pass its fields.
        [PreserveSig] int SetPositions([In, Out, MarshalAs(UnmanagedType.LPStruct)] DsOptInt64 pCurrent, SeekingFlags dwCurrentFlags, [In, Out, MarshalAs(UnmanagedType.LPStruct)] DsOptInt64 pStop, SeekingFlags dwStopFlags);
        [PreserveSig] int GetPositions(out long pCurrent, out long pStop);
        [PreserveSig] int GetAvailable(out long pEarliest, out long pLatest);
        [PreserveSig] int SetRate(double dRate);
        [PreserveSig] int GetRate(out double pdRate);
        [PreserveSig] int GetPreroll(out long pllPreroll);
    }

    /// <summary>
    /// Times here are doubles in seconds, so 1.5 means one and a half seconds, unlike
    /// IMediaSeeking's 100-nanosecond integers.
    /// </summary>
    [ComImport, Guid("56a868b2-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IMediaPosition
    {
        [PreserveSig] int get_Duration(out double pLength);
        [PreserveSig] int put_CurrentPosition(double llTime);
        [PreserveSig] int get_CurrentPosition(out double pllTime);
        [PreserveSig] int get_StopTime(out double pllTime);
        [PreserveSig] int put_StopTime(double llTime);
        [PreserveSig] int get_PrerollTime(out double pllTime);
        [PreserveSig] int put_PrerollTime(double llTime);
        [PreserveSig] int put_Rate(double dRate);
        [PreserveSig] int get_Rate(out double pdRate);
        /// <summary>
        /// The out value is an automation boolean, OATRUE (-1) or OAFALSE (0), so test it against
        /// zero rather than against 1.
        /// </summary>
        [PreserveSig] int CanSeekForward(out int pCanSeekForward);
        [PreserveSig] int CanSeekBackward(out int pCanSeekBackward);
    }

    /// <summary>
    /// Boolean arguments on this interface, such as put_Visible, put_AutoShow and HideCursor, take
    /// OATRUE (-1) or OAFALSE (0).
    /// </summary>
    [ComImport, Guid("56a868b4-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IVideoWindow
    {
        [PreserveSig] int put_Caption([In, MarshalAs(UnmanagedType.BStr)] string caption);
        [PreserveSig] int get_Caption([MarshalAs(UnmanagedType.BStr)] out string caption);
        [PreserveSig] int put_WindowStyle(int windowStyle);
        [PreserveSig] int get_WindowStyle(out int windowStyle);
        [PreserveSig] int put_WindowStyleEx(int windowStyleEx);
        [PreserveSig] int get_WindowStyleEx(out int windowStyleEx);
        [PreserveSig] int put_AutoShow(int autoShow);
        [PreserveSig] int get_AutoShow(out int autoShow);
        [PreserveSig] int put_WindowState(int windowState);
        [PreserveSig] int get_WindowState(out int windowState);
        [PreserveSig] int put_BackgroundPalette(int backgroundPalette);
        [PreserveSig] int get_BackgroundPalette(out int pBackgroundPalette);
        [PreserveSig] int put_Visible(int visible);
        [PreserveSig] int get_Visible(out int pVisible);
        [PreserveSig] int put_Left(int left);
        [PreserveSig] int get_Left(out int pLeft);
        [PreserveSig] int put_Width(int width);
        [PreserveSig] int get_Width(out int pWidth);
        [PreserveSig] int put_Top(int top);
        [PreserveSig] int get_Top(out int pTop);
        [PreserveSig] int put_Height(int height);
        [PreserveSig] int get_Height(out int pHeight);
        /// <summary>
        /// owner is the HWND that becomes the video window's parent; it is set back to IntPtr.Zero
        /// before that window is destroyed.
        /// </summary>
        [PreserveSig] int put_Owner(IntPtr owner);
        [PreserveSig] int get_Owner(out IntPtr owner);
        [PreserveSig] int put_MessageDrain(IntPtr drain);
        [PreserveSig] int get_MessageDrain(out IntPtr drain);
        /// <summary>
        /// For BorderColor and FullScreenMode the getter comes before the setter, unlike the pairs
        /// above; putting them in the usual order would call the wrong slot.
        /// </summary>
        [PreserveSig] int get_BorderColor(out int color);
        [PreserveSig] int put_BorderColor(int color);
        [PreserveSig] int get_FullScreenMode(out int fullScreenMode);
        [PreserveSig] int put_FullScreenMode(int fullScreenMode);
        [PreserveSig] int SetWindowForeground(int focus);
        [PreserveSig] int NotifyOwnerMessage(IntPtr hwnd, int uMsg, IntPtr wParam, IntPtr lParam);
        [PreserveSig] int SetWindowPosition(int left, int top, int width, int height);
        [PreserveSig] int GetWindowPosition(out int pLeft, out int pTop, out int pWidth, out int pHeight);
        [PreserveSig] int GetMinIdealImageSize(out int pWidth, out int pHeight);
        [PreserveSig] int GetMaxIdealImageSize(out int pWidth, out int pHeight);
        [PreserveSig] int GetRestorePosition(out int pLeft, out int pTop, out int pWidth, out int pHeight);
        [PreserveSig] int HideCursor(int hideCursor);
        [PreserveSig] int IsCursorHidden(out int cursorHidden);
    }

    /// <summary>
    /// The Guid is IBasicVideo2's IID, so the cast succeeds only if the graph answers for that
    /// interface, and all IBasicVideo slots must still come before GetPreferredAspectRatio.
    /// </summary>
    [ComImport, Guid("329bb360-f6ea-11d1-9038-00a0c9697298"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IBasicVideo2
    {
        // IBasicVideo
        [PreserveSig] int get_AvgTimePerFrame(out double pAvgTimePerFrame);
        [PreserveSig] int get_BitRate(out int pBitRate);
        [PreserveSig] int get_BitErrorRate(out int pBitErrorRate);
        [PreserveSig] int get_VideoWidth(out int pVideoWidth);
        [PreserveSig] int get_VideoHeight(out int pVideoHeight);
        [PreserveSig] int put_SourceLeft(int sourceLeft);
        [PreserveSig] int get_SourceLeft(out int pSourceLeft);
        [PreserveSig] int put_SourceWidth(int sourceWidth);
        [PreserveSig] int get_SourceWidth(out int pSourceWidth);
        [PreserveSig] int put_SourceTop(int sourceTop);
        [PreserveSig] int get_SourceTop(out int pSourceTop);
        [PreserveSig] int put_SourceHeight(int sourceHeight);
        [PreserveSig] int get_SourceHeight(out int pSourceHeight);
        [PreserveSig] int put_DestinationLeft(int destinationLeft);
        [PreserveSig] int get_DestinationLeft(out int pDestinationLeft);
        [PreserveSig] int put_DestinationWidth(int destinationWidth);
        [PreserveSig] int get_DestinationWidth(out int pDestinationWidth);
        [PreserveSig] int put_DestinationTop(int destinationTop);
        [PreserveSig] int get_DestinationTop(out int pDestinationTop);
        [PreserveSig] int put_DestinationHeight(int destinationHeight);
        [PreserveSig] int get_DestinationHeight(out int pDestinationHeight);
        [PreserveSig] int SetSourcePosition(int left, int top, int width, int height);
        [PreserveSig] int GetSourcePosition(out int pLeft, out int pTop, out int pWidth, out int pHeight);
        [PreserveSig] int SetDefaultSourcePosition();
        [PreserveSig] int SetDestinationPosition(int left, int top, int width, int height);
        [PreserveSig] int GetDestinationPosition(out int pLeft, out int pTop, out int pWidth, out int pHeight);
        [PreserveSig] int SetDefaultDestinationPosition();
        [PreserveSig] int GetVideoSize(out int pWidth, out int pHeight);
        [PreserveSig] int GetVideoPaletteEntries(int startIndex, int entries, out int pRetrieved, IntPtr pPalette);
        /// <summary>
        /// Called twice: with pDIBImage as IntPtr.Zero it writes the needed byte count to
        /// pBufferSize, then a buffer of that size receives a BITMAPINFOHEADER followed by the
        /// pixels.
        /// </summary>
        [PreserveSig] int GetCurrentImage(ref int pBufferSize, IntPtr pDIBImage);
        [PreserveSig] int IsUsingDefaultSource();
        [PreserveSig] int IsUsingDefaultDestination();
        // IBasicVideo2
        [PreserveSig] int GetPreferredAspectRatio(out int plAspectX, out int plAspectY);
    }

    [ComImport, Guid("56a868b3-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IBasicAudio
    {
        /// <summary>
        /// lVolume is in hundredths of a decibel: 0 is full volume and -10000 silence, so -2000 is
        /// 20 dB down.
        /// </summary>
        [PreserveSig] int put_Volume(int lVolume);
        [PreserveSig] int get_Volume(out int plVolume);
        /// <summary>
        /// lBalance runs from -10000 (left only) through 0 (centred) to 10000 (right only).
        /// </summary>
        [PreserveSig] int put_Balance(int lBalance);
        [PreserveSig] int get_Balance(out int plBalance);
    }

    /// <summary>
    /// Based on IUnknown like IMediaSeeking, so no IDispatch slots come before GetPointer.
    /// </summary>
    [ComImport, Guid("56a8689a-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IMediaSample
    {
        /// <summary>
        /// ppBuffer points into memory the sample owns; it stays valid only while the sample is
        /// held, so data is copied out before the sample is let go.
        /// </summary>
        [PreserveSig] int GetPointer(out IntPtr ppBuffer);
        /// <summary>Returns the buffer size itself, not an HRESULT.</summary>
        [PreserveSig] int GetSize();
        [PreserveSig] int GetTime(out long pTimeStart, out long pTimeEnd);
        [PreserveSig] int SetTime([In] DsOptInt64 pTimeStart, [In] DsOptInt64 pTimeEnd);
        /// <summary>
        /// Like IsPreroll and IsDiscontinuity, this answers S_OK (0) for yes and S_FALSE (1) for
        /// no, so a zero result means true.
        /// </summary>
        [PreserveSig] int IsSyncPoint();
        [PreserveSig] int SetSyncPoint([In, MarshalAs(UnmanagedType.Bool)] bool bIsSyncPoint);
        [PreserveSig] int IsPreroll();
        [PreserveSig] int SetPreroll([In, MarshalAs(UnmanagedType.Bool)] bool bIsPreroll);
        /// <summary>Returns the data length itself, not an HRESULT.</summary>
        [PreserveSig] int GetActualDataLength();
        [PreserveSig] int SetActualDataLength(int len);
        /// <summary>
        /// ppMediaType points to an AM_MEDIA_TYPE the caller must free, and is null when the type
        /// has not changed since the previous sample.
        /// </summary>
        [PreserveSig] int GetMediaType(out IntPtr ppMediaType);
        [PreserveSig] int SetMediaType(IntPtr pMediaType);
        [PreserveSig] int IsDiscontinuity();
        [PreserveSig] int SetDiscontinuity([In, MarshalAs(UnmanagedType.Bool)] bool bDiscontinuity);
        [PreserveSig] int GetMediaTime(out long pTimeStart, out long pTimeEnd);
        [PreserveSig] int SetMediaTime([In] DsOptInt64 pTimeStart, [In] DsOptInt64 pTimeEnd);
    }

    /// <summary>CAUUID: a counted array of GUIDs allocated by the callee (CoTaskMemFree it).</summary>
    [StructLayout(LayoutKind.Sequential), ComVisible(false)]
    public struct DsCAUUID
    {
        /// <summary>
        /// cElems is the number of 16-byte GUIDs at pElems; the i-th one starts at pElems + 16 * i.
        /// </summary>
        public int cElems;
        public IntPtr pElems;
    }

    /// <summary>
    /// A LONGLONG passed by pointer. Being a class, null can be passed where the SDK allows a NULL
    /// pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), ComVisible(false)]
    public class DsOptInt64
    {
        /// <summary>
        /// As the only field under Sequential layout, Value makes the instance's data exactly one
        /// 8-byte LONGLONG.
        /// </summary>
        public long Value;
        public DsOptInt64(long value)
        {
            Value = value;
        }
    }

    /// <summary>Event codes of IMediaEvent.GetEvent (evcode.h).</summary>
    [ComVisible(false)]
    public enum DsEvCode
    {
        /// <summary>EC_COMPLETE: all data has been rendered.</summary>
        Complete = 0x01
    }

    /// <summary>
    /// Holds the CLSID from which the filter graph object is created before it is cast to the
    /// interfaces above.
    /// </summary>
    [ComVisible(false)]
    public class Clsid
    {
        /// <summary>CLSID_FilterGraph (uuids.h)</summary>
        public static readonly Guid FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");
    }

    /// <summary>
    /// Tells which streams a clip carries; None is declared first and so is the default value.
    /// </summary>
    internal enum ClipType
    {
        None,
        AudioOnly,
        VideoOnly,
        AudioVideo
    }
}
