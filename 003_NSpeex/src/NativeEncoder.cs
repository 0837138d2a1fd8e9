/*
 * Holds a native Speex encoder state and its bit buffer as unmanaged pointers. Both are created
 * together in the constructor and released together on disposal. Dispose() runs the protected
 * overload with true and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using NSpeex.Speex;
using NSpeex.InternalUtils;
namespace NSpeex
{
    public unsafe class NativeEncoder : IDisposable
    {
        /// <summary>
        /// Native bit buffer from new_bits, owned by this instance and freed with
        /// speex_bits_destroy.
        /// </summary>
        unsafe SpeexBits* bits;
        unsafe void* enc_state;

        /// <summary>
        /// Allocates a native encoder for the libspeex mode modeId (0 narrowband, 1 wideband, 2 ultra-wideband)
        /// and its bit buffer, held until disposal.
        /// </summary>
        public NativeEncoder(int modeId)
        {
            bits = NativeMethods.new_bits();
            // speex_lib_get_mode turns modeId into a mode descriptor, which speex_encoder_init
            // uses to build the encoder state.
            enc_state = NativeMethods.speex_encoder_init(NativeMethods.speex_lib_get_mode(modeId));
        }

        unsafe void ds()
        {
            NativeMethods.speex_bits_destroy(bits);
            NativeMethods.speex_encoder_destroy(enc_state);
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool t)
        {
            // Both native frees run only when t is true, as Dispose() passes it; a call with false
            // releases nothing.
            if (t) 
            {
                NativeMethods.speex_bits_destroy(bits);
                NativeMethods.speex_encoder_destroy(enc_state);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    
}
