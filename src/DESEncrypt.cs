using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MelneBex
{
    /// <summary>
    /// DES 加密: how the program stores passwords in App.config when StringEncrypt is true.
    /// DES-CBC with PKCS7 padding, the program's own fixed key and IV, UTF-8 text in, Base64 out.
    /// </summary>
    public static class DESEncrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("MlnBx#K8");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("MlnBx$V3");

        public static string Encrypt(string text)
        {
            using (DES des = DES.Create())
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream crypto = new CryptoStream(output, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                {
                    byte[] input = Encoding.UTF8.GetBytes(text);
                    crypto.Write(input, 0, input.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
