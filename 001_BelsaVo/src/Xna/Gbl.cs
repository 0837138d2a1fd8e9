/*
 * Extends the shared helper class for the game layer, adding mouse-over and click sound hooks, a
 * shared list of disposables, one-call speech playback and short number formats. All inherited
 * static helpers remain reachable through this class.
 */
#region 命名空间

using System;

#endregion

namespace BelsaVo.Xna
{
    public class Gbl : BelsaVo.Gbl
    {
        #region XNA 相关
        public static System.Action PlayMouseOnEffect;
        public static System.Action PlayMouseClickEffect;

        public static ContentManager SharedContent;


        #endregion
        #region 执行语音

        public static void Speak(string msg, Action callback)
        {
            SpeechManager speech = new SpeechManager(msg);
            speech.Play(callback);
        }
        #endregion

        #region 调试开关

        /// <summary>
        /// 跳过讲解信息
        /// </summary>
        public static bool 正在使用跳过演示画面的秘技 { get { return false; } }
        #endregion
        #region 文本格式化
        /// <summary>
        /// "0.#" keeps at most one decimal, so 3.14 gives "3.1" and 3.0 gives "3"; ToStr2 always
        /// shows two decimals.
        /// </summary>
        public static string ToStr1(float f) { return f.ToString("0.#"); }
        public static string ToStr2(float f) { return f.ToString("0.00"); }
        /// <summary>
        /// ToString(2)
        /// </summary>
        public static string ToString2(System.Drawing.PointF v2) { return "(" + ToStr2(v2.X) + "," + ToStr2(v2.Y) + ")"; }
        #endregion
    }
}
