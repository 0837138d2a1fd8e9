/*
 * Guesses a text file's encoding and reads the file with it. A byte order mark in the first four
 * bytes decides first. Otherwise up to the first 2000 bytes are checked for valid UTF-8 lead and
 * continuation byte patterns, with the system default encoding as the fallback. ReadAllTextPrompt
 * wraps the read, reports any exception through Gbl.ShowExceptionMsg and returns null instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace BelsaVo
{
    public static class EncodingHelper
    {
        public static string ReadAllTextPrompt(string fileName)
        {
            try
            {
                return ReadAllText(fileName);
            }
            catch (Exception e)
            {
                Gbl.ShowExceptionMsg(e);
            }
            return null;
        }
        public static string ReadAllText(string fileName)
        {
            Encoding xEncoding = GetType(fileName);
            return File.ReadAllText(fileName, xEncoding);
        }
        public static Encoding GetType(string fileName)
        {
            // The stream is opened only to sniff bytes, and it is closed before File.ReadAllText
            // opens the file again by name.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            Encoding retval = GetType(fs);
            fs.Close();
            return retval;
        }
        public static Encoding GetType(FileStream fs)
        {
            Encoding reVal;
            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            byte[] ssBom = r.ReadBytes(4);
            // FF FE marks UTF-16 little endian and EF BB BF marks UTF-8; files shorter than the
            // pattern fall through to the content check.
            if (ssBom.Length >= 2 && ssBom[0] == 0xFF && ssBom[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            else if (ssBom.Length >= 3 && ssBom[0] == 0xFE && ssBom[1] == 0xFF && ssBom[2] == 0x00)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (ssBom.Length >= 3 && ssBom[0] == 0xEF && ssBom[1] == 0xBB && ssBom[2] == 0xBF)
            {
                reVal = Encoding.UTF8;
            }
            else
            {
                // Without a mark, rewind and read up to 2000 bytes, because the four mark bytes
                // were already consumed.
                fs.Seek(0, SeekOrigin.Begin);
                var xLen = (int)Math.Min(fs.Length, 2000);
                ssBom = r.ReadBytes(xLen);
                if (IsUTF8Bytes(ssBom))
                {
                    reVal = Encoding.UTF8;
                }
                else
                {
                    reVal = System.Text.Encoding.Default;
                }
            }

            r.Close();
            return reVal;

        }

        //判断文件是否为UTF-8格式
        private static bool IsUTF8Bytes(byte[] data)
        {
            // Total bytes of the character being read that are still owed; 1 means the next byte
            // must start a new character.
            int charByteCounter = 1;　　 //计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            // Each further leading 1 bit adds a byte: 0xE4 is 11100100, so two
                            // shifts find 1s and the counter becomes 3, expecting two continuation
                            // bytes.
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // A 10xxxxxx byte at a character start, or a lead claiming more than
                            // six bytes, rules out UTF-8.
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    // Counting back down to 1 ends the character; a sample cut in the middle of a
                    // character still returns true, because the leftover count is not checked.
                    charByteCounter--;
                }
            }
            // Pure ASCII data also passes, so such files are read as UTF-8.
            return true;
        }
    }
}
