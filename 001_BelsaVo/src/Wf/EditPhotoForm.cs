/*
 * Lets the user frame a photo inside a 350×350 view by zooming and panning, then crops the framed
 * area into a new bitmap. All handlers share three values: `scale` and the offsets `xb`/`yb`,
 * which give the scaled image's top-left corner in panel pixels. The constructor picks a starting
 * scale that fills the view. The zoom, arrow-button and drag handlers only change those values and
 * invalidate the panel so Paint redraws. The OK button renders the same placement into
 * `ResultPhoto` and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BelsaVo;

namespace BelsaVo.Wf
{
	public partial class EditPhotoForm : Form
	{
		Bitmap orgPhoto;
		float scale;
		float xb;
		float yb;
		public Bitmap ResultPhoto;
		bool Capturing;
		Point CurrentMousePos;

		public EditPhotoForm(Bitmap orgPhoto)
		{
			InitializeComponent();
			
			this.btn下.Image = Page.Res.Load<ResBmpItem>("EditImage.方向下");
			this.btn右.Image = Page.Res.Load<ResBmpItem>("EditImage.方向右");
			this.btn左.Image = Page.Res.Load<ResBmpItem>("EditImage.方向左");
			this.btn上.Image = Page.Res.Load<ResBmpItem>("EditImage.方向上");
			this.btn缩小.Image = Page.Res.Load<ResBmpItem>("EditImage.缩小");
			this.btn放大.Image = Page.Res.Load<ResBmpItem>("EditImage.放大");
			// 初始化
			this.orgPhoto = orgPhoto;
			// Cover fit: the larger of the two ratios fills the view on both axes, and the
			// overflowing axis is centred. Example: a 700×350 image gives xs=0.5 and ys=1, so
			// scale=1 and xb=-(700-350)/2=-175.
			float xs = 350f / orgPhoto.Width;
			float ys = 350f / orgPhoto.Height;
			if (xs >= ys) {			// 满足笼罩条件：小的比例会被放大
				scale = xs;
				xb = 0;
				yb = -(orgPhoto.Height * xs - 350f) / 2;
			} else {
				scale = ys;
				yb = 0;
				xb = -(orgPhoto.Width * ys - 350f) / 2f;
			}
			
			this.MouseWheel += new MouseEventHandler(this.EditPhotoForm_MouseWheel);
		}
		
		void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawImage(orgPhoto, new RectangleF(xb, yb, orgPhoto.Width * scale, orgPhoto.Height * scale));
			// The mask is loaded on every paint and drawn over the photo only when the resource
			// exists.
			Image mask = Page.Res.Load<ResBmpItem>("EditImage.EditPhotoForm_Mask");
			if (mask == null)
				return;
			e.Graphics.DrawImage(mask, panel1.ClientRectangle);
		}
		
		void Run缩放(int d, bool is放大)
		{
			// Image coordinate under the fixed anchor point (150,175) in the panel, taken before
			// the scale changes.
			float xb_huangdian = (100f - xb + 50f) / scale;
			float yb_huangdian = (100f - yb + 75f) / scale;
			scale *= (float)Math.Pow(is放大 ? 1.04f : 0.96f, d);
			float xb_jiandian = (100f - xb + 50f) / scale;
			float yb_jiandian = (100f - yb + 75f) / scale;
			// Shifts the offsets so the same image point stays under the anchor, so zooming
			// centres on that spot and not on the corner. Each step multiplies the scale by 1.04
			// or 0.96, repeated d times.
			xb -= (xb_huangdian - xb_jiandian) * scale;
			yb -= (yb_huangdian - yb_jiandian) * scale;
			panel1.Invalidate();
		}
		
		void EditPhotoForm_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Integer division by the standard notch size of 120, so a wheel delta smaller than
			// one notch gives 0 and is ignored.
			int d = Math.Abs(e.Delta / 120);
			if (d == 0)
				return;
			Run缩放(d, e.Delta > 0);
		}
		
		void btn放大_Click(object sender, System.EventArgs e)
		{
			Run缩放(1, true);
		}
		
		void btn缩小_Click(object sender, System.EventArgs e)
		{
			Run缩放(1, false);
		}
		
		void btn位置_Click(object sender, System.EventArgs e)
		{
			// Arrow buttons move the image one pixel per click; any sender other than up, down or
			// left moves it right.
			const float xyStep = 1;
			if (sender.Equals(btn上))
				yb -= xyStep;
			else if (sender.Equals(btn下))
				yb += xyStep;
			else if (sender.Equals(btn左))
				xb -= xyStep;
			else
				xb += xyStep;
			panel1.Invalidate();
		}
		
		void EditPhotoForm_MouseDown(object sender, MouseEventArgs e)
		{
			Capturing = true;
			CurrentMousePos = new Point(e.X, e.Y);
		}
		
		void EditPhotoForm_MouseUp(object sender, MouseEventArgs e)
		{
			Capturing = false;
		}
		
		void EditPhotoForm_MouseMove(object sender, MouseEventArgs e)
		{
			if (!Capturing)
				return;
			// Adds only the movement since the last event, then stores the new position so the
			// next move is measured from here.
			xb += e.X - CurrentMousePos.X;
			yb += e.Y - CurrentMousePos.Y;
			CurrentMousePos = new Point(e.X, e.Y);
			panel1.Invalidate();
		}
		
		void btn确定_Click(object sender, System.EventArgs e)
		{
			// 截取照片区域
			Bitmap b = new Bitmap(Res.PhotoWidth, Res.PhotoHeight);
			Graphics g = Graphics.FromImage(b);
			// The same placement as Paint, moved up and left by 100 pixels, so the crop starts 100
			// pixels inside the view's top-left corner.
			g.DrawImage(orgPhoto, new RectangleF(xb - (350 - 150) / 2, yb - (350 - 150) / 2, orgPhoto.Width * scale, orgPhoto.Height * scale));
			g.Dispose();
			ResultPhoto = b;
			// Setting DialogResult closes a form shown modally.
			this.DialogResult = DialogResult.OK;
		}
	}
}
