using System;
using System.Reflection;
using NSpeex;
using Xunit;

namespace BelsaVo.Tests
{
    public class NSpeexTests
    {
        [Fact]
        public unsafe void Preprocessor_allocates_native_state_and_frees_it()
        {
            var pre = new NativePreprocessor(160, 8000);
            var state = (IntPtr)Pointer.Unbox(typeof(NativePreprocessor)
                .GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pre));
            Assert.NotEqual(IntPtr.Zero, state);
            pre.Dispose();
        }
    }
}
