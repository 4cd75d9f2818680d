/*
 * Reads a license record from a USB key device and turns it back into a USBKey. Both readers
 * follow the same steps: find the device port, read its ID, read a 4-byte length at offset 0, read
 * that many bytes from offset 4, DES-decrypt them and parse them with USBKey.ToObject.
 * GetDogContent reports a failed step as null, while UPDDog throws an Exception with a message for
 * each step. GetKeyData builds the same layout in reverse: the encrypted bytes prefixed by their
 * length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TALDAVEL.USBDog
{
    public class Dog
    {
        /// <summary>
        /// 获取狗内数据
        /// </summary>
        /// <returns>数据信息，失败时返回null</returns>
        public static USBKey GetDogContent()
        {
            SoftKey softKey = new SoftKey();
            string sPort = string.Empty;

            //查找加密锁
            if (softKey.FindPort(0, ref sPort) != 0)
                return null;
            else
            {
                int nVender = 0;
                int nPid = 0;
                // Each SoftKey call returns 0 on success, and any other code makes this method
                // return null.
                if (softKey.GetID(ref nVender, ref nPid, sPort) != 0)
                {
                    return null;
                }
                else
                {
                    var buffs = new byte[4];
                    if (0 != softKey.YReadEx(buffs, 0, 4, "<DOG_PASSWORD_HIGH>", "<DOG_PASSWORD_LOW>", sPort))
                    {
                        return null;
                    }
                    int len = BitConverter.ToInt32(buffs, 0);
                    // A length of 0 or above 400 counts as no valid record; a stored 120 leads to
                    // reading 120 bytes starting at offset 4, just past the length field.
                    if (len > 400 || len == 0)
                    {
                        return null;
                    }
                    buffs = new byte[len];
                    // The short cast holds because len is at most 400 at this point.
                    if (0 != softKey.YReadEx(buffs, 4, (short)len, "<DOG_PASSWORD_HIGH>", "<DOG_PASSWORD_LOW>", sPort))
                    {
                        return null;
                    }
                    // Decryption sits outside the try, so a block or padding error surfaces as a
                    // CryptographicException rather than null.
                    buffs = DES.DESDeCode(buffs);

                    try
                    {
                        // Parse errors such as a truncated string are caught and reported as null,
                        // and ToObject itself returns null when the plaintext has 4 bytes or
                        // fewer.
                        return USBKey.ToObject(buffs);
                    }
                    catch
                    {
                        // 解码出错
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// 读取并解码USB狗内数据，失败时抛出异常
        /// </summary>
        public static void UPDDog()
        {
            // Completing without an exception means the record was found, read, decrypted and
            // parsed; the parsed USBKey is not returned.
            SoftKey softKey = new SoftKey();
            string sPort = string.Empty;

            //查找加密锁
            if (softKey.FindPort(0, ref sPort) != 0)
                throw new Exception("获取设备失败！请检查是否插入加密狗。");
            else
            {
                int nVender = 0;
                int nPid = 0;
                if (softKey.GetID(ref nVender, ref nPid, sPort) != 0)
                {
                    throw new Exception("获取加密狗ID失败！");
                }
                else
                {
                    var buffs = new byte[4];
                    if (0 != softKey.YReadEx(buffs, 0, 4, "<DOG_PASSWORD_HIGH>", "<DOG_PASSWORD_LOW>", sPort))
                    {
                        throw new Exception("读取加密狗数据失败！");
                    }
                    int len = BitConverter.ToInt32(buffs, 0);
                    if (len > 400 || len == 0)
                    {
                        throw new Exception("加密狗数据格式不正确！");
                    }
                    buffs = new byte[len];
                    if (0 != softKey.YReadEx(buffs, 4, (short)len, "<DOG_PASSWORD_HIGH>", "<DOG_PASSWORD_LOW>", sPort))
                    {
                        throw new Exception("读取加密狗数据失败！");
                    }
                    buffs = DES.DESDeCode(buffs);
                    USBKey.ToObject(buffs);
                }
            }
        }

        /// <summary>
        /// Produces the layout the readers expect at offsets 0 and 4; a record of 50 serialized
        /// bytes encrypts to 56, giving 60 bytes whose first four hold 56.
        /// </summary>
        static byte[] GetKeyData(USBKey key)
        {
            var bytes = key.GetBytes2();
            bytes = DES.DESEnCode(bytes);
            var len = BitConverter.GetBytes(bytes.Length);
            List<byte> ls = new List<byte>();
            ls.AddRange(len);
            ls.AddRange(bytes);
            return ls.ToArray();
        }

    }
}
