/*
 * Dialog that lists built-in player images for one gender and returns the chosen image and its
 * matching face as PhotoRK and FaceRK, or lets the user load and edit a picture of their own and
 * returns it as PNG bytes in PhotoRK. Both paths end by setting DialogResult to OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BelsaVo.Wf
{
    public partial class SelectPhotoForm : Form
    {
        public ResUploadByte PhotoRK;
        public ResUploadByte FaceRK;

        bool isMale;

        public SelectPhotoForm(bool isMale)
        {
            InitializeComponent();
            this.isMale = isMale;
            加载图片();
        }
        private void 加载图片()
        {
            // Single throws unless exactly one resource part has the PlayerLogo prefix.
            var photos = GblRes.Parts.Single(e => e.Attr("Prefix") == "PlayerLogo"); 
            var hs = isMale ? "男" : "女";
            var prefix = $"{hs}形象";
            Lv.LargeImageList = new ImageList(); //显示图标的来源
            Lv.LargeImageList.ImageSize = new Size(Res.PhotoWidth, Res.PhotoHeight);
            // These images fill only the image list; btnOK_Click builds resource names from the
            // selected item's position, not from this loop.
            foreach (var photo in photos.FindChildren(i => i.Name.StartsWith(prefix)))
            {
                var image = Image.FromFile(photo.FullPath);
                Lv.LargeImageList.Images.Add(image);
            }
        }

        private void btn装入我的照片_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "图形文件(*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.bmp;*.gif|所有文件(*.*)|*.*";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK) return;

            Bitmap image;
            try { image = new Bitmap(dlg.FileName); }
            catch (Exception err) { Gbl.ShowExceptionMsg(err); return; }
            var ebf = new EditPhotoForm(image);
            if (ebf.ShowDialog() != DialogResult.OK) return;
            // The own-photo path sets PhotoRK only; FaceRK keeps its previous value.
            PhotoRK = new ResUploadByte(Res8.Type.Png图像, BmpHelper.Bitmap2Bytes(ebf.ResultPhoto));
            DialogResult = DialogResult.OK;
        }

        private void Lv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Lv.SelectedIndices.Count == 0) return;
            btnOK_Click(sender, e);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Lv.SelectedIndices.Count == 0) return;

            // Example: third item selected, index 2, gives "03", so the keys are 男形象03 and 男脸部03正常
            // (女 for female).
            var n = (Lv.SelectedIndices[0] + 1).ToString("00");
            var key = ((isMale ? "男形象" : "女形象") + n);

            PhotoRK = new ResUploadByte(GblRes.FindElm("PlayerLogo." + key).FullPath);

            key = ((isMale ? "男脸部" : "女脸部") + n) + "正常";
            FaceRK = new ResUploadByte(GblRes.FindElm("PlayerLogo." + key).FullPath);
            DialogResult = DialogResult.OK;
        }
    }
}
