/*
 * Holds the dialog's message and progress display, a sign-up entry point, and the appear
 * animation. It also defines a yes/no dialog that answers "no" by itself after a ten-second
 * countdown. The nested canvas types bind fields to named children of their layout element, and
 * the StateCanvas subclasses map the string Status to enum values. Display keeps lastFormatVal
 * between calls so that repeated progress messages overwrite one line instead of adding lines.
 */
using System;
using System.Drawing;
using System.Linq;

using BelsaVo.Wq.Wd;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
using BelsaVo.Xna.Wn.MainPage;

using PointF = System.Drawing.PointF;
using ResKey = BelsaVo.ResKey;

namespace BelsaVo.Xna.Wn.MainPage
{
	/// <summary>
	/// 定义丹朱棋友大厅对话框的一个实例。
	/// </summary>
	public partial class JJCDialog : BelsaVo.Xna.GsDialog, IInitializeItems
	{
		/// <summary>
		/// 显示一个包含调用函数进度的提示信息。
		/// </summary>
		public void Display( string msg )
		{
			// A message is treated as progress when it contains "{0}" with a later "/". The text
			// before the last "/" is the format and the text after it is the value. For example
			// "a{0}/3" gives format "a{0}" and value "3", and shows "a3". A null or empty message,
			// or one with no "/" after "{0}", falls through to plain display.
			var pos = string.IsNullOrEmpty( msg ) ? -1 : msg.IndexOf( "{0}" );
			if( pos >= 0 )
			{
				var last = msg.LastIndexOf( "/" );
				if( last > pos )
				{
					var fmt = msg.Substring( 0, last );
					// The first progress message after plain text simply sets the box's text.
					if( lastFormatVal == null )
					{
						lastFormatVal = msg.Substring( last + 1 );
						z赛事内容.z提示信息.Text = string.Format( fmt, lastFormatVal );
					}
					else if( z赛事内容.z提示信息.Text == string.Format( fmt, lastFormatVal ) )
					{   // 尾部文字变化时，不增加新行
						lastFormatVal = msg.Substring( last + 1 );
						z赛事内容.z提示信息.ReplaceLastSentence( string.Format( fmt, lastFormatVal ) );
					}
					else
					{   // 尾部文字没有变化时，增加新行
						lastFormatVal = msg.Substring( last + 1 );
						z赛事内容.z提示信息.Text = string.Format( fmt, lastFormatVal );
					}
					return;
				}
			}
			// Plain text resets lastFormatVal, so the next progress message starts fresh.
			z赛事内容.z提示信息.Text = msg;
			lastFormatVal = null;
		}

		/// <summary>
		/// 获取一个值，该值指示当前是否正在显示在线列表。
		/// </summary>
		public bool Is正在显示在线列表
		{
			// Uses the same Name test as the online-list handlers.
			get { return CurrentCanvas != null && CurrentCanvas.Name == "在线列表"; }
		}
	}
}

namespace BelsaVo.Xna.Wn.MainPage
{
	/// <summary>
	/// 用于辅助呈现丹朱棋友大厅的静态成员。
	/// </summary>
	public partial class JJCDialog
	{
		#region 日常任务
		/// <summary>
		/// 执行日常任务。
		/// </summary>
		public static void 日常任务()
		{
			// Registers the first 积分赛 in Matches.
			var match = Wq.Wd.Dy.Matches.FirstOrDefault( mm => mm is Match积分赛 ) as Match积分赛;
			match.Run报名();
		}
		#endregion

		#region 移动出现效果

		#region *** 移动出现效果		***********************************************************
		/// <summary>
		/// Grows the dialog from a small start to its centred size with input disabled until the
		/// scaling ends. Without Icon it starts at Layout.MinScale over the 网络竞技场 building, which
		/// needs Cntr to be a Layout. With Icon it starts at the icon's width ratio at IconV2 and
		/// disposes the icon. For example, icon width 80 and dialog width 400 give scale 0.2.
		/// </summary>
		private void 移动出现效果()
		{
			SupportUI = false;
			// The target top-left that centres the dialog: screen centre minus half its width and
			// height.
			var pt = Scrn.CenterPoint.Minus( Width / 2f , Height / 2f );
			if( Dy.Icon == null )
			{
				Scale = Layout.MinScale;
				V2 = ( ( Layout )Cntr ).z建筑.z网络竞技场.ScrnCenterPoint;
			}
			else
			{
				Scale = Dy.Icon.Width / Width;
				V2 = Dy.IconV2;
				Dy.Icon.Dispose();
			}
			MoveTo( pt , Layout.子菜单动画延时 , null );
			ScaleTo( 1 , Layout.子菜单动画延时 , () => SupportUI = true );
		}
		#endregion 移动出现效果 *** Finished ***

		#region *** 显示计时对话框	***********************************************************
		/// <summary>
		/// 用于呈现带倒数的对话框。
		/// </summary>
		public class TimerDialog : GsDialog
		{
			#region 显示计时对话框
			/// <summary>
			/// Seconds left; it starts at 10 to match the initial "(10s)" text.
			/// </summary>
			private int count = 10;
			/// <summary>
			/// Receives true for 按钮Y, and false for 按钮N or when the countdown ends.
			/// </summary>
			private Action<bool> callback;
			private TextBox tb剩余时间;
			/// <summary>
			/// 显示倒数对话框。
			/// </summary>
			public static TimerDialog Show( string msg , Action<bool> answerYes )
			{
				// Builds the YesNoDialog layout, uses the large font for messages under 49
				// characters, and scales in about the centre from 0.8 to 1.0 over 0.30.
				var r = new TimerDialog { callback = answerYes };
				r.Construct( GameForm.Screen , GameForm.Screen.GetElm( ( ResKey )"Dialog.YesNoDialog" ) );
				var tb = ( TextBox )r[ "文本" ];
				tb.Font = msg.Length < 49 ? Fonts.Large : Fonts.Standard;
				tb.Text = msg;

				r.ScaleTo( AlignType.中间 , 0.8f , 1.0f , 0.30f , null );
				return r;
			}
			#endregion

			#region 响应按钮事件
			/// <summary>
			/// 创建部件。
			/// </summary>
			public override void Construct( Sprite cntr , PnxElm e )
			{
				base.Construct( cntr , e );
				// Centres the dialog on the screen by the size of its 背景 child.
				V2 = new PointF( ( Scrn.Width - this [ "背景" ].Width ) / 2f , ( Scrn.Height - this [ "背景" ].Height ) / 2f );
				// Each button disposes before calling back, so the timer's IsDisposed checks stop
				// it from also answering false.
				this [ "按钮Y" ].Click += a => { Dispose(); Gbl.Call( callback , true ); };
				this [ "按钮N" ].Click += a => { Dispose(); Gbl.Call( callback , false ); };

				tb剩余时间 = new TextBox
				{
					Color = System.Drawing.Color.Red ,
					Text = "(10s)" ,
				};
				// Places the countdown inside 按钮N, right-aligned with a 5-pixel margin and centred
				// vertically.
				tb剩余时间.V2 = new System.Drawing.PointF( this [ "按钮N" ].Right - tb剩余时间.Width - 5 , this [ "按钮N" ].Y + ( this [ "按钮N" ].Height - tb剩余时间.Height ) / 2f );
				tb剩余时间.Cntr = this;
				开始计时();
			}
			#endregion

			#region 开始计时
			/// <summary>
			/// Ticks once a second by rescheduling itself through Gbl.Sleep. Each tick returns if
			/// the dialog is disposed and otherwise decrements count. With 9 left it shows "(09s)"
			/// and schedules the next tick. At 0 it shows "(00s)", disposes and calls back with
			/// false, so ten ticks end the dialog.
			/// </summary>
			private void 开始计时()
			{
				// Checked both before scheduling and inside the delayed action, because the dialog
				// can be closed while a tick is pending.
				if( IsDisposed ) return;
				Gbl.Sleep( 1000 , () =>
				{
					if( IsDisposed ) return;
					count--;
					if( count == 0 )
					{
						tb剩余时间.Text = string.Format( "({0}s)" , count.ToString( "00" ) );
						Dispose();
						Gbl.Call( callback , false );
					}
					else
					{
						tb剩余时间.Text = string.Format( "({0}s)" , count.ToString( "00" ) );
						开始计时();
					}
				} );
			}
			#endregion
		}
		#endregion 显示计时对话框 *** Finished ***
		#endregion

		#region 辅助类型
		/// <summary>
		/// 用于呈现赛事内容的画布。
		/// </summary>
		public class 赛事内容Canvas : Canvas, IInitializeItems
		{
			#region *** 字段/属性
			/// <summary>
			/// 获取按钮“背景”。
			/// </summary>
			public Sprite z背景;
			/// <summary>
			/// 获取按钮“提示信息”。
			/// </summary>
			public SpeakingTextBox z提示信息;
			/// <summary>
			/// 获取按钮“内容列表”。
			/// </summary>
			public 内容列表Canvas z内容列表;
			#endregion

			#region *** 子类
			/// <summary>
			/// 用于呈现内容列表的画布。
			/// </summary>
			public class 内容列表Canvas : Canvas, IInitializeItems
			{
				#region *** 子类
				/// <summary>
				/// 用于呈现积分赛内容的画布。
				/// </summary>
				public class 积分赛内容Canvas : Canvas, IInitializeItems
				{
					#region *** 字段/属性
					/// <summary>
					/// 获取按钮“参赛”。
					/// </summary>
					public 参赛StateCanvas z参赛;
					/// <summary>
					/// 获取按钮“内容列表”。
					/// </summary>
					public GsListView z内容列表;
					/// <summary>
					/// (未使用)
					/// </summary>
					public Sprite z积分赛背景;
					/// <summary>
					/// 获取按钮“本校排名”。
					/// </summary>
					public TextBox z本校排名;
					/// <summary>
					/// 获取按钮“本校在线”。
					/// </summary>
					public TextBox z本校在线;
					/// <summary>
					/// 获取按钮“本校对局”。
					/// </summary>
					public TextBox z本校对局;
					/// <summary>
					/// 获取按钮“全国排名”。
					/// </summary>
					public TextBox z全国排名;
					/// <summary>
					/// 获取按钮“当前在线”。
					/// </summary>
					public TextBox z当前在线;
					/// <summary>
					/// 获取按钮“当前对局”。
					/// </summary>
					public TextBox z当前对局;
					#endregion

					#region *** 子类
					/// <summary>
					/// 用于呈现区域内容状态的画布。
					/// </summary>
					public class 参赛StateCanvas : StateCanvas
					{
						/// <summary>
						/// 状态获取过程的转换器与状态设置过程的转换器。
						/// </summary>
						public 参赛State Status { get { return Parser.ToEnum<参赛State>( base.Status ); } set { base.Status = value.ToString(); } }
					}

					/// <summary>
					/// 定义参赛按钮状态的枚举值。
					/// </summary>
					public enum 参赛State
					{
						/// <summary>
						/// 表示“取消报名”状态。
						/// </summary>
						取消报名,
						/// <summary>
						/// 表示“快速报名”状态。
						/// </summary>
						快速报名,
					}
					#endregion

					#region 初始化设计对象
					/// <summary>
					/// 初始化内部设计对象的值。
					/// </summary>
					public void InitializeItems()
					{
						// Binds each field to the layout child of the same name.
						z参赛 = Invoker.Create<参赛StateCanvas>( this , Elm.Child( "参赛" ) );
						z内容列表 = Invoker.Create<GsListView>( this , Elm.Child( "内容列表" ) );
						z积分赛背景 = Invoker.Create<Sprite>( this , Elm.Child( "积分赛背景" ) );
						z本校排名 = Invoker.Create<TextBox>( this , Elm.Child( "本校排名" ) );
						z本校在线 = Invoker.Create<TextBox>( this , Elm.Child( "本校在线" ) );
						z本校对局 = Invoker.Create<TextBox>( this , Elm.Child( "本校对局" ) );
						z全国排名 = Invoker.Create<TextBox>( this , Elm.Child( "全国排名" ) );
						z当前在线 = Invoker.Create<TextBox>( this , Elm.Child( "当前在线" ) );
						z当前对局 = Invoker.Create<TextBox>( this , Elm.Child( "当前对局" ) );
					}
					#endregion
				}

				/// <summary>
				/// 用于呈现对抗赛内容的画布。
				/// </summary>
				public class 对抗赛内容Canvas : Canvas, IInitializeItems
				{
					#region *** 字段/属性
					/// <summary>
					/// 获取按钮“快速报名”。
					/// </summary>
					public Sprite z快速报名;
					/// <summary>
					/// 获取按钮“内容列表”。
					/// </summary>
					public GsListView z内容列表;
					/// <summary>
					/// (未使用)
					/// </summary>
					public Sprite z对抗赛背景;
					/// <summary>
					/// 获取按钮“下一轮开赛时间”。
					/// </summary>
					public TextBox z下一轮开赛时间;
					/// <summary>
					/// 获取按钮“B组人数”。
					/// </summary>
					public TextBox zB组人数;
					/// <summary>
					/// 获取按钮“A组人数”。
					/// </summary>
					public TextBox zA组人数;
					/// <summary>
					/// 获取按钮“下一轮对手”。
					/// </summary>
					public TextBox z下一轮对手;
					/// <summary>
					/// 获取按钮“比赛轮次”。
					/// </summary>
					public TextBox z比赛轮次;
					#endregion

					#region 初始化设计对象
					/// <summary>
					/// 初始化内部设计对象的值。
					/// </summary>
					public void InitializeItems()
					{
						// Binds each field to the layout child of the same name.
						z快速报名 = Invoker.Create<Sprite>( this , Elm.Child( "快速报名" ) );
						z内容列表 = Invoker.Create<GsListView>( this , Elm.Child( "内容列表" ) );
						z对抗赛背景 = Invoker.Create<Sprite>( this , Elm.Child( "对抗赛背景" ) );
						z下一轮开赛时间 = Invoker.Create<TextBox>( this , Elm.Child( "下一轮开赛时间" ) );
						zB组人数 = Invoker.Create<TextBox>( this , Elm.Child( "B组人数" ) );
						zA组人数 = Invoker.Create<TextBox>( this , Elm.Child( "A组人数" ) );
						z下一轮对手 = Invoker.Create<TextBox>( this , Elm.Child( "下一轮对手" ) );
						z比赛轮次 = Invoker.Create<TextBox>( this , Elm.Child( "比赛轮次" ) );
					}
					#endregion
				}

				/// <summary>
				/// 用于呈现在线列表内容的画布。
				/// </summary>
				public class 在线列表Canvas : Canvas, IInitializeItems
				{
					#region *** 字段/属性
					/// <summary>
					/// 获取按钮“在线”。
					/// </summary>
					public 在线StateCanvas z在线;
					/// <summary>
					/// 获取按钮“内容列表”。
					/// </summary>
					public GsListView z内容列表;
					/// <summary>
					/// (未使用)
					/// </summary>
					public Sprite z在线列表标题;
					#endregion

					#region *** 子类
					/// <summary>
					/// 用于呈现在线信息列表项的画布。
					/// </summary>
					public class 在线信息Canvas : Canvas, IInitializeItems
					{
						/// <summary>
						/// 获取按钮“背景”。
						/// </summary>
						public Sprite z背景;
						/// <summary>
						/// 获取按钮“状态”。
						/// </summary>
						public TextBox z状态;
						/// <summary>
						/// 获取按钮“败局数”。
						/// </summary>
						public TextBox z败局数;
						/// <summary>
						/// 获取按钮“胜局数”。
						/// </summary>
						public TextBox z胜局数;
						/// <summary>
						/// 获取按钮“等级分”。
						/// </summary>
						public TextBox z等级分;
						/// <summary>
						/// 获取按钮“棋力”。
						/// </summary>
						public TextBox z棋力;
						/// <summary>
						/// 获取按钮“姓名”。
						/// </summary>
						public TextBox z姓名;
						/// <summary>
						/// 获取按钮“选中”。
						/// </summary>
						public Sprite z选中;

						/// <summary>
						/// 初始化内部设计对象的值。
						/// </summary>
						public void InitializeItems()
						{
							// Binds the row template's parts; 选中 is the marker toggled by
							// 玩家列表_SelectedIndexChanged.
							z背景 = Invoker.Create<Sprite>( this , Elm.Child( "背景" ) );
							z状态 = Invoker.Create<TextBox>( this , Elm.Child( "状态" ) );
							z败局数 = Invoker.Create<TextBox>( this , Elm.Child( "败局数" ) );
							z胜局数 = Invoker.Create<TextBox>( this , Elm.Child( "胜局数" ) );
							z等级分 = Invoker.Create<TextBox>( this , Elm.Child( "等级分" ) );
							z棋力 = Invoker.Create<TextBox>( this , Elm.Child( "棋力" ) );
							z姓名 = Invoker.Create<TextBox>( this , Elm.Child( "姓名" ) );
							z选中 = Invoker.Create<Sprite>( this , Elm.Child( "选中" ) );
						}
					}

					/// <summary>
					/// 用于呈现在线内容画布状态的类型。
					/// </summary>
					public class 在线StateCanvas : StateCanvas
					{
						/// <summary>
						/// 状态获取过程的转换器与状态设置过程的转换器。
						/// </summary>
						public 在线State Status { get { return Parser.ToEnum<在线State>( base.Status ); } set { base.Status = value.ToString(); } }
					}

					/// <summary>
					/// 定义在线按钮状态的枚举值。
					/// </summary>
					public enum 在线State
					{
						/// <summary>
						/// 表示“邀请”状态。
						/// </summary>
						邀请,
						/// <summary>
						/// 表示“观看”状态。
						/// </summary>
						观看,
					}
					#endregion

					#region 初始化设计对象
					/// <summary>
					/// 初始化内部设计对象的值。
					/// </summary>
					public void InitializeItems()
					{
						// Binds the 在线 button pair, the list and the title to the children of the
						// same names.
						z在线 = Invoker.Create<在线StateCanvas>( this , Elm.Child( "在线" ) );
						z内容列表 = Invoker.Create<GsListView>( this , Elm.Child( "内容列表" ) );
						z在线列表标题 = Invoker.Create<Sprite>( this , Elm.Child( "在线列表标题" ) );
					}
					#endregion
				}
				#endregion

				#region *** 初始化设计对象
				/// <summary>
				/// 初始化内部设计对象的值。
				/// </summary>
				public void InitializeItems()
				{
				}
				#endregion
			}
			#endregion

			#region *** 初始化设计对象
			/// <summary>
			/// 初始化内部设计对象的值。
			/// </summary>
			public void InitializeItems()
			{
				// The dialog routes its messages into z提示信息, and builds its per-match content
				// canvases under z内容列表.
				z背景 = Invoker.Create<Sprite>( this , Elm.Child( "背景" ) );
				z提示信息 = Invoker.Create<SpeakingTextBox>( this , Elm.Child( "提示信息" ) );
				z内容列表 = Invoker.Create<内容列表Canvas>( this , Elm.Child( "内容列表" ) );
			}
			#endregion
		}

		/// <summary>
		/// 用于呈现赛事的画布。
		/// </summary>
		public class 赛事Canvas : Canvas, IInitializeItems
		{
			#region *** 字段/属性
			/// <summary>
			/// 获取按钮“背景”。
			/// </summary>
			public 背景StateCanvas z背景;
			/// <summary>
			/// (未使用)
			/// </summary>
			public TextBox z赛事简介;
			/// <summary>
			/// 获取按钮“赛事名称”。
			/// </summary>
			public TextBox z赛事名称;
			#endregion

			#region *** 子类
			/// <summary>
			/// 用于呈现赛事画布状态的类型。
			/// </summary>
			public class 背景StateCanvas : StateCanvas
			{
				/// <summary>
				/// 状态获取过程的转换器与状态设置过程的转换器。
				/// </summary>
				public 背景State Status { get { return Parser.ToEnum<背景State>( base.Status ); } set { base.Status = value.ToString(); } }
			}

			/// <summary>
			/// 定义赛事背景状态的枚举值。
			/// </summary>
			public enum 背景State
			{
				/// <summary>
				/// 表示“选中”状态。
				/// </summary>
				选中,
				/// <summary>
				/// 表示“正常”状态。
				/// </summary>
				正常,
			}
			#endregion

			#region *** 初始化设计对象
			/// <summary>
			/// 初始化内部设计对象的值。
			/// </summary>
			public void InitializeItems()
			{
				// z背景's 选中/正常 state is what z赛事列表_SelectedIndexChanged sets on each row.
				z背景 = Invoker.Create<背景StateCanvas>( this , Elm.Child( "背景" ) );
				z赛事简介 = Invoker.Create<TextBox>( this , Elm.Child( "赛事简介" ) );
				z赛事名称 = Invoker.Create<TextBox>( this , Elm.Child( "赛事名称" ) );
			}
			#endregion
		}

		/// <summary>
		/// 用于呈现窗口状态的画布。
		/// </summary>
		public class 窗口状态StateCanvas : StateCanvas
		{
			/// <summary>
			/// 状态获取过程的转换器与状态设置过程的转换器。
			/// </summary>
			public 窗口状态State Status { get { return Parser.ToEnum<窗口状态State>( base.Status ); } set { base.Status = value.ToString(); } }
		}

		/// <summary>
		/// 定义窗口状态的枚举值。
		/// </summary>
		public enum 窗口状态State
		{
			/// <summary>
			/// 表示“缩小”状态。
			/// </summary>
			缩小,
			/// <summary>
			/// 表示“关闭”状态。
			/// </summary>
			关闭,
		}
		#endregion
	}
}
