/*
 * A fixed 400 by 160 window, centred on the screen, whose whole client area is one multiline
 * MsgTextBox. The three IDisplayBox methods pass each message straight to that box, so the form
 * adds no formatting of its own.
 */
using System.Windows.Forms;
using BelsaVo.Wf;

namespace BelsaVo
{
	/// <summary>
	/// 下载更新包时显示进度消息的窗体：作为 SuData 的 MessageUI，消息逐行加在文本框中。
	/// </summary>
	public class DowningUpgradePacketForm : System.Windows.Forms.Form, IDisplayBox
	{
		MsgTextBox tbMsg;

		public DowningUpgradePacketForm()
		{
			this.Text = SV.丹朱软件可用更新;
			this.ClientSize = new System.Drawing.Size(400, 160);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.tbMsg = new MsgTextBox();
			this.tbMsg.Multiline = true;
			this.tbMsg.Dock = DockStyle.Fill;
			this.Controls.Add(this.tbMsg);
		}

		public void Display(string msg) { tbMsg.Display(msg); }
		public void DisplayOK(string lastMsg) { tbMsg.DisplayOK(lastMsg); }
		public void DisplayError(string msg) { tbMsg.DisplayError(msg); }
	}
}
