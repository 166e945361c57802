/*
 * Provides string encryption with a fixed embedded key, plus an MD5 hex digest. Encrypt and
 * Decrypt are inverses: both use UTF-8 text, Rijndael in ECB mode with PKCS7 padding, and Base64
 * for the ciphertext.
 */
namespace MELREVIO.Server.Service.RegisterCode.Impl
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class EDpwd
    {
        private const string Key = "REPLACE_WITH_KEY";

        public static string Decrypt(string toDecrypt)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Key);
            // Invalid Base64 throws FormatException, and a wrong key or damaged data fails at
            // unpadding. Neither error is caught here.
            byte[] inputBuffer = Convert.FromBase64String(toDecrypt);
            // The key's UTF-8 length must be 16, 24 or 32 bytes, or assigning it throws. ECB takes
            // no IV, so none is set or stored.
            RijndaelManaged managed = new RijndaelManaged {
                Key = bytes,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            byte[] buffer3 = managed.CreateDecryptor().TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
            return Encoding.UTF8.GetString(buffer3);
        }

        public static string Encrypt(string toEncrypt)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Key);
            byte[] inputBuffer = Encoding.UTF8.GetBytes(toEncrypt);
            RijndaelManaged managed = new RijndaelManaged {
                Key = bytes,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            byte[] buffer3 = managed.CreateEncryptor().TransformFinalBlock(inputBuffer, 0, inputBuffer.Length);
            return Convert.ToBase64String(buffer3, 0, buffer3.Length);
        }

        public static string GetMd5Str(string regoder)
        {
            string str = regoder;
            string str2 = string.Empty;
            // Encoding.Default is the host's code page, so non-ASCII input can hash differently on
            // other machines. Removing the dashes leaves 32 uppercase hex characters.
            str2 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.Default.GetBytes(str)));
            return str2.Replace("-", "");
        }
    }
}
