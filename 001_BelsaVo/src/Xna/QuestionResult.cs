using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Xna
{
	/// <summary>
	/// Plays a right or wrong animation with a random hand and a random word frame, and sends
	/// applause or booing one second in. It also speaks the matching sound clip. The dialog
	/// disposes itself only after both the speech and the display have finished.
	/// </summary>
	public class QuestionResult : GsDialog
	{
		private Sprite 字, 手, 效果;
		private bool speakFinish, dispFinish;
		private int rand手, rand字;

		public event EventHandler ActionComplete;

		public QuestionResult(bool result)
		{
			Construct(Page.Owner, Page.GetPnxElement("Dialog.QuestionResult", result ? "动画框对" : "动画框错"));
			rand手 = Gbl.Rand(this["手"].Elm.Parent.ChildCount);
			rand字 = Gbl.Rand(Parser.ToInt(this["字"].Elm.Attr("FrameCount")));
			Sleep(1000,delegate
			{
				if (result)
					Page.Snd.Effect.鼓掌声();
				else
					Page.Snd.Effect.嘘声();
			});

			效果 = this["星星"];
			手 = this["手"];
			手.Status = "A" + rand手;
			字 = this["字"];
			字.CurrentFrame = rand字;
			// For example, a right answer with frame 7 gives "R07", and the first resource with
			// that prefix is spoken.
			var prefix = (result ? "R" : "W") + rand字.ToString("00");

			var elms = GblRes.Enum("QuestionResult", (ResElm e) => e.Name.StartsWith(prefix));
			var item = ResItem.Create<ResSndItem>((ResKey)elms.First());
			Page.Snd.SpeakItem(item, delegate
			{
				speakFinish = true;
				GotoEnd();
			});

			if (手.CurrentItem.Elm.HasAttr("Origin"))
				new LoopDisplay旋转Manager(手, (float)Math.PI/16,0.6f);
			星星效果();
			字效果();
		}
		void GotoEnd()
		{
			// GotoEnd is called from both completions, so whichever finishes last disposes the
			// dialog.
			if(speakFinish && dispFinish)
				Dispose();
		}
		void 字效果()
		{
			// The word fades in over 1.6 s and holds for 2400 ms, then all three sprites fade out
			// over 1 s. ActionComplete fires before the dialog is hidden.
			new Display渐显Manager(字, Display渐显Type.透明渐显, 1.6f, delegate
			{
				Sleep(2400, delegate
				{
					new Display渐显Manager(手, Display渐显Type.透明渐隐, 1, null);
					new Display渐显Manager(效果, Display渐显Type.透明渐隐, 1, null);
					new Display渐显Manager(字, Display渐显Type.透明渐隐, 1, delegate
					{
						if (ActionComplete != null)
							ActionComplete(this, EventArgs.Empty);
						dispFinish = true;
						Visible = false;
						GotoEnd();
					});
				});
			});
		}
		void 星星效果()
		{
			// Setting the origin to the centre makes the scaling and rotation pivot on the middle
			// of the star.
			效果.Origin = new PointF(效果.MapWidth / 2, 效果.MapHeight / 2);
			效果.ScaleTo(0.6f, 1f, 3f, null);
			效果.Move(new PointF(效果.X + 效果.MapWidth * 0.4F / 2, 效果.Y + 效果.MapHeight * 0.4F / 2), 效果.V2, 3, null);
			new Display旋转Manager(效果, (float)(50 * Math.PI), 200, null);
		}
	}
}
