/*
 * Wraps a libspeex jitter buffer together with its own SpeexBits buffer, and keeps a reference to
 * a NativeDecoder supplied by the caller. The constructor allocates the jitter buffer and the
 * bits. Dispose frees those two and also outBuffer when it is set. Dispose here never disposes the
 * decoder, so the caller must dispose it separately.
 */
using System;
using System.Runtime.ConstrainedExecution;
using NSpeex.InternalTypes;
using NSpeex.Speex;
using NSpeex.InternalUtils;

namespace NSpeex
{
    public class NativeJitterBuffer : IDisposable
    {
        private unsafe JitterBuffer_* jitter;
        private unsafe SpeexBits* bits;
        /// <summary>
        /// A reference to the decoder passed in, not a copy. This class neither creates nor frees
        /// it.
        /// </summary>
        private NativeDecoder decoder;
        private int currentPutTimestamp;
        /// <summary>
        /// Stays null until it is assigned elsewhere, so the disposal paths delete it only when it
        /// is non-null.
        /// </summary>
        private unsafe sbyte* outBuffer;

        /// <summary>
        /// Allocates a native jitter buffer with timestamps in steps of stepSize and its bit buffer, in front of
        /// decoder.
        /// </summary>
        public unsafe NativeJitterBuffer(NativeDecoder decoder, int stepSize)
        {
            this.decoder = decoder;
            // stepSize is handed straight to jitter_buffer_init as the buffer's timestamp step.
            jitter = NativeMethods.jitter_buffer_init(stepSize);
            bits = NativeMethods.new_bits();
        }

        private unsafe void DestroyNativeState()
        {
            NativeMethods.jitter_buffer_destroy(jitter);
            NativeMethods.speex_bits_destroy(bits);
            if (outBuffer != null)
                NativeMethods.delete(outBuffer);
        }

        /// <summary>
        /// Native memory is released only when Disposing is true. With false, the jitter buffer,
        /// bits and outBuffer all remain allocated.
        /// </summary>
        protected virtual unsafe void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                NativeMethods.jitter_buffer_destroy(jitter);
                NativeMethods.speex_bits_destroy(bits);
                if (outBuffer != null)
                    NativeMethods.delete(outBuffer);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

    }
}
