/*
 * Encrypts UTF-8 text with AES (Rijndael) into Base64 and decrypts it back. Both methods fit the
 * key to 32 characters with HelperZString.GetSubString and share one static IV, so decryption
 * needs the same key string used for encryption.
 */
namespace TELVONIA.Common.Security
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class HelperZEncypt
    {
        private static byte[] AESIV = Encoding.UTF8.GetBytes("<AES_IV_16BYTES>");
        #region 对称加密机制--AES
        public static string AESEncrypt(string encryptString, string encryptKey)
        {
            // Example: "abc" becomes "abc" followed by 29 spaces, and a 40-character key keeps its
            // first 32 characters. Only an ASCII key turns into the 32 bytes of a 256-bit key.
            encryptKey = HelperZString.GetSubString(encryptKey, 32, "");//截取或补齐32个长度字符
            encryptKey = encryptKey.PadRight(32, ' ');
            RijndaelManaged managed = new RijndaelManaged()
            {
                Key = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 32)),
                IV = AESIV
            };
            ICryptoTransform transform = managed.CreateEncryptor();
            byte[] bytes = Encoding.UTF8.GetBytes(encryptString);
            return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public static string AESDecrypt(string decryptString, string decryptKey)
        {
            try
            {
                decryptKey = HelperZString.GetSubString(decryptKey, 32, "");
                decryptKey = decryptKey.PadRight(32, ' ');
                RijndaelManaged managed = new RijndaelManaged()
                {
                    Key = Encoding.UTF8.GetBytes(decryptKey),
                    IV = AESIV
                };
                ICryptoTransform transform = managed.CreateDecryptor();
                byte[] inputBuffer = Convert.FromBase64String(decryptString);
                // A null key, bad Base64 or a padding error all end in the catch below.
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(inputBuffer, 0, inputBuffer.Length));
            }
            catch
            {
                // Failure returns an empty string rather than throwing, so an empty result may
                // mean either failure or an empty plaintext.
                return "";
            }
        }
        #endregion
    }
}
