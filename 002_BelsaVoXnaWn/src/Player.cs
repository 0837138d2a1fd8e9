/*
 * Canvas sprite whose 脸部表情 part swaps among three bitmaps through Status. Construct builds from
 * the Misc.Player element chosen by User.Info.Sexual, loads the bitmap list named by
 * User.Info.r脸部, then sets Status to 正常.
 */
using System.Drawing;

namespace BelsaVo.Xna.Wn {
    public class Player : Canvas {
        Bitmap bmp正常;
        Bitmap bmp高兴;
        Bitmap bmp哀伤;

        /// <summary>
        /// Assumes Construct has run, since the three bitmaps are assigned only there.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
            bmp正常.Dispose();
            bmp高兴.Dispose();
            bmp哀伤.Dispose();
        }

        string status;
        public override string Status {
            get { return status; }
            set {
                // The field is assigned before matching, so any string other than the three keys
                // throws but stays stored.
                switch(status = value) {
                    case "正常": ((SpriteData)this["脸部表情"]).Bmp = bmp正常; break;
                    case "高兴": ((SpriteData)this["脸部表情"]).Bmp = bmp高兴; break;
                    case "哀伤": ((SpriteData)this["脸部表情"]).Bmp = bmp哀伤; break;
                    default: throw Gbl.Exception();
                }
            }
        }

        public override void Construct( Sprite cntr, PnxElm e ) {
            base.Construct(cntr, cntr.GetElm("Misc.Player", User.Info.Sexual + "玩家S").Merge(e));
            ((SpriteData)this["头饰"]).DrawOrder = 12;

            var bmplist = ((ResItem<ResPnxItem.BmpList>)Page.Res.LoadPnx(User.Info.r脸部)).Data;
            bmp正常 = bmplist["正常"];
            bmp高兴 = bmplist["高兴"];
            bmp哀伤 = bmplist["哀伤"];

            // Must follow the bitmap loads, because the setter reads those fields.
            Status = "正常";
        }
    }
}
