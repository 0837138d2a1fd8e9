/*
 * Shows a match-list dialog whose content area changes with the selected row, and keeps its
 * online-player rows in step with change records. The constructor loads and builds the layout and
 * registers the dialog globally. It then wires the selection, window-state and player-list events,
 * fills the match list and plays the appear animation. CurrentCanvas and CurrentMatch are shared
 * with the other partial files, which replace them on every selection change. The Disposed handler
 * undoes each global registration made here.
 */
using System;
using System.Drawing;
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
		#region *** 字段
		/// <summary>
		/// Holds the trailing value of the last progress-style message shown by Display. It is null
		/// when the last message was plain text.
		/// </summary>
		private string lastFormatVal;
		/// <summary>
		/// Holds the content canvas built for the selected match row; it is disposed and replaced
		/// on each selection change. Its Name ("在线列表" for the lobby) is what the online-list
		/// handlers check before acting.
		/// </summary>
		private Canvas CurrentCanvas;
		/// <summary>
		/// Null while the lobby row (Tag null) is selected; otherwise the match stored in the
		/// selected row's Tag.
		/// </summary>
		private MatchBase CurrentMatch;
		/// <summary>
		/// 获取按钮“背景”。
		/// </summary>
		public Sprite z背景;
		/// <summary>
		/// 获取按钮“赛事内容”。
		/// </summary>
		public 赛事内容Canvas z赛事内容;
		/// <summary>
		/// 获取按钮“赛事列表”。
		/// </summary>
		public GsListView z赛事列表;
		/// <summary>
		/// 获取按钮“窗口状态”。
		/// </summary>
		public 窗口状态StateCanvas z窗口状态;
		#endregion

		#region *** 构造新实例
		/// <summary>
		/// 构造成员。
		/// </summary>
		public JJCDialog()
		{
			// The resource has to be loaded before GetElm can hand its element to Construct.
			Page.Res.LoadPnx( RK.MainPage.JJCDialog );
			Construct( GameForm.Screen , GameForm.Screen.GetElm( RK.MainPage.JJCDialog ) );
			Dy.Jjc = this;
			// While the dialog lives, page messages go to its own prompt box; the Disposed handler
			// points them back at the screen's DisplayBox.
			Page.MessageUI = z赛事内容.z提示信息;
			z赛事内容.z提示信息.每段文字间距 = 1;

			// Reverses the constructor's global effects. It stops the current match's online-info
			// sync and the player-list query, and unsubscribes from the player-list event so later
			// changes no longer reach a disposed dialog.
			Disposed += delegate
			{
				Dy.Jjc = null;
				Page.MessageUI = GameForm.Screen.DisplayBox;
				if( CurrentMatch != null )
					CurrentMatch.Run管理在线信息( SyncDataType.停止 , null );
				var So = Wq.Wd.Dy.So;
				So.Query玩家列表( SyncDataType.停止 , null , null );
				So.On玩家列表改变 -= On玩家列表改变;
			};
			z赛事列表.SelectedIndexChanging += z赛事列表_SelectedIndexChanging;
			z赛事列表.SelectedIndexChanged += z赛事列表_SelectedIndexChanged;
			z窗口状态[ "关闭" ].Click += 关闭_Click;
			z窗口状态[ "缩小" ].Click += a => Dy.ToggleIcon();
			Wq.Wd.Dy.So.On玩家列表改变 += On玩家列表改变;

			// The selection handlers are attached before the list is filled and an item is
			// selected, so that selection can reach them.
			创建赛事内容();
			OnAllowIconChanged();
			移动出现效果();
		}
		#endregion

		#region 更新玩家列表项
		/// <summary>
		/// Applies incremental player-list changes, but only while CurrentCanvas is a live lobby
		/// list. Each record's ListChangedType chooses the action. 添加 creates a row from the 在线信息
		/// template. 修改 rewrites the row whose Tag has the same TerminalID, and is skipped when
		/// there is none. 删除 removes that row. Any other type is ignored.
		/// </summary>
		private void On玩家列表改变( WdData.Pk玩家列表改变 rv )
		{
			if( CurrentCanvas == null || CurrentCanvas.IsDisposed ) return;
			if( CurrentCanvas.Name != "在线列表" ) return;
			var lv = CurrentCanvas[ "内容列表" ] as GsListView;
			lv.SelectedIndexChanged += 玩家列表_SelectedIndexChanged;
			// Detaches the selection handler when the list is disposed.
			lv.Disposed += ( a , b ) => lv.SelectedIndexChanged -= 玩家列表_SelectedIndexChanged;

			var item = default( GsListView.ListItem );
			foreach( var elm in rv.更改记录 )
			{
				switch( elm.Attr( "ListChangedType" ) )
				{
					case "添加":
						item = lv.CreateItem( CurrentCanvas.Elm.Child( "在线信息" ) );
						显示玩家信息( elm , item );
						break;
					case "修改":
						item = lv.ListItems.FirstOrDefault( i => ( ( PkElm )i.Tag ).Attr( "TerminalID" ) == elm.Attr( "TerminalID" ) );
						if( item == null ) continue;
						显示玩家信息( elm , item );
						break;
					case "删除":
						item = lv.ListItems.FirstOrDefault( i => ( ( PkElm )i.Tag ).Attr( "TerminalID" ) == elm.Attr( "TerminalID" ) );
						if( item != null )
							lv.Items.Remove( item );
						break;
				}
			}
		}
		/// <summary>
		/// Keeps a single highlight by hiding every row's 选中 marker and then showing the selected
		/// one. It then refreshes the invite and watch buttons for that row.
		/// </summary>
		private void 玩家列表_SelectedIndexChanged( object sender , EventArgs e )
		{
			foreach( GsListView.ListItem item in ( ( GsListView )sender ).ListItems )
				item[ "选中" ].Visible = false;

			var lv = ( GsListView )sender;
			var selectedItem = lv.SelectedItem;
			selectedItem[ "选中" ].Visible = true;
			刷新在线按钮状态();
		}
		/// <summary>
		/// The record is kept in Tag because the 修改/删除 lookups and the button handlers read
		/// TerminalID, 丹朱号, 状态 and 对局编号 back from it.
		/// </summary>
		private void 显示玩家信息( PkElm elm , GsListView.ListItem lvi )
		{
			lvi[ "姓名" ].Text = elm.Attr( "大厅人员" );
			lvi[ "棋力" ].Text = elm.Attr( "棋力" );
			lvi[ "等级分" ].Text = elm.Attr( "i等级分" );
			lvi[ "胜局数" ].Text = elm.Attr( "i胜局数" );
			lvi[ "败局数" ].Text = elm.Attr( "i败局数" );
			lvi[ "状态" ].Text = elm.Attr( "状态" );
			lvi.Tag = elm;
		}
		#endregion

		#region 创建赛事内容
		/// <summary>
		/// 创建赛事与赛事内容。
		/// </summary>
		public void 创建赛事内容()
		{
			// Rebuilds the list from scratch, so it can be called again.
			if( z赛事列表.ListItems.Count() != 0 ) z赛事列表.Clear();

			// The first row is the lobby, left with a null Tag; every handler treats a null Tag as
			// the lobby.
			var item = z赛事列表.CreateItem( Elm.Child( "赛事" ) );
			item[ "赛事名称" ].Text = "丹朱棋友大厅";
			// Adds every match except a 对抗赛 whose Is赛事已结束 is true.
			foreach( MatchBase match in Wq.Wd.Dy.Matches )
				if( !( match is Match对抗赛 ) || !( ( Match对抗赛 )match ).Is赛事已结束 )
					创建赛事( match );
			z赛事列表.DefRowHeight = 76f; // 只在创建赛事时重要修改行的高度。
		
			// Initial selection, in priority order: the first 对抗赛 that is signed in or in
			// 对弈中_不允许报名. Failing that, the 积分赛 row, unless its status is 已登录, in which case the
			// lobby row.
			MatchBase m = Wq.Wd.Dy.Matches.OfType<Match对抗赛>().FirstOrDefault( mm => mm.Is已签到 || mm.Status == MatchState.对弈中_不允许报名 );
			if( m != null ) z赛事列表.ListItems.First( lvi => lvi.Tag == m ).Selected = true;
			else
			{
				var match = Wq.Wd.Dy.Matches.FirstOrDefault( mm => mm is Match积分赛 ) as Match积分赛;
				if( match.Status != MatchState.已登录 )
					z赛事列表.ListItems.First( lvi => lvi.Tag == match ).Selected = true;
				else item.Selected = true;
			}
		}
		#endregion

		#region InitializeItems

		/// <summary>
		/// Binds each field to the child element of the same name under this dialog's Elm.
		/// </summary>
		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>( this , Elm.Child( "背景" ) );
			z赛事内容 = Invoker.Create<赛事内容Canvas>( this , Elm.Child( "赛事内容" ) );
			z赛事列表 = Invoker.Create<GsListView>( this , Elm.Child( "赛事列表" ) );
			z窗口状态 = Invoker.Create<窗口状态StateCanvas>( this , Elm.Child( "窗口状态" ) );
		}

		#endregion
	}
}
