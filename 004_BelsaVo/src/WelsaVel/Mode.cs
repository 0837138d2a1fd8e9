/*
 * Declares a two-value mode enum, 安装 as 0 and 更新 as 1.
 */
using System.Windows.Forms;
namespace BelsaVo.WelsaVel
{
	public enum Mode
	{
		安装 = 0,
		更新 = 1,
	}
}
