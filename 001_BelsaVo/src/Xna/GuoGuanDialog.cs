/*
 * Plays the pass or fail result animation. A ball drops onto the board and bursts, revealing a
 * right or wrong answer card whose text fades in. After that, the whole dialog fades out, hides
 * and disposes itself. The constructor schedules every step through nested Sleep callbacks, so
 * each delay counts from the moment its enclosing callback runs.
 */
using System;
using System.Drawing;
namespace BelsaVo.Xna
{
    public class GuoGuanDialog : GsDialog
    {
        bool Result;
        //是否正确
        Canvas cntr答题;
        //白卡片，答题部分，包含正确与错误
        Sprite q;
        //球
        //动画过程
        // (0)球落在盘上发出声响         (0.7S)
        // (1)球破碎声                   (1S)
        // (2)卡片出现、字渐显、破碎声响 (0.5S)
        // (3)字上升、卡片渐显           (2S)
        // (4)卡片及字一起消失           (1S)
        public static GuoGuanDialog Create(Canvas cntr, bool result)
        {
            // The constructor is private, so outside code obtains the dialog only through Create;
            // the layout, the card and the spoken key all follow result.
            GuoGuanDialog dlg = new GuoGuanDialog(cntr, result);//设置画面背景
            return dlg;
        }
        #region 创建对象
        GuoGuanDialog(Canvas cntr, bool result)
        {
            // The pnx resource is loaded first so that Construct can fetch the same element name
            // from the page.
            Page.Res.LoadPnx("Dialog." + (result ? "GuoGuanDialog_答对" : "GuoGuanDialog_答错"));
            Construct(Page.Owner, Page.GetPnxElement("Dialog." + (result ? "GuoGuanDialog_答对" : "GuoGuanDialog_答错"), null));
            Page.Snd.LoadBackground("BackgroundMusic.GuoGuan");

            Result = result;
            DrawOrder = 500;

            cntr答题 = (Canvas)this[result ? "答对" : "答错"];
            q = this["球掉下"];
            // The key uses Stage when the screen name contains 级位测试 and Course otherwise, then
            // Success or Fail; a wrong course answer gives GuoGuanDialog.CourseFail.
            string 发音rk = "GuoGuanDialog." + (GameFormBase.Screen.Name.Contains("级位测试") ? "Stage" : "Course") + (result ? "Success" : "Fail");
            Page.Snd.Effect.掉落();//球掉发音

            // The card stays hidden and disabled until the ball bursts.
            cntr答题.Enabled = cntr答题.Visible = false;//隐藏数回答
            // The ball falls from just above the top edge to its laid-out position over 0.7 s,
            // then waits 1 s before bursting.
            q.Move(new PointF(q.X, -q.Height), new PointF(q.X, q.Y), 0.7f, () =>
               {
                   Sleep(1000, () =>
                   {
                       Page.Snd.Effect.爆炸();//破碎声
                       q.Visible = false;
                       cntr答题.Enabled = cntr答题.Visible = true;
                       Sleep(300, () =>
                       {
                           Page.Snd.SpeakRK(发音rk);
                       }); //延时0.3秒朗读
                       if (result)
                       {
                           new Display渐显Manager(this["答对.闪动的字"], Display渐显Type.透明渐显, 3, null); //设置全显
                           Sleep(700, () => { Page.Snd.Effect.纸碎(); });
                           // 4.3 s after the burst, the whole dialog starts a 4.7 s fade; it is
                           // hidden 4.68 s into the fade and disposed 1 s later.
                           Sleep(4300, () =>
                           {
                               new Display渐显Manager(this, Display渐显Type.透明渐隐, 4.7f, null);
                               Sleep(4680, () =>
                               {
                                   Visible = false;
                                   Sleep(1000, () => { Dispose(); });
                               });
                           });
                       }
                       else
                       {
                           new Display渐显Manager(this["答错.闪动的字"], Display渐显Type.透明渐显, 3, null);
                           Sleep(500, () => { Page.Snd.Effect.燃烧(); });
                           // The fail branch keeps the same timing and adds two firecracker sounds
                           // 0.2 s apart as the fade starts.
                           Sleep(4300, () =>
                           {
                               Page.Snd.Effect.爆杖声();
                               Sleep(200, () => { Page.Snd.Effect.爆杖声(); });
                               new Display渐显Manager(this, Display渐显Type.透明渐隐, 4.7f, null);//播放类透明度逐渐变低
                               Sleep(4680, () =>
                               {
                                   Visible = false;
                                   Sleep(1000, () => { Dispose(); });
                               });
                           });
                       }
                   });
               });
        }
        #endregion
    }
}
