/*
 * Holds process-wide settings and small helpers. Static flags are read and written by other pages,
 * and Initialize wires up the game form at start-up. The helpers check for pending display
 * actions, parse bracketed prefixes and CRLF-framed tag blocks off a string, and read keyboard
 * shortcuts from Control.ModifierKeys. The ref-parameter parsers consume their input, so repeated
 * calls walk through a string one item at a time.
 */
namespace BelsaVo.Xna.Wn
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Drawing;

    public class Global
    {
        public static bool 演示动画 = true;

        public static string 当前章节 = null;

        public static bool 提示即将到期 = true;

        public static bool Is提交任务 = false;
        public static bool Is提交日常任务 = false;

        public static void Initialize(GameForm form)
        {
            // Form settings are applied before Gbl.Initialise receives the form, and
            // Invoker.AssemblyList is set afterwards; its first entry is built from
            // Gbl.ProcessName.
            form.MaximizeBox = true;
            form.StartPosition = FormStartPosition.CenterScreen;
            Gbl.Initialise(form, null);

            Invoker.AssemblyList = new string[]
                {
                    "{Entry}:BelsaVo.Xna." + Gbl.ProcessName,
                    "{Calling}:BelsaVo.Xna.WnBase",
                    "{Calling}:BelsaVo.Xna"
                };
        }

        /// <summary>
        /// 检查一个管理者列表是否包含展示管理者。
        /// </summary>
        /// <param name="mngs">要进行查询的管理者列表</param>
        /// <returns>如果有任何一个管理者是展示管理者返回 true</returns>
        public static bool HasDisplayManagement(List<ActionManagement> mngs)
        {
            // Only a DisplayManagement whose IsActionReached is still false counts; reached ones
            // and other manager kinds are skipped, and an empty list gives false.
            foreach (ActionManagement mng in mngs)
            {
                DisplayManagement dm = mng as DisplayManagement;
                if (dm != null && dm.IsActionReached == false)
                {
                    return true;
                }
            }
            return false;
        }

        public static string GetFirstProperty(ref string msg)
        {
            if (String.IsNullOrEmpty(msg))
            {
                return null;
            }
            // Example: "[abc]rest" returns "abc" and leaves msg as "rest", and "[]x" returns an
            // empty string. Without a leading '[' or any ']', null is returned and msg is
            // unchanged.
            if (msg[0] != '[')
            {
                return null;
            }
            int pos = msg.IndexOf(']');
            if (pos < 0)
            {
                return null;
            }
            string result = msg.Substring(1, pos - 1);
            msg = msg.Substring(pos + 1);
            return result;
        }

        public static int GetXmlItemCount(string text)
        {
            int result = 0;
            int pos = 0;
            while (true)
            {
                // Counts every "</" in the text, so each closing tag is one item;
                // "<a>\r\n1\r\n</a>\r\n<b>\r\n</b>\r\n" gives 2. Stepping past the two matched
                // characters keeps the search moving forward.
                pos = text.IndexOf("</", pos);
                if (pos < 0)
                {
                    break;
                }
                result++;
                pos += 2;
            }
            return result;
        }

        public static string GetFirstXmlItem(ref string text, ref string key)
        {
            // Matches an opening <Key> line ended by CRLF, the shortest body up to the matching
            // </Key>, and that closing tag's CRLF; blocks with only \n line endings do not match.
            string pattern = @"\<(?<Key>.*)\>\r\n(?<Text>(.|\n)*?)\</\k<Key>\>\r\n";
            Regex regex = new Regex(pattern);
            Match result = regex.Match(text);
            if (result.Success == false)
            {
                return null;
            }
            key = result.Groups["Key"].Value;
            string item = result.Groups[0].Value;
            // Replace removes every occurrence of the matched block, not only the first, and key
            // is only assigned when a match is found.
            text = text.Replace(item, "");
            return item;
        }

        /// <summary>
        /// Conditional("DEBUG") means calls to this method are compiled only in builds that define
        /// DEBUG.
        /// </summary>
        [DebuggerNonUserCode]
        [Conditional("DEBUG")]
        public static void DebugSendErrorMsg(string msg)
        {
            MessageBox.Show(msg, "调试版本发送错误信息");
        }

        public static bool 正在使用跳过演示画面的秘技
        {
            get
            {
                // Turning 演示动画 off makes this always true; otherwise Shift must be the only
                // modifier held, because the comparison is exact.
                if (演示动画 == false)
                {
                    return true;
                }
                return (Control.ModifierKeys == Keys.Shift);
            }
        }

        /// <summary>
        /// 当前是否在使用反败为胜的秘技。
        /// </summary>
        public static bool 正在使用对弈时反败为胜的秘技
        {
            get
            {
                return Control.ModifierKeys.HasFlag(Keys.RShiftKey);
            }
        }

        /// <summary>
        /// 获取屏幕中点。
        /// </summary>
        public static PointF 屏幕中点
        {
            get
            {
                return Scrn.CenterPoint;
            }
        }
    }
}
