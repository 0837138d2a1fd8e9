/*
 * A title strip that docks to the top, 30 pixels high, with a large bold font. It paints its Text
 * twice: first a dark red copy shifted one pixel right and down, then a white copy on top. This
 * gives a shadowed caption that is left aligned and vertically centred.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class SiblingTitleControl : UserControl
    {
        /// <summary>
        /// Re-exposes Text to the designer and property grid, which the Windows Forms UserControl
        /// hides by default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [DefaultValue(DockStyle.Top)]
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set { base.Dock = value; }
        }

        public SiblingTitleControl()
        {
            Dock = DockStyle.Top;
            Height = 30;
            this.Font = FontHelper.LargeBold(FontHelper.Standard);
            this.BackColor = DzData.Color苹果绿;
            sf = Gbl.GetStringFormat(StringAlignment.Near, StringAlignment.Center);
        }

        StringFormat sf;
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.DrawString(Text, Font, Brushes.DarkRed, new RectangleF(6, 1, Width, Height), sf);
            e.Graphics.DrawString(Text, Font, Brushes.White, new RectangleF(5, 0, Width, Height), sf);
        }
    }
}
