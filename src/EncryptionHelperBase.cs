/*
 * Encrypts and decrypts strings with AES, deriving the key and IV from one password through
 * Rfc2898DeriveBytes and passing ciphertext as Base64. Decrypt reverses Encrypt only when both
 * derive the same bytes from the same key string and salt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelneTor
{
    public static class EncryptionHelperBase
    {
        // 加密密钥，建议产品化时开发者自行修改
        private static readonly string EncryptionKey = "REPLACE_WITH_YOUR_ENCRYPTION_KEY";

        /// <summary>
        /// 使用AES加密算法加密字符串
        /// </summary>
        /// <param name="plainText">需要加密的明文</param>
        /// <returns>Base64格式的加密文本</returns>
        public static string Encrypt(string plainText)
        {
            // A null input throws here in UTF8.GetBytes, before any encryption starts.
            byte[] array = Encoding.UTF8.GetBytes(plainText);

            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                // The second GetBytes continues the derived stream, so the IV is the 16 bytes
                // after the key. Decrypt must request them in the same order.
                aes.Key = pdb.GetBytes(32); // 256位密钥
                aes.IV = pdb.GetBytes(16);  // 128位初始化向量

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(array, 0, array.Length);
                        // Closing flushes the final padded block, which ToArray would otherwise
                        // miss. With the default padding, 5 bytes of text give 16 bytes of output,
                        // or 24 Base64 characters.
                        cs.Close();
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// 使用AES算法解密字符串
        /// </summary>
        /// <param name="encryptedText">Base64格式的加密文本</param>
        /// <returns>解密后的明文</returns>
        public static string Decrypt(string encryptedText)
        {
            // Input that is not valid Base64 throws FormatException here.
            byte[] array = Convert.FromBase64String(encryptedText);

            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(array, 0, array.Length);
                        // Closing checks the padding, so a wrong key or damaged text throws
                        // CryptographicException here.
                        cs.Close();
                    }
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }
    }

}
