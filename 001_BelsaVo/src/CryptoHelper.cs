/*
 * Encrypts and decrypts UTF-8 strings with RijndaelManaged, returning either raw bytes or Base64
 * text, and computes a 32-bit XOR checksum over the first megabyte of a byte array or file. Crypto
 * and Crypto2 each hold their own static key and IV arrays. Every call builds a fresh algorithm
 * object from these arrays, so no cipher state carries over between calls. Crypto2's keyed
 * overloads copy the IV and overwrite its leading bytes from a string, so output made with one key
 * string is meant to be read back with the same string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BelsaVo
{
    public static class Crypto
    {
        /// <summary>
        /// GetRM reads these arrays on every call, so a change to them affects all later calls;
        /// they are separate from Crypto2's arrays of the same name.
        /// </summary>
        internal static byte[] StandardKey = new byte[32]; // 密钥
        internal static byte[] StandardIV = new byte[16]; // 初始向量

        static RijndaelManaged GetRM()
        {
            // The 32-byte key gives a 256-bit key and the 16-byte IV matches the default 128-bit
            // block; with the default CBC mode and PKCS7 padding, output rounds up to the next
            // multiple of 16, so a 5-byte UTF-8 input gives 16 bytes, or 24 Base64 characters.
            return new RijndaelManaged { Key = StandardKey, IV = StandardIV }; // 定义算法
        }

        public static string EncryptToBase64(string source)
        {
            var rm = GetRM();

            byte[] drArray;

            try
            {
                var ss = UTF8Encoding.UTF8.GetBytes(source);
                drArray = rm.CreateEncryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回加密后的数组
            }
            catch
            {
                // Any failure here, including a null source, returns null without any report; the
                // decrypt methods instead pass the exception to Gbl.ShowExceptionMsg before
                // returning null.
                return null;
            }

            return Convert.ToBase64String(drArray);
        }

        public static string DecryptFromBase64(string source)
        {
            var rm = GetRM();

            try
            {
                // A malformed Base64 string throws here, and a padding error in
                // TransformFinalBlock throws too; both end in the catch and a null result.
                var ss = Convert.FromBase64String(source);
                var drArray = rm.CreateDecryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回解密后的数组
                return UTF8Encoding.UTF8.GetString(drArray);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }
    }

    public class Crypto2
    {
        internal static byte[] StandardKey = new byte[32]; // 密钥
        internal static byte[] StandardIV = new byte[16]; // 初始向量

        static RijndaelManaged GetRM()
        {
            return new RijndaelManaged { Key = StandardKey, IV = StandardIV }; // 定义算法
        }
        public static byte[] EncryptToBytes(string source)
        {
            var rm = GetRM();

            try
            {
                var ss = UTF8Encoding.UTF8.GetBytes(source);
                return rm.CreateEncryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回加密后的数组
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        public static string DecryptFromBytes(byte[] source)
        {
            // source.Length is read outside any try, so a null array throws to the caller instead
            // of returning null.
            return DecryptFromBytes(source, 0, source.Length);
        }

        public static string DecryptFromBytes(byte[] source, int offset, int count)
        {
            var rm = GetRM();

            try
            {
                var drArray = rm.CreateDecryptor()
                        .TransformFinalBlock(source, offset, count); // 返回解密后的数组
                return UTF8Encoding.UTF8.GetString(drArray);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        static RijndaelManaged GetRM(string key)
        {
            var rm = new RijndaelManaged(); // 定义算法
            rm.Key = StandardKey;

            // The clone keeps the shared StandardIV unchanged. Each char is cast to byte, keeping
            // only its low 8 bits, and at most 16 chars are used: key "ab" sets IV bytes 0 and 1
            // to 0x61 and 0x62 and leaves bytes 2 to 15 as they were. The keyed methods call this
            // before their try, so a null key throws to the caller.
            var iv = (byte[])StandardIV.Clone();// 复制算法
            for (int i = 0; i < StandardIV.Length && i < key.Length; i++)
                iv[i] = (byte)key[i];// 修改 IV

            rm.IV = iv;
            return rm;
        }

        public static byte[] EncryptToBytes(string key, string source)
        {
            var rm = GetRM(key);

            try
            {
                var ss = UTF8Encoding.UTF8.GetBytes(source);
                return rm.CreateEncryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回加密后的数组
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        public static string DecryptFromBytes(string key, byte[] source)
        {
            return DecryptFromBytes(key, source, 0, source.Length);
        }

        public static string DecryptFromBytes(string key, byte[] source, int offset, int count)
        {
            var rm = GetRM(key);

            try
            {
                var drArray = rm.CreateDecryptor()
                        .TransformFinalBlock(source, offset, count); // 返回解密后的数组
                return UTF8Encoding.UTF8.GetString(drArray);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        public static string EncryptToBase64(string key, string source)
        {
            var rm = GetRM(key);

            byte[] drArray;

            try
            {
                var ss = UTF8Encoding.UTF8.GetBytes(source);
                drArray = rm.CreateEncryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回加密后的数组
            }
            catch
            {
                return null;
            }

            return Convert.ToBase64String(drArray);
        }

        public static string DecryptFromBase64(string key, string source)
        {
            var rm = GetRM(key);

            try
            {
                var ss = Convert.FromBase64String(source);
                var drArray = rm.CreateDecryptor()
                        .TransformFinalBlock(ss, 0, ss.Length); // 返回解密后的数组
                return UTF8Encoding.UTF8.GetString(drArray);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        /// <summary>
        /// Starts at 256 and XORs in each 4-byte group read as a big-endian int, covering at most
        /// the first 1,048,576 bytes. Because + binds tighter than ^, the four shifted bytes are
        /// summed first, and since they never overlap the sum equals the big-endian value. For
        /// bytes 00 00 01 00 the group is 256, and the result is 256 ^ 256 = 0. A 6-byte array
        /// stops at len = 3, so only bytes 0 to 3 count.
        /// </summary>
        public static int GetCRC32(byte[] source)
        {
            var result = 256;
            const int maxLength = 1024 * 1024;

            for (int i = 0, len = Math.Min(maxLength, source.Length) - 3; i < len; i += 4)
            {
                result = result ^
                    (source[i] << 24) +
                    (source[i + 1] << 16) +
                    (source[i + 2] << 8) +
                    source[i + 3];
            }

            return result;
        }

        public static int GetCRC32(string path)
        {
            var fs = File.OpenRead(path);
            var result = GetCRC32(fs);
            fs.Close();
            return result;
        }

        public static int GetCRC32(FileStream fs)
        {
            // Buffers only as many bytes as the byte overload will use, starting at the stream's
            // current position.
            var bytelen = Math.Min((int)(fs.Length), 1024 * 1024);
            var buffer = new byte[bytelen];
            fs.Read(buffer, 0, bytelen);
            return GetCRC32(buffer);
        }
    }

    public class Crypto3 : Crypto2
    {
    }
}
