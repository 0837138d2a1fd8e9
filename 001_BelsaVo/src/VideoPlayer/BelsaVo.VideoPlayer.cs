/*
 * Declares COM interop interfaces that are reached through IUnknown and fixed GUIDs, along with
 * flag enums for seeking and seek capabilities and small enums for tuner input, pin direction and
 * internal play state. Every interface method returns its raw HRESULT as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace BelsaVo.VideoPlayer
{
    /// <summary>
    /// Method order sets the vtable slots, so reordering SampleCB and BufferCB would make calls
    /// land on the wrong native method.
    /// </summary>
    [ComImport, Guid("0579154A-2B53-4994-B0D0-E773148EFF85"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface ISampleGrabberCB
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as the int result instead of raising an exception on
        /// failure, so callers must check it.
        /// </summary>
        [PreserveSig]
        int SampleCB(double SampleTime, IMediaSample pSample);
        [PreserveSig]
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }
    [ComImport, Guid("B196B28B-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface ISpecifyPropertyPages
    {
        [PreserveSig]
        int GetPages(out DsCAUUID pPages);
    }
    [ComImport, Guid("e46a9787-2b71-444d-a4b5-1fab7b708d6a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IVideoFrameStep
    {
        [PreserveSig]
        int Step(int dwFrames, [In, MarshalAs(UnmanagedType.IUnknown)] object pStepObject);
        [PreserveSig]
        int CanStep(int bMultiple, [In, MarshalAs(UnmanagedType.IUnknown)] object pStepObject);
        [PreserveSig]
        int CancelStep();
    }
    [ComVisible(false), Flags()]
    public enum SeekingFlags
    {
        NoPositioning = 0,
        AbsolutePositioning = 1,
        RelativePositioning = 2,
        IncrementalPositioning = 3,
        /// <summary>
        /// PositioningBitsMask has the same value, 3, as IncrementalPositioning, so read the mode
        /// as flags &amp; PositioningBitsMask; e.g. AbsolutePositioning|SeekToKeyFrame = 5, and 5
        /// &amp; 3 = 1, which is absolute.
        /// </summary>
        PositioningBitsMask = 3,
        SeekToKeyFrame = 4,
        ReturnTime = 8,
        Segment = 16,
        NoFlush = 32
    }
    [ComVisible(false), Flags()]
    public enum SeekingCapabilities
    {
        CanSeekAbsolute = 1,
        CanSeekForwards = 2,
        CanSeekBackwards = 4,
        CanGetCurrentPos = 8,
        CanGetStopPos = 16,
        CanGetDuration = 32,
        CanPlayBackwards = 64,
        CanDoSegments = 128,
        Source = 256,
    }
    [ComVisible(false)]
    public enum TunerInputType
    {
        Cable,
        Antenna
    }

    [ComVisible(false)]
    public enum PinDirection
    {
        Input,
        Output
    }
    /// <summary>
    /// Init is 0, so an unassigned PlayState reads as Init.
    /// </summary>
    internal enum PlayState
    {
        Init = 0,
        Stopped,
        Paused,
        Running
    }
}
