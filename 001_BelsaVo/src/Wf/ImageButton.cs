/*
 * A button with a Checked state that switches between the normal image and a checked image. The
 * checked image is built once from the normal image by BmpHelper.Checked32.
 */
using System.Drawing;

namespace BelsaVo.Wf
{
	public class ImageButton : Button
	{
		public new Image Image
		{
			get
			{
				return base.Image;
			}
			set
			{
				base.Image = ImgNormal = value;
			}
		}

		Image ImgNormal;
		Image ImgChecked;
		bool chk;
		public bool Checked
		{
			get
			{
				return this.chk;
			}
			set
			{
				// Changes are ignored while the button is disabled.
				if (this.chk == value || (this.Enabled == false))
					return;
				if (this.chk = value)
				{
					if (this.ImgChecked == null)
						this.ImgChecked = BmpHelper.Checked32((Bitmap)this.ImgNormal);
					base.Image = this.ImgChecked;
				}
				else
					base.Image = this.ImgNormal;
				this.Invalidate();
			}
		}
	}
}
