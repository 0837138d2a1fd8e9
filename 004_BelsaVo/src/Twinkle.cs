/*
 * Holds two durations and a repeat count and formats them as comma-separated text, e.g.
 * "300,200,0" when count keeps its default.
 */
namespace BelsaVo
{
    public class Twinkle
    {
        public int Duration1 { get; set; }
        public int Duration2 { get; set; }
        public int Count { get; set; }

        public Twinkle(int duration1, int duration2, int count = 0)
        {
            Duration1 = duration1;
            Duration2 = duration2;
            Count = count;
        }

        public override string ToString()
        {
            return Duration1.ToString() + "," + Duration2 + "," + Count;
        }
    }
}
