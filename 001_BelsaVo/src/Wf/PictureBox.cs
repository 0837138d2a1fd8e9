/*
 * Shows a loaded bitmap resource as its image; when the data is missing, it shows the resource
 * name drawn in yellow.
 */
using System.Drawing;

namespace BelsaVo.Wf			 
{
    public class PictureBox : System.Windows.Forms.PictureBox, ILoadRes<ResBmpItem>
	{
        void ILoadRes<ResBmpItem>.OnLoadRes(ResBmpItem re)
        {
            if (re.Data == null)
                Image = BmpHelper.Text2Bitmap(re.Name, Color.Yellow,Font, Width);//让用户明白这是缺失的图,才好发现问题
            else
                Image = (Image)re.Data;
        }
	}        
}
