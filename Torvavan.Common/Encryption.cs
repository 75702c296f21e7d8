/*
 * Produces lowercase hex MD5 digests for deposit and withdrawal codes. A fixed key string is
 * hashed first, and that 32-character digest is prefixed to the code and hashed again. Both public
 * methods use the private GetHash, which returns null if hashing throws.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Torvavan.Common
{
    public static class Encryption
    {
        /// <summary>
        /// 入金hash加密
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetPayMoneyHash(string code)
        {
            // GetHash joins its first argument before its second, so the outer call hashes digest
            // + code.
            return GetHash(GetHash("", "DEPOSIT_HASH_KEY_PLACEHOLDER"), code);
        }

        /// <summary>
        /// 出金hash加密
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetWithdrawHash(string code)
        {
            return GetHash(GetHash("", "WITHDRAW_HASH_KEY_PLACEHOLDER"), code);
        }

        /// <summary>
        /// hash加密
        /// </summary>
        /// <param name="code"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        private static string GetHash(string code, string hash)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                // Encoding.Default is the system code page here, so a non-ASCII code may hash
                // differently on machines with another code page.
                byte[] data = md5.ComputeHash(Encoding.Default.GetBytes(code + hash));
                foreach (byte b in data)
                {
                    sb.AppendFormat("{0:x2}", b);
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
            return null;
        }
    }
}
