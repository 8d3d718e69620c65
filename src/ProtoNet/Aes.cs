using System;
using System.IO;
using System.Security.Cryptography;

namespace ProtoNet
{
    /// <summary>
    /// AES-256-CBC with PKCS#7 padding. The key is the session's 32-byte key; each message gets a
    /// random 16-byte IV, written in front of its ciphertext.
    /// </summary>
    public class Aes
    {
        const Int32 _IVSize = 16;

        public static Aes Instance = new Aes();

        public byte[] Encrypt(byte[] key, byte[] data, int offset, int count)
        {
            using (var aes = System.Security.Cryptography.Aes.Create())
            using (var stream = new MemoryStream())
            {
                aes.Key = key;
                aes.GenerateIV();
                stream.Write(aes.IV, 0, _IVSize);

                byte[] encrypted = aes.EncryptCbc(new ReadOnlySpan<byte>(data, offset, count), aes.IV, PaddingMode.PKCS7);
                stream.Write(encrypted, 0, encrypted.Length);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes the plaintext to dest. Any failure, a wrong key or a cut message, returns null.
        /// </summary>
        public Stream Decrypt(byte[] key, Stream dest, byte[] data, int offset, int count)
        {
            try
            {
                using (var aes = System.Security.Cryptography.Aes.Create())
                {
                    aes.Key = key;
                    byte[] iv = new byte[_IVSize];
                    Array.Copy(data, offset, iv, 0, _IVSize);

                    byte[] decrypted = aes.DecryptCbc(new ReadOnlySpan<byte>(data, offset + _IVSize, count - _IVSize), iv, PaddingMode.PKCS7);
                    dest.Write(decrypted, 0, decrypted.Length);
                    return dest;
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
