namespace BelsaVo.Wf.Sp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;

    /// <summary>
    /// The frames of a multi-frame sprite, one per child element of its layout element, in element
    /// order; only the current frame is drawn.
    /// </summary>
    public class MultiFrame
    {
        protected Sprite Owner;
        public List<SpriteData> Items = new List<SpriteData>();

        public MultiFrame(Sprite owner)
        {
            Owner = owner;
            foreach (PnxElm e in owner.Elm)
            {
                Items.Add(new SpriteData(e));
            }
        }

        public virtual bool IsAnimation { get { return false; } }

        int currentFrame;
        public int CurrentFrame
        {
            get { return currentFrame; }
            set
            {
                if (currentFrame == value) return;
                currentFrame = value;
                Owner.Inva();
            }
        }

        /// <summary>
        /// Draws the current frame at its own offset inside the owner's transform, with the owner's
        /// opacity.
        /// </summary>
        public void DrawInsideTransform()
        {
            var f = Items[CurrentFrame];
            if (f.T2d == null) return;
            f.AddTransform();
            var ia = new ImageAttributes();
            ia.SetColorMatrix(new ColorMatrix { Matrix33 = Owner.Opacity });
            Sprite.Sb.DrawImage(f.T2d, new Rectangle(0, 0, f.T2d.Width, f.T2d.Height), 0, 0, f.T2d.Width, f.T2d.Height, GraphicsUnit.Pixel, ia);
            f.RestoreTransform();
        }

        public override string ToString()
        {
            return CurrentFrame + "/" + Items.Count;
        }
    }
}
