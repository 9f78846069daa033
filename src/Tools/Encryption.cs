/*
 * Bundles static helpers for RSA signing and encryption, DES encryption, Deflate and GZip
 * compression, and MD5 hashing. Strings become bytes through Encoding.Default, and binary results
 * travel as Base64, so both ends must use the same encoding. The string methods report failure
 * differently: Signature and RSAEncrypt return null, Authentication returns false, and RSADecrypt
 * and DESDecrypt hand back their input unchanged. XmlDocument uses the byte-level DES overloads to
 * read and write its encrypted file.
 */
using System.IO;
using System;
using System.Security.Cryptography;
using System.Text;


namespace Evraro.Tools
{
    /// <summary>
    /// 加密算法类
    /// </summary>
    public class Encryption
    {

        #region 数字签名部分
        /// <summary>
        /// 获得RSA的keypair
        /// </summary>
        /// <param name="includePrivateParameters">包含RSA私钥</param>
        public static string GetRSAKey(bool includePrivateParameters)
        {
            string publicPrivateKeyXML = null;
            // Each call builds a new provider, which generates a fresh random key pair.
            // GetRSAKey(false) and GetRSAKey(true) therefore return keys from different pairs. To
            // get a matching public key, load the private XML into a provider and export it with
            // false.
            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
            {
                publicPrivateKeyXML = RSA.ToXmlString(includePrivateParameters);
                RSA.Clear();
            }
            return publicPrivateKeyXML;
        }

        /// <summary>
        /// 用RSAPrivateKey签名文本
        /// </summary>
        /// <param name="sourceText">原始文本</param>
        /// <param name="RSAPrivateKey">RSA秘密钥</param>
        /// <returns>签名后的文本</returns>
        public static string Signature(string sourceText, string RSAPrivateKey)
        {
            try
            {
                //将待加密的明文编码为byte[]
                byte[] plainTextBuffer = Encoding.Default.GetBytes(sourceText);
                byte[] signatureBuffer;
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    //加载密钥
                    RSA.FromXmlString(RSAPrivateKey);

                    // Creates a PKCS#1 v1.5 signature over a SHA-1 digest; Authentication must use
                    // the same hash name and the same text encoding to verify it.
                    RSAPKCS1SignatureFormatter signatureFormatter = new RSAPKCS1SignatureFormatter(RSA);
                    signatureFormatter.SetHashAlgorithm("SHA1");//这里使用sha-1
                    //在文本的sha1摘要上签名
                    SHA1Managed sha = new SHA1Managed();
                    byte[] hash = sha.ComputeHash(plainTextBuffer);
                    //对Hash值计算签名
                    signatureBuffer = signatureFormatter.CreateSignature(hash);

                    sha.Clear();
                    RSA.Clear();
                }
                //返回签过名后的文本
                return Convert.ToBase64String(signatureBuffer);
            }
            catch
            {
                // Any failure ends here and yields null instead of an exception, for example
                // malformed key XML or a key without private parameters.
                return null;
            }
        }

        /// <summary>
        /// 用RSAPublicKey认证签名后的文本
        /// </summary>
        /// <param name="sourceText">原始文本</param>
        /// <param name="RSAPublicKey">RSA公钥</param>
        public static bool Authentication(string sourceText, string signText, string RSAPublicKey)
        {
            bool success = false;
            try
            {
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    //加载密钥
                    RSA.FromXmlString(RSAPublicKey);
                    RSAPKCS1SignatureDeformatter RSADeformatter = new RSAPKCS1SignatureDeformatter(RSA);
                    RSADeformatter.SetHashAlgorithm("SHA1");
                    //解密签名
                    byte[] deformatterData = Convert.FromBase64String(signText);
                    using (SHA1Managed sha = new SHA1Managed())
                    {
                        //取得原文的HASH
                        byte[] hash = sha.ComputeHash(Encoding.Default.GetBytes(sourceText));
                        //认证签名
                        success = RSADeformatter.VerifySignature(hash, deformatterData);
                        sha.Clear();
                    }
                    RSADeformatter = null;
                    RSA.Clear();
                }
                //返回认证结果
                return success;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region RSA加密
        /// <summary>
        /// RSA加密处理
        /// </summary>
        /// <param name="plaintext">需要RSA加密的字符串</param>
        /// <param name="RSAPublicKey">RSA公钥</param>
        /// <returns>RSA加密后的Base64字符串</returns>
        public static string RSAEncrypt(string plaintext, string RSAPublicKey)
        {
            try
            {
                byte[] cipherbytes;
                //将待加密的明文编码为byte[]
                byte[] buffer = Encoding.Default.GetBytes(plaintext);
                using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
                {
                    //加载密钥
                    RSA.FromXmlString(RSAPublicKey);
                    // false selects PKCS#1 v1.5 padding, which limits input to the key length in
                    // bytes minus 11. With a 1024-bit key that is 128 - 11 = 117 bytes of encoded
                    // text. Longer input makes Encrypt throw, so the method returns null.
                    cipherbytes = RSA.Encrypt(buffer, false);
                    RSA.Clear();
                }
                return Convert.ToBase64String(cipherbytes);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region RSA解密
        /// <summary>
        /// 解密由RSA加密的字符串
        /// </summary>
        /// <param name="ciphertext">待解密的b64字符串</param>
        /// <param name="RSAPrivateKey">RSA秘密钥</param>
        /// <returns>解密后的字符串</returns>
        public static string RSADecrypt(string ciphertext, string RSAPrivateKey)
        {
            try
            {
                byte[] result;
                byte[] inputBytes = Convert.FromBase64String(ciphertext);
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    //加载密钥
                    rsa.FromXmlString(RSAPrivateKey);
                    // Must match the padding choice in RSAEncrypt; a wrong key or mismatched
                    // padding makes Decrypt throw.
                    result = rsa.Decrypt(inputBytes, false);
                    rsa.Clear();
                }
                //将解密得到的明文解码为字符串
                return System.Text.Encoding.Default.GetString(result);
            }
            catch
            {
                // On failure the Base64 input comes back as it was, so the caller receives the
                // ciphertext string instead of an error.
                return ciphertext;
            }
        }
        #endregion

        #region DES加密和解密

        /// <summary>
        /// DES加密字符到Base64
        /// </summary>
        /// <param name="plainText">需要加密的字符串</param>
        /// <param name="encrKey">ASCII加密密钥</param>
        /// <returns>BASE64加密的字符串</returns>
        public static string DESEncrypt(string plainText, string encrKey)
        {
            byte[] plainBytes = Encoding.Default.GetBytes(plainText);
            byte[] bt = DESEncrypt(plainBytes, encrKey);
            // Falls back to the unencrypted text when the byte overload yields null.
            if (bt == null) return plainText;
            return Convert.ToBase64String(bt);
        }
        /// <summary>
        /// DES加密字符
        /// </summary>
        /// <param name="plainBytes">需要加密的数据</param>
        /// <param name="encrKey">ASCII加密密钥</param>
        /// <returns>加密后的数据</returns>
        public static byte[] DESEncrypt(byte[] plainBytes, string encrKey)
        {
            // Short keys are padded on the left with spaces and long ones are cut to their first 8
            // characters. "abc" becomes "     abc" and "abcdefghXYZ" becomes "abcdefgh", so keys
            // that share their first 8 characters encrypt identically.
            encrKey = encrKey.PadLeft(8, ' ');
            byte[] tmpIV = { 0x90, 0xAB, 0x78, 0x12, 0xEF, 0x56, 0x34, 0xCD };
            byte[] cryptBytes = null;
            //创建DES对象
            using (DESCryptoServiceProvider DESProvider = new DESCryptoServiceProvider())
            {
                // ECB encrypts each 8-byte block on its own, so the IV has no effect and equal
                // plaintext blocks give equal ciphertext blocks. The default PKCS7 padding rounds
                // output up to the next multiple of 8 and always adds at least one byte: 13 bytes
                // become 16, and 16 become 24.
                DESProvider.Mode = CipherMode.ECB;
                //创建内存流

                using (MemoryStream memStream = new MemoryStream())
                {
                    // The key is encoded as UTF-8, so a non-ASCII character among the first 8
                    // characters makes the key longer than the 8 bytes DES needs, and creating the
                    // encryptor fails.
                    byte[] bKey = System.Text.Encoding.UTF8.GetBytes(encrKey.Substring(0, 8));
                    //创建基于此内存流，使用DES密钥和IV的加密数据流
                    using (CryptoStream cryptStream = new CryptoStream(memStream,
                        DESProvider.CreateEncryptor(bKey, tmpIV), CryptoStreamMode.Write))
                    {
                        //将加密的数据全部写入内存流
                        cryptStream.Write(plainBytes, 0, plainBytes.Length);
                        //冲掉CryptoStream流
                        cryptStream.FlushFinalBlock();
                        // Disposing the CryptoStream also closes memStream; ToArray still works on
                        // a closed MemoryStream, which is why the bytes are read after this block.
                        cryptStream.Close();
                        cryptStream.Dispose();
                    }
                    //从内存流中提取数据
                    cryptBytes = memStream.ToArray();
                    memStream.Close();
                    memStream.Dispose();
                }
                DESProvider.Clear();
            }
            return cryptBytes;
        }
        /// <summary>
        /// DES解密BASE64密文
        /// </summary>
        /// <param name="cipherText">需要解密的字符串</param>
        /// <param name="decrKey">ASCII解密密钥</param>
        /// <returns>解密后的字符串</returns>
        public static string DESDecrypt(string cipherText, string decrKey)
        {
            byte[] cipherBytes;
            try
            {
                cipherBytes = Convert.FromBase64String(cipherText);
            }
            catch
            {
                // Text that is not Base64 is returned unchanged, as is text the byte overload
                // cannot decrypt, so values stored without encryption pass through.
                return cipherText;
            }
            byte[] bt = DESDecrypt(cipherBytes, decrKey);
            if (bt == null)
            {
                return cipherText;
            }
            return Encoding.Default.GetString(bt);
        }
        /// <summary>
        /// DES解密Byte[]
        /// </summary>
        /// <param name="cipherBytes">需要解密的数据</param>
        /// <param name="decrKey">ASCII解密密钥</param>
        /// <returns>解密后的数据</returns>
        public static byte[] DESDecrypt(byte[] cipherBytes, string decrKey)
        {
            // The key handling and ECB settings must match DESEncrypt byte for byte, or the
            // padding check fails on decryption.
            decrKey = decrKey.PadLeft(8, ' ');
            byte[] plainBytes = null;
            byte[] tmpIV = { 0x90, 0xAB, 0x78, 0x12, 0xEF, 0x56, 0x34, 0xCD };
            //创建DES对象
            using (DESCryptoServiceProvider DESProvider = new DESCryptoServiceProvider())
            {
                DESProvider.Mode = CipherMode.ECB;
                //创建内存流
                using (MemoryStream memStream = new MemoryStream())
                {
                    byte[] bKey = System.Text.Encoding.UTF8.GetBytes(decrKey.Substring(0, 8));
                    //创建基于此内存流，使用DES密钥和IV的解密数据流
                    try
                    {
                        using (CryptoStream cryptStream = new CryptoStream(memStream,
                        DESProvider.CreateDecryptor(bKey, tmpIV), CryptoStreamMode.Write))
                        {
                            //将解密的数据全部写入内存流
                            cryptStream.Write(cipherBytes, 0, cipherBytes.Length);
                            //冲掉CryptoStream流
                            cryptStream.FlushFinalBlock();
                            cryptStream.Close();
                            cryptStream.Dispose();
                        }
                    }
                    catch
                    {
                        // A wrong key, or damaged or truncated ciphertext, normally shows up as a
                        // padding or length error at FlushFinalBlock and yields null. The try also
                        // covers creating the decryptor with an invalid key.
                        return null;
                    }
                    //从内存流中提取数据
                    plainBytes = memStream.ToArray();
                    memStream.Close();
                    memStream.Dispose();
                }
                DESProvider.Clear();
            }
            return plainBytes;
        }
        #endregion

        #region GZiP解压缩

        //压缩
        public static byte[] Compress(byte[] buffer)
        {
            // Produces raw Deflate data with no GZip header or checksum, so the output round-trips
            // only with Decompress and not with ZipDecompress.
            MemoryStream ms = new MemoryStream();
            System.IO.Compression.DeflateStream Zip =
                                         new System.IO.Compression.DeflateStream(ms,
            System.IO.Compression.CompressionMode.Compress, true);
            Zip.Write(buffer, 0, buffer.Length);
            // The stream was opened with leaveOpen true, so Close writes the final compressed
            // block without closing ms. ToArray must come after this Close or the tail of the data
            // is missing.
            Zip.Close();
            return ms.ToArray();
        }

        //解压缩
        public static byte[] Decompress(byte[] buffer)
        {
            MemoryStream ms = new MemoryStream();
            // The input is copied into a separate stream and rewound so that the Deflate reader
            // starts at the first byte.
            ms.Write(buffer, 0, buffer.Length);
            ms.Position = 0;
            System.IO.Compression.DeflateStream Zip = new System.IO.Compression.DeflateStream(ms,
            System.IO.Compression.CompressionMode.Decompress);

            Zip.Flush();

            // Output grows in steps of 16640 bytes. Each time the buffer fills it grows by another
            // step, and the final resize trims it to the bytes actually read: 20000 decompressed
            // bytes end in a 33280-byte buffer cut to 20000. Malformed input throws out of Read,
            // because there is no catch here.
            int Leng = 16640;
            byte[] deBuffer = new byte[Leng];
            int dLen = 0, count;
            while ((count = Zip.Read(deBuffer, dLen, deBuffer.Length - dLen)) > 0)
            {
                dLen += count;
                if (dLen == deBuffer.Length) Array.Resize(ref deBuffer, dLen + Leng);
            }
            Zip.Close();
            Array.Resize(ref deBuffer, dLen);
            return deBuffer;
        }

        static  object zipLock = new object();
        /// <summary>
        /// 压缩数据
        /// </summary>
        public static byte[] ZipCompress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // GZip adds a header and a CRC trailer, which makes this format incompatible with
                // Compress and Decompress.
                System.IO.Compression.GZipStream zipStream = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress);
                zipStream.Write(data, 0, data.Length);
                // Closing flushes the GZip trailer into ms before ToArray reads it.
                zipStream.Close();
                return ms.ToArray();
            }
        }
        /// <summary>
        /// 解压数据
        /// </summary>
        public static byte[] ZipDecompress(byte[] data)
        {
            using (System.IO.Compression.GZipStream gzipStream = new System.IO.Compression.GZipStream(new MemoryStream(data), System.IO.Compression.CompressionMode.Decompress))
            {
                // Reads in 512-byte chunks until Read returns 0.
                byte[] bytes = new byte[512];
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    int count = 0;
                    try
                    {
                        do
                        {
                            count = gzipStream.Read(bytes, 0, bytes.Length);
                            if (count > 0)
                            {
                                memoryStream.Write(bytes, 0, count);
                            }
                        } while (count > 0);
                    }
                    catch
                    {
                        // Corrupt or non-GZip input is logged and reported as null instead of
                        // being thrown.
                        SysLog.WriteLog("解压失败", "");
                        
                        return null;
                    }
                    return memoryStream.ToArray();
                }
            }
        }
        #endregion

        #region MD5加密算法
        /// <summary>
        /// MD5 加密
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            using (MD5CryptoServiceProvider md5Hash = new MD5CryptoServiceProvider())
            {
                byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
                // BitConverter gives pairs such as "AB-CD". Removing the dashes leaves 32
                // uppercase hex characters, while GetFileMD5 produces lowercase.
                return BitConverter.ToString(data).Replace("-", "");
            }

        }

        /// <summary>
        /// 生成文件的MD5
        /// </summary>
        /// <returns>返回字符串</returns>
        public static string GetFileMD5(string filepath)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                // The file is hashed from the stream without being read fully into memory; a
                // missing file throws from File.OpenRead.
                using (FileStream file = File.OpenRead(filepath))
                {
                    byte[] Result = md5.ComputeHash(file);
                    foreach (byte x in Result)
                    {
                        sb.Append(x.ToString("x2"));

                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        ///  校验MD5密码
        /// </summary>
        public static bool VerifyMd5Hash(string input, string hash)
        {
            string hashOfInput = GetMd5Hash(input);
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The ordinal case-insensitive comparison accepts the hash in either letter case; a
            // null hash compares unequal and gives false.
            return 0 == comparer.Compare(hashOfInput, hash);
        }


        #endregion
    }
}
