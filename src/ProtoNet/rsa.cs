/*
 * Encrypts and decrypts byte data of any length with RSA by splitting it into fixed-size blocks.
 * Load the key first with LoadPubKeyXml(String), LoadPubKeyXmlString(String) or
 * LoadPrivateKeyXml(String), because encryption and decryption both lock on the provider these
 * create. Encrypt cuts the input into chunks of up to 117 bytes and writes 128 bytes of ciphertext
 * per chunk. Decrypt reads back 128-byte blocks and writes each decrypted result. The byte[]
 * overloads collect the output in a MemoryStream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ProtoNet
{
    public class Rsa
    {
        /// <summary>
        /// 117 plaintext bytes per block: a 128-byte block minus the 11 bytes of PKCS#1 v1.5
        /// padding, used because Encrypt is called with fOAEP set to false.
        /// </summary>
        const Int32 _EncryptionBufferSize = 128 - 11;
        const Int32 _DecryptionBufferSize = 128;

        RSACryptoServiceProvider m_rsaProvider;
        public String m_Key;

        public Rsa()
        {

        }
        /// <summary>
        /// Shared static instance. The lock statements let several threads use its one provider.
        /// </summary>
        public static Rsa Instance = new Rsa();

        public void LoadPubKeyXml(String path)
        {
            if (path != String.Empty)
            {
                if (!File.Exists(path))
                    throw new FileNotFoundException("Rsa public  File not exists: " + path);

                LoadPubKeyXmlString(File.ReadAllText(path));
            }
            else
            {
                throw new Exception();
            }
        }
        public void LoadPubKeyXmlString(String keyXml)
        {
            // Only the first key load has any effect. Once a provider exists, later calls return
            // without reading the XML.
            if (m_rsaProvider != null)
                return;

            m_rsaProvider = new RSACryptoServiceProvider();
            if (keyXml != String.Empty)
            {
                m_rsaProvider.FromXmlString(keyXml);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        public void LoadPrivateKeyXml(String path)
        {
            if (m_rsaProvider != null)
                return;

            m_rsaProvider = new RSACryptoServiceProvider();
            if (path != String.Empty)
            {
                if (!File.Exists(path))
                    throw new FileNotFoundException("Rsa  private File not exists: " + path);

                m_rsaProvider.FromXmlString(File.ReadAllText(path));
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        public byte[] Encrypt(byte[] data, int offset = 0)
        {
            return Encrypt(data, offset, data.Length - offset);
        }

        public byte[] Encrypt(byte[] data, int offset, int count)
        {
            using (MemoryStream stream = new MemoryStream(count))
            {
                if (Encrypt(stream, data, offset, count) != null)
                    return stream.ToArray();
            }
            return null;
        }

        public Stream Encrypt(Stream dest, byte[] data, int offset = 0)
        {
            return Encrypt(dest, data, offset, data.Length - offset);
        }

        public Stream Encrypt(Stream dest, byte[] data, int offset, int count)
        {
            byte[] buffer = new byte[_EncryptionBufferSize];
            int end = offset + count;
            int pos = offset;
            int bufLength = buffer.Length;

            while (true)
            {
                // The last chunk gets a right-sized array. Example: 250 bytes become chunks of
                // 117, 117 and 16, producing 384 bytes of ciphertext.
                if (pos + bufLength > end)
                {
                    bufLength = end - pos;
                    buffer = new byte[bufLength];
                }
                Array.Copy(data, pos, buffer, 0, bufLength);
                pos += bufLength;

                byte[] encryptBuf = null;
                lock (m_rsaProvider)
                {
                    encryptBuf = m_rsaProvider.Encrypt(buffer, false);
                }
                // Exactly 128 bytes are written per chunk, so the output length is a whole number
                // of 128-byte blocks.
                dest.Write(encryptBuf, 0, _DecryptionBufferSize); 
                // Zeroes the plaintext copy after each block.
                Array.Clear(buffer, 0, bufLength);
                if (pos >= end)
                    break;
            }
            return dest;
        }

        public byte[] Decrypt(byte[] data, int offset = 0)
        {
            return Decrypt(data, offset, data.Length - offset);
        }

        public byte[] Decrypt(byte[] data, int offset, int count)
        {
            using (MemoryStream stream = new MemoryStream(count))
            {
                if (Decrypt(stream, data, offset, count) != null)
                    return stream.ToArray();
            }
            return null;
        }

        public Stream Decrypt(Stream dest, byte[] data, int offset = 0)
        {
            return Decrypt(dest, data, offset, data.Length - offset);
        }

        /// <summary>
        /// Expects count to be a whole number of 128-byte blocks. For example, 384 bytes decrypt as
        /// three blocks. Any failure, including a short final block or a bad key, ends in the
        /// catch, and the method returns null.
        /// </summary>
        public Stream Decrypt(Stream dest, byte[] data, int offset, int count)
        {
            try
            {
                byte[] buffer = new byte[_DecryptionBufferSize];
                int pos = offset;
                int end = offset + count;
                int bufLength = buffer.Length;

                while (true)
                {
                    // Unlike Encrypt, the block size never shrinks, so a partial trailing block
                    // makes Array.Copy throw.
                    Array.Copy(data, pos, buffer, 0, bufLength);
                    pos += bufLength;
                    byte[] dec = null;
                    lock (m_rsaProvider)
                    {
                        dec = m_rsaProvider.Decrypt(buffer, false);
                    }
                    dest.Write(dec, 0, dec.Length);
                    Array.Clear(dec, 0, dec.Length);
                    Array.Clear(buffer, 0, bufLength);
                    if (pos >= end)
                        break;
                }
                return dest;
            }
            catch
            {
            }
            // Reached only through the catch. Output already written to dest for earlier blocks
            // stays there.
            return null;
        }
    }
}
