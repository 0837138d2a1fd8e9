/*
 * Holds one player's remaining time in seconds: main time, seconds left in the current period, and
 * periods left. It fills these from a time-limit string "main,secs/times", with main in minutes,
 * or from a status string "h:mm:ss(secs/times)", and formats them back with MainMessage and
 * FullMessage. GameProcessingInfo's clocks derive from this type.
 */
using System;

namespace BelsaVo.Wq.Wd
{
    public class ProcessingTimeData
    {
        public int MainLeftSecond;

        public int BjojomiLeftSecond;

        public int BjojomiLeftTimes;        


        /// <summary>
        /// For example, 3725 seconds gives 1 hour, a remainder of 125 that becomes 2 minutes, and 5
        /// seconds, producing "1:02:05". Hours are not padded.
        /// </summary>
        public string MainMessage
        {
            get
            {
                int hours = this.MainLeftSecond / (60 * 60);
                int min = this.MainLeftSecond % (60 * 60);
                int min2 = min / 60;
                int second = min % 60;
                return hours.ToString() + ":" + min2.ToString("00") + ":" + second.ToString("00");
            }
        }

        public string FullMessage
        {
            get
            {
                int hours = this.MainLeftSecond / (60 * 60);
                int min = this.MainLeftSecond % (60 * 60);
                int min2 = min / 60;
                int second = min % 60;
                string str = hours.ToString() + ":" + min2.ToString("00") + ":" + second.ToString("00");
                // The "/times" part is left out only when exactly one period remains. For example,
                // 30 seconds with 3 periods gives "(30/3)", 30 seconds with 1 period gives "(30)",
                // and 0 periods gives "(0/0)".
                str += "(" + this.BjojomiLeftSecond + (this.BjojomiLeftTimes == 1 ? null : "/" + this.BjojomiLeftTimes) + ")";
                return str;
            }
        }

        public ProcessingTimeData(int mainInMinute, int bjojomi, int bjojomiTimes)
        {
            // Main time arrives in minutes but is stored in seconds. For example, 60 becomes 3600.
            this.MainLeftSecond = mainInMinute * 60;
            this.BjojomiLeftSecond = bjojomi;
            this.BjojomiLeftTimes = bjojomiTimes;
        }

        /// <summary>
        /// Leaves every field at 0. Only the static factories use it.
        /// </summary>
        private ProcessingTimeData()
        {

        }

        public static ProcessingTimeData From时限信息(string stdTimeLimit)
        {
            ProcessingTimeData data = new ProcessingTimeData();
            if (!data.ParseFrom时限信息(stdTimeLimit)) return null;
            return data;
        }

        /// <summary>
        /// Gives a game's starting status string, for example "1:00:00(30/3)" for "60,30/3". It
        /// returns null when the limit is missing or invalid.
        /// </summary>
        public static string 用时信息初始值(GameInfo info)
        {
            ProcessingTimeData data = From时限信息(info.TimeLimit);
            if (data != null) return data.FullMessage;
            else return null;
        }

        /// <summary>
        /// Uses the same format as GameProcessingInfo.Parse but stores main time in seconds. Fields
        /// past a failing part keep their old values, and parts read before the failure stay
        /// changed.
        /// </summary>
        public bool ParseFrom时限信息(string stdTimeLimit)
        {
            if (string.IsNullOrEmpty(stdTimeLimit)) return false;
            int minutes;
            string[] parts = stdTimeLimit.Split(',');
            if (!int.TryParse(parts[0], out minutes)) return false;
            this.MainLeftSecond = minutes * 60;            
            if (parts.Length == 1) return true;

            string[] parts2 = parts[1].Split('/');
            if (!int.TryParse(parts2[0], out minutes)) return false;

            this.BjojomiLeftSecond = minutes;            
            if (parts2.Length < 2) return true;

            if (!int.TryParse(parts2[1], out minutes)) return false;
            this.BjojomiLeftTimes = minutes;            
            return true;
        }

        public static ProcessingTimeData From用时信息(string stdProcessingTime)
        {
            ProcessingTimeData data = new ProcessingTimeData();
            if (!data.Parse(stdProcessingTime)) return null;
            return data;
        }

        /// <summary>
        /// Anything before a '(' is read as h:mm:ss and must have exactly three parts. A
        /// non-numeric part makes int.Parse throw rather than return false. With no '(', the
        /// periods left are set to 0. Inside the parentheses, "25/2" sets both the seconds and the
        /// periods, while "25" sets only the seconds and keeps the current periods.
        /// </summary>
        public bool Parse(string stdProcessingTime)
        {
            string str = stdProcessingTime;
            int pos = stdProcessingTime.IndexOf('(');
            if (pos > 0)
            {
                str = str.Substring(0, pos);
            }

            string[] parts = str.Split(':');
            if (parts.Length != 3) return false;

            int val = int.Parse(parts[0]) * 3600 + int.Parse(parts[1]) * 60 + int.Parse(parts[2]);
            if (val != this.MainLeftSecond)
            {
                this.MainLeftSecond = val;
            }

            if (pos < 0)
            {
                this.BjojomiLeftTimes = 0;// 表示没有读秒的意思了。
                return true;
            }

            if (!stdProcessingTime.EndsWith(")")) return false;
            // This takes the text between '(' and the final ')'. For example, "0:00:00(25/2)"
            // yields "25/2".
            str = stdProcessingTime.Substring(pos + 1, stdProcessingTime.Length - pos - 2);

            pos = str.IndexOf('/');
            if (pos > 0)
            {
                int val2 = int.Parse(str.Substring(0, pos));
                if (val2 != this.BjojomiLeftSecond)
                {
                    this.BjojomiLeftSecond = val2;
                }

                int val3 = int.Parse(str.Substring(pos + 1));
                if (val3 != this.BjojomiLeftTimes)
                {
                    this.BjojomiLeftTimes = val3;
                }
            }
            else
            {
                int val4 = int.Parse(str);
                if (val4 != this.BjojomiLeftSecond)
                {
                    this.BjojomiLeftSecond = val4;
                }
            }
            return true;
        }
    }
}
