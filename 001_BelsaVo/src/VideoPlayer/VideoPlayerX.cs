using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BelsaVo.VideoPlayer
{
	/// <summary>
	/// 基于DirectShow的视频播放器，播放结束后从头循环。
	/// </summary>
	public class VideoPlayerX : IDisposable, IMessageFilter
	{
		/// <summary>
		/// WM_APP + 1. The graph posts its events to the main form with this message, and
		/// OnGraphNotify drains them.
		/// </summary>
		private const int WM_GRAPHNOTIFY = 0x8001;
		/// <summary>
		/// The video becomes a child window of the form. The clip styles keep it from painting over
		/// sibling windows.
		/// </summary>
		private const int WS_CHILD = 0x40000000;
		private const int WS_CLIPCHILDREN = 0x02000000;
		private const int WS_CLIPSIBLINGS = 0x04000000;

		/// <summary>
		/// 播放过程结束后所执行的操作的回调。
		/// </summary>
		public Action OnVideoComplete;

		private ClipType clipType;
		private string clipFile;
		private PlayState playState;

		private IGraphBuilder graphBuilder;
		private IMediaControl mediaCtrl;
		private IMediaEventEx mediaEvt;
		private IMediaSeeking mediaSeek;
		private IMediaPosition mediaPos;
		private IVideoWindow videoWin;
		private IBasicVideo2 basicVideo;
		private IVideoFrameStep videoStep;
		private IBasicAudio basicAudio;

		/// <summary>
		/// Only the path is stored here. Nothing is opened until Play.
		/// </summary>
		public VideoPlayerX(string path)
		{
			clipFile = path;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// 检查并改变clipType的值。
		/// </summary>
		private void CheckClipType()
		{
			// Audio is detected by IBasicAudio. Video counts only when both video interfaces exist
			// and get_Visible succeeds, which does not happen on an audio-only graph.
			if (basicAudio == null)
				clipType = ClipType.None;
			else
				clipType = ClipType.AudioOnly;

			if (videoWin == null) return;

			if (basicVideo == null)
				return;

			int t;
			int hr = videoWin.get_Visible(out t);
			if (hr < 0) return;

			if (basicAudio == null) {
				clipType = ClipType.VideoOnly;
				return;
			}

			clipType = ClipType.AudioVideo;
		}

		/// <summary>
		/// 按ClientSize调整VideoWindow大小。
		/// </summary>
		public void ResizeVideoWindow()
		{
			// Does nothing before Play or after Close. Call it again whenever the form's client
			// size changes.
			if (videoWin == null)
				return; // Not configured yet!

			Rectangle r = Gbl.MainForm.ClientRectangle;
			videoWin.SetWindowPosition(0, 0, r.Right, r.Bottom);
		}

		/// <summary>
		/// Each call rebuilds the graph from scratch. A failed start is closed so no half-built
		/// graph is left behind.
		/// </summary>
		public void Play()
		{
			Close();
			if (!PlayClip())
				Close();
		}

		public void Close()
		{
			clipType = ClipType.None;
			CloseInterfaces();
		}

		/// <summary>
		/// 播放当前文件。
		/// </summary>
		/// <returns>播放成功true,播放失败false。</returns>
		private bool PlayClip()
		{
			try {
				// Get the interfaces
				if (!GetInterfaces())
					return false;

				// Is this an audio-only file (no video component)?
				CheckClipType();

				if (clipType == ClipType.None)
					return false;

				// Have the graph signal event via window callbacks for performance
				int hr = mediaEvt.SetNotifyWindow(Gbl.MainForm.Handle, WM_GRAPHNOTIFY, IntPtr.Zero);
				Application.AddMessageFilter(this);

				// Map video window (with possible default size) to current form
				if (clipType == ClipType.AudioVideo || clipType == ClipType.VideoOnly) {
					videoWin.put_Owner(Gbl.MainForm.Handle);
					videoWin.put_WindowStyle(WS_CHILD | WS_CLIPSIBLINGS | WS_CLIPCHILDREN);
					InitVideoWindow(1, 1);
					GetFrameStepInterface();
				}

				// Run returns S_FALSE while a state change is pending, and hr >= 0 counts that as
				// started.
				hr = mediaCtrl.Run();
				if (hr >= 0)
					playState = PlayState.Running;

				return hr >= 0;
			}
			catch {
				return false;
			}
		}

		private bool GetInterfaces()
		{
			Type comType = null;
			object comObj = null;
			try {
				// 获取DiectShow接口
				comType = Type.GetTypeFromCLSID(Clsid.FilterGraph);
				if (comType == null)
					throw new NotSupportedException("DirectX (8.1 or higher) not installed?");

				comObj = Activator.CreateInstance(comType);
				graphBuilder = (IGraphBuilder)comObj;
				// Once the cast succeeds, graphBuilder owns the object. Clearing comObj stops
				// finally from releasing it.
				comObj = null;

				// Have the graph build the specified file
				int hr = graphBuilder.RenderFile(clipFile, null);
				// If the file cannot be rendered, this throws, so the method returns false.
				if (hr < 0)
					Marshal.ThrowExceptionForHR(hr);

				// Get the interfaces for DirectShow
				mediaCtrl = (IMediaControl)graphBuilder;
				mediaEvt = (IMediaEventEx)graphBuilder;
				mediaSeek = (IMediaSeeking)graphBuilder;
				mediaPos = (IMediaPosition)graphBuilder;

				// Query for video interfaces, which may not be relevant for audio files
				videoWin = graphBuilder as IVideoWindow;
				basicVideo = graphBuilder as IBasicVideo2;

				// Query for audio interfaces, which may not be relevant for video-only files
				basicAudio = graphBuilder as IBasicAudio;

				return true;
			}
			catch {
				return false;
			}
			finally {
				// Release the COM object if created
				if (comObj != null)
					Marshal.ReleaseComObject(comObj);
				comObj = null;
			}
		}
		/// <summary>
		/// 获取IVideoFrameStep。
		/// </summary>
		/// <returns>
		/// 获取成功true,获取失败false。</returns>
		private bool GetFrameStepInterface()
		{
			// Get the frame step interface, if supported (IVideoFrameStep)
			videoStep = graphBuilder as IVideoFrameStep;
			if (videoStep == null)
				return false;

			// CanStep(0) asks whether stepping is supported at all. Any nonzero result, including
			// S_FALSE, disables it.
			int hr = videoStep.CanStep(0, null);
			if (hr != 0) {
				// Clear the interface to disable frame step GUI
				videoStep = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获取分辨率。
		/// </summary>
		/// <param name="multiplier">乘法器。</param>
		/// <param name="divider">分隔器。</param>
		/// <returns>获取成功true,获取失败false。</returns>
		private bool InitVideoWindow(int multiplier, int divider)
		{
			if (basicVideo == null)
				return false;

			// Read the default video size
			int hr, width, height;
			hr = basicVideo.GetVideoSize(out width, out height);
			if (hr != 0) return true;
			if (width <= 15 || height <= 15) return true;

			// Account for requests for extra-large window (2x)
			width = width * multiplier / divider;
			height = height * multiplier / divider;

			return true;
		}

		/// <summary>
		/// Playback stops, the notify window is detached, and the video window is hidden and
		/// unowned before the graph is released, so the form gets no further messages or child
		/// window. Exceptions are swallowed.
		/// </summary>
		private void CloseInterfaces()
		{
			// Stop previous playback if any
			try {
				if (mediaCtrl != null) {
					mediaCtrl.StopWhenReady();
					mediaCtrl = null;
				}

				playState = PlayState.Stopped;

				if (mediaEvt != null) {
					mediaEvt.SetNotifyWindow(IntPtr.Zero, WM_GRAPHNOTIFY, IntPtr.Zero);
					Application.RemoveMessageFilter(this);
					mediaEvt = null;
				}

				if (videoWin != null) {
					videoWin.put_Visible(0);
					videoWin.put_Owner(IntPtr.Zero);
					videoWin = null;
				}

				mediaSeek = null;
				mediaPos = null;
				basicVideo = null;
				videoStep = null;
				basicAudio = null;

				if (graphBuilder != null) {
					// The other fields are casts of this same object, so it is released only once,
					// here.
					Marshal.ReleaseComObject(graphBuilder);
				}
				graphBuilder = null;

				playState = PlayState.Init;
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Drains every queued event with a zero timeout. Each event's parameters are freed, and a
		/// failed GetEvent, such as on an empty queue, ends the loop.
		/// </summary>
		public void OnGraphNotify()
		{
			IntPtr lParam1, lParam2;
			int hr = 0;
			DsEvCode evCode = DsEvCode.Complete;
			do {
				if (mediaEvt != null) {
					hr = mediaEvt.GetEvent(out evCode, out lParam1, out lParam2, 0);
					if (hr < 0)
						return;
					hr = mediaEvt.FreeEventParams(evCode, lParam1, lParam2);
				}
				else
					return;
				// If we have reached the end of the media file, reset to beginning
				if (evCode == DsEvCode.Complete)
					OnClipCompleted();
			}
			while (hr == 0); // All events processed
		}
		/// <summary>
		/// The main form's message loop hands WM_GRAPHNOTIFY to OnGraphNotify here; every message goes on.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_GRAPHNOTIFY && m.HWnd == Gbl.MainForm.Handle)
				OnGraphNotify();
			return false;
		}
		/// <summary>
		/// 从CLIP结束位置需要按开始的位置进行重新设置，本方法实现循环播放。
		/// </summary>
		private void OnClipCompleted()
		{
			// Rewinds to position 0 to loop the clip.
			if (mediaCtrl == null || mediaSeek == null)
				return;

			int hr;

			DsOptInt64 pos = new DsOptInt64(0);
			// Seek without updating the "selection" start or stop
			hr = mediaSeek.SetPositions(pos, SeekingFlags.AbsolutePositioning, null, SeekingFlags.NoPositioning);
			// If the seek succeeds, the clip carries on from the start and OnVideoComplete is not
			// called. Only the stop-and-run path reaches the callback.
			if (hr == 0) return;

			hr = mediaCtrl.Stop();
			if (hr < 0) return;

			hr = mediaCtrl.Run();
			if (OnVideoComplete != null)
				OnVideoComplete();
		}

		/// <summary>
		/// Toggles between running and paused. playState changes only on S_OK, so a pending
		/// transition leaves it unchanged.
		/// </summary>
		public void Pause()
		{
			if (mediaCtrl == null)
				return;

			if (playState == PlayState.Paused || playState == PlayState.Stopped) {
				if (mediaCtrl.Run() == 0) {
					playState = PlayState.Running;
				}
			}
			else if (playState == PlayState.Running) {
				if (mediaCtrl.Pause() == 0) {
					playState = PlayState.Paused;
				}
			}
		}
		/// <summary>
		/// Stops, rewinds to the start and pauses the graph, while playState reports Stopped. A
		/// later Pause call then runs it.
		/// </summary>
		private void Stop()
		{
			if (mediaCtrl == null || mediaSeek == null)
				return;

			if (playState != PlayState.Paused && playState != PlayState.Running)
				return;

			int hr = mediaCtrl.Stop();
			playState = PlayState.Stopped;

			DsOptInt64 pos = new DsOptInt64(0);
			mediaSeek.SetPositions(pos, SeekingFlags.AbsolutePositioning, null, SeekingFlags.NoPositioning);
			hr = mediaCtrl.Pause();
		}
		/// <summary>
		/// The graph must be paused before stepping.
		/// </summary>
		private void StepFrames(int frames)
		{
			if (videoStep == null || mediaCtrl == null)
				return;

			int hr = videoStep.CanStep(frames, null);
			if (hr != 0)
				return;

			// Ensure that graph is in Pause mode
			if (playState != PlayState.Paused)
				hr = mediaCtrl.Pause();
			// Possible in pause mode only
			playState = PlayState.Paused;

			// Step the requested number of frames, if supported
			hr = videoStep.Step(frames, null);
		}
	}
}
