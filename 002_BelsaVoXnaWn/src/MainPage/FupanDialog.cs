/*
 * Shows a list of game records in a dialog and plays the one the user picks. The dialog loads its
 * layout from a resource, flies from a given screen point to the screen centre while scaling up,
 * and ignores input until that animation ends. Picking a row marks only that row and reads its Tag
 * as a game record. The record's replay resource id is then downloaded behind a waiting dialog,
 * and on success a player page opens with the local file path. Closing reverses the animation to
 * the start point, then closes the data object and disposes the dialog.
 */
using BelsaVo;
using BelsaVo.Xna.Wn;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Xna.Wn.MainPage
{
    public class FupanDialog : GsDialog, IInitializeItems
    {
        
        /// <summary>
        /// Start point of the opening animation, kept so that 关闭 can fly the dialog back to it.
        /// </summary>
        PointF v2{get;set;}
        BelsaVo.WdData WdData;
        IListViewData data;
        public Sprite z背景;
        public GsListView z列表框;
        public Button z关闭;
        public FupanDialog(PointF v)
        {
            Page.Res.LoadPnx(RK.MainPage.FupanDialog);
            this.Construct(GameForm.Screen,GameForm.Screen.GetElm(RK.MainPage.FupanDialog));//构建布局
            //创建
            v2=v;
            // Centred target, e.g. a 1280-wide screen and a 400-wide dialog give X = (1280 - 400)
            // / 2 = 440.
            var v1 = new PointF((Scrn.Width - Width) / 2, (Scrn.Height - Height) / 2);
            // Input stays off while the dialog moves and scales; the ScaleTo callback turns it
            // back on.
            this.SupportUI=false;
            this.Move(v2,v1,Layout.子菜单动画延时, null);
            this.ScaleTo(Layout.MinScale,1,Layout.子菜单动画延时,()=>this.SupportUI=true);
            z关闭.Click+=a=>关闭();

            // Closed in the final callback of 关闭, just before the dialog is disposed.
            this.WdData = new BelsaVo.WdData(Page);          
            z列表框.SelectedIndexChanged += z列表框_SelectedIndexChanged;
            初始化列表();
        }
        void z列表框_SelectedIndexChanged(object sender, System.EventArgs e)
        {            
            // Only the selected row shows its 选中 marker; every other row has it hidden.
            foreach (var item in z列表框.Items.OfType<GsListView.ListItem>())
            {
                if(item==z列表框.SelectedItem)
                {
                    item["选中"].Visible = true;
                }else
                {
                    item["选中"].Visible = false;
                }
            }
            data=(z列表框.SelectedItem.Tag as IListViewData);
            播放();
        }

        void 初始化列表()
        {

        }

        void 播放()
        {
            var pkQp=(data as WdData.Pk棋谱);
            var rid=pkQp.杂项.Attr("复盘棋谱");
            // The confirm button stays hidden during the download, so the wait dialog cannot be
            // dismissed; the failure callback shows it together with the error text.
            GsDialog dlg = DialogService.Show("正在下载资源，请等待！", null);
            dlg["确定"].Visible = false;
            DownloadResList.StartDownload(Page, rid, resItem =>
            {
                // On success the wait dialog is disposed before the player page starts with the
                // downloaded file's path.
                dlg.Dispose();
                string filename = BelsaVo.Res8.GetPath(rid);
                PageStarter.Start(PageType.MpxPlay, filename);
            },
            () =>
            {
                dlg["文本"].Text = "下载复盘视频失败，无法播放！";
                dlg["确定"].Visible = true;
            });
        }

        void 关闭()
        {
            this.SupportUI=false;
            MoveTo(v2,Layout.子菜单动画延时,(System.Action)null);
            // The close animation ends by re-enabling input, closing WdData, disposing the dialog
            // and handing Page.MessageUI back to the screen's display box.
            ScaleTo(Layout.MinScale,Layout.子菜单动画延时,()=>{this.SupportUI=true;this.WdData.Close();Dispose(); Page.MessageUI = GameForm.Screen.DisplayBox;});
        }

        public void InitializeItems()
        {
            // The constructor uses z关闭 and z列表框 right after Construct, so these fields must be
            // bound from the layout children by then.
            z背景 = Invoker.Create<Sprite>(this, base.Elm.Child("背景"));
            z列表框 = Invoker.Create<GsListView>(this, base.Elm.Child("列表框"));
            z关闭 = Invoker.Create<Button>(this, base.Elm.Child("关闭"));
        }
        
        /// <summary>
        /// Layout of one list row; its 选中 sprite is the marker that the selection handler shows and
        /// hides by name.
        /// </summary>
        public class 内容Canvas : Canvas,IInitializeItems
        {
            public TextBox z黑方;
            public TextBox z白方;
            public TextBox z解说者;
            public TextBox z日期;
            public TextBox z白方棋院;
            public TextBox z黑方棋院;
            public Sprite z选中;
            public void InitializeItems()
            {
                z白方 = Invoker.Create<TextBox>(this, base.Elm.Child("白方"));
                z白方棋院 = Invoker.Create<TextBox>(this, base.Elm.Child("白方棋院"));
                z黑方 = Invoker.Create<TextBox>(this, base.Elm.Child("黑方"));
                z黑方棋院 = Invoker.Create<TextBox>(this, base.Elm.Child("黑方棋院"));
                z解说者 = Invoker.Create<TextBox>(this, base.Elm.Child("解说者"));
                z日期 = Invoker.Create<TextBox>(this, base.Elm.Child("日期"));
                z选中 = Invoker.Create<Sprite>(this, base.Elm.Child("选中"));
            }
        }
    }
}
