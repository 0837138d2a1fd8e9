using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelsaVo.Wf;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The feedback form (FeedbackForm.Run问题反馈) against the in-process stand-in: a question sent is kept, and the
    /// 待处理问题 button lists it. Message boxes are read and closed as they come (Mono's MessageBoxForm).
    /// </summary>
    public class FeedbackFormTests
    {
        static readonly GameServer.Server Server = StandIn.Server;

        [Fact]
        public void Question_sent_from_the_form_is_kept_and_listed_as_pending()
        {
            var texts = new List<string>();
            GameServerTests.Run<bool>(done =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (a, b) =>
                {
                    foreach (var box in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // Mono's MessageBoxForm keeps its text in the private field msgbox_text,
                        // so the text is read by reflection.
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                    if (texts.Count < 2) return;
                    timer.Stop();
                    foreach (var f in Application.OpenForms.OfType<FeedbackForm>().ToList()) f.Close();
                    done(true);
                };
                timer.Start();
                Action<FeedbackForm> list = f =>
                {
                    f.Shown += (a, b) => ((IButtonControl)f.Controls.Find("btn待处理问题", true).Single()).PerformClick();
                };
                Action<FeedbackForm> send = null;
                send = f =>
                {
                    f.tb提交人.Text = "小红";
                    f.Shown += (a, b) => f.AcceptButton.PerformClick();
                    // Reopening is posted to the main form, so it runs only after this form has
                    // finished closing. The send handler is removed first, so the second form only
                    // fills the name and opens the list instead of submitting again.
                    f.FormClosed += (a, b) => BelsaVo.Gbl.MainForm.BeginInvoke(new Action(() =>
                    {
                        FeedbackForm.On自动填写信息 -= send;
                        FeedbackForm.On自动填写信息 += f2 => { f2.tb提交人.Text = "小红"; list(f2); };
                        // Each form gets a new SuData socket made through GameServerTests.New,
                        // which gives the socket's worker time to start before the form queries.
                        FeedbackForm.So = GameServerTests.New(() => new SuData(null));
                        FeedbackForm.Run问题反馈(null, false);
                    }));
                };
                FeedbackForm.On自动填写信息 += send;
                FeedbackForm.So = GameServerTests.New(() => new SuData(null));
                FeedbackForm.Run问题反馈("提示按钮没有反应", false);
            });
            lock (Server.Store) Assert.Contains(Server.Store.Feedback, q => q.Attr("提交人") == "小红" && q.Attr("问题文本") == "提示按钮没有反应");
            // The second box comes from the pending list, and it must show the question that was
            // sent.
            Assert.Equal("提示按钮没有反应", texts[1]);
        }
    }
}
