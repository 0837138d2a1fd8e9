/*
 * Ties a page service to a WinForms owner control and an optional page config element. The
 * constructor also sets up the cursor and resource helpers. Name falls back from an explicit name
 * to the config key, then the owner's name, then the owner's type name. The service can measure
 * how long a page stays open and fold that time into a decaying usage score. The score is saved in
 * the application config when the service is disposed. It also hands out timers and one lazily
 * created ToolTip, all bound to this service.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;

namespace BelsaVo.Wf
{
	using Wf = System.Windows.Forms;
	using SD = System.Drawing;

	/// <summary>
	/// PageService 的摘要说明。
	/// </summary>
	public class PageService : PageServiceBase
	{
		private Control owner;
		/// <summary>
		/// PageService 的拥有者的控件
		/// </summary>
		public Control Owner	{ get { return owner; } set { owner = value; } }
		
		/// <summary>
		/// PageService 有自己的名称，如果没有，那么：
		/// 如果提供了 Config，那么使用 Config.Key，同时自动绑定 Config 的相应属性到 PageService 上。
		/// 如果没有提供 Config，那么使用 Owner 的名称
		/// 如果 Owner 没有名称，那么使用 Owner 的类型名
		/// </summary>
		public override string Name
		{
			get
			{ 
				if ( base.Name != null ) return base.Name;	// 自己的名称不用说
				if ( this.Config != null ) return this.Config.Key; // 下面是自己没有名称的情况 ...
				// Owner must be set once both the name and the config are missing, because Owner
				// is dereferenced here.
				if ( !string.IsNullOrEmpty(Owner.Name) ) return Owner.Name;
				return Gbl.GetTypeName(Owner);
			}
			protected set { base.Name = value; }
		} 

		public PageService( Wf.Control owner, PageConfigElm config )
		{
            this.Owner = owner;

            // With a config, Name is set to its key, so the getter's first branch answers before
            // the config fallback is reached.
            if( config != null )
            {
                this.Name = config.Key;
                this.Config = config;
            }

			this.Cursor = new CursorManager( this );

            this.Res = new ResService( this );
		}

		#region 统计使用频率
		/// <summary>
		/// 启动对页面的使用频率进行统计。
				/// <para>首先，这个页面必须配置设置（配置文件的任何级别），Is统计使用频率="true"；然后调用本方法即可。</para>
		/// <para>统计数据保存在配置根目录下的/UseFrequenceV属性中，按“名称=频率”格式保存。</para>
		/// </summary>
		public void Start计算使用频率()
		{
			// Config must not be null, since it is read here and again in the Disposed handler.
			if ( !this.Config.BoolDefTrue("Is统计使用频率") ) return;

			// The start tick is stored on the config so the Disposed handler can later work out
			// how many seconds the page was open.
			this.Config.SetAttr( "UseFrequenceTC", Environment.TickCount.ToString() );

			this.Disposed += delegate( object sender, EventArgs e )
			{
				PkElm reElm = AppData.Config.GetOrAppendChild( "UseFrequenceV" ); // 频率
				PkElm deElm = AppData.Config.GetOrAppendChild( "UseFrequenceD" ); // 日期

				DateTime dateShow = DateTime.Today;
				int freShow = 0;
				freShow = reElm.Int( Name );
				if ( deElm.HasAttr(Name) )
					dateShow = Parser.ToDateTime( deElm.Attr(Name) );

				// 附加的衰减系数
				int attenuateCoef = Math.Min( 50, (int)(DateTime.Today-dateShow).TotalDays ); // (最大)50%

				// The old score loses 2% per day since its last save and is gone entirely at 50
				// days, then the seconds open are added. Example: a score of 100 saved 10 days
				// ago, with the page open 30 s, gives 100*80/100 + 30 = 110.
				int newFre = freShow * (100-attenuateCoef*2) / 100 + ( Environment.TickCount - this.Config.Int("UseFrequenceTC") ) / 1000;
				reElm.SetInt( Name, newFre );
				deElm.SetAttr( Name, DateTime.Today.ToString(Def.DateDataTypeFormat_Short) );
                // Saving here writes the updated score and date as the page is disposed.
                reElm.Doc.Save();
			};
		}

		/// <summary>
		/// 创建一个可以自动释放的定时器
		/// </summary>
		/// <param name="interval"></param>
		/// <param name="tick"></param>
		/// <returns></returns>
		public Timer CreateTimer( int interval, Action<Timer> tick )
		{
			Timer timer = new Timer(this);
			timer.Tick += delegate( object s, EventArgs e )
			{
				Gbl.Call<Timer>( tick, s as Timer );
			};
			timer.Interval = interval;
			return timer;
		}
		#endregion

		#region ToolTip(s) 供页面公用的 ToolTip 及ToolTip扩展
        private ToolTip toolTip;
		/// <summary>
		/// 获取基于本PageService的 WinForm 标准ToolTip
		/// </summary>
		/// <returns></returns>
		public ToolTip GetToolTip()
		{
            // The ToolTip is created on the first call and reused afterwards, so every caller
            // shares the same ToolTip.
            return toolTip == null ? (toolTip = new ToolTip(this)) : toolTip;
		}
		#endregion
	}
}
