/*
 * Holds the license record's five fields and converts them to and from bytes with BinaryWriter and
 * BinaryReader. GetBytes2 writes Type as a 2-byte short and then the four strings, each with a
 * length prefix, and ToObject reads them back in the same order, so the two methods must change
 * together.
 */
using System;
using System.IO;
using System.Linq;

namespace TALDAVEL.USBDog
{
    public class USBKey
    {
        public short Type { get; set; }

        public string Xzqdm { get; set; }

        public string SelfPrivateKey { get; set; }

        public string SelfPublicKey { get; set; }

        public string PublicKey { get; set; }

        public byte[] GetBytes2()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter buf = new BinaryWriter(ms);
            buf.Write(this.Type);
            // BinaryWriter throws on a null string, so every string property must be set before
            // serializing.
            buf.Write(this.Xzqdm);
            buf.Write(this.SelfPrivateKey);
            buf.Write(this.SelfPublicKey);
            buf.Write(this.PublicKey);

            buf.Close();
            ms.Close();

            // MemoryStream.ToArray still works after Close, and closing the writer first flushes
            // its buffered bytes.
            return ms.ToArray();
        }

        public static USBKey ToObject(byte[] infos)
        {
            // A real record needs at least 6 bytes, 2 for Type plus one length-prefix byte per
            // string, so 4 bytes or fewer is rejected.
            if (null == infos || infos.Length <= 4)
            {
                return null;
            }
            var key = new USBKey();
            MemoryStream ms = new MemoryStream(infos);
            BinaryReader buf = new BinaryReader(ms);

            key.Type = buf.ReadInt16();
            key.Xzqdm = buf.ReadString();
            key.SelfPrivateKey = buf.ReadString();
            key.SelfPublicKey = buf.ReadString();
            key.PublicKey = buf.ReadString();

            buf.Close();
            ms.Close();

            return key;
        }
    }
}
