/*
 * Checks that HiPerformenceCounter waits for the requested seconds and reports them, compared
 * against a Stopwatch. Also checks that a shown GameForm runs its timed loop, by pumping messages
 * and reading the private call counter.
 */
using System.Diagnostics;
using BelsaVo.Wf;
using Xunit;

namespace BelsaVo.Tests
{
    public class Win32Tests
    {
        [Fact]
        public void HiPerformenceCounter_measures_a_wait()
        {
            var sw = Stopwatch.StartNew();
            var counter = HiPerformenceCounter.Create();
            // Wait takes seconds and returns the time actually waited, so 0.1 must come back
            // between 0.1 and 0.5.
            double waited = counter.Wait(0.1);
            sw.Stop();

            Assert.InRange(waited, 0.1, 0.5);
            Assert.InRange(sw.Elapsed.TotalSeconds, 0.09, 0.6);
            // Read right after Wait, the elapsed time must be near zero.
            Assert.InRange(counter.ElipseSecond(), 0.0, 0.05);
        }

        [Fact]
        public void GameForm_constructs_and_its_60Hz_loop_runs()
        {
            using (var form = new BelsaVo.Xna.GameForm())
            {
                form.Show();
                var sw = Stopwatch.StartNew();
                // DoEvents pumps messages for 700 ms so the loop can run. At 60 Hz that is about
                // 42 calls, well inside 10 to 80.
                while (sw.ElapsedMilliseconds < 700)
                    System.Windows.Forms.Application.DoEvents();
                int ticks = (int)typeof(BelsaVo.Xna.GameFormBase)
                    .GetField("callTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(form);
                Assert.InRange(ticks, 10, 80);
            }
        }
    }
}
