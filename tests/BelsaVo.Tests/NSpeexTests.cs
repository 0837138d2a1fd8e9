/*
 * Creates each NSpeex native wrapper and disposes it, checking that native libspeex state was
 * created for it.
 */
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
            // The private state field is a pointer, which reflection returns boxed. Pointer.Unbox,
            // which needs an unsafe context, gives the raw address.
            var state = (IntPtr)Pointer.Unbox(typeof(NativePreprocessor)
                .GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pre));
            Assert.NotEqual(IntPtr.Zero, state);
            pre.Dispose();
        }

        [Fact]
        public void Encoder_decoder_and_jitter_buffer_allocate_native_state_and_free_it()
        {
            // libspeex is handed each state on Dispose: a state that was never created aborts the process here.
            var enc = new NativeEncoder(1);
            var dec = new NativeDecoder(1);
            // The jitter buffer is built on the decoder, so it is disposed before the decoder.
            var jitter = new NativeJitterBuffer(dec, 320);
            jitter.Dispose();
            dec.Dispose();
            enc.Dispose();
        }
    }
}
