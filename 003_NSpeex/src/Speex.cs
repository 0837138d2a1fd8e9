using System;

namespace NSpeex.Speex
{
    /// <summary>
    /// The bit-packing buffer of libspeex (speex_bits.h).
    /// </summary>
    internal unsafe struct SpeexBits
    {
        public sbyte* chars;
        public int nbBits;
        public int charPtr;
        public int bitPtr;
        public int owner;
        public int overflow;
        public int buf_size;
        public int reserved1;
        public void* reserved2;
    }
}
