using System;

namespace NSpeex.Speex
{
    /// <summary>
    /// The bit-packing buffer of libspeex (speex_bits.h), held only through pointers.
    /// </summary>
    internal struct SpeexBits
    {
    }
}
