// 替身（stand-in）：加密锁厂商 SDK 的 SoftKey 类，它经厂商驱动操作 USB 加密锁，本机没有该设备。
// 它只报告“未插入加密锁”：每个调用都返回非零错误码，不改动 ref 参数，不存任何锁内数据或密钥。
// 实际使用时，以厂商的 SoftKey 类替换本文件。
namespace TALDAVEL.USBDog
{
    class SoftKey
    {
        //无加密锁时的错误码
        private const int NoDevice = -1;

        public int FindPort(int start, ref string keyPath)
        {
            return NoDevice;
        }

        public int GetID(ref int id1, ref int id2, string keyPath)
        {
            return NoDevice;
        }

        public int YReadEx(byte[] outData, short address, short len, string hKey, string lKey, string keyPath)
        {
            return NoDevice;
        }
    }
}
