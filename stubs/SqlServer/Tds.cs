// Part of the SQL Server stand-in (see Server.cs): TDS token writing and RPC parameter reading.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>Little-endian token writer.</summary>
    class Tds
    {
        /// <summary>Chinese_PRC_CI_AS: LCID 0x0804 (code page 936), case-insensitive.</summary>
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        static readonly DateTime Base = new DateTime(1900, 1, 1);
        readonly MemoryStream m = new MemoryStream();

        public byte[] ToArray() { return m.ToArray(); }
        public void Byte(byte b) { m.WriteByte(b); }
        public void Bytes(byte[] b) { m.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { s = s ?? ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string now, string old)
        {
            Byte(0xE3); UShort(3 + 2 * (now.Length + old.Length)); Byte(type); BVarChar(now); BVarChar(old);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, int status, int curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void Error(int number, string text)
        {
            var body = new Tds();
            body.Int(number); body.Byte(1); body.Byte(16); body.UsVarChar(text); body.BVarChar("."); body.BVarChar(""); body.Int(1);
            var b = body.ToArray();
            Byte(0xAA); UShort(b.Length); Bytes(b);
        }

        /// <summary>Partially length-prefixed value: the total, one chunk, the terminator.</summary>
        public void Plp(byte[] b)
        {
            if (b == null) { Long(-1); return; }
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Bytes(b); }
            Int(0);
        }

        public void DateTime(DateTime d)
        {
            Int((d.Date - Base).Days);
            Int((int)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0)));
        }

        /// <summary>Reads the RPC parameters Mono's SqlClient sends: TYPE_INFO then the value.</summary>
        public class Reader
        {
            readonly byte[] b;
            public int Pos;
            public Reader(byte[] b, int pos) { this.b = b; Pos = pos; }
            public bool End { get { return Pos >= b.Length; } }
            public byte Byte() { return b[Pos++]; }
            public void Skip(int n) { Pos += n; }
            public int UShort() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
            public int Int() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
            public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
            public string BVarChar() { int n = Byte(); return Encoding.Unicode.GetString(Bytes(n * 2)); }

            byte[] PlpBytes()
            {
                if (BitConverter.ToInt64(b, Pos) == -1) { Pos += 8; return null; }
                Pos += 8;
                var m = new MemoryStream();
                for (int n; (n = Int()) != 0;) m.Write(Bytes(n), 0, n);
                return m.ToArray();
            }

            static Encoding CodePage(byte[] collation)
            {
                int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
                try { return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage); }
                catch (Exception) { return Encoding.GetEncoding(1252); }
            }

            public object Value()
            {
                byte type = Byte();
                switch (type)
                {
                    case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
                    {
                        Byte();
                        int n = Byte();
                        if (n == 0) return DBNull.Value;
                        var v = Bytes(n);
                        switch (type)
                        {
                            case 0x26: return n == 1 ? v[0] : n == 2 ? BitConverter.ToInt16(v, 0) : n == 4 ? BitConverter.ToInt32(v, 0) : (object)BitConverter.ToInt64(v, 0);
                            case 0x68: return v[0] != 0;
                            case 0x6D: return n == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0);
                            case 0x6E: return (n == 4 ? BitConverter.ToInt32(v, 0) : ((long)BitConverter.ToInt32(v, 0) << 32 | BitConverter.ToUInt32(v, 4))) / 10000m;
                            case 0x24: return new Guid(v);
                            default:
                                return n == 4 ? Base.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
                                              : Base.AddDays(BitConverter.ToInt32(v, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                        }
                    }
                    case 0x6A: case 0x6C: // DECIMALN NUMERICN
                    {
                        Byte(); Byte();
                        byte scale = Byte();
                        int n = Byte();
                        if (n == 0) return DBNull.Value;
                        var v = Bytes(n);
                        var m = new byte[16];
                        Buffer.BlockCopy(v, 1, m, 0, n - 1);
                        return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), v[0] == 0, scale);
                    }
                    case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (N)VARCHAR (N)CHAR VARBINARY BINARY
                    {
                        int max = UShort();
                        bool text = type != 0xA5 && type != 0xAD;
                        var collation = text ? Bytes(5) : null;
                        byte[] v;
                        if (max == 0xFFFF) v = PlpBytes();
                        else { int n = UShort(); v = n == 0xFFFF ? null : Bytes(n); }
                        if (v == null) return DBNull.Value;
                        if (!text) return v;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(v) : CodePage(collation).GetString(v);
                    }
                    case 0x22: case 0x23: case 0x63: // IMAGE TEXT NTEXT
                    {
                        Int();
                        var collation = type != 0x22 ? Bytes(5) : null;
                        int n = Int();
                        if (n == -1) return DBNull.Value;
                        var v = Bytes(n);
                        return type == 0x22 ? v : type == 0x63 ? Encoding.Unicode.GetString(v) : (object)CodePage(collation).GetString(v);
                    }
                    case 0xF1: // XML
                    {
                        Byte();
                        var v = PlpBytes();
                        return v == null ? (object)DBNull.Value : Encoding.Unicode.GetString(v);
                    }
                }
                // Only the types above are read. Any other parameter type, such as date, time,
                // datetime2, datetimeoffset or sql_variant, throws here, whereas SQL Server
                // accepts those as RPC parameters.
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }
    }
}
