/*
 * Wraps PCLCrypto to give AES in CBC mode with PKCS7 padding under one key, which the constructor
 * builds from a string's UTF-8 bytes. It also offers a static SHA-256 hex digest. The byte methods
 * encrypt and decrypt directly, and the string methods wrap them in Base64 so ciphertext moves as
 * text. DecryptString undoes EncryptString only under the same key string.
 */
using PCLCrypto;
using System;
using System.Text;

namespace KiltaMobiili.AppComponents
{
    /// <summary>Wrapper around PCLCrypto library</summary>
    public class CryptoHelper
    {
        private readonly ISymmetricKeyAlgorithmProvider _provider;
        private readonly ICryptographicKey _key;
        private readonly byte[] _keyMaterial;
        private readonly byte[] _iv;

        public CryptoHelper(string key)
        {
            // AES takes only 16, 24 or 32 byte keys, so the key string's UTF-8 length must be one
            // of these: 32 ASCII characters give a 256-bit key, while each non-ASCII character
            // takes several bytes.
            _provider = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            _keyMaterial = GetKeyMaterial(key);
            _key = _provider.CreateSymmetricKey(_keyMaterial);
            _iv = null;
        }

        /// <summary>Sha256 has for string data.</summary>
        /// <returns>String representation of hash.</returns>
        public static string ComputeHash(string data)
        {
            var cryptoBuffer = WinRTCrypto.CryptographicBuffer.CreateFromByteArray(Encoding.UTF8.GetBytes(data));
            var hashAlgoritmProvider = WinRTCrypto.HashAlgorithmProvider.OpenAlgorithm(HashAlgorithm.Sha256);
            // SHA-256 yields 32 bytes and "x2" writes each as two lowercase hex digits, so the
            // result is always 64 characters.
            byte[] bytes = hashAlgoritmProvider.HashData(cryptoBuffer);

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }

            return builder.ToString();
        }

        /// <summary>Gets the bytes of the key.</summary>
        private byte[] GetKeyMaterial(string key)
        {
            return WinRTCrypto.CryptographicBuffer.ConvertStringToBinary(key, Encoding.UTF8);
        }

        /// <summary>Encrypts the given data.</summary>
        /// <returns>Encrypted data as byte[]</returns>
        public byte[] EncryptData(byte[] data)
        {
            return WinRTCrypto.CryptographicEngine.Encrypt(_key, data, _iv);
        }

        /// <summary>Decrypts the given data.</summary>
        /// <returns>Decrypted data as byte[]</returns>
        public byte[] DecryptData(byte[] data)
        {
            return WinRTCrypto.CryptographicEngine.Decrypt(_key, data, _iv);
        }

        /// <summary>Encrypts the given string.</summary>
        /// <returns>Encrypted string converted to Base 64 string.</returns>
        public string EncryptString(string value)
        {
            // Encoding the UTF-8 bytes as Base64 and decoding them again gives back the same
            // bytes. For example, "hi" becomes 68 69, then aGk=, then 68 69 again; PKCS7 pads this
            // to one 16-byte block, whose Base64 form is 24 characters.
            var base64encodedValue = ConvertStringToBase64(value);
            var data = GetBytesFromString(base64encodedValue);
            var encrypted = EncryptData(data);
            return GetStringFromBytes(encrypted);
        }

        /// <summary>Decrypts the given Base 64 string.</summary>
        /// <returns>Decrypted string.</returns>
        public string DecryptString(string value)
        {
            // Any exception, such as input that is not valid Base64 or bad padding after
            // decryption, is returned as null, so callers must check for null.
            try
            {
                var data = GetBytesFromString(value);
                byte[] decrypted = DecryptData(data);
                // The decrypted bytes are the UTF-8 plaintext, and this Base64 round trip passes
                // them through unchanged before they are decoded as UTF-8.
                var base64encodedValue = GetStringFromBytes(decrypted);
                return ConvertBase64StringToUtf8(base64encodedValue);
            }
            catch (Exception) 
            {                           
                return null;
            }
        }

        /// <summary>Gets Base 64 string by using given byte[].</summary>
        private string GetStringFromBytes(byte[] data)
        {
            return WinRTCrypto.CryptographicBuffer.EncodeToBase64String(data);            
        }

        private byte[] GetBytesFromString(string data)
        {
            return WinRTCrypto.CryptographicBuffer.DecodeFromBase64String(data);
        }

        private string ConvertStringToBase64(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        private string ConvertBase64StringToUtf8(string value)
        {
            byte[] decbuff = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(decbuff, 0, decbuff.Length);
        }
    }
}
