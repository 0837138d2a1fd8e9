using System;
#if !CF
using System.IO;
#endif
using System.Security.Cryptography;

namespace BelsaVo
{
    public static class Crypto
    {
        private static RijndaelManaged GetRM()
        {
            return new RijndaelManaged { Key = StandardKey, IV = StandardIV };

        }
        public static string EncryptToBase64(string source)
        {
            RijndaelManaged RM = GetRM();
            byte[] xBuff;
            try
            {
                byte[] xXml = System.Text.Encoding.UTF8.GetBytes(source);

                xBuff = RM.CreateEncryptor().TransformFinalBlock(xXml, 0, xXml.Length);
            }
            catch
            {
                return null;
            }
            return System.Convert.ToBase64String(xBuff);
        }

        /// <summary>
        /// 解密成自符串时不抛出异常，因为要开隐藏功能
        /// </summary>
        public static string DecryptFromBase64(string source)
        {
            RijndaelManaged RM = GetRM();
            try
            {
                byte[] xBuff = System.Convert.FromBase64String(source);

                byte[] xXml = RM.CreateDecryptor().TransformFinalBlock(xBuff, 0, xBuff.Length);
                return System.Text.Encoding.UTF8.GetString(xXml);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }
        internal static byte[] StandardKey = new byte[32];

        internal static byte[] StandardIV = new byte[16];


    }


    public class Crypto2
    {
        private static RijndaelManaged GetRM()
        {
            return new RijndaelManaged { Key = StandardKey, IV = StandardIV };
        }

        public static byte[] EncryptToBytes(string source)
        {
            RijndaelManaged RM = GetRM();

            try
            {
                byte[] xResult;
                byte[] xXml = System.Text.Encoding.UTF8.GetBytes(source);
                xResult = RM.CreateEncryptor().TransformFinalBlock(xXml, 0, xXml.Length);
                return xResult;
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }


        public static string DecryptFromBytes(byte[] source)
        {
            return DecryptFromBytes(source, 0, source.Length);
        }

        public static string DecryptFromBytes(byte[] source, int offset, int count)
        {
            RijndaelManaged RM = GetRM();

            try
            {
                byte[] xXml = RM.CreateDecryptor().TransformFinalBlock(source, offset, count);
                return System.Text.Encoding.UTF8.GetString(xXml);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        private static RijndaelManaged GetRM(string key)
        {
            RijndaelManaged rm = new RijndaelManaged();
            rm.Key = StandardKey;
            var IV = (byte[])StandardIV.Clone();
            for (int i = 0; i < StandardIV.Length && i < key.Length; i++)
            {
                IV[i] = (byte)key[i];
            }
            rm.IV = IV;
            return rm;
        }

        public static byte[] EncryptToBytes(string key, string source)
        {
            var RM = GetRM(key);
            try
            {
                byte[] xResult;
                byte[] xXml = System.Text.Encoding.UTF8.GetBytes(source);
                xResult = RM.CreateEncryptor().TransformFinalBlock(xXml, 0, xXml.Length);
                return xResult;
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
            var RM = GetRM(key);

            try
            {
                byte[] xXml = RM.CreateDecryptor().TransformFinalBlock(source, offset, count);
                return System.Text.Encoding.UTF8.GetString(xXml);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }


        public static string EncryptToBase64(string key, string source)
        {
            var RM = GetRM(key);
            byte[] xBuff;
            try
            {
                byte[] xXml = System.Text.Encoding.UTF8.GetBytes(source);

                xBuff = RM.CreateEncryptor().TransformFinalBlock(xXml, 0, xXml.Length);
            }
            catch
            {
                return null;
            }
            return System.Convert.ToBase64String(xBuff);
        }

        /// <summary>
        /// 解密成自符串时不抛出异常，因为要开隐藏功能
        /// </summary>
        public static string DecryptFromBase64(string key, string source)
        {
            var RM = GetRM(key);
            try
            {
                byte[] xBuff = System.Convert.FromBase64String(source);

                byte[] xXml = RM.CreateDecryptor().TransformFinalBlock(xBuff, 0, xBuff.Length);
                return System.Text.Encoding.UTF8.GetString(xXml);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
                return null;
            }
        }

        internal static byte[] StandardKey = new byte[32];

        internal static byte[] StandardIV = new byte[16];



        public static int GetCRC32(byte[] source)
        {
            const int initVal = 0x100;
            int CRC = initVal;
            var endInd = Math.Min(1048576, source.Length) - 3;
            for (int i = 0; i < endInd; i += 4)
            {
                CRC = CRC ^ ((source[i] << 24) + (source[i + 1] << 16) + (source[i + 2] << 8) + source[i + 3]);

            }
            return CRC;
        }

        public static int GetCRC32(string path)
        {
            FileStream fs = File.OpenRead(path);
            int ret = GetCRC32(fs);
            fs.Close();
            return ret;
        }

        public static int GetCRC32(FileStream fs)
        {
            int toLen = Math.Min(1048576, (int)fs.Length);
            byte[] buf = new byte[toLen];
            fs.Read(buf, 0, toLen);
            return GetCRC32(buf);
        }


    }

    public class Crypto3 : Crypto2
    {

    }


    

}
