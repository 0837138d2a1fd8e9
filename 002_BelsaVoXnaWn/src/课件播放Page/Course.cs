/*
 * Courseware page that plays the first game of an SGF file through a CourseManager; the file is
 * named by a ResKey in PageStarter.启动参数1. Before playback, 变换Sgf walks the nodes and turns each
 * "CAP" and "AIR" Gsx entry into a picture item, and the game is then reparsed from its SgfText.
 * Initialize resolves the path, runs 初始化 and adjusts the optional Wj buttons. Update advances Cm
 * before the base update.
 */
using System;
using System.Collections.Generic;
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Wq;
using WnPage = BelsaVo.Xna.Wn.WnPageBase;

namespace BelsaVo.Xna.Wn.课件播放Page
{
	public class Course : WnPageBase, IInitializeItems
	{
		public CourseManager Cm;
		public Sprite z背景;
		public WcPlayerBoard z棋盘;
		public DataComponent z教官6;
		public DataComponent z教官5;
		public DataComponent z教官4;
		public DataComponent z教官3;
		public DataComponent z教官2;
		public Teacher z教官1;
		public Sprite z讲解框;
		public CommentTextBox z讲解内容;
		public CoursePlayerBar z导航栏;
		public TextBox z课程标题文本;
		public Xna.Wj.QuitButton z退出按钮;
		public Xna.Wj.SkipButton z跳过按钮;
		public Xna.Wj.NextButton z下一篇;
		public Xna.Wj.PrevButton z上一篇;
		public WcPlayerBoard Bd { get { return z棋盘; } }
		public override void LoadContent()
		{
			base.LoadContent();
			Page.Snd.LoadBackground(RK.BackgroundMusic.Course);
			Page.Res.LoadPnxLayout(RK.Wp.Course);
			Page.Res.LoadPnx(RK.Wd.Board9);
			Page.Res.LoadPnx(RK.Wd.Board13);
			Page.Res.LoadPnx(RK.Wd.Board19);
			Page.Res.LoadPnx(RK.WqMisc.Mark);
		}
		
		public void 初始化(string fileName)
		{
			var c = SgfHelper.LoadFirstGame<BelsaVo.Wq.Course>(fileName);
			// The board is sized from the first parse because 变换Sgf calls Bd.CX and Bd.CY to place
			// AIR pictures; it is sized again for the reparsed game.
			Bd.Initialize(c.BoardSize);
			var ss=变换Sgf(c);
			c=SgfHelper.ParseGame<BelsaVo.Wq.Course>(ss);
			Bd.Initialize(c.BoardSize);
			Cm = new CourseManager();
			Cm.AddItem(Bd);
			Cm.AddItem(z讲解内容);
			Cm.Initialize(Page, c,
				delegate(bool b)
				{
					if (b)
					{
						z导航栏.Init(Cm);
						z课程标题文本.Text = ((BelsaVo.Wq.Course)Cm.Game).Info.GameName;
					}
				});
			// Ending is attached after Cm.Initialize. Only a SchoolTask is marked "已观看" and
			// submitted.
			Cm.Ending += delegate(object a, System.EventArgs b)
			{
				var t = Task as SchoolTask;
				if (t != null)
				{
					t.保存任务完成结果("已观看");
					WnData.Player.Run提交学校任务(t, null);
				}
			};
		}

		private string 变换Sgf(BelsaVo.Wq.Course game)
		{
			// Holds "xy:alias" entries for AIR pictures added since the last CLEAR, so that a
			// CLEAR can dispose each of them.
			var pp=new List<string>();
			// mi numbers AIR aliases and ci numbers CAP aliases, separately across the whole game
			// with two-digit formatting: the first CAP is CAP00 and the eleventh is CAP10; past 99
			// the format widens, so the next is CAP100.
			int mi = 0;
			int ci = 0;
			for (BelsaVo.Wq.GameNode n = game.Root; n != null; n = n.Next)
			{
				if (n.Gsx.Count != 0)
				{
					// A single capture resource key, built from "WqMisc.Capture" plus Gbl.Rand(1,
					// 5), is chosen per node and shared by all of that node's CAP entries.
					var rkc = ResKey.From("WqMisc.Capture" + Gbl.Rand(1, 5)).RID;

					foreach (var gsx in n.Gsx)
					{
						if (gsx.Key == "CAP")
						{
							var alias = "CAP" + ci.ToString("00");
							ci++;
							var p= new PicNodeItem(alias);
							var xy = BelsaVo.Wq.SgfHelper.ParseXY(gsx.Val);
							var str = "Rk:" + rkc + ",Alias:" + alias;
							str += ",CAP:" + n.Setups.Find(st => st.Xy == xy);
							p.InitializeItems(str);
							n.Pictures.Add(p);
						}
						else if (gsx.Key == "AIR")
						{
							if (gsx.Val != "CLEAR")
							{
								var alias = "AIR" + mi.ToString("00");
								var p= new PicNodeItem(alias);
								mi++;
								var rkq = ResKey.From("WqMisc.Qi").RID;
								// Val must have the form "point:subitem"; the subitem names the
								// child of the WqMisc.Qi resource whose "Size" gives the picture
								// dimensions.
								string[] ss = gsx.Val.Split(new[] { ':' });
								var xy = BelsaVo.Wq.SgfHelper.ParseXY(ss[0]);
								var mn = ss[1];
								var pnx=Page.Res.Load<ResPnxItem>("WqMisc.Qi");
								var pe=pnx.Root.Child(mn);
								var str = "Rk:" + rkq + ",PnxSubItem:" + mn + ",Alias:" + alias;
								// Centers the picture on the point: for example, CX 200 with a
								// width of 40 gives X 180.
								str += ",X:" + (int)(Bd.CX(xy.x) - pe.Size("Size").Width / 2);
								str += ",Y:" + (int)(Bd.CY(xy.y) - pe.Size("Size").Height / 2);
								// Non-9 boards add a scale: with Scale 1, a 13-line board gives
								// 36/50 = 0.72, and any other size gives 26/50 = 0.52.
								if (game.BoardSize!=9)
								{
									var scale=Scale*(game.BoardSize==13? 36:26)/50f;
									str += ",Scale:" + scale;
								}
								p.InitializeItems(str);
								n.Marks.Remove(xy);
								n.Pictures.Add(p);
								pp.Add(xy + ":" + alias);
							}
							else
							{
								// A CLEAR removes the mark at each recorded point and adds a
								// Dispose item for each alias, then empties pp so the next AIR
								// entries start a new group.
								foreach (var ss in pp)
								{
									var sss=ss.Split(new[] { ':' }); 
									n.Marks.Remove(XY.Parse(sss[0]));
									n.Pictures.Add(new PicNodeItem(sss[1],"Dispose","1"));
								}
								pp.Clear();
							}
						}
					}
				}
			}
			var s = game.SgfText;
			return s;
		}

		public override void Initialize()
		{
			base.Initialize();
			// 启动参数1 must be a ResKey. System resources resolve through ResElm.GetPath with the
			// key, and others through Res8.GetPath with its RID.
			var fullName= (ResKey)PageStarter.启动参数1;
			var fileName = (fullName).Is系统资源?
			                    ResElm.GetPath(fullName):
								Res8.GetPath(fullName.RID);
			初始化(fileName);
			清除WJ按钮();
		}

		private void 清除WJ按钮()
		{
			if (this["退出按钮"] != null)
			{
				this["退出按钮"].Visible = true;
			}
			if (this["跳过按钮"] != null)
			{
				this["跳过按钮"].Dispose();
			}
			if (this["上一篇"] != null)
			{
				this["上一篇"].Dispose();
			}
			if (this["下一篇"] != null)
			{
				this["下一篇"].Dispose();
			}
		}

		public override void Update()
		{
			// Cm is updated before the base update here, the reverse of the MpxPlayPage Layout.
			Cm.Update();
			base.Update();
		}

		public void InitializeItems()
		{
			z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
			z棋盘 = Invoker.Create<WcPlayerBoard>(this, Elm.Child("棋盘"));
			z教官6 = Invoker.Create<DataComponent>(this, Elm.Child("教官6"));
			z教官5 = Invoker.Create<DataComponent>(this, Elm.Child("教官5"));
			z教官4 = Invoker.Create<DataComponent>(this, Elm.Child("教官4"));
			z教官3 = Invoker.Create<DataComponent>(this, Elm.Child("教官3"));
			z教官2 = Invoker.Create<DataComponent>(this, Elm.Child("教官2"));
			z教官1 = Invoker.Create<Teacher>(this, Elm.Child("教官1"));
			z讲解框 = Invoker.Create<Sprite>(this, Elm.Child("讲解框"));
			z讲解内容 = Invoker.Create<CommentTextBox>(this, Elm.Child("讲解内容"));
			z导航栏 = Invoker.Create<CoursePlayerBar>(this, Elm.Child("导航栏"));
			z课程标题文本 = Invoker.Create<TextBox>(this, Elm.Child("课程标题文本"));
			z退出按钮 = Invoker.Create<Xna.Wj.QuitButton>(this, Elm.Child("退出按钮"));
			z跳过按钮 = Invoker.Create<Xna.Wj.SkipButton>(this, Elm.Child("跳过按钮"));
			z下一篇 = Invoker.Create<Xna.Wj.NextButton>(this, Elm.Child("下一篇"));
			z上一篇 = Invoker.Create<Xna.Wj.PrevButton>(this, Elm.Child("上一篇"));
		}
	}
}
