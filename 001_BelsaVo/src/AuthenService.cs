/*
 * Checks activation input and stored registration data offline. Two format checks accept
 * fixed-length all-digit strings, and two checksum checks sum fixed-width digit groups.
 * CheckRegistry loads the saved Authentication record, checksum-tests its codes, and then has
 * Verify rebuild the registered code from the machine code, the product key and the activation
 * code. A match sets the shared static success flag that Success exposes; nothing here resets it
 * to false.
 */
using System;

namespace BelsaVo
{
    public class AuthenService
    {
        /// <summary>
        /// Shared by every caller; CheckRegistry or Verify sets it on a match, and it is read
        /// through Success.
        /// </summary>
        protected static bool success = false;

        /// <summary>
        /// 验证用户输入的激活码格式是否正确
        /// </summary>
        static public bool VerifyInputingActiveCode(string activeCode)
        {
            if (activeCode == null || activeCode.Length != 12) return false;
            foreach (char c in activeCode.ToCharArray())
            {
                if (!Char.IsDigit(c)) return false;
            }
            return true;
        }

        static public bool VerifyInputingActiveCode15(string activeCode)
        {
            if (activeCode == null || activeCode.Length != 15) return false;
            foreach (char c in activeCode.ToCharArray())
            {
                if (!Char.IsDigit(c)) return false;
            }
            return true;
        }

        static public bool CheckCode20(string code)
        {
            // The code is read as ten two-character groups, and each group is parsed as an integer
            // and added to the sum. It passes only when sum % 100 == 99; any group that fails to
            // parse rejects the whole code.
            if (code.Length != 20) return false;

            Int32 value = 0;
            for (int index = 0; index < 20; index += 2)
            {
                string x = code.Substring(index, 2);   // 每次取出2位
                Int32 r;
                if (!Int32.TryParse(x, out r)) return false;
                value += r;
            }

            return value % 100 == 99;
        }

        static public bool CheckCode15(string code)
        {
            // Works like CheckCode20 but with five three-character groups, and the sum must leave
            // 456 modulo 1000.
            if (code.Length != 15) return false;

            Int32 value = 0;
            for (int index = 0; index < 15; index += 3)
            {
                string x = code.Substring(index, 3);   // 每次取出3位
                Int32 r;
                if (!Int32.TryParse(x, out r)) return false;
                value += r;
            }

            return value % 1000 == 456;
        }

        static protected string ProductCode20;
        public static bool Success { get { return success; } }

        static protected bool CheckRegistry(string productKey)
        {
            PkElm pkElm = AppData.LoadProductFile("Authentication");
            if (pkElm == null) return false;

            string activeCode = pkElm.Attr("ActiveCode");
            if (activeCode == null) return false;
            string registedCode = pkElm.Attr("RegistedCode");
            if (registedCode == null || !CheckCode20(registedCode)) return false;
            string productCode = pkElm.Attr("ProductCode");
            if (productCode == null || !CheckCode20(productCode)) return false;

            // The machine-bound comparison runs only after all three attributes are present and
            // both 20-character codes pass the checksum.
            if (!Verify(activeCode, registedCode, productKey)) return false;

            success = true;
            ProductCode20 = productCode.ToString();
            return true;
        }

        static protected bool Verify(string activeCode, string registedCode, string productKey)
        {
            string mechineCode = MechineManagementService.CreateMechineCode10();
            string regCode = MechineManagementService.CreateRegistedCode(mechineCode, productKey, activeCode);

            if (registedCode == regCode)
            {
                success = true;
                return true;
            }
            else
                return false;
        }

    }

}
