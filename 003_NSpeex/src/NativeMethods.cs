/*
 * Declares P/Invoke entry points into the Speex codec and SpeexDSP libraries, loaded by their
 * Linux shared-object names. Two helpers allocate and free unmanaged memory through Marshal's
 * HGlobal calls. Every native state comes back as a raw pointer that the caller must release with
 * the matching destroy function.
 */
using System;
using System.Runtime.InteropServices;
using NSpeex.InternalTypes;
using NSpeex.Speex;

namespace NSpeex.InternalUtils
{
    /// <summary>
    /// The native functions of libspeex and libspeexdsp that the wrappers call.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        /// <summary>
        /// These names go to the runtime's native loader, so a system without these exact sonames
        /// throws DllNotFoundException at the first call.
        /// </summary>
        const string Speex = "libspeex.so.1";
        const string SpeexDsp = "libspeexdsp.so.1";

        [DllImport(Speex)]
        public static extern void speex_bits_init(SpeexBits* bits);

        [DllImport(Speex)]
        public static extern void speex_bits_destroy(SpeexBits* bits);

        [DllImport(Speex)]
        public static extern void* speex_lib_get_mode(int mode);

        [DllImport(Speex)]
        public static extern void* speex_encoder_init(void* mode);

        [DllImport(Speex)]
        public static extern void* speex_decoder_init(void* mode);

        [DllImport(Speex)]
        public static extern void speex_encoder_destroy(void* state);

        [DllImport(Speex)]
        public static extern void speex_decoder_destroy(void* state);

        [DllImport(SpeexDsp)]
        public static extern JitterBuffer_* jitter_buffer_init(int step_size);

        [DllImport(SpeexDsp)]
        public static extern void jitter_buffer_destroy(JitterBuffer_* jitter);

        [DllImport(SpeexDsp)]
        public static extern SpeexPreprocessState_* speex_preprocess_state_init(int frame_size, int sampling_rate);

        [DllImport(SpeexDsp)]
        public static extern void speex_preprocess_state_destroy(SpeexPreprocessState_* st);

        /// <summary>
        /// Allocates and initialises a bit buffer (speex_bits.h's struct takes less than 64 bytes).
        /// </summary>
        public static SpeexBits* new_bits()
        {
            // AllocHGlobal leaves the block uninitialised, so speex_bits_init has to run before
            // any other use. speex_bits_destroy later frees only the buffer that init allocated,
            // and the 64-byte block itself still needs FreeHGlobal.
            var bits = (SpeexBits*)Marshal.AllocHGlobal(64);
            speex_bits_init(bits);
            return bits;
        }

        /// <summary>
        /// Frees a buffer the wrappers own.
        /// </summary>
        public static void delete(sbyte* buffer)
        {
            // This is only for memory that came from AllocHGlobal. A pointer that a native library
            // allocated must go through that library's destroy function instead.
            Marshal.FreeHGlobal((IntPtr)buffer);
        }
    }
}
