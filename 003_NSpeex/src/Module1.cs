using System;
using System.Runtime.InteropServices;
using NSpeex.InternalTypes;
using NSpeex.Speex;

namespace NSpeex.InternalUtils
{
    /// <summary>
    /// The native functions of libspeex and libspeexdsp that the wrappers call.
    /// </summary>
    internal static unsafe class Module1
    {
        const string Speex = "libspeex.so.1";
        const string SpeexDsp = "libspeexdsp.so.1";

        [DllImport(Speex)]
        public static extern void speex_bits_destroy(SpeexBits* bits);

        [DllImport(Speex)]
        public static extern void speex_encoder_destroy(void* state);

        [DllImport(Speex)]
        public static extern void speex_decoder_destroy(void* state);

        [DllImport(SpeexDsp)]
        public static extern void jitter_buffer_destroy(JitterBuffer_* jitter);

        [DllImport(SpeexDsp)]
        public static extern SpeexPreprocessState_* speex_preprocess_state_init(int frame_size, int sampling_rate);

        [DllImport(SpeexDsp)]
        public static extern void speex_preprocess_state_destroy(SpeexPreprocessState_* st);

        /// <summary>
        /// Frees a buffer the wrappers own.
        /// </summary>
        public static void delete(sbyte* buffer)
        {
            Marshal.FreeHGlobal((IntPtr)buffer);
        }
    }
}
