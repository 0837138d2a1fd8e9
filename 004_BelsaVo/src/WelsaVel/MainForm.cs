using System.Windows.Forms;

namespace BelsaVo.WelsaVel
{
	/// <summary>
	/// 安装/更新向导的主窗体：作为 Gbl.MainForm，各 BasePage 页显示在其中
	/// </summary>
	public class MainForm : Form
	{
	}
}
