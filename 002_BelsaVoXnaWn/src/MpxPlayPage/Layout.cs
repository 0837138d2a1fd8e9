/*
 * Plays back the first game of an SGF file alongside its header information and commentary. The
 * nested canvases bind background sprites and information text boxes. Initialize loads the file
 * named by PageStarter.启动参数1 through 初始化 and then wires the exit button. 初始化 fills the information
 * boxes, sizes the board and gives the board and the comment box to a CourseManager, which Update
 * advances every frame.
 */
using System;
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Wq;
using WnPage = BelsaVo.Xna.Wn.WnPageBase;

namespace BelsaVo.Xna.Wn.MpxPlayPage
{
	public class Layout : MpxPlayBase, IInitializeItems
	{
		public class 背景Canvas : Canvas, IInitializeItems
		{
			public Sprite z背景;
			public Sprite z讲解内容文本;
			public Sprite z手数文本;
			public Sprite z结果文本;
			public Sprite z白方文本;
			public Sprite z黑方文本;
			public Sprite z日期文本;
			public Sprite z讲解文本;

			public void InitializeItems()
			{
				z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
				z讲解内容文本 = Invoker.Create<Sprite>(this, Elm.Child("讲解内容文本"));
				z手数文本 = Invoker.Create<Sprite>(this, Elm.Child("手数文本"));
				z结果文本 = Invoker.Create<Sprite>(this, Elm.Child("结果文本"));
				z白方文本 = Invoker.Create<Sprite>(this, Elm.Child("白方文本"));
				z黑方文本 = Invoker.Create<Sprite>(this, Elm.Child("黑方文本"));
				z日期文本 = Invoker.Create<Sprite>(this, Elm.Child("日期文本"));
				z讲解文本 = Invoker.Create<Sprite>(this, Elm.Child("讲解文本"));
			}
		}
		public class 对局信息栏Canvas : Canvas, IInitializeItems
		{
			public CommentTextBox z讲解内容;
			public TextBox z讲解;
			public TextBox z日期;
			public TextBox z白方;
			public TextBox z黑方;
			public TextBox z结果;
			public TextBox z手数;
			public TextBox z标题;

			public void InitializeItems()
			{
				z讲解内容 = Invoker.Create<CommentTextBox>(this, Elm.Child("讲解内容"));
				z讲解 = Invoker.Create<TextBox>(this, Elm.Child("讲解"));
				z日期 = Invoker.Create<TextBox>(this, Elm.Child("日期"));
				z白方 = Invoker.Create<TextBox>(this, Elm.Child("白方"));
				z黑方 = Invoker.Create<TextBox>(this, Elm.Child("黑方"));
				z结果 = Invoker.Create<TextBox>(this, Elm.Child("结果"));
				z手数 = Invoker.Create<TextBox>(this, Elm.Child("手数"));
				z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
			}
		}
		public 背景Canvas z背景;
		public 对局信息栏Canvas z对局信息栏;
		public CoursePlayerBar z导航栏;
		public WcPlayerBoard z棋盘;
		public Button z退出;
		public Sprite z退出文字;
		public WcPlayerBoard Bd { get { return z棋盘; } }
		/// <summary>
		/// Cm is null until 初始化 runs, and Update calls Cm.Update, so Initialize has to run before
		/// the first Update.
		/// </summary>
		private CourseManager Cm;

		public void InitializeItems()
		{
			z背景 = Invoker.Create<背景Canvas>(this, Elm.Child("背景"));
			z对局信息栏 = Invoker.Create<对局信息栏Canvas>(this, Elm.Child("对局信息栏"));
			z导航栏 = Invoker.Create<CoursePlayerBar>(this, Elm.Child("导航栏"));
			z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));
			z退出文字 = Invoker.Create<Sprite>(this, Elm.Child("退出文字"));
			z棋盘 = Invoker.Create<WcPlayerBoard>(this, Elm.Child("棋盘"));
		}

		public override void Initialize()
		{
			base.Initialize();
			初始化(PageStarter.启动参数1);
			z退出.Click += delegate(Sprite a)
			{
				RunEndScreen(0.2f);
			};
		}

		public void 初始化(string fileName)
		{
			// An 8-character name is taken as a resource id and resolved to a path through
			// Res8.GetPath. Any other length, such as "x.sgf", is used as a path directly.
			// fileName must not be null.
			if (fileName.Length==8)
			{
				fileName = BelsaVo.Res8.GetPath(fileName);
			}
			Course c = SgfHelper.LoadFirstGame<Course>(fileName);
			CourseInfo info=c.Info;
			z对局信息栏.z标题.Text=info.GameName;
			z对局信息栏.z日期.Text=info.Date;
			z对局信息栏.z黑方.Text=info.BlackName;
			z对局信息栏.z白方.Text=info.WhiteName;
			z对局信息栏.z结果.Text=info.Result;
			z对局信息栏.z讲解.Text=info.Analysis;
			z导航栏.DrawOrder=20;
			Bd.Initialize(c.BoardSize);
			Cm = new CourseManager();
			// Only when this page runs as a SchoolTask does the end of playback save "已观看" and
			// submit the task; otherwise nothing happens.
			Cm.Ending+=delegate(object a, EventArgs b)
			{
				var t = Task as SchoolTask;
				if (t != null)
				{
					t.保存任务完成结果("已观看");
					WnData.Player.Run提交学校任务(t,null);
				}
			};
			Cm.AddItem(Bd);
			Cm.AddItem(z对局信息栏.z讲解内容);
			// The callback's flag says whether initialization succeeded: true binds the navigation
			// bar to Cm, false disposes the page.
			Cm.Initialize(Page, c,
				delegate(bool b)
				{
					if (b)
					{
						z导航栏.Init(Cm);
					}
					else
					{
						Dispose();
					}
				}
			);
		}
		public override void LoadContent()
		{
			base.LoadContent();
			// Loads this page's layout after MpxPlayBase has loaded the board and mark resources.
			Page.Res.LoadPnxLayout(RK.Wd.MpxPlayPage);
		}
		public override void Update()
		{
			base.Update();
			Cm.Update();
		}
	}
}
