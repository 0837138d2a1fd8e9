/*
 * Runs the login dialog. A player signs in either with an account and password, or with a 15-digit
 * card code typed across three five-character boxes. Signing in is a chain of three logins: User,
 * then WnData, then Dy. Each stage starts the next one on success, and any failure closes the
 * stages already reached and re-enables the inputs. The form shares the User.So, WnData.So and
 * Dy.So singletons with the rest of the program: it points their MessageUI at tbMsg and hooks
 * their AccidentClosed events when built, then unhooks them when it closes. The caller's callback
 * runs only after all three logins succeed, and closing with Cancel logs everything out and closes
 * the main form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Wf;
using BelsaVo.Xna.Wn;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using Dy = BelsaVo.Xna.Wn.Dy;

namespace BelsaVo.Wf.Sp.Wn {
	public class LoginForm : Form {

		/// <summary>
		/// Set only by the two mode-button handlers, so until one is clicked it holds the enum's
		/// default value; btn开始游戏_Click uses it to choose its branch.
		/// </summary>
		登录方式 登录方式;
		/// <summary>
		/// Set by Show, invoked with the start button's Name in Run开始游戏, and cleared in
		/// LoginForm_FormClosed.
		/// </summary>
		Action<string> callback;

		/// <summary>
		/// These buttons are sprites looked up by key from mainPanel's canvases in 初始化, not
		/// controls built in InitializeComponent.
		/// </summary>
		Button btn开始游戏;
		Button btn删除;
		Button btn注册新用户;
		Button btn丹朱号登录;
		Button btn充值卡登录;

		System.ComponentModel.IContainer components;
		PnxPanel mainPanel;
		BelsaVo.Wf.TextBox tb密码;
		BelsaVo.Wf.CheckBox cb记住密码;
		BelsaVo.Wf.MsgTextBox tbMsg;
		BelsaVo.Wf.ComboBox cbo丹朱号;
		System.Windows.Forms.ToolTip toolTip1;
		System.Windows.Forms.TextBox tb充值卡3;
		System.Windows.Forms.TextBox tb充值卡2;
		System.Windows.Forms.TextBox tb充值卡1;

		/// <summary>
		/// ShowDialog blocks until the form closes, so the callback can only run while the dialog
		/// is open.
		/// </summary>
		public static void Show( IWin32Window owner, Action<string> callback ) {
			User.初始化Sd信息事件();
			new LoginForm { callback = callback }.ShowDialog( owner );
		}

		/// <summary>
		/// Each access looks the canvas up by key again; the cast throws if the keyed sprite is not
		/// a Canvas.
		/// </summary>
		Canvas 丹朱号登录Canvas { get { return (Canvas)this.mainPanel.TopCanvas["帐号"]; } }
		Canvas 充值卡登录Canvas { get { return (Canvas)this.mainPanel.TopCanvas["充值卡"]; } }
		Canvas TopCanvas { get { return this.mainPanel.TopCanvas; } }

		Sprite 登录状态框 { get { return this.mainPanel.TopCanvas["登录状态框"]; } }

		public LoginForm() {
			this.InitializeComponent();
			User.初始化Sd信息事件();
			this.Text = BelsaVo.Gbl.MainTitle;
			if ( DzProduct.Is内部测试版 ) this.Text += "(内部测试版本)";
			this.ShowInTaskbar = true;
			// A hidden button acts as AcceptButton so Enter starts the login, as the start button does
			// while it is enabled, even though the visible start button is a sprite.
			System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
			// Mono makes the AcceptButton the active control, so it must be on the form: it lies
			// behind mainPanel, which covers the whole form.
			this.Controls.Add( btn );
			this.AcceptButton = btn;
			btn.Click += ( a, b ) => { if ( this.btn开始游戏.Enabled ) this.btn开始游戏_Click( null ); };

			// Any earlier WnData singleton is disposed and replaced, so the new instance carries
			// only this form's MessageUI and handlers.
			if ( WnData.So != null ) WnData.So.Dispose();
			WnData.So = new WnData( null );
			// Must follow InitializeComponent, because it reads mainPanel's canvases and sets
			// tbMsg.
			this.初始化();
			User.So.MessageUI = tbMsg;
			WnData.So.MessageUI = tbMsg;
			Dy.So.MessageUI = tbMsg;
			User.So.AccidentClosed += this.So_AccidentClosed;
			// Two handlers are attached in this order: NetAccidentForm runs first, then
			// So_AccidentClosed resets the form.
			WnData.So.AccidentClosed += ( errorMsg ) => { NetAccidentForm.Run( WnData.So, errorMsg ); };
			WnData.So.AccidentClosed += this.So_AccidentClosed;
			this.FormClosed += LoginForm_FormClosed;
			// Without an external connection the account list stays empty, and 初始化 has already
			// disabled the inputs.
			if ( BelsaVo.Gbl.Is外网连接 ) this.初始化用户列表();
		}

		/// <summary>
		/// Closes all three sessions after a dropped connection and re-enables the inputs so the
		/// player can retry.
		/// </summary>
		void So_AccidentClosed( string errorMsg ) {
			WnData.So.Close();
			User.LogOut();
			Dy.Logout();
			this.tb密码.Enabled = this.cbo丹朱号.Enabled = true;
			this.tb充值卡1.Enabled = this.tb充值卡2.Enabled = this.tb充值卡3.Enabled = true;
			this.btn开始游戏.Enabled = this.btn注册新用户.Enabled = this.cb记住密码.Enabled = true;
			this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = true;
		}

		void LoginForm_FormClosed( object sender, FormClosedEventArgs e ) {
			
			// Each MessageUI is cleared only if it still points at this form's box, so a form that
			// has since taken the box over keeps its own.
			if ( User.So.MessageUI == this.tbMsg ) User.So.MessageUI = null;
			if ( WnData.So.MessageUI == this.tbMsg ) WnData.So.MessageUI = null;
			if ( Dy.So.MessageUI == this.tbMsg ) Dy.So.MessageUI = null;
			if ( WnData.So.Page != null && WnData.So.Page.MessageUI == this.tbMsg ) WnData.So.Page = null;
			// Cancel means the login was abandoned: every session is torn down, and further down
			// the main form is closed as well.
			if ( this.DialogResult == System.Windows.Forms.DialogResult.Cancel ) {
				WnData.So.Close();
				User.LogOut();
				Dy.Logout();
			}
			User.So.AccidentClosed -= this.So_AccidentClosed;
			WnData.So.AccidentClosed -= this.So_AccidentClosed;
			WnData.So.Container = null;
			Dy.So.AccidentClosed -= this.So_AccidentClosed;
			this.callback = null;
			if ( this.DialogResult == System.Windows.Forms.DialogResult.Cancel ) BelsaVo.Gbl.MainForm.Close();
		}

		void 初始化() {
			this.btn丹朱号登录 = (Button)this.TopCanvas["丹朱号登录"];
			this.btn充值卡登录 = (Button)this.TopCanvas["充值卡登录"];
			this.btn开始游戏 = (Button)this.TopCanvas["登录"];
			this.btn删除 = (Button)this.丹朱号登录Canvas["删除帐号"];
			this.btn注册新用户 = (Button)this.丹朱号登录Canvas["注册帐号"];
			// Every input starts enabled only when an external connection exists.
			cbo丹朱号.Enabled = tb密码.Enabled = cb记住密码.Enabled = btn丹朱号登录.Enabled = btn充值卡登录.Enabled = BelsaVo.Gbl.Is外网连接;
			btn删除.Enabled = btn注册新用户.Enabled = btn开始游戏.Enabled = BelsaVo.Gbl.Is外网连接;
			if ( !BelsaVo.Gbl.Is外网连接 ) tbMsg.Text = "网络连接失败，请检查你的网络连接是否正常！";
			this.btn开始游戏.Click += this.btn开始游戏_Click;
			this.btn删除.Click += this.btn删除_Click;
			this.btn注册新用户.Click += this.btn注册新用户_Click;
			
			this.btn丹朱号登录.Click += this.btn丹朱号登录_Click;
			this.btn充值卡登录.Click += this.btn充值卡登录_Click;
			
			// The form starts in account mode; the card boxes stay hidden until btn充值卡登录 is
			// clicked.
			this.充值卡登录Canvas.Visible = false;
			this.丹朱号登录Canvas.Visible = true;
			this.tb充值卡1.Visible = this.tb充值卡2.Visible = this.tb充值卡3.Visible = false;
			this.cbo丹朱号.Visible = this.tb密码.Visible = true;
		}

		void btn充值卡登录_Click( Sprite c ) {
			this.充值卡登录Canvas.Visible = true;
			this.丹朱号登录Canvas.Visible = false;
			this.登录方式 = Sp.Wn.登录方式.充值卡;

			this.tb充值卡1.Visible = this.tb充值卡2.Visible = this.tb充值卡3.Visible = true;
			this.cbo丹朱号.Visible = this.tb密码.Visible = false;
			// The message box moves to y 470 in card mode and back to 435 in account mode.
			this.tbMsg.Location = new Point( tbMsg.Location.X, 470 );
			this.登录状态框.V2 = this.btn充值卡登录.V2;
			// Start is enabled only when each box holds five digits and VerifyInputingActiveCode15
			// accepts the joined 15-character code.
			this.btn开始游戏.Enabled = 
				this.IsValid( this.tb充值卡1 ) && this.IsValid( this.tb充值卡2 ) && this.IsValid( this.tb充值卡3 )
				&& AuthenService.VerifyInputingActiveCode15( ActiveCode );
			this.Refresh按钮和提示();
		}

		void btn丹朱号登录_Click( Sprite c ) {
			this.充值卡登录Canvas.Visible = false;
			this.丹朱号登录Canvas.Visible = true;
			this.登录方式 = Sp.Wn.登录方式.丹朱号;

			this.tb充值卡1.Visible = this.tb充值卡2.Visible = this.tb充值卡3.Visible = false;
			this.cbo丹朱号.Visible = this.tb密码.Visible = true;
			this.tbMsg.Location = new Point( tbMsg.Location.X, 435 );
			this.登录状态框.V2 = this.btn丹朱号登录.V2;
			// In account mode the input checks run at click time, not here.
			this.btn开始游戏.Enabled = BelsaVo.Gbl.Is外网连接;
			this.Refresh按钮和提示();
		}

		void btn开始游戏_Click( Sprite c ) {
			if ( this.登录方式 == 登录方式.丹朱号 ) {
				// For example, the text "1234567(Name)" gives a cbodzid of "1234567", length 7,
				// which passes both the length check and the six-character rejection below.
				if ( this.cbo丹朱号.Text.Length < 6 ) { Wf.Gbl.Show( this, SU.请输入登录的账号_账号可以是丹朱号或者注册时使用的电子邮箱 ); return; }
				if ( this.cbodzid.Length == 6 ) { Wf.Gbl.Show( this, "本平台暂不支持老师账号登录" ); return; }
				if ( this.tb密码.Text.Length < 6 ) { Wf.Gbl.Show( this, SU.请输入密码_密码长度至少6位 ); return; }
				this.Enter正在请求调度服务();
			} else {
				// The code must pass CheckCode15 before any server query is made.
				if ( !AuthenService.CheckCode15( ActiveCode ) ) { BelsaVo.Gbl.Show( "您输入的充值卡密码有误，请确认后重新输入！" ); return; }
				this.获取充值卡绑定账号();
			}
		}

		private void 获取充值卡绑定账号() {
			// The server reply leads one of three ways: a wrong code shows an error; a code
			// already bound to an account fills in that account; anything else opens registration.
			User.So.Query获取充值卡绑定丹朱号( this.ActiveCode, rv1 => {
				if ( rv1.Type == "充值卡密码错误" ) { this.tbMsg.DisplayError( "登录失败！" + rv1.Type ); return; }
				if ( rv1.Type == "充值卡已绑定丹朱号" ) {
					cbo丹朱号.Text = rv1.丹朱号;
					// The password is decrypted with the account as the first argument, and
					// remember-password is ticked so Run开始游戏 saves it.
					tb密码.Text = Crypto2.DecryptFromBase64( rv1.丹朱号, rv1.密码 );
					cb记住密码.Checked = true;
					// A card already used logs straight in; an unused one is first charged to the
					// bound account.
					if ( rv1.Is已使用 ) { this.Enter正在请求调度服务(); return; }
					WnData.So.Query充值( this.ActiveCode, rv1.丹朱号, rv2 => { 
						WnData.So.Close();
						this.Enter正在请求调度服务(); 
					}, str => { this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = true; } );
					return;
				}
				NewUserForm form = new NewUserForm();
				{
					if ( form.ShowDialog() == DialogResult.OK ) {
						this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = false;
						if ( form.新注册的用户数据 == null ) { 
							// A registration that returns no user data closes this form as OK and
							// starts a Problem page instead.
							this.DialogResult = DialogResult.OK; PageStarter.Start( PageType.Problem, "Register" );  return;
						}
						string dzid = form.新注册的用户数据.DzID;
						// The starting rank defaults to WqData.业余最低等级值; "初级" gives -13, "入门" gives
						// -18, and any other value keeps the default.
						Wq.Rank rank = Rank.From( WqData.业余最低等级值 );
						switch ( NewUserForm.Simple_UserInfo.水平 ) {
							case "初级": rank = Rank.From( -13 ); break;
							case "入门": rank = Rank.From( -18 ); break;
							case "启蒙": break;
						}
						NewUserForm.Simple_UserInfo = null;
						// Chain: charge the card, then adjust the new account's rank score, then
						// store it as Current, reload the list so it is selected, and log in.
						WnData.So.Query充值( this.ActiveCode, dzid, rv2 => { 
							WnData.So.Close();
							WdData wd = new WdData( new PageService( this, null ) );
							wd.Query调整等级分( dzid, rank.To标准等级分(), rv3 => {
								wd.Close();
								AppData.SetConfigValue( "Current", form.新注册的用户数据.丹朱号 );
								this.初始化用户列表();
								this.Enter正在请求调度服务();
							}, str => { this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = true; } );
						}, str => { this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = true; } );
					}
				}
			}, null );
		}

		/// <summary>
		/// Returns the text before the first '(', for example "1234567(Name)" gives "1234567"; text
		/// with no '(' comes back whole.
		/// </summary>
		string cbodzid { get { return this.cbo丹朱号.Text.Split( '(' )[0]; } }

		/// <summary>
		/// Disables every input while the chain runs; User.Login success passes User.DzID on to the
		/// WnData stage.
		/// </summary>
		void Enter正在请求调度服务() {
			this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = false;
			this.tbMsg.Text = SU.正在进行登录验证;
			this.tb密码.Enabled = this.cbo丹朱号.Enabled = false;
			this.tb充值卡1.Enabled = this.tb充值卡2.Enabled = this.tb充值卡3.Enabled = false;
			this.btn开始游戏.Enabled = this.btn删除.Enabled = this.btn注册新用户.Enabled = this.cb记住密码.Enabled = false;
			User.Login( this.cbodzid, this.tb密码.Text, () => this.Enter正在请求游戏服务( User.DzID ), errorMsg => {
				User.LogOut();
				this.tbMsg.Text = errorMsg;
				this.重新设置控件状态();
			} );
		}

		/// <summary>
		/// btn删除 is left unchanged here; Refresh按钮和提示 decides its state.
		/// </summary>
		void 重新设置控件状态() {
			this.tb密码.Enabled = this.cbo丹朱号.Enabled = true;
			this.tb充值卡1.Enabled = this.tb充值卡2.Enabled = this.tb充值卡3.Enabled = true;
			this.btn开始游戏.Enabled = this.btn注册新用户.Enabled = this.cb记住密码.Enabled = true;
			this.btn充值卡登录.Enabled = this.btn丹朱号登录.Enabled = true;
		}

		void Enter正在请求游戏服务( string dzid ) {
			this.tbMsg.Text = SU.正在连接游戏平台;
			// A failure closes WnData and logs User out, undoing the stages already reached.
			WnData.So.Login( dzid, () => this.Enter正在请求对弈服务( dzid ), errorMsg => {
				WnData.So.Close();
				User.LogOut();
				this.tbMsg.Text = errorMsg;
				this.重新设置控件状态();
			} );
		}

		void Enter正在请求对弈服务( string dzid ) {
			this.tbMsg.Text = "正在连接对弈服务";
			// Run开始游戏 is the success path; a failure undoes all three stages.
			Dy.Login( dzid, Run开始游戏, errorMsg => { 
				Dy.Logout();
				WnData.So.Close();
				User.LogOut();
				this.tbMsg.Text = errorMsg;
				this.重新设置控件状态();
			} );
		}

		void Run开始游戏() {
			if ( DzProduct.IsWj系列 ) tbMsg.Display( SU.正在启动围棋教室 );
			else tbMsg.Display( SU.正在启动游戏 );

			if ( this.cb记住密码.Checked ) User.保存密码状态( this.tb密码.Text );
			else User.清除密码状态();

			// tick is a deadline 1500 ms ahead; opacity falls linearly with the time left, so 750
			// ms remaining gives 0.5.
			int tick = Environment.TickCount + 1500;
			while ( true ) {
				int ticknew = Environment.TickCount;
				if ( ticknew >= tick ) break;
				double opacity = ( tick - ticknew ) / 1500.0;
				this.Opacity = opacity;
				this.Update();
			}
			// The callback runs first: Mono closes a modal form (and FormClosed clears callback) as
			// soon as DialogResult is set, Windows only when the handler returns.
			BelsaVo.Gbl.Call( this.callback, this.btn开始游戏.Name );
			this.DialogResult = DialogResult.OK;

		}


		/// <summary>
		/// Registration from account mode: it sets the rank the same way, then only reloads the
		/// list and does not log in.
		/// </summary>
		void btn注册新用户_Click( Sprite c ) {
			var form = new NewUserForm();
			{
				if ( form.ShowDialog() == DialogResult.OK ) {
					if ( form.新注册的用户数据 == null ) { 
						this.DialogResult = DialogResult.OK; PageStarter.Start( PageType.Problem, "Register" );  return;
					}
					string dzid = form.新注册的用户数据.DzID;
					Wq.Rank rank = Rank.From( WqData.业余最低等级值 );
					switch ( NewUserForm.Simple_UserInfo.水平 ) {
						case "初级": rank = Rank.From( -13 ); break;
						case "入门": rank = Rank.From( -18 ); break;
						case "启蒙": break;
					}
					NewUserForm.Simple_UserInfo = null;
					WdData wd = new WdData( new PageService( this, null ) );
					// There is no failure callback, so the list is not reloaded if the rank
					// adjustment fails.
					wd.Query调整等级分( dzid, rank.To标准等级分(), rv => {
						wd.Close();
						AppData.SetConfigValue( "Current", form.新注册的用户数据.丹朱号 );
						this.初始化用户列表();
					}, null );
				}
			}
		}

		/// <summary>
		/// Deletes the account's company folder Users\&lt;id&gt; and its product folder
		/// recursively, then clears Current and reloads the list.
		/// </summary>
		void btn删除_Click( Sprite c ) {
			string cbo账号Text = this.cbo丹朱号.Text;
			if ( cbo账号Text == null ) return;
			if ( !Wf.Gbl.ShowYesNo( string.Format( SU.确认在本机中清除玩家X的信息吗, cbo账号Text ) ) ) return;
			try {
				if ( Directory.Exists( AppData.GetCompanyPath( "Users\\" + this.cbodzid ) ) ) Directory.Delete( AppData.GetCompanyPath( "Users\\" + this.cbodzid ), true );
				if ( Directory.Exists( AppData.GetProductPath( cbodzid ) ) ) Directory.Delete( AppData.GetProductPath( cbodzid ), true );
			} catch ( Exception ex ) { BelsaVo.Gbl.ShowExceptionMsg( ex ); return; }

			AppData.SetConfigValue( "Current", null );
			this.初始化用户列表();
			this.cbo丹朱号.Text = null;
		}

		/// <summary>
		/// A box reaching five characters moves focus to the next box. Pasting a whole code into
		/// box 1 while the others are empty splits it, whether 17 characters with dashes at 5 and
		/// 11 or 15 plain characters.
		/// </summary>
		private void tb充值卡_TextChanged( object sender, EventArgs e ) {
			System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;
			
			if ( tb.Text.Length == 5 ) {
				if ( tb == this.tb充值卡1 ) this.tb充值卡2.Focus();
				else if ( tb == this.tb充值卡2 ) this.tb充值卡3.Focus();
			} else if ( tb == this.tb充值卡1 && this.tb充值卡2.Text == "" && this.tb充值卡3.Text == "" ) {
				if ( tb.Text.Length == 17 && tb.Text[5] == '-' && tb.Text[11] == '-' ) {
					// Box 1 is written last: tb.Text is box 1's own text, and shortening it first
					// would make these Substring calls fail. Setting box 2 and then box 1
					// re-enters this handler, leaving focus on box 2.
					tb充值卡3.Text = tb.Text.Substring( 12, 5 );
					tb充值卡2.Text = tb.Text.Substring( 6, 5 );
					tb充值卡1.Text = tb.Text.Substring( 0, 5 );
				} else if ( tb.Text.Length == 15 ) {
					tb充值卡3.Text = tb.Text.Substring( 10, 5 );
					tb充值卡2.Text = tb.Text.Substring( 5, 5 );
					tb充值卡1.Text = tb.Text.Substring( 0, 5 );
				}
			}
			this.btn开始游戏.Enabled =
				this.IsValid( this.tb充值卡1 ) && this.IsValid( this.tb充值卡2 ) && this.IsValid( this.tb充值卡3 )
				&& AuthenService.VerifyInputingActiveCode15( ActiveCode );
		}
		/// <summary>
		/// Exactly five characters, each passing char.IsDigit, which accepts any Unicode decimal
		/// digit, not only ASCII.
		/// </summary>
		bool IsValid( System.Windows.Forms.TextBox tb ) {
			if ( tb.Text.Length != 5 ) return false;
			foreach ( char c in tb.Text ) if ( !char.IsDigit( c ) ) return false;
			return true;
		}

		private void cbo丹朱号_TextChanged( object sender, EventArgs e ) {
			// This local holds the full combo text including the name part, while the this.cbodzid
			// calls below use the id part alone.
			string cbodzid = this.cbo丹朱号.Text;
			// Text that does not exactly match a list entry clears the password and unticks
			// remember-password.
			if ( !this.cbo丹朱号.Items.Contains( cbodzid ) ) {
				this.On当前玩家改变( null, null );
				this.tb密码.Text = null;
				this.cb记住密码.Checked = false;
				this.Refresh按钮和提示();
				return;
			}
			HumanUserInfo user = (HumanUserInfo)UserBase.CreateInstance( UserInfo.AppDataToPacket( this.cbodzid ) );
			string pwd = User.获取记住的密码( this.cbodzid );
			this.cb记住密码.Checked = ( pwd != null );
			this.tb密码.Text = pwd;

			// PlayerData is optional; without the file On当前玩家改变 receives null and leaves the combo
			// text unchanged.
			var playerdata = AppData.LoadProductFile( this.cbodzid + "\\PlayerData" );
			if ( playerdata == null ) this.On当前玩家改变( null, user );
			else {
				PlayerData pd = playerdata.Create<PlayerData>();
				this.On当前玩家改变( pd, user );
			}
			this.Refresh按钮和提示();
		}
		/// <summary>
		/// btn删除 is enabled only for an exact list entry; the hint shown comes from the first check
		/// that fails.
		/// </summary>
		private void Refresh按钮和提示() {
			bool isInItems = this.cbo丹朱号.Items.Contains( this.cbo丹朱号.Text );
			this.btn删除.Enabled = isInItems;
			if ( isInItems ) {
				if ( this.cbo丹朱号.Items.Count == 0 && ( this.cbo丹朱号.Text.Length < 6 || this.tb密码.Text.Length < 6 ) ) this.tbMsg.Display( SU.提示_请输入丹朱号和密码_或点击注册账号按钮进行注册 );
				else if ( this.cbo丹朱号.Text.Length < 6 ) this.tbMsg.Display( SU.提示_请输入丹朱号和密码_或从列表中选择一个账号进行游戏 );
				else if ( this.tb密码.Text.Length < 5 ) this.tbMsg.Display( SU.提示_请输入登录游戏的密码_然后点击开始游戏按钮进行游戏 );
				else if ( this.登录方式 == Sp.Wn.登录方式.充值卡 && this.ActiveCode.Length < 15 ) this.tbMsg.Display( SU.提示_充值卡密码后_请点击开始游戏按钮登录认证才能开始游戏 );
				else this.tbMsg.Display( SU.提示_确认密码后_请点击开始游戏按钮登录认证才能开始游戏 );
			} else this.tbMsg.Text = SU.提示_确认密码后_请点击开始游戏按钮登录认证才能开始游戏;
		}


		private void 初始化用户列表() {
			this.btn删除.Enabled = false;
			this.cbo丹朱号.Items.Clear();
			foreach ( string 丹朱号 in AppData.UsersFolderList ) {
				// Folder names of six characters or fewer and folders with no readable user packet
				// are skipped; entries take the form "id(姓名)".
				if ( 丹朱号.Length <= 6 ) continue;
				PkElm pk = UserInfo.AppDataToPacket( 丹朱号 );
				if ( pk == null ) continue;
				this.cbo丹朱号.Items.Add( 丹朱号 + "(" + pk.Attr( "姓名" ) + ")" );
			}
			string selected = AppData.Config.Attr( "Current" );
			if ( selected != null ) {
				// Selects the entry whose id matches the stored Current value; if none matches,
				// nothing is selected.
				foreach ( string obj_dzid in this.cbo丹朱号.Items ) {
					if ( obj_dzid.Split( '(' )[0] != selected ) continue;
					this.cbo丹朱号.SelectedItem = obj_dzid;
					break;
				}
			} else this.On当前玩家改变( null, null );
		}
		/// <summary>
		/// Does nothing unless pd is non-null; otherwise it rewrites the combo text as "id(Name)"
		/// from user.
		/// </summary>
		public void On当前玩家改变( PlayerData pd, HumanUserInfo user ) {
			if ( pd == null ) return;
			this.初始化玩家数据( user );
		}
		private void 初始化玩家数据( HumanUserInfo user ) {
			this.cbo丹朱号.Text = this.cbodzid + "(" + user.Name + ")";
		}

		/// <summary>
		/// Joins the three boxes, giving 15 characters once all of them are full.
		/// </summary>
		public string ActiveCode { get { return tb充值卡1.Text + tb充值卡2.Text + tb充值卡3.Text; } }

		protected override void Dispose( bool disposing ) {
			if ( disposing && this.components != null ) this.components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the WinForms controls inside mainPanel and lays them out from resources; all
		/// three card boxes share one TextChanged handler, and the constructor later overrides
		/// ShowInTaskbar.
		/// </summary>
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LoginForm ) );
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.mainPanel = new PnxPanel();
			this.tb充值卡3 = new System.Windows.Forms.TextBox();
			this.tb充值卡2 = new System.Windows.Forms.TextBox();
			this.tb充值卡1 = new System.Windows.Forms.TextBox();
			this.tbMsg = new BelsaVo.Wf.MsgTextBox();
			this.cb记住密码 = new BelsaVo.Wf.CheckBox();
			this.tb密码 = new BelsaVo.Wf.TextBox();
			this.cbo丹朱号 = new BelsaVo.Wf.ComboBox();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add( this.tb充值卡3 );
			this.mainPanel.Controls.Add( this.tb充值卡2 );
			this.mainPanel.Controls.Add( this.tb充值卡1 );
			this.mainPanel.Controls.Add( this.tbMsg );
			this.mainPanel.Controls.Add( this.cb记住密码 );
			this.mainPanel.Controls.Add( this.tb密码 );
			this.mainPanel.Controls.Add( this.cbo丹朱号 );
			resources.ApplyResources( this.mainPanel, "mainPanel" );
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.PnxResKey = "MiscPage.WnLogin";
			// 
			// tb充值卡3
			// 
			resources.ApplyResources( this.tb充值卡3, "tb充值卡3" );
			this.tb充值卡3.Name = "tb充值卡3";
			this.tb充值卡3.TextChanged += new System.EventHandler( this.tb充值卡_TextChanged );
			// 
			// tb充值卡2
			// 
			resources.ApplyResources( this.tb充值卡2, "tb充值卡2" );
			this.tb充值卡2.Name = "tb充值卡2";
			this.tb充值卡2.TextChanged += new System.EventHandler( this.tb充值卡_TextChanged );
			// 
			// tb充值卡1
			// 
			resources.ApplyResources( this.tb充值卡1, "tb充值卡1" );
			this.tb充值卡1.Name = "tb充值卡1";
			this.tb充值卡1.TextChanged += new System.EventHandler( this.tb充值卡_TextChanged );
			// 
			// tbMsg
			// 
			this.tbMsg.BackColor = System.Drawing.Color.LightSkyBlue;
			resources.ApplyResources( this.tbMsg, "tbMsg" );
			this.tbMsg.ForeColor = System.Drawing.Color.RoyalBlue;
			this.tbMsg.Name = "tbMsg";
			this.tbMsg.ReadOnly = true;
			// 
			// cb记住密码
			// 
			resources.ApplyResources( this.cb记住密码, "cb记住密码" );
			this.cb记住密码.BackColor = System.Drawing.Color.Transparent;
			this.cb记住密码.Name = "cb记住密码";
			this.cb记住密码.UseVisualStyleBackColor = false;
			// 
			// tb密码
			// 
			resources.ApplyResources( this.tb密码, "tb密码" );
			this.tb密码.Name = "tb密码";
			// 
			// cbo丹朱号
			// 
			resources.ApplyResources( this.cbo丹朱号, "cbo丹朱号" );
			this.cbo丹朱号.FormattingEnabled = true;
			this.cbo丹朱号.Name = "cbo丹朱号";
			this.cbo丹朱号.TextChanged += new System.EventHandler( this.cbo丹朱号_TextChanged );
			// 
			// LoginForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.mainPanel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "LoginForm";
			this.ShowInTaskbar = false;
			this.mainPanel.ResumeLayout( false );
			this.mainPanel.PerformLayout();
			this.ResumeLayout( false );
		}
	}

}
