/*
 * Playback bar for a CourseManager, built from the "Misc.PlayerBar" layout. It keeps a slider in
 * step with the playback position, lets the user drag the slider to seek, and toggles play and
 * pause. The on-screen characters speak or stop along with playback, and the bar fades out when
 * the cursor sits still. Init must be called before Update does anything. While Update holds the
 * Scrolling flag, the main form's mouse moves drive seeking.
 */
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Wq;

namespace BelsaVo.Xna
{
    public class CoursePlayerBar : Canvas
    {
        private CourseManager Cm;

        /// <summary>
        /// The slider travels from the bar's left edge to its right edge minus the slider width.
        /// For example, a bar at X 100 with width 300 and a slider of width 20 gives a range of 100
        /// to 380 and a travel width of 280.
        /// </summary>
        private float minScrollX { get { return this["进度条"].X; } }
        private float maxScrollX { get { return this["进度条"].X + this["进度条"].Width - this["滑块"].Width; } }
        private float scrollWidth { get { return this["进度条"].Width - this["滑块"].Width; } }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            Page.Res.LoadPnx((ResKey)"Misc.PlayerBar");
            base.Construct(cntr, cntr.GetElm((ResKey)"Misc.PlayerBar", null)
            .Merge( e)); this["滑块"].X = this["进度条"].X;

            this["播放状态.播放"].Click += 播放_Click;
            this["播放状态.暂停"].Click += 播放_Click;

            Gbl.MainForm.MouseMove += MainForm_MouseMove;
            // Unsubscribing on dispose stops the main form's event from keeping this bar alive and
            // calling into it.
            Disposed += delegate { Gbl.MainForm.MouseMove -= MainForm_MouseMove; };
        }
        
        private bool Scrolling;
        private int current;
        private float last;
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (Scrolling)
            {
                // Cursor movement since the anchor set in Update is divided by the screen scale
                // and then clamped. With the numbers above, X 240 gives (240-100)/280 = 0.5, so a
                // Duration of 60000 seeks to 30000.
                var next = last + (e.X - current) / Scrn.GetTotalScaleX(this);
                if (next < minScrollX ) next = minScrollX;
                else if (next > maxScrollX) next = maxScrollX;

                Cm.CurrentPosition = (int)(Cm.Duration * ((next - minScrollX) / scrollWidth));

                this["滑块"].X = next;
                this["当前时间"].Text = 显示时间(Cm .CurrentPosition );
            }
        }


        private enum 导航栏播放状态 { 播放,暂停}
        /// <summary>
        /// The status names the button being shown, not the current playback. "播放" is shown while
        /// stopped or paused, and setting it stops the characters. "暂停" is shown while playing, and
        /// setting it makes the characters speak.
        /// </summary>
        private 导航栏播放状态 播放状态
        {
            get { return Parser.ToEnum<导航栏播放状态>(this["播放状态"].Status); }
            set
            {
                if (value == 导航栏播放状态.播放)
                {
                    if (teacher != null)
                    {
                        teacher.Stop();
                    }
                    if (evvito != null)
                    {
                        evvito.Stop();
                    }
                    if (cat != null)
                    {
                        cat.Stop();
                    }
                    if (rat != null)
                    {
                        rat.Stop();
                    }

                    this["播放状态"].Status = 导航栏播放状态.播放 .ToString();
                }
                else
                {
                    if (teacher != null)
                    {
                        teacher.Speak();
                    }
                    if (evvito != null)
                    {
                        evvito.Speak();
                    }
                    if (cat != null)
                    {
                        cat.Speak();
                    }
                    if (rat != null)
                    {
                        rat.Speak();
                    }

                    this["播放状态"].Status = 导航栏播放状态.暂停.ToString();
                }
            }
        }

        private Teacher teacher
        {
            get
            {
                return (Teacher)GameFormBase.Screen.Charactors["教官"];
            }
        }
        private Evvito evvito
        {
            get
            {
                return (Evvito)GameFormBase.Screen.Charactors["丹朱"];
            }
        }
        private Cat cat
        {
            get
            {
                return (Cat)GameFormBase.Screen.Charactors["快乐猫"];
            }
        }
        private Rat rat
        {
            get
            {
                return (Rat)GameFormBase.Screen.Charactors["智慧鼠"];
            }
        }
        private void 播放_Click(Sprite obj)
        {
            if (播放状态 == 导航栏播放状态.播放)
            {
                播放状态 = 导航栏播放状态.暂停;
                if (Cm.IsPaused)
                {
                    Cm.Resume();
                }
                else if (Cm.IsStopped)
                {
                    // A slider parked at the right end, as Update leaves it when playback stops,
                    // makes play restart from position 0. Otherwise a stopped course plays from
                    // its current position.
                    if (this["滑块"].X == maxScrollX)
                    {
                        this["滑块"].X = this["进度条"].X;
                        Cm.CurrentPosition = 0;
                    }
                    Cm.Play();
                }
            }
            else
            {
                播放状态 = 导航栏播放状态.播放;
                Cm.Pause();
            }
        }

        public void Init(CourseManager cm)
        {
            this.Cm = cm;
            this["结束时间"].Text = 显示时间(cm.Duration);
            this["当前时间"].Text =  显示时间(cm.CurrentPosition);
        }

        /// <summary>
        /// The -999 start value makes the first Update see the cursor as moved, which resets the
        /// idle timer to 2 seconds and shows the bar.
        /// </summary>
        private int lastCursorX = -999;
        private double elapsedTime = 5;
        public override void Update()
        {
            base.Update();

            if (Cm == null) { return; }

            if (lastCursorX != Cursor.X)
            {
                elapsedTime = 2;
                lastCursorX = Cursor.X;
                if (Visible == false)
                {
                    Opacity = 1f;
                    Visible = true;
                }
            }
            else if (elapsedTime > 0)
            {
                // Counts down in game seconds. The fade starts once per idle spell because
                // elapsedTime then stays at or below zero until the cursor moves again.
                elapsedTime -= ElapsedGameSeconds;
                if (elapsedTime <= 0)
                {
                                        new Display渐显Manager(this,Display渐显Type.透明渐隐,0.5f,()=>Visible =false);
                }
            }

            // While playing, the time label follows the manager. When the manager reports stopped,
            // the slider snaps to the end and the button flips back to "播放".
            if (播放状态 == 导航栏播放状态.暂停)
            {
                this["当前时间"].Text =  显示时间(Cm.CurrentPosition);
                if (Cm.IsStopped)
                {
                    this["滑块"].X = maxScrollX;
                    播放状态 = 导航栏播放状态.播放;
                }
            }

            // Holding the slider pauses playback and re-anchors the drag to the slider and cursor
            // X on every frame. MouseMove therefore measures only the movement since the latest
            // anchor.
            if (((Button)this["滑块"]).ButtonStatus == BtnState.MouseDown)
            {
                if (播放状态 == 导航栏播放状态.暂停)
                {
                    Cm.Pause();
                }

                Scrolling = true;
                last = this["滑块"].X;
                current = Cursor.X;
            }
            else if (Cursor.IsPressed == false)
            {
                // On release, playback resumes only if the button still shows "暂停", that is, if it
                // was playing before the drag.
                if (Scrolling)
                {
                    Scrolling = false;
                    if (播放状态 == 导航栏播放状态.暂停 && Cm.IsPaused)
                    {
                        Cm.Resume();
                    }
                }

                重新计算滑块位置();
            }
        }

        private void 暂停检测()
        {
        }

        private string 显示时间(int ms)
        {
            // For example, 7250 becomes 725, giving s = 12 and ss = 5, which is shown as "12:05".
            // An s of 100 or more is printed with three digits.
            ms /= 10;
            int s = ms / 60;
            int ss = ms - s * 60;
            if (s >= 100)
            {
                return s.ToString("000") + ":" + ss.ToString("00");
            }
            else
            {
                return s.ToString("00") + ":" + ss.ToString("00");
            }
        }

        private void 重新计算滑块位置()
        {
            if (Scrolling || Cm.IsPlaying == false)
            {
                return;
            }

            // Maps the position back to a slider X. Position 15000 of 60000 with a travel of 280
            // gives 100 + 70 = 170, capped at the right end.
            float newX = minScrollX + Cm.CurrentPosition * (scrollWidth / Cm.Duration);
            this["滑块"].X = newX > maxScrollX ? maxScrollX : newX;
        }


    }
}
