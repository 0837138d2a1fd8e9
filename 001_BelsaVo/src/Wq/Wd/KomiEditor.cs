/*
 * Spin box for komi values from -15 to 40 in half-point steps. Its text comes from a GameInfo
 * built for the chosen rule, not from the plain number. Setting Rule rebuilds that GameInfo, keeps
 * the previous Result and refreshes the text.
 */
using System.Windows.Forms;
using BelsaVo.Wf;

namespace BelsaVo.Wq.Wd
{
    /// <summary>
    /// 赠先编辑器
    /// </summary>
    public class KomiEditor : BelsaVo.Wf.NumericUpDown
    {
        GameInfo info;

        /// <summary>
        /// Hides the decimal Value behind a float view; both directions convert through decimal.
        /// </summary>
        public new float Value
        {
            get
            {
                return (float)base.Value;
            }
            set
            {
                base.Value = (decimal)value;
            }
        }

        public KomiEditor()
        {
            Increment = 0.5m;
            Maximum = 40;
            Minimum = -15;
            // Setting the rule here creates info. Before this, UpdateEditText returns early
            // because info is still null.
            Rule = RuleType.中国;
            ValueChanged += (a, b) =>
            {
                this.ValidateEditText();
            };
        }

        public RuleType Rule
        {
            set
            {
                var temp = info;
                info =new GameInfo(null)
                {
                    Rule = value
                };
                if (temp != null)
                {
                    info.Result = temp.Result;
                }
                UpdateEditText();
            }
        }

        bool InternalSettingText;

        protected override void UpdateEditText()
        {
            if (info == null)
            {
                return;
            }
            // Assigning Text can call back into UpdateEditText; the flag makes that nested call do
            // nothing.
            if (!InternalSettingText)
            {
                InternalSettingText = true;
                this.Text = info.Get目数值DisplayMsg(Value);
                InternalSettingText = false;
            }
        }
    }
}
