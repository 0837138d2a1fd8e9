/*
 * Shows the cursor state kept by CursorManagerBase on the cursor of the page's owner control. Inva
 * picks one cursor by priority. Any pending wait shows the wait cursor. Otherwise, app-starting
 * shows while the requested type is Default. Otherwise the requested type is mapped, and Hand is
 * the only non-default cursor.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
	/// <summary>
	/// 页面提供的鼠标服务
	/// </summary>
	public class CursorManager : CursorManagerBase
	{
		PageService Page;

		public Cursor CurrentDisplay
		{
			get { return Page.Owner.Cursor; }
			private set { Page.Owner.Cursor = value; }
		}

		public override void SetWait()
		{
			base.SetWait();
		}

		public override void EndWait()
		{
			base.EndWait();
		}

		protected override void Inva()
		{
			if (this.WaitCount > 0)
				this.CurrentDisplay = Cursors.WaitCursor;
			else if (this.StartingCount > 0 && this.Current == CursorType.Default)
				this.CurrentDisplay = Cursors.AppStarting;
			else
			{
				switch (Current)
				{
					case CursorType.Default:
                        this.CurrentDisplay = Cursors.Default;
				        break;
                    case CursorType.Hand:
						this.CurrentDisplay = Cursors.Hand;
						break;
					default:
						this.CurrentDisplay = Cursors.Default;
						break;
				}
			}
		}

		public CursorManager(PageService page)
		{
			this.Page = page;
		}


	}



}
