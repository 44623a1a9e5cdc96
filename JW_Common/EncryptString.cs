/*
 * Encrypts text with DES into lowercase hex and reverses it, using the same 8-byte key as both key
 * and IV; Decrypt turns every failure into an empty string instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JW_Common
{
    /// <summary>
    /// DES 加密解密（十六进制小写密文）
    /// </summary>
    public class EncryptString
    {
        public static string passKey = "JW#pass1";
        public static string defaultKey = "JW#dflt1";

        public static string Encrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (DES des = DES.Create())
            using (ICryptoTransform enc = des.CreateEncryptor(Key(key), Key(key)))
            {
                StringBuilder sb = new StringBuilder();
                // With DES's default CBC mode and PKCS7 padding the output is whole 8-byte blocks:
                // "abc" (3 bytes) pads to 8, giving 16 hex characters.
                foreach (byte b in enc.TransformFinalBlock(data, 0, data.Length))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
        public static string Decrypt(string text, string key)
        {
            try
            {
                // An odd final hex character is dropped; bad hex, a wrong key or a null text all
                // end in the catch.
                byte[] data = new byte[text.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
                }
                using (DES des = DES.Create())
                using (ICryptoTransform dec = des.CreateDecryptor(Key(key), Key(key)))
                {
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch
            {
                return "";
            }
        }
        private static byte[] Key(string key)
        {
            // Pads or cuts the key to exactly 8 characters, the DES key size; non-ASCII characters
            // become '?' bytes.
            return Encoding.ASCII.GetBytes(key.PadRight(8).Substring(0, 8));
        }
    }
}
