/*
 * Console demo that calls Dog.UPDDog and prints any exception's message instead of stopping, then
 * reads the key record with Dog.GetDogContent and prints its fields or a no-data message.
 */
using System;
using TALDAVEL.USBDog;

namespace USBDogExample
{
    class Program
    {
        static void Main()
        {
            try
            {
                // A failure here is only reported, so the read below still runs.
                Dog.UPDDog();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            var key = Dog.GetDogContent();
            if (key == null)
            {
                Console.WriteLine("未读取到加密狗数据。");
            }
            else
            {
                Console.WriteLine("类型：" + key.Type);
                Console.WriteLine("行政区代码：" + key.Xzqdm);
                Console.WriteLine("本方私钥：" + key.SelfPrivateKey);
                Console.WriteLine("本方公钥：" + key.SelfPublicKey);
                Console.WriteLine("公钥：" + key.PublicKey);
            }
        }
    }
}
