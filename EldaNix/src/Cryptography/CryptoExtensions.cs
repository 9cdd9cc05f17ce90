namespace EldaNix.Cryptography {

    /// <summary>
    /// The <see cref="Crypto"/> string ciphers as extension methods on the text itself.
    /// </summary>
    public static class CryptoExtensions {

        public static string AesEncrypt(this string plainText) {
            return Crypto.AesEncrypt(plainText);
        }

        public static string AesDecrypt(this string encryptedText) {
            return Crypto.AesDecrypt(encryptedText);
        }

        public static string DESDecrypt(this string encryptedText, string helperKey) {
            return Crypto.DESDecrypt(encryptedText, helperKey);
        }
    }
}
