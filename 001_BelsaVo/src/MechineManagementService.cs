/*
 * Builds a machine code from the processor ID and the first disk model, both read through WMI. It
 * also derives registration codes from a machine code and activation data by multiplying two
 * string hashes. CreateMechineCode10 calls CreateMechineSerial, which calls GetCpu序列号 and Get硬盘Id.
 * Those two set the static failure flags that CreateMechineCode10 reads next, so the flags mean
 * something only after the serial has been built. GetIP and Get网卡硬件地址 are separate lookups that
 * share no state with the rest.
 */
using System;
using System.Management;
using System.Security.Cryptography;
namespace BelsaVo
{
    public class MechineManagementService
    {
        /// <summary>
        /// Both flags are set to true by the WMI readers when their query throws and are never
        /// reset, so a failure stays recorded for later calls; CreateMechineCode10 reads them to
        /// pick a 97, 98 or 99 prefix.
        /// </summary>
        private static bool cpuException;
        private static bool hdException;

        /// <summary>
        /// The result is the processor IDs followed by the disk model; when a lookup fails, a fixed
        /// marker text stands in for that part, so some serial is always produced.
        /// </summary>
        public static string CreateMechineSerial()
        {
            //硬盘id和cpu序列号有可能会发生变化(比如硬盘重新分区、清根目录、安装windows 7),导致机器序列码发生变化
            return GetCpu序列号() + Get硬盘Id();
        }
        /// <summary>
        /// 返回值如下:
        /// 97	cpu和硬盘都取不到，后面是8位hash值
        /// 98	能取到cpu号，但取不到硬盘号，后面是8位hash值
        /// 99	能取到硬盘号，但取不到cpu号，后面是8位hash值
        /// 10位	正常机器码，10位数，最头上的1位是校验码，剩下的9位从cpu号加硬盘号得出的hash值
        /// </summary>
        public static string CreateMechineCode10()
        {
            string s = CreateMechineSerial();
            // Reinterpreting the signed hash as unsigned gives a range of 0..4294967295, so it has
            // at most 10 digits.
            uint hashcode = (uint)s.GetHashCode();
            if (cpuException || hdException)
            {
                // Padded to at least 8 digits and cut to the leading 8, so a fallback code is
                // always 10 characters: a 2-digit failure prefix plus 8 digits.
                string s2 = hashcode.ToString("00000000");
                if (s2.Length > 8)
                    s2 = s2.Substring(0, 8);
                if (hdException == false)
                    return "99" + s2;
                else if (cpuException == false)
                    return "98" + s2;
                else
                    return "97" + s2;
            }
            else
            {
                // Keeps the leading 9 of up to 10 digits, while the check digit below still sums
                // every digit of the full hash.
                string s1 = hashcode.ToString("000000000");
                if (s1.Length > 9)
                    s1 = s1.Substring(0, 9);

                int checkCode = 0;
                // Ten divisions already reduce any uint to 0, so the remaining passes add nothing.
                // Example: hash 123456789 has digit sum 45, 45 % 10 = 5, check 9 - 5 = 4, giving
                // 4123456789.
                for (int i = 0; i < 19; i++)//32位hashcode最长10位数
                {
                    checkCode += (int)(hashcode % 10);//checkCode是32位hashcode各位上的数之和累加的结果
                    hashcode /= 10;
                }
                checkCode %= 10;
                checkCode = 9 - checkCode;
                return checkCode.ToString() + s1;
            }
        }

        public static string CreateRegisterCode_Old(string mechineCode, string activeCode)
        {
            if (mechineCode == null || activeCode == null) return null;
            //不是10位围棋机，序列码或激活码长度有问题都会得到null
            if (mechineCode.Length != 10 || activeCode.Length != 13) return null;
            // A negative int hash sign-extends to a large ulong, and the product below wraps
            // modulo 2^64 in the default unchecked context.
            ulong macCode = (ulong)mechineCode.GetHashCode();
            ulong keyCode = (ulong)activeCode.GetHashCode();
            ulong n = macCode * keyCode;
            // A ulong has up to 20 digits; padding to 18 and keeping the last 18 makes the body
            // exactly 18 digits.
            string s = n.ToString("000000000000000000");
            if (s.Length > 18)
                s = s.Substring(s.Length - 18);
            // The check code is 99 minus the sum of the nine two-digit pairs, mod 100. Example:
            // body 000000000000000001 sums to 1, giving 98 and the code 98000000000000000001.
            int checkCode = 0;
            for (int i = 0; i < 18; i += 2)
            {
                checkCode += int.Parse(s.Substring(i, 2));
            }
            checkCode %= 100;
            checkCode = 99 - checkCode;
            s = checkCode.ToString("00") + s;
            if (s.Length != 20) throw Gbl.Exception("RegistedCode Len not 20");
            return s;
        }
        /// <summary>
        /// 输入机器码和激活码的产生出注册码
        /// </summary>
        public static string CreateRegistedCode(string mechineCode, string productKey, string activeCode)
        {
            // This variant expects a 12-character activation code and logs each rejection before
            // returning null.
            if (mechineCode == null || productKey == null || activeCode == null)
            {
                Gbl.Error("mechineCode|productKey|activeCode为空");
                return null;
            }
            //不是10位围棋机，序列码或激活码长度有问题都会得到null
            if (mechineCode.Length != 10 || activeCode.Length != 12)
            {
                Gbl.Error("CreateRegistedCode中,MechineCode.Length=" + mechineCode.Length + ",ActiveCode.Length=" + activeCode.Length);
                return null;
            }
            //去掉ProductKey开头的Dz
            if (productKey.StartsWith("Dz") && productKey.Length == 3) productKey = productKey.Substring(2);
            ulong macCode = (ulong)mechineCode.GetHashCode();
            ulong keyCode = (ulong)(productKey + activeCode).GetHashCode();
            ulong n = macCode * keyCode;
            // Same 18-digit body and two-digit check code as CreateRegisterCode_Old, but a wrong
            // total length is only logged and the code is still returned.
            string s = n.ToString("000000000000000000");
            if (s.Length > 18)
                s = s.Substring(s.Length - 18);
            int checkCode = 0;
            for (int i = 0; i < 18; i += 2)
            {
                checkCode += int.Parse(s.Substring(i, 2));
            }
            checkCode %= 100;
            checkCode = 99 - checkCode;
            s = checkCode.ToString("00") + s;
            if (s.Length != 20) Gbl.Error("RegistedCode Len not 20");
            return s;
        }
        //======================================================MechineCode=================================================================
        public static string GetIP()
        {
            // Returns the first of the first two host addresses that does not start with 192.168.
            // or 169.254.; the third address is returned without that check, and Local-Unknown
            // when the list runs out first.
            System.Net.IPAddress[] ips = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
            if (ips.Length == 0) return "Local-Unknown";
            string ip = ips[0].ToString();
            if (!ip.StartsWith("192.168.") && !ip.StartsWith("169.254."))
                return ip;
            if (ips.Length == 1) return "Local-Unknown";
            ip = ips[1].ToString();
            if (!ip.StartsWith("192.168.") && !ip.StartsWith("169.254."))
                return ip;
            if (ips.Length == 2) return "Local-Unknown";
            return ips[2].ToString();
        }
        public static string GetCpu序列号()
        {
            string cpuInfo = "";
            try
            {
                // Concatenates the ProcessorId of every processor instance; if the query throws
                // part-way, the IDs read so far are kept and the marker is appended.
                ManagementClass cimobject = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                    cpuInfo += mo.Properties["ProcessorId"].Value.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("CreateMechineSerial:\r\n" + ex.Message);
                cpuInfo += "BELSAVO.";
                cpuException = true;
            }
            return cpuInfo;
        }
        public static string Get硬盘Id()
        {
            string hdid = "";
            try
            {
                ManagementClass cimobject1 = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc1 = cimobject1.GetInstances();
                // Takes the model of the first drive whose InterfaceType property's ToString text
                // does not contain USB in any case, then stops; if none matches, the result is
                // empty and no failure is flagged.
                foreach (ManagementObject mo in moc1)
                {
                    string type = mo.Properties["InterfaceType"].ToString();
                    if (type.ToUpper().IndexOf("USB") < 0)
                    {
                        string mid = (string)mo.Properties["Model"].Value;
                        // The ATA Device suffix is removed when the OS version string sorts after
                        // 6.; a null Model makes EndsWith throw, which lands in the catch and
                        // flags the disk as failed.
                        if ((Environment.OSVersion.Version.ToString()).CompareTo("6.") > 0 && mid.EndsWith(" ATA Device"))
                            mid = mid.Replace(" ATA Device", "");
                        hdid += mid;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("CreateMechineSerial:\r\n" + ex.Message);
                hdid += "BelsaVo";
                hdException = true;
            }
            return hdid;
        }
        public static string Get网卡硬件地址()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                string mac = "Unknown";
                // Overwriting mac on each match means the last IP-enabled adapter wins; each
                // object is disposed as the loop moves on, and any exception yields Unknown.
                foreach (ManagementObject mo in moc)
                {
                    //从网卡列表中找到最后一个有效网卡的地址
                    if ((bool)mo["IPEnabled"] == true) mac = mo["MacAddress"].ToString();
                    mo.Dispose();
                }
                return mac;
            }
            catch
            {
                return "Unknown";
            }
        }
    }
}
