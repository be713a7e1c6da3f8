/*
 * Encrypts a file or a byte array with AES, using a key taken from the first 16 characters of a
 * string and a fixed 16-byte IV held in a static field. Both methods feed the input through a
 * CryptoStream in 512 KiB chunks. Both finish by closing that stream, which writes the final
 * padded block. To read the result back you need the same key string and IV.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace TELVONIA.Common
{
    /// <summary>
    /// 加密解密类
    /// </summary>
    public class Encrypt
    {
        #region 公共变量
        /// <summary>
        /// 初始化向量
        /// </summary>
        private static byte[] aesIv = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF, 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
        #endregion


        /// <summary>
        /// 文件加密
        /// </summary>
        /// <param name="inFilePath">待加密的文件</param>
        /// <param name="outFilePath">加密后的文件路径</param>
        /// <param name="key">秘钥</param>
        public static void enFile(string inFilePath, string outFilePath, string key)
        {
            // Only the first 16 characters are used, so longer keys are cut short and shorter ones
            // throw ArgumentOutOfRangeException. ASCII text gives the 16-byte AES-128 key.
            // Multi-byte characters give a longer array, which CreateEncryptor rejects unless it
            // is 24 or 32 bytes.
            byte[] bKey = Encoding.UTF8.GetBytes(key.Substring(0, 16));
            //输入文件流
            FileStream infile = new FileStream(inFilePath, FileMode.Open, FileAccess.Read);
            //加密后的文件流
            FileStream outfile = new FileStream(outFilePath, FileMode.OpenOrCreate, FileAccess.Write);
            // OpenOrCreate keeps an existing file's bytes, so truncating to zero stops the tail of
            // a longer earlier file from following the new ciphertext.
            outfile.SetLength(0);  //清空文件流，每走到这里就清空

            //循环加密:每次加密数据的大小
            byte[] bin = new byte[512 * 1024];

            //已加密的数据大小
            long rdlen = 0;
            long totlen = infile.Length;
            // AesCryptoServiceProvider defaults to CBC with PKCS7 padding, so the output is the
            // input rounded up to the next whole 16-byte block. For example, 20 bytes give 32, and
            // exactly 16 bytes also give 32.
            Aes aes = new AesCryptoServiceProvider();
            CryptoStream encStream = null;
            try
            {
                //密钥和偏移量
                encStream = new CryptoStream(outfile, aes.CreateEncryptor(bKey, aesIv), CryptoStreamMode.Write);
                // Reads until the byte count reaches the length captured before the loop; a 1.2
                // MiB file takes three passes of at most 512 KiB.
                while (rdlen < totlen)
                {
                    int len = infile.Read(bin, 0, bin.Length);
                    encStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing the CryptoStream flushes the last padded block into outfile, so it has
                // to happen before outfile is closed. It is null only when creating the encryptor
                // threw.
                if (encStream != null)
                    encStream.Close();
                outfile.Close();
                infile.Close();
            }
        }

        /// <summary>
        /// 字节流加密
        /// </summary>
        /// <param name="srcBs">字节流</param>
        /// <param name="key">秘钥</param>
        /// <returns></returns>
        public static byte[] enByteToByte(byte[] srcBs, string key)
    {
        //获取加密秘钥
        byte[] bKey = Encoding.UTF8.GetBytes(key.Substring(0, 16));
        // Same pipeline as enFile, with the source array wrapped in one MemoryStream and the
        // ciphertext collected in another.
        MemoryStream Mstream = new MemoryStream(srcBs);

        MemoryStream outfile = new MemoryStream();
        outfile.SetLength(0);

        byte[] bin = new byte[512 * 1024];

        long rdlen = 0;
        long totlen = Mstream.Length;

        Aes aes = new AesCryptoServiceProvider();

        CryptoStream encStream = new CryptoStream(outfile, aes.CreateEncryptor(bKey, aesIv),
            CryptoStreamMode.Write);
        while (rdlen < totlen)
        {
            int len = Mstream.Read(bin, 0, bin.Length);
            encStream.Write(bin, 0, len);
            rdlen = rdlen + len;
        }
        // Without this close, the final padded block would never reach outfile and the returned
        // array would be short.
        encStream.Close();
        outfile.Close();
        Mstream.Close();

        // MemoryStream.ToArray still returns the buffered bytes after the stream has been closed.
        return outfile.ToArray();
    }
    }
}
