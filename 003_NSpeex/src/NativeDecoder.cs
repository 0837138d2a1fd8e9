/*
 * Wraps a libspeex decoder state and its SpeexBits buffer as unmanaged pointers. Both are
 * allocated together in the constructor and released together through Dispose.
 */
using System;
using System.Runtime.ConstrainedExecution;
using NSpeex.InternalTypes;
using NSpeex.Speex;
using NSpeex.InternalUtils;

namespace NSpeex
{
    public class NativeDecoder : IDisposable
    {
	    /// <summary>
	    /// Declared internal rather than private, so other types in the assembly can reach the raw
	    /// decoder state, such as a NativeJitterBuffer built around this decoder.
	    /// </summary>
	    internal unsafe void* dec_state;
        private unsafe SpeexBits* bits;

        /// <summary>
        /// Allocates a native decoder for the libspeex mode modeId (0 narrowband, 1 wideband, 2 ultra-wideband)
        /// and its bit buffer, held until disposal.
        /// </summary>
        public unsafe NativeDecoder(int modeId)
        {
            bits = NativeMethods.new_bits();
            // The numeric modeId is first resolved to a libspeex mode, and the decoder state is
            // then initialised for that mode.
            dec_state = NativeMethods.speex_decoder_init(NativeMethods.speex_lib_get_mode(modeId));
        }

        private unsafe void DestroyNativeState()
        {
            NativeMethods.speex_bits_destroy(bits);
            NativeMethods.speex_decoder_destroy(dec_state);
        }

        /// <summary>
        /// Frees both native objects only when Disposing is true. A call with false leaves them
        /// allocated.
        /// </summary>
        protected virtual unsafe void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                NativeMethods.speex_bits_destroy(bits);
                NativeMethods.speex_decoder_destroy(dec_state);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // The native state has already been freed at this point, so finalization is
            // suppressed.
            System.GC.SuppressFinalize(this);
        }

        #endregion

    }
}
