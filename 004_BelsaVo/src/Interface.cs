/*
 * Declares the contracts linking the board-game element model, packet exchange, resource loading,
 * message display, component containers and sound playback. Packet data moves both ways: an
 * IPacketSource writes itself into a PkElm, and an IPacketData reads itself from one. Components
 * and containers are tied through generics, with the container naming itself as TCntr and each
 * component pointing back to it through Cntr.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BelsaVo.Wq;

namespace BelsaVo
{
	#region 棋类通用模型
	/// <summary>
	/// TElm must derive from ElmBase&lt;TElm&gt; and have a parameterless constructor, so Elm is
	/// typed as the concrete element class.
	/// </summary>
	public interface IElm<TElm> where TElm : ElmBase<TElm>, new()
	{
		TElm Elm { get; }
	}
	#endregion

	#region 下载
	/// <summary>
	/// What PkElm.SetPacket accepts: an IPacketSource, or a PkElm stored as its XML text.
	/// </summary>
	public interface IPacketSourceBase
	{
	}
	public interface IPacketSource : IPacketSourceBase
	{
		void SetToPacket(PkElm pk);
	}
	public interface IPacketData
	{
		void GetFromPacket(PkElm rv);
	}
	public interface IQueryingLayer
	{
		bool Visible { get; set; }
		void On下载进度改变(DownloadResList resList);
	}
	#endregion

    #region 装载资料

    public interface ILoadRes<T> where T: ResItem, new()
    {
        void OnLoadRes(T re);
    }
    #endregion

    #region Form
    public interface IDisplayBox
    {
        void Display(string msg);
        void DisplayOK(string lastMsg);
        void DisplayError(string msg);
    }
    
    public interface ISpeakingBox: IDisplayBox
    {
        void DisplayErrorWithAction(string errorMsg, Action callback);
    }

    public interface ITextBox
    {
        string Text { get; set; }
    }

    public interface IListViewData
    {
        string Attr(string name);
    }
    #endregion

    #region 组件接口

    /// <summary>
    /// Inheriting System.ComponentModel.IComponent means implementers also supply Site, the
    /// Disposed event and Dispose.
    /// </summary>
    public interface IComponent<TCntr> : System.ComponentModel.IComponent
        where TCntr : class
    {
        string Name { get; }
        TCntr Cntr { get; set; }
    }

    /// <summary>
    /// TCntr must be this container type itself, and each TComp's Cntr is of that type, so Items
    /// and the back-reference stay within one type pair.
    /// </summary>
    public interface IContainer<TCntr, TComp>
        where TCntr : class, IContainer<TCntr, TComp>
        where TComp : IComponent<TCntr>
    {
        ComponentList<TCntr, TComp> Items { get; }
    }
    #endregion

    #region 装载器

    #region 棋类装载可能需要的子接口

    public interface IElmData
    {
        void InitData(SimpleElmBase elm);
    }
    /// <summary>带自己文档的元素（见 SimpleElmBase.Is自带文档的元素）</summary>
    public interface IDocElmBase
    {
    }
    public interface IDocElmBase<TDoc> : IDocElmBase
    {
        TDoc Doc { get; }
    }
    public interface IElmConstructor
    {
        void Construct(SimpleElmBase elm);
    }
    /// <summary>
    /// Typed counterpart of IElmConstructor: it builds a TElm and, through IElm&lt;TElm&gt;, also
    /// exposes an Elm.
    /// </summary>
    public interface IElmConstructor<TElm> : IElm<TElm>
        where TElm : ElmBase<TElm>, new()
    {
        void Construct(TElm elm);
    }
    #endregion

    #endregion

    #region Drawing
    public interface IEnlarge
    {
        void DoEnlarge();
    }

    public interface ISound
    {
        int Volume { get; set; }
        int CurrentPosition { get; set; }
        int Duration { get; }
        string Text { get; set; }

        bool IsPlaying { get; }
        bool IsPaused { get; }
        bool IsLoop { get; set; }
        
        void Play();
        void Play(Action callback);
        void Stop();
        void Pause();
        void Resume();
    }
    
    public interface ISndPlayer
    {
        ISound Snd { get; }
        bool IsPlaying { get; }
        bool IsPaused { get; }
        
        void Stop();
        void Pause();
        void Resume();
        /// <summary>
        /// action defaults to null, so callers may omit it.
        /// </summary>
        void Play(ResSndItem sndItem, Action action = null);
        void PlayText(string txt, Action callback = null);
    }

    #endregion
}
