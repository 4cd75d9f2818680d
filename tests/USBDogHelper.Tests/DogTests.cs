/*
 * xUnit tests that check the no-lock outcomes, a null record and a fixed exception message, and
 * that a USBKey serialized by GetBytes2, DES-encoded, decoded and rebuilt by ToObject keeps every
 * field.
 */
using System;
using Xunit;

namespace TALDAVEL.USBDog.Tests
{
    public class DogTests
    {
        [Fact]
        public void GetDogContentReturnsNullWithoutLock()
        {
            Assert.Null(Dog.GetDogContent());
        }

        [Fact]
        public void UPDDogThrowsWithoutLock()
        {
            // Assert.Throws<T> needs the exact type, so a thrown subclass of Exception would fail
            // this test.
            var ex = Assert.Throws<Exception>(() => Dog.UPDDog());
            Assert.Equal("获取设备失败！请检查是否插入加密狗。", ex.Message);
        }

        [Fact]
        public void KeyRecordSurvivesEncodeAndDecode()
        {
            var key = new USBKey { Type = 3, Xzqdm = "110105", SelfPrivateKey = "私钥", SelfPublicKey = "公钥", PublicKey = "服务端公钥" };
            var plain = key.GetBytes2();
            var coded = DES.DESEnCode(plain);
            // This checks only that encoding changed the bytes; the decode below checks that it is
            // reversible.
            Assert.NotEqual(plain, coded);

            var back = USBKey.ToObject(DES.DESDeCode(coded));
            Assert.Equal(key.Type, back.Type);
            Assert.Equal(key.Xzqdm, back.Xzqdm);
            Assert.Equal(key.SelfPrivateKey, back.SelfPrivateKey);
            Assert.Equal(key.SelfPublicKey, back.SelfPublicKey);
            Assert.Equal(key.PublicKey, back.PublicKey);

            // ToObject must give null both for null input and for a four-byte buffer of zeros.
            Assert.Null(USBKey.ToObject(null));
            Assert.Null(USBKey.ToObject(new byte[4]));
        }
    }
}
