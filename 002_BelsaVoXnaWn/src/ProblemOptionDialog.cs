namespace BelsaVo.Xna.Wn {
    using BelsaVo;
    using System;

    public class ProblemOptionDialog : GsDialog {
        private Action<String> callback;
        public ProblemOptionDialog(Canvas cntr, String questionText, Action<String> callback) {
            this.Construct(cntr, cntr.GetElm(Wn.RK.Wp.ProblemOL, "选择框"));
            this.callback = callback;
            string[] strs = Gbl.SplitLine(questionText);

            // A leading letter and the character after it are cut off, then the rest is trimmed.
            if(strs[1].StartsWith("A")) {
                strs[1] = strs[1].Substring(2).Trim();
            }
            this["按钮A"].Text = strs[1];
            this["按钮A"].Click += 按钮_Click;
            if (strs[2].StartsWith("B")) {
                strs[2] = strs[2].Substring(2).Trim();
            }
            this["按钮B"].Text = strs[2];
            this["按钮B"].Click += 按钮_Click;
            if(strs.Length == 3) {
                this["按钮C"].Visible = false;
            } else {
                if(strs[3].StartsWith("C")) {
                    strs[3] = strs[3].Substring(2).Trim();
                }
                this["按钮C"].Text = strs[3];
                this["按钮C"].Click += 按钮_Click;
            }
            this.Is使用遮罩 = false;
        }

       

        private void 按钮_Click(Sprite comp) {
            // Drops the first two characters of the button name: 按钮A gives A.
            String option = comp.Name.Substring(2);
            this.Dispose();
            if(callback != null) callback(option);
        }
    }
}
