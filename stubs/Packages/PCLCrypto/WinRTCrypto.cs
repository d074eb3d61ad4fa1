// Stand-in for the PCLCrypto package, which no registry serves: the WinRTCrypto members that
// 001 AppComponents/CryptoHelper calls, handed on to System.Security.Cryptography
// (AES-CBC with PKCS7 padding, SHA-256, base64).
using System;
using System.Text;

namespace PCLCrypto
{
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public enum HashAlgorithm
    {
        Sha256
    }

    public interface ICryptographicKey
    {
    }

    public interface ISymmetricKeyAlgorithmProvider
    {
        ICryptographicKey CreateSymmetricKey(byte[] keyMaterial);
    }

    public interface ISymmetricKeyAlgorithmProviderFactory
    {
        ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm);
    }

    public interface IHashAlgorithmProvider
    {
        byte[] HashData(byte[] data);
    }

    public interface IHashAlgorithmProviderFactory
    {
        IHashAlgorithmProvider OpenAlgorithm(HashAlgorithm algorithm);
    }

    public interface ICryptographicEngine
    {
        byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null);
        byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null);
    }

    public interface ICryptographicBuffer
    {
        byte[] CreateFromByteArray(byte[] value);
        byte[] ConvertStringToBinary(string value, Encoding encoding);
        string EncodeToBase64String(byte[] buffer);
        byte[] DecodeFromBase64String(string value);
    }

    public static class WinRTCrypto
    {
        public static ISymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new SymmetricProviderFactory();
        public static IHashAlgorithmProviderFactory HashAlgorithmProvider { get; } = new HashProviderFactory();
        public static ICryptographicEngine CryptographicEngine { get; } = new Engine();
        public static ICryptographicBuffer CryptographicBuffer { get; } = new CryptoBuffer();

        private sealed class AesKey : ICryptographicKey
        {
            public byte[] Material;
        }

        private sealed class SymmetricProviderFactory : ISymmetricKeyAlgorithmProviderFactory
        {
            /// <summary>
            /// OpenAlgorithm ignores its argument and always returns the AES-CBC provider with
            /// PKCS7 padding. PCLCrypto instead opens whichever algorithm is asked for, but this
            /// enum has AesCbcPkcs7 as its only member.
            /// </summary>
            public ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm) => new AesCbcPkcs7Provider();
        }

        private sealed class AesCbcPkcs7Provider : ISymmetricKeyAlgorithmProvider
        {
            /// <summary>The key must be 16, 24 or 32 bytes (AES-128/192/256); any other length throws.</summary>
            public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial)
            {
                if (keyMaterial == null) throw new ArgumentNullException(nameof(keyMaterial));
                if (keyMaterial.Length != 16 && keyMaterial.Length != 24 && keyMaterial.Length != 32)
                    throw new ArgumentException("AES key material must be 16, 24 or 32 bytes.", nameof(keyMaterial));
                return new AesKey { Material = (byte[])keyMaterial.Clone() };
            }
        }

        private sealed class Engine : ICryptographicEngine
        {
            public byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
            {
                using (var aes = CreateAes(key))
                {
                    return aes.EncryptCbc(data, IvOrZero(iv), System.Security.Cryptography.PaddingMode.PKCS7);
                }
            }

            public byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
            {
                using (var aes = CreateAes(key))
                {
                    return aes.DecryptCbc(data, IvOrZero(iv), System.Security.Cryptography.PaddingMode.PKCS7);
                }
            }

            private static System.Security.Cryptography.Aes CreateAes(ICryptographicKey key)
            {
                var aes = System.Security.Cryptography.Aes.Create();
                aes.Key = ((AesKey)key).Material;
                return aes;
            }

            /// <summary>A null IV means an all-zero block.</summary>
            private static byte[] IvOrZero(byte[] iv) => iv ?? new byte[16];
        }

        private sealed class HashProviderFactory : IHashAlgorithmProviderFactory
        {
            /// <summary>
            /// The algorithm argument is ignored here as well, and SHA-256 is always returned.
            /// PCLCrypto opens the requested hash, but Sha256 is the only member of this enum.
            /// </summary>
            public IHashAlgorithmProvider OpenAlgorithm(HashAlgorithm algorithm) => new Sha256Provider();
        }

        private sealed class Sha256Provider : IHashAlgorithmProvider
        {
            public byte[] HashData(byte[] data) => System.Security.Cryptography.SHA256.HashData(data);
        }

        private sealed class CryptoBuffer : ICryptographicBuffer
        {
            public byte[] CreateFromByteArray(byte[] value) => (byte[])value.Clone();
            public byte[] ConvertStringToBinary(string value, Encoding encoding) => encoding.GetBytes(value);
            public string EncodeToBase64String(byte[] buffer) => Convert.ToBase64String(buffer);
            public byte[] DecodeFromBase64String(string value) => Convert.FromBase64String(value);
        }
    }
}
