using System;

namespace NSpeex.InternalTypes
{
    /// <summary>
    /// Opaque jitter buffer state of libspeexdsp.
    /// </summary>
    internal struct JitterBuffer_
    {
    }

    /// <summary>
    /// Opaque preprocessor state of libspeexdsp.
    /// </summary>
    internal struct SpeexPreprocessState_
    {
    }
}
