namespace BelsaVo.Wf
{
    /// <summary>
    /// 高精度计时器。windows 2000、NT、XP、2003及以上。
    /// </summary>
	public class HiPerformenceCounter
	{
		//获取时间用的常数
        static double freqDouble;

        /// <summary>
        /// These are native Win32 calls. The managed Sleep here takes a long, which is passed as
        /// the native 32-bit millisecond argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceCounter")]
        static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "Sleep")]
        static extern void NativeSleep(uint dwMilliseconds);
        public static void Sleep(long ms)
        {
            NativeSleep((uint)ms);
        }

        long LastTick;

        /// <summary>
        /// 使用高性能计数器来计算时间间隔
        /// <para>windows 2000, NT, XP, 2003 and later support this.</para> 
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceFrequency")]
        static extern bool QueryPerformanceFrequency(out long lpFrequency);

        /// <summary>
        /// Ticks per second are read once for all instances. Without a high-resolution counter the
        /// type initializer throws, so the class cannot be used at all.
        /// </summary>
        static HiPerformenceCounter()
        {
            long freq = 0;
            // the frequency for PC is usually 1193180.
            // the micro second will be 1000000/1193180 = 0.8381 us.
            //1秒对应的时钟数(可认为是频率)
            if (!QueryPerformanceFrequency(out freq))
            {
                throw new System.ComponentModel.Win32Exception(SV.不支持高性能计数器);
            }

            freqDouble = freq;
        }

        /// <summary>
        /// 创建一个高精度计时器
        /// </summary>
        /// <returns></returns>
        public static HiPerformenceCounter Create()
        {
            HiPerformenceCounter obj = new HiPerformenceCounter();
            // The baseline is taken at creation, so the first elapsed reading measures from
            // Create.
            QueryPerformanceCounter(out obj.LastTick);
            return obj;
        }

        private HiPerformenceCounter() { }

        /// <summary>
        /// 获取从上一次调用时至今逝去的时间
        /// </summary>
        /// <returns></returns>
        public double ElipseSecond()
        {
            long now;
            QueryPerformanceCounter(out now);
            long n2 = now - LastTick;
            // Each reading resets the baseline, so successive calls give consecutive intervals.
            LastTick = now;

            return (n2 / freqDouble);
        }

        /// <summary>
        /// 等待指定的时间(秒)
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public double Wait(double second)
        {
            long n1;
            QueryPerformanceCounter(out n1);

            long aimTime = n1 + (long)(second * freqDouble);	// 期望时间
            // Sleep covers all but the last 5 ms, and a busy loop finishes the wait precisely.
            // Example: 0.02 s sleeps 15 ms, then spins.
            double margin = second - 0.005;         // 安全空余时间。Sleep是以毫秒为单位的，因此至少有 0.0005 秒没法实现，如果有更小的，那么需要循环检测
            if (margin > 0)                         // 如果大于 0.005秒，那么先实施 粗略的睡眠。
                Sleep((long)(margin * 1000));

            do
            {
                QueryPerformanceCounter(out n1);
            }
            while (n1 < aimTime);

            // The return value counts from the previous baseline, not from the start of Wait, so
            // it can exceed the given second.
            long n2 = n1 - LastTick;
            LastTick = n1;

            return (n2 / freqDouble);
        }

        /// <summary>
        /// 一定要等到至少 minWaitSecond 秒才返回，很可能会等到 minWaitSecond + 0.0005 秒
        /// </summary>
        /// <param name="minWaitSecond"></param>
        /// <returns></returns>
        public double WaitUntilXX(double minWaitSecond)
        {
            double elipseSecond = ElipseSecond();
            // Time passed since the last call counts toward the wait. The loop repeats because
            // Sleep can wake early.
            for (; elipseSecond < minWaitSecond; elipseSecond += ElipseSecond())
            {
                Sleep( (long)((minWaitSecond - elipseSecond) * 1000) );
            }
            return elipseSecond;
        }
	}
}
