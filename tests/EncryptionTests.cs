/*
 * Checks the cryptographic helpers with round trips and bad input: RSA keys, signing and
 * encryption, DES on strings and bytes, two compressors, MD5 of text and files, and a few single
 * cases.
 */
using System.IO;
using System.Linq;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void Rsa_SignVerifyEncryptDecrypt()
        {
            string key = Encryption.GetRSAKey(true);
            // Only the private key XML holds the <D> element; GetRSAKey(false) gives the public
            // part alone.
            Assert.Contains("<D>", key);
            Assert.DoesNotContain("<D>", Encryption.GetRSAKey(false));

            string sign = Encryption.Signature("hello", key);
            Assert.True(Encryption.Authentication("hello", sign, key));
            // One changed letter makes the signature check fail.
            Assert.False(Encryption.Authentication("hellO", sign, key));
            Assert.Equal("hello", Encryption.RSADecrypt(Encryption.RSAEncrypt("hello", key), key));
        }

        [Fact]
        public void Rsa_FailedSignOrEncryptGivesNullAndBadCipherGivesItBack()
        {
            string key = Encryption.GetRSAKey(true);
            // A malformed key makes signing and encrypting return null; undecodable cipher text
            // comes back unchanged from RSADecrypt, and verification returns false rather than
            // throwing.
            Assert.Null(Encryption.Signature("text", "<bad/>"));
            Assert.Null(Encryption.RSAEncrypt("text", "<bad/>"));
            Assert.Equal("not base64!", Encryption.RSADecrypt("not base64!", key));
            Assert.False(Encryption.Authentication("text", "not base64!", key));
        }

        [Fact]
        public void Des_StringsAndBytesRoundTrip()
        {
            // A three-character key still works for strings; the byte overloads are tried with an
            // eight-character key and a byte above 127.
            string cipher = Encryption.DESEncrypt("中文 text", "key");
            Assert.NotEqual("中文 text", cipher);
            Assert.Equal("中文 text", Encryption.DESDecrypt(cipher, "key"));

            byte[] data = { 0, 1, 2, 250 };
            Assert.Equal(data, Encryption.DESDecrypt(Encryption.DESEncrypt(data, "12345678"), "12345678"));
        }

        [Fact]
        public void Des_BadBase64OrWrongKeyGivesTheInputBack()
        {
            string cipher = Encryption.DESEncrypt("secret", "key");
            // Decrypting with the wrong key, or decrypting non-Base64 text, returns the input as
            // given.
            Assert.Equal(cipher, Encryption.DESDecrypt(cipher, "other"));
            Assert.Equal("not base64!", Encryption.DESDecrypt("not base64!", "key"));
        }

        [Fact]
        public void Compression_RoundTripsAndBadGZipGivesNull()
        {
            // 40000 bytes cycling through 0 to 6 round-trip through both compressors; ten bytes
            // that aren't compressed data give null from ZipDecompress and a log line.
            byte[] data = Enumerable.Range(0, 40000).Select(i => (byte)(i % 7)).ToArray();
            Assert.Equal(data, Encryption.Decompress(Encryption.Compress(data)));
            Assert.Equal(data, Encryption.ZipDecompress(Encryption.ZipCompress(data)));

            string dir = TempConfig.Use();
            Assert.Null(Encryption.ZipDecompress(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }));
            Assert.Contains("解压失败", TempConfig.LogText(dir));
        }

        [Fact]
        public void Md5_OfTextAndFile()
        {
            // GetMd5Hash gives upper-case hex and GetFileMD5 lower-case; VerifyMd5Hash accepts the
            // lower-case form, so it compares without regard to case.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Encryption.GetMd5Hash("abc"));
            Assert.True(Encryption.VerifyMd5Hash("abc", "900150983cd24fb0d6963f7d28e17f72"));
            Assert.False(Encryption.VerifyMd5Hash("abd", "900150983cd24fb0d6963f7d28e17f72"));

            string file = Path.Combine(TempConfig.Use(), "abc.txt");
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Encryption.GetFileMD5(file));
        }

        [Fact]
        public void Slips_ChineseSignatureDecompressLengthAndSpellCodeX()
        {
            string key = Encryption.GetRSAKey(true);
            // Signing Chinese text, compressing a three-byte input and taking the initials of a
            // word that starts with X are each checked once.
            Assert.True(Encryption.Authentication("你好", Encryption.Signature("你好", key), key));
            Assert.Equal(new byte[] { 1, 2, 3 }, Encryption.Decompress(Encryption.Compress(new byte[] { 1, 2, 3 })));
            Assert.Equal("XS", Helper.GetSpellCode("学生"));
        }
    }
}
