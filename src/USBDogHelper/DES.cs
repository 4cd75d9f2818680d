/*
 * Encrypts and decrypts whole byte arrays with DES, using the provider's default mode and PKCS7
 * padding, with the ASCII bytes of one fixed string serving as both key and IV. The two methods
 * mirror each other, so bytes produced by DESEnCode come back unchanged through DESDeCode.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TALDAVEL.USBDog
{
    class DES
    {
        /// <summary>
        /// Must be exactly 8 ASCII characters, because DES takes an 8-byte key and an 8-byte IV and
        /// both are set from this string; any other length makes the Key setter throw.
        /// </summary>
        private static string DES_Key = "CHANGEME";

        public static byte[] DESEnCode(byte[] inputByteArray)
        {
            string encryptKey = DES_Key;//声明密钥变量 8位 
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(encryptKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(encryptKey);
            using (MemoryStream ms = new MemoryStream())
            {
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);//创建加密流 
                cs.Write(inputByteArray, 0, inputByteArray.Length);//进行加密 
                // FlushFinalBlock pads and writes the last block before ToArray runs, so
                // encrypting 5 bytes yields 8 and encrypting 8 bytes yields 16.
                cs.FlushFinalBlock();
                return ms.ToArray();//获取加密后的字节数组 
            }
        }

        public static byte[] DESDeCode(byte[] inputByteArray)
        {
            string encryptKey = DES_Key;//声明密钥变量 8位 
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(encryptKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(encryptKey);
            using (MemoryStream ms = new MemoryStream())
            {
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);//创建解密流 
                cs.Write(inputByteArray, 0, inputByteArray.Length);//进行解密 
                // Here FlushFinalBlock checks and strips the padding, so input that is not a
                // multiple of 8 bytes, or whose padding does not check out, throws
                // CryptographicException.
                cs.FlushFinalBlock();
                //将结果从内存中转出来 
                return ms.ToArray();//获取解密后的字节数组 
            }
        }
    }
}
