using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Xna;
using BelsaVo.Xna.Wn;

namespace BelsaVo.Xna.Wn {
    /// <summary>
    /// Global keyboard shortcuts, dispatched from the main form's KeyDown by exact key data.
    /// </summary>
    public class KeyPressManager {
        /// <summary>
        /// Static and shared by the whole process; one handler per key.
        /// </summary>
        static Dictionary<Keys, EventHandler> RegistedList = new Dictionary<Keys, EventHandler>();

        public static bool IsPausing = false;

        static PageBase Screen {
            get { return GameForm.Screen; }
        }

        /// <summary>
        /// Calling this twice throws on the duplicate F8 registration and would also attach the
        /// KeyDown handler a second time.
        /// </summary>
        public static void Initialize() {
            RegisterKey(Keys.F8, delegate { Scrn.ToggleDisplayMode(); });
            RegisterKey(Keys.F4, delegate { VolSetting.Toggle对话框(); });
            RegisterKey(Keys.F6, delegate { Setting.Toggle动画效果(); });
            RegisterKey(Keys.Escape, delegate { if(Screen != null) Screen.RunEndScreen(0.1f); });
            // KeyDown (GameForm.KeyPreview): under Mono a key that the frame's DoEvents (OnDrawCore) dispatches gets no
            // PreviewKeyDown, so Esc and the F keys were often lost.
            Gbl.MainForm.KeyDown += MainForm_KeyDown;
        }

        private static void MainForm_KeyDown(object sender, KeyEventArgs e) {
            // KeyData includes modifiers, so Ctrl+F8 does not match the F8 entry.
            if(RegistedList.Keys.Contains(e.KeyData))
                RegistedList[e.KeyData](e.KeyData, EventArgs.Empty);
        }

        static void OnPause() {
            if(Screen == null) return;
            IsPausing = !IsPausing;
            // The screen stays disabled while the main form lacks focus, even when not paused.
            Screen.Enabled = !IsPausing && Gbl.MainForm.Focused;
        }

        static void RunF11PressDebug() {
        }

        [Conditional("DEBUG")]
        public static void 复制本页XML资源并重启Internal() {
            var has = false;
            if(!has) {
                Gbl.Prompt("没有Xml文件需要更新！");
                return;
            }
            GameForm.Screen.PageStarter.Restart();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the key is already registered.
        /// </summary>
        public static void RegisterKey(Keys key, EventHandler h) {
            RegistedList.Add(key, h);
        }

        static void Switch背景音乐() {
            // Does nothing when there is no background track or sound is globally off.
            if(Screen.Page.Snd.Background == null || Gbl.SoundOff) return;
            if(Screen.Page.Snd.Background.IsPaused)
                Screen.Page.Snd.Background.Resume();
            else
                Screen.Page.Snd.Background.Pause();
        }
    }
}
