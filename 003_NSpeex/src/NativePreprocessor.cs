/*
 * Wraps a single libspeex preprocessor state, which is created for a fixed frame size and sampling
 * rate and released through Dispose.
 */
using System;
using System.Runtime.ConstrainedExecution;
using NSpeex.InternalTypes;
using NSpeex.Speex;
using NSpeex.InternalUtils;

namespace NSpeex
{
    public class NativePreprocessor : IDisposable
    {
        private unsafe SpeexPreprocessState_* state;

        /// <summary>
        /// frameSize and samplingRate are passed unchanged to speex_preprocess_state_init. The
        /// state is fixed to them for its whole lifetime.
        /// </summary>
        public unsafe NativePreprocessor(int frameSize, int samplingRate)
        {
            state = NativeMethods.speex_preprocess_state_init(frameSize, samplingRate);
        }

        private unsafe void DestroyNativeState()
        {
            NativeMethods.speex_preprocess_state_destroy(state);
        }

        /// <summary>
        /// Destroys the native state only when Disposing is true. A call with false leaves it
        /// allocated.
        /// </summary>
        protected virtual unsafe void Dispose(bool Disposing)
        {
            if (Disposing)
                NativeMethods.speex_preprocess_state_destroy(state);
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
