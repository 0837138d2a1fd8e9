using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace BelsaVo
{
    /// <summary>
    /// The SGF text of a freehand stroke: its points in board-cell units, "x,y" with at most two
    /// decimals, joined by ';', e.g. "1.25,2.5;1.3,2.55".
    /// </summary>
    public static class FreehandHelper
    {
        public static string PointListToSgfText(IEnumerable<PointF> points)
        {
            return string.Join(";", points.Select(p => p.X.ToString("0.##", CultureInfo.InvariantCulture) + "," + p.Y.ToString("0.##", CultureInfo.InvariantCulture)));
        }

        public static PointF[] FromSgfText(string text)
        {
            return text.Split(';').Select(s =>
            {
                var xy = s.Split(',');
                return new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }).ToArray();
        }
    }
}
