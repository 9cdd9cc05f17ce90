/*
 * Static hashing and symmetric-encryption helpers that take and return strings. The hash methods
 * encode the input, hash it with MD5 or SHA-256 and return lowercase hex. The encrypt methods
 * return Base64, and the decrypt methods take it back. Each encrypt/decrypt pair must derive the
 * same key and IV: for DES that is the caller's eight-character key plus a fixed IV, and for AES
 * it is the output of GenerateKey and GenerateInitializationVector. Cipher failures are caught and
 * turned into an empty string; only the DES key-length check throws.
 */
namespace EldaNix.Cryptography {
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Diagnostics;

    public abstract class Crypto {

        public const string CRYPTOKEY = "YOUR_CRYPTO_KEY";

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, giving 32
        /// characters.
        /// </summary>
        public static string GetMD5Hash(string strData) {

            string hash = "";
            MD5 md5Hash = MD5.Create();
            // Convert the input string to a byte array and compute the hash. 
            byte[] data = new UTF8Encoding().GetBytes(strData);
            byte[] dataMd5 = md5Hash.ComputeHash(data);

                foreach (byte actByte in dataMd5) {
                    hash += actByte.ToString("x2");
                }
            return hash;
        }

        /// <summary>
        /// Hashes the UTF-16 little-endian bytes instead of UTF-8, so for "a" the hashed bytes are
        /// 61 00 and the result differs from GetMD5Hash("a").
        /// </summary>
        public static string GetMD5UnicodeHash(string strData) {
            Encoder enc = UnicodeEncoding.Unicode.GetEncoder();
            // UTF-16 needs exactly two bytes per char, so the buffer size is known in advance; the
            // final true flushes the encoder's state.
            byte[] unicodeText = new byte[strData.Length * 2];
            enc.GetBytes(strData.ToCharArray(), 0, strData.Length, unicodeText, 0, true);

            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(unicodeText);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < result.Length; i++) {
                sb.Append(result[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Encodes as ASCII rather than UTF-8, so for non-ASCII text the result differs from
        /// hashing its UTF-8 bytes; the output is 64 hex characters.
        /// </summary>
        public static string GetSHA256Hash(string strData) {

            string hash = "";
            SHA256 sha256Hash = SHA256.Create();
            // Convert the input string to a byte array and compute the hash. 
            byte[] data = new ASCIIEncoding().GetBytes(strData);
            byte[] dataSha = sha256Hash.ComputeHash(data);

                foreach (byte actByte in dataSha) {
                    hash += actByte.ToString("x2");
                }
            return hash;
        }
		
		/// <summary>
		/// Marked obsolete with error set to true, so any call fails to compile; it pairs with
		/// DESDecrypt, which uses the same IV bytes.
		/// </summary>
		[Obsolete("Use AesEncrypt()",true)]
        public static string DESEncrypt(string text, string helperKey) {
            // DES takes a 64-bit key, so exactly eight characters (eight ASCII bytes) are
            // required; this check throws before the try, unlike cipher errors.
            if (helperKey.Length != 8) {
                throw new InvalidOperationException("The helperKey must have a length of 8 characters, not less, not more");
            }

            byte[] key = System.Text.Encoding.ASCII.GetBytes(helperKey);
            byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

            MemoryStream ms = null;
            try {
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();

                byte[] byteIn = System.Text.Encoding.UTF8.GetBytes(text);
                ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, csp.CreateEncryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(byteIn, 0, byteIn.Length);
                // FlushFinalBlock writes the padded last block into ms; reading ms before it would
                // lose the tail.
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            } catch (Exception err) {
                Trace.WriteLine(err);
            } finally {
                if (ms != null) {
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reverses DESEncrypt: Base64 in, UTF-8 text out, with the same key rule and IV. Bad
        /// Base64, a wrong key or broken padding is traced and yields "", which cannot be told
        /// apart from an encrypted empty string.
        /// </summary>
        public static string DESDecrypt(string encryptedText, string helperKey) {
            if (helperKey.Length != 8) {
                throw new InvalidOperationException("The helperKey must have a length of 8 characters, not less, not more");
            }

            byte[] key = System.Text.Encoding.ASCII.GetBytes(helperKey);
            byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            MemoryStream ms = null;
            try {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = Convert.FromBase64String(encryptedText);
                ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                return encoding.GetString(ms.ToArray());
            } catch (Exception err) {
                Trace.WriteLine(err);
            } finally {
                if (ms != null) {
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Encrypts the text that StreamWriter writes as UTF-8 and returns it as Base64; any
        /// exception gives "".
        /// </summary>
        public static string AesEncrypt(string plainText) {
            try {
                string CypherText = string.Empty;
                using (AesCryptoServiceProvider AesProvider = new AesCryptoServiceProvider()) {
                    //do not change the order of the lines below
                    AesProvider.Key = GenerateKey(32);
                    AesProvider.IV = GenerateInitializationVector(16);
                    ICryptoTransform Encryptor = AesProvider.CreateEncryptor(AesProvider.Key, AesProvider.IV);
                    using (MemoryStream MemoryStream = new MemoryStream()) {
                        using (CryptoStream CryptoStream = new CryptoStream(MemoryStream, Encryptor, CryptoStreamMode.Write)) {
                            using (StreamWriter Writer = new StreamWriter(CryptoStream)) {
                                Writer.Write(plainText);
                            }
                            // Read only after the writer's using block ends, because disposing the
                            // writer closes the CryptoStream, which writes the final padded block;
                            // reading earlier would miss it.
                            CypherText = Convert.ToBase64String(MemoryStream.ToArray());
                        }
                    }
                }
                return CypherText;
            } catch {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reverses AesEncrypt with the same derived key and IV, reading the whole plaintext
        /// through a CryptoStream in read mode; invalid Base64 or padding gives "".
        /// </summary>
        public static string AesDecrypt(string encryptedText) {
            try {
                string PlainText;
                using (AesCryptoServiceProvider AesProvider = new AesCryptoServiceProvider()) {
                    //do not change the order of the lines below
                    AesProvider.Key = GenerateKey(32);
                    AesProvider.IV = GenerateInitializationVector(16);
                    ICryptoTransform Decryptor = AesProvider.CreateDecryptor(AesProvider.Key, AesProvider.IV);
                    using (MemoryStream MemoryStream = new MemoryStream(Convert.FromBase64String(encryptedText))) {
                        using (CryptoStream CryptoStream = new CryptoStream(MemoryStream, Decryptor, CryptoStreamMode.Read)) {
                            using (StreamReader StreamReader = new StreamReader(CryptoStream)) {
                                PlainText = StreamReader.ReadToEnd();
                            }
                        }
                    }
                }
                return PlainText;
            } catch {
                return string.Empty;
            }
        }

        /// <summary>
        /// Byte i is i * 15, e.g. index 2 holds 30 and index 15 holds 225, so the 16 default bytes
        /// fit in a byte; a larger len wraps modulo 256.
        /// </summary>
        private static byte[] GenerateInitializationVector(int len = 16) {
            var marlist = new System.Collections.Generic.List<byte>();

            for (int i = 0; i < len; i++) {
                marlist.Add((byte)(i * 15));
            }

            return marlist.ToArray();
        }

        /// <summary>
        /// Byte i is i * 7, giving 32 bytes (a 256-bit AES key) from 0 up to 217. The same bytes
        /// come back on every call, which is what lets AesDecrypt reverse AesEncrypt.
        /// </summary>
        private static byte[] GenerateKey(int len = 32) {
            var marlist = new System.Collections.Generic.List<byte>();

            for (int i = 0; i < len; i++) {
                marlist.Add((byte)(i * 7));
            }

            return marlist.ToArray();
        }
    }
}
