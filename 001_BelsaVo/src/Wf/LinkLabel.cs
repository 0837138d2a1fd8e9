/*
 * A link label whose LinkText turns the first "<" and first ">" into the link: the brackets are
 * dropped from Text and LinkArea covers the text between them. Otherwise the text is shown
 * unchanged with an empty link area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
	public class LinkLabel : System.Windows.Forms.LinkLabel
	{

		string linkText;
		/// <summary>
		/// 自动维护Text和LinkArea
		/// </summary>
		public string LinkText
		{
			get { return this.linkText; }
			set
			{
				if (this.linkText == value)
					return;
				this.linkText = value;
				int x = this.linkText.IndexOf("<");
				int y = this.linkText.IndexOf(">");
				if (x < 0 || x >= y)
				{
					this.Text = this.linkText;
					this.LinkArea = new LinkArea();
				}
				else
				{
					// For "see <here> now", x = 4 and y = 9, so Text becomes "see here now" and
					// LinkArea(4, 4) covers "here".
					this.Text = this.linkText.Substring(0, x) + this.linkText.Substring(x + 1, y - x - 1) + this.linkText.Substring(y + 1);
					LinkArea = new LinkArea(x, y - x - 1);
				}
			}
		}
		[System.ComponentModel.DefaultValue(true)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}

		public LinkLabel()
		{
			AutoSize = true;
			TextAlign = ContentAlignment.MiddleLeft;
		}


	}



}
