using System.Drawing;

namespace BelsaVo.Xna
{
    /// <summary>
    /// Picture and placement of an Xna sprite. The transform (V2, scale, rotation, origin) is the
    /// shared BelsaVo.Wf.Sp.TransformData; Origin and ScaleCenter stay as given, ScrnData reads
    /// values within 0..1 as fractions of the map size.
    /// </summary>
    public class SpriteData : BelsaVo.Wf.Sp.TransformData
    {
        public string Type { get; set; }
        public Bitmap Bmp { get; set; }
        public float Opacity { get; set; } = 1;
        public int DrawOrder { get; set; }

        /// <summary>
        /// Reads type, picture and transform from the layout element; the bitmap is cut from the
        /// element's Pnx resource by its Offset.
        /// </summary>
        public void Init(PnxElm e)
        {
            Type = e.Attr(nameof(Type)) ?? e.NodeName;
            var offset = e.Attr("Offset");
            if (offset != null)
            {
                Bmp = ((ResPnxItem)e.Doc.ResPnxElm).GetBitmapFromOffset(offset);
            }
            V2 = e.PointF("V2");
            Rotation = e.Float("Rotation");
            Origin = e.PointF("Origin");
            Opacity = e.Float("Opacity", 1);
            var scale = e.Attr("Scale");
            if (scale != null)
            {
                Scale = Parser.ToFloat(scale);
            }
            else
            {
                ScaleX = e.Float("ScaleX", 1);
                ScaleY = e.Float("ScaleY", 1);
            }
        }
    }
}
