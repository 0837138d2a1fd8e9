/*
 * Reacts to match-list selection and to the buttons on the content canvas. A selection change can
 * be vetoed first, then the previous sync is stopped and a new canvas is built. That canvas is
 * either the lobby player list or a 积分赛/对抗赛 view, with its sync callback filling the canvas text.
 * Button enablement is derived from CurrentMatch, the 积分赛 status and AllowIcon. Closing cancels
 * pending matching and then animates back into the building icon, or disposes at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;

using BelsaVo.Wq.Wd;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;
using BelsaVo.Xna.Wn.MainPage;

using List = BelsaVo.List<BelsaVo.Xna.Sprite>;
using PointF = System.Drawing.PointF;
using ResKey = BelsaVo.ResKey;

namespace BelsaVo.Xna.Wn.MainPage
{
	/// <summary>
	/// 定义丹朱棋友大厅对话框的一个实例。
	/// </summary>
	public partial class JJCDialog : BelsaVo.Xna.GsDialog, IInitializeItems
	{
		////////////////////////////////////////////////////////////////////////////////
		#region 创建积分赛信息

		#region 创建赛事
		private void 创建赛事( MatchBase match )
		{
			// The match goes into Tag; the lobby row's null Tag is what selection, close and
			// sign-up handling use to tell the two apart.
			var item = z赛事列表.CreateItem( Elm.Child( "赛事" ) );
			item[ "赛事名称" ].Text = match.Name;
			item.Tag = match;
		}
		#endregion

		#region 赛事列表_SelectedIndexChanging
		/// <summary>
		/// Vetoes any selection change unless the 积分赛 status is 已登录. When a row is already
		/// selected, the message depends on whether that row is the lobby (null Tag) or a match,
		/// and e.Cancel blocks the change. With no row selected the change goes through.
		/// </summary>
		private void z赛事列表_SelectedIndexChanging( object sender , CancelEventArgs e )
		{
			var item = z赛事列表.SelectedItem;
			var jifen = Wq.Wd.Dy.Matches.FirstOrDefault( m => m is Match积分赛 ) as Match积分赛;
			if( jifen.Status == MatchState.已登录 ) return;
			if( item != null )
			{   // 只要不在大厅，不能查看大厅在线信息，只能查看赛事信息
				if( item.Tag == null ) Display( "正在邀请对手进行对局，请稍候！" );
				else Display( "正在匹配对手，请取消报名后再查看在线棋手！" );
				e.Cancel = true;
			}
		}
		#endregion

		#region 赛事列表_SelectedIndexChanged
		/// <summary>
		/// Tears down the old view before building the new one. The old canvas is disposed and the
		/// content list cleared. The previous sync is then stopped: the match's online info if
		/// CurrentMatch is set, otherwise the lobby player list. CurrentMatch still refers to the
		/// previous match at that point, so this has to run before it is reassigned.
		/// </summary>
		private void z赛事列表_SelectedIndexChanged( object sender , EventArgs e )
		{
			if( CurrentCanvas != null )
				CurrentCanvas.Dispose();
			z赛事内容.z内容列表.ClearItems();
			var zisai = z赛事列表.SelectedItem;
			if( CurrentMatch != null ) CurrentMatch.Run管理在线信息( SyncDataType.停止 , null );
			else Wq.Wd.Dy.So.Query玩家列表( SyncDataType.停止 , null , null );

			if( zisai.Tag == null )
			{   // 丹朱大厅赛事
				CurrentMatch = null;
				// The lobby canvas's Name "在线列表" is what On玩家列表改变, JJCDialog_Click and 刷新在线按钮状态
				// test before touching it.
				CurrentCanvas = Invoker.Create<Canvas>( z赛事内容.z内容列表 , z赛事内容.z内容列表.Elm.Child( "在线列表" ) );
				( ( Canvas )CurrentCanvas )[ "在线.邀请" ].Click += JJCDialog_Click;
				( ( Canvas )CurrentCanvas )[ "在线.观看" ].Click += JJCDialog_Click;

				// Player rows then arrive through On玩家列表改变.
				Wq.Wd.Dy.So.Query玩家列表( SyncDataType.获取 , null , null );
			}
			else
			{
				CurrentMatch = zisai.Tag as MatchBase;
				// The sync callback is 更新在线信息, which drops updates whose 赛事ID differs from
				// CurrentMatch.
				CurrentMatch.Run管理在线信息( SyncDataType.获取 , 更新在线信息 );

				if( CurrentMatch is Match积分赛 )
				{   // 采用积分赛的内容界面
					CurrentCanvas = Invoker.Create<Canvas>( z赛事内容.z内容列表 , z赛事内容.z内容列表.Elm.Child( "积分赛内容" ) );
					( ( Match积分赛 )CurrentMatch ).CreateListViewItems( CurrentCanvas[ "内容列表" ] as GsListView );
					// Both buttons share 报名_Click, which picks the action from the 参赛 Status at
					// click time.
					CurrentCanvas[ "参赛.快速报名" ].Click += 报名_Click;
					CurrentCanvas[ "参赛.取消报名" ].Click += 报名_Click;
				}
				else if( CurrentMatch is Match对抗赛 )
				{   // 采用对抗赛的内容界面
					CurrentCanvas = Invoker.Create<Canvas>( z赛事内容 , z赛事内容.z内容列表.Elm.Child( "对抗赛内容" ) );
					( ( Match对抗赛 )CurrentMatch ).CreateListViewItems( CurrentCanvas[ "内容列表" ] as GsListView );
				}
				Display( Wq.Wd.Dy.Dlg提示信息 ); // 开赛过程中，有未读完的信息
			}
			刷新按钮状态();
			// Marks only the selected row's background as 选中; every other row gets 正常.
			foreach( GsListView.ListItem lvi in z赛事列表.ListItems )
				lvi[ "背景" ].Status = ( lvi == z赛事列表.SelectedItem ) ? "选中" : "正常";
		}
		#endregion

		#region 处理按钮点击事件
		/// <summary>
		/// Acts only while the lobby canvas is live and a live row is selected. 邀请 invites the
		/// row's 丹朱号 through the 积分赛 with "标准". 观看 opens the row's 对局编号, and does nothing when that
		/// value is empty.
		/// </summary>
		private void JJCDialog_Click( Sprite sp )
		{
			if( CurrentCanvas == null || CurrentCanvas.IsDisposed ) return;
			if( CurrentCanvas.Name != "在线列表" ) return;

			var lv = CurrentCanvas[ "内容列表" ] as GsListView;
			if( lv.SelectedItem == null || lv.SelectedItem.IsDisposed ) return;

			var elm = lv.SelectedItem.Tag as PkElm;
			if( sp.Name == "邀请" )
			{
				var match = Wq.Wd.Dy.Matches.FirstOrDefault( m => m is Match积分赛 ) as Match积分赛;
				match.Run邀请对局( elm.Attr( "丹朱号" ) , "标准" , null );
			}
			else if( sp.Name == "观看"
				&& !string.IsNullOrEmpty( elm.Attr( "对局编号" ) ) )
				Dy.Run观看对局( elm.Attr( "对局编号" ) );
		}
		#endregion
		#endregion

		#region 关闭
		/// <summary>
		/// When closing from the lobby row, a 积分赛 in 已签到_对手未签到 is cancelled first. Without a Layout
		/// container the dialog disposes at once and restores the page message box. Otherwise it
		/// moves and shrinks toward the 网络竞技场 building and disposes when the scaling finishes.
		/// </summary>
		private void 关闭_Click( Sprite sp )
		{
			if( z赛事列表.SelectedItem.Tag == null )
			{   // 在大厅中关闭时，取消正在进行的匹配
				var match = Wq.Wd.Dy.Matches.FirstOrDefault( m => m is Match积分赛 ) as Match积分赛;
				if( match != null && match.Status == MatchState.已签到_对手未签到 )
					match.Run取消对弈();
			}
			var layout = Cntr as Layout;
			if( layout == null )
			{
				Dispose();
				Page.MessageUI = GameForm.Screen.DisplayBox;
				return;
			}
			// Input stays disabled during the closing animation and is re-enabled just before
			// disposal.
			SupportUI = false;
			MoveTo( layout.z建筑.z网络竞技场.ScrnCenterPoint , Layout.子菜单动画延时 , null );
			ScaleTo( Layout.MinScale , Layout.子菜单动画延时 , () => { SupportUI = true; Dispose(); } );
		}
		#endregion

		#region 更新在线信息
		/// <summary>
		/// Ignores updates arriving after disposal or for a match other than the selected one. For
		/// 积分赛, a rank of 0 shows "暂未进入排行榜" instead of a number, counts get " 人"/" 局" suffixes, and
		/// i大厅人数 is also stored in 在线人数. For 对抗赛, five fields are copied verbatim.
		/// </summary>
		private void 更新在线信息( WdData.Pk在线信息改变 rv )
		{
			if( IsDisposed ) return;
			if( CurrentMatch == null || CurrentMatch.ID != rv.内容.Int( "赛事ID" ) ) return;

			if( CurrentMatch is Match积分赛 )
			{
				CurrentCanvas[ "本校排名" ].Text = rv.内容.Int( "i学校排名" ) == 0 ? "暂未进入排行榜" : rv.内容.Attr( "i学校排名" );
				CurrentCanvas[ "本校在线" ].Text = rv.内容.Attr( "i学校在线人数" ) + " 人";
				CurrentCanvas[ "本校对局" ].Text = rv.内容.Attr( "i学校对局数" ) + " 局";
				CurrentCanvas[ "全国排名" ].Text = rv.内容.Int( "i世界排名" ) == 0 ? "暂未进入排行榜" : rv.内容.Attr( "i世界排名" );
				CurrentCanvas[ "当前在线" ].Text = rv.内容.Attr( "i大厅人数" ) + " 人";
				CurrentCanvas[ "当前对局" ].Text = rv.内容.Attr( "i对局数" ) + " 局";
				( CurrentMatch as Match积分赛 ).在线人数 = rv.内容.Int( "i大厅人数" );
			}
			else if( CurrentMatch is Match对抗赛 )
			{   // 对抗赛
				CurrentCanvas[ "下一轮开赛时间" ].Text = rv.内容.Attr( "下一轮开赛时间" );
				CurrentCanvas[ "A组人数" ].Text = rv.内容.Attr( "iA组人数" );
				CurrentCanvas[ "B组人数" ].Text = rv.内容.Attr( "iB组人数" );
				CurrentCanvas[ "比赛轮次" ].Text = rv.内容.Attr( "比赛轮次" );
				CurrentCanvas[ "下一轮对手" ].Text = rv.内容.Attr( "下一轮对手" );
			}
		}
		#endregion

		#region 刷新按钮状态
		/// <summary>
		/// The lobby delegates to 刷新在线按钮状态. For a match, the 参赛 part, when present, is set as
		/// follows. A registered 积分赛 gets an enabled 取消报名. An unregistered 积分赛 gets 快速报名, disabled
		/// when AllowIcon is set and enabled otherwise. Any other match type gets a disabled 取消报名.
		/// The window-state button shows 缩小 when AllowIcon is set, else 关闭.
		/// </summary>
		private void 刷新按钮状态()
		{
			if( CurrentMatch == null ) 刷新在线按钮状态();
			else
			{
				var sp = CurrentCanvas[ "参赛" ];
				if( sp != null )
				{
					if( CurrentMatch is Match积分赛 )
					{
						if( CurrentMatch.Is已报名 )
						{
							sp.Status = "取消报名";
							sp[ "取消报名" ].Enabled = true;
							sp.EnableWith遮罩 = true;
						}
						else if( Wq.Wd.Dy.AllowIcon )
						{
							sp.Status = "快速报名";
							sp[ "快速报名" ].Enabled = false;
							sp.EnableWith遮罩 = false;
						}
						else
						{
							sp[ "快速报名" ].Enabled = true;
							sp.Status = "快速报名";
							sp.EnableWith遮罩 = true;
						}
					}
					else
					{
						sp.Status = "取消报名";
						sp[ "取消报名" ].Enabled = false;
						sp.EnableWith遮罩 = false;
					}
				}
			}
			if( Wq.Wd.Dy.AllowIcon ) z窗口状态.Status = 窗口状态State.缩小;
			else z窗口状态.Status = 窗口状态State.关闭;
		}

		/// <summary>
		/// 刷新在线列表中邀请与观看按钮的状态。
		/// </summary>
		public void 刷新在线按钮状态()
		{
			// The checks run in order and the first match wins. AllowIcon set disables both
			// buttons. No 积分赛 leaves them unchanged. A status at or past 正在报名 in enum order
			// disables both. No selection enables both. Selecting one's own 丹朱号 disables both. Any
			// other row enables both, with the 在线 state 邀请 when the row's 状态 is 已登录 or 观看, and 观看
			// otherwise.
			if( CurrentCanvas == null || CurrentCanvas.IsDisposed ) return;
			if( CurrentCanvas.Name != "在线列表" ) return;
			if( Wq.Wd.Dy.AllowIcon )
			{
				CurrentCanvas[ "在线.邀请" ].Enabled = CurrentCanvas[ "在线.观看" ].Enabled = false;
				return;
			}
			var lv = CurrentCanvas[ "内容列表" ] as GsListView;
			var match = Wq.Wd.Dy.Matches.FirstOrDefault( m => m is Match积分赛 ) as Match积分赛;
			if( match == null ) return;
			if( match.Status >= MatchState.正在报名 )
			{
				CurrentCanvas[ "在线.邀请" ].Enabled = CurrentCanvas[ "在线.观看" ].Enabled = false;
				return;
			}
			if( lv.SelectedItem == null )
			{
				CurrentCanvas[ "在线.邀请" ].Enabled = CurrentCanvas[ "在线.观看" ].Enabled = true;
				return;
			}
			var elm = lv.SelectedItem.Tag as PkElm;
			if( elm.Attr( "丹朱号" ) == BelsaVo.User.DzID )
			{   // 不能邀请或观看自己
				CurrentCanvas[ "在线.邀请" ].Enabled = CurrentCanvas[ "在线.观看" ].Enabled = false;
				return;
			}
			CurrentCanvas[ "在线.邀请" ].Enabled = CurrentCanvas[ "在线.观看" ].Enabled = true;
			CurrentCanvas[ "在线" ].Status = elm.Attr( "状态" ) == "已登录" || elm.Attr( "状态" ) == "观看" ? "邀请" : "观看";
		}

		/// <summary>
		/// 在允许缩小为图标的设置改变时刷新按钮状态。
		/// </summary>
		public void OnAllowIconChanged()
		{
			刷新按钮状态();
		}
		#endregion

		#region 报名
		private void 报名_Click( Sprite obj )
		{
			// The 参赛 Status set by 刷新按钮状态 decides the action: 快速报名 registers, anything else calls
			// Run取消对弈.
			var match = z赛事列表.SelectedItem.Tag as Match积分赛;
			if( CurrentCanvas[ "参赛" ].Status == "快速报名" ) match.Run报名();
			else match.Run取消对弈();
		}
		#endregion
	}
}
