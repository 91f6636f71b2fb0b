/*
 * Decodes a resource stream into bytes. A four-byte header comes first, and its first byte,
 * inverted, selects DES decryption, Deflate decompression or both, applied in that order. Both
 * stages write into static MemoryStream buffers that are reused across calls, so DecodeLocked
 * serialises them with a lock. If taking the lock raises HostProtectionException, Decode falls
 * back to calling DecodeCore directly. When neither stage runs, the stream after the header is
 * returned unchanged.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ResourceDecoder
    {
        /// <summary>
        /// Lock object for the two shared buffers while DecodeLocked runs.
        /// </summary>
        private static readonly object syncRoot;

        private static readonly int decryptBufferCapacity;

        private static readonly int inflateBufferCapacity;

        /// <summary>
        /// Shared by every call to DecodeCore; each use starts by moving the position back to zero.
        /// </summary>
        private static readonly MemoryStream decryptBuffer;

        private static readonly MemoryStream inflateBuffer;

        private static readonly byte reserved;

        static ResourceDecoder()
        {
            decryptBuffer = null;
            inflateBuffer = null;
            decryptBufferCapacity = int.MaxValue;
            inflateBufferCapacity = int.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        /// <summary>
        /// Returns the simple name, the part of FullName before the first comma, or the whole name
        /// when there is no comma.
        /// </summary>
        private static string GetAssemblyName(System.Reflection.Assembly assembly)
        {
            string name = assembly.FullName;
            int commaIndex = name.IndexOf(',');
            if (commaIndex >= 0)
            {
                name = name.Substring(0, commaIndex);
            }
            return name;
        }

        /// <summary>
        /// Reads the 16 hex digits after "PublicKeyToken=" in FullName and returns them as 8 bytes
        /// in written order. Returns null when there is no token, when the token reads null, or
        /// when parsing throws.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int tokenIndex = fullName.IndexOf("PublicKeyToken=");
                if (tokenIndex < 0)
                {
                    tokenIndex = fullName.IndexOf("publickeytoken=");
                }
                if (tokenIndex < 0)
                {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so the index now points at the first hex
                // digit.
                tokenIndex += 15;
                if (fullName[tokenIndex] == 'n' || fullName[tokenIndex] == 'N')
                {
                    return null;
                }
                string tokenText = fullName.Substring(tokenIndex, 16);
                long token = long.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
                // GetBytes returns the long in machine byte order. Reversing restores the digit
                // order on little-endian machines, so "0011223344556677" gives bytes 00, 11, 22
                // and so on.
                byte[] tokenBytes = BitConverter.GetBytes(token);
                Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecodeLocked(System.IO.Stream stream)
        {
            byte[] result;
            object lockObject;
            // Monitor.Enter with Exit in finally behaves like a lock statement, so the lock is
            // released even when decoding throws.
            System.Threading.Monitor.Enter(lockObject = syncRoot);
            try
            {
                result = DecodeCore(0x61L, stream);
            }
            finally
            {
                System.Threading.Monitor.Exit(lockObject);
            }

            return result;
        }

        internal static byte[] Decode(long tag, Stream stream)
        {
            try
            {
                return DecodeLocked(stream);
            }
            catch (System.Security.HostProtectionException)
            {
                // On this path the shared buffers are used without the lock.
                return DecodeCore(0x61L, stream);
            }
        }

        internal static byte[] DecodeCore(long tag, Stream stream)
        {
            Stream source = stream;
            MemoryStream result = null;
            // Only the first header byte carries flags, and it is stored inverted; the next three
            // bytes are read and ignored. A stored 0xF5 inverts to a value with bits 0x02 and 0x08
            // set, so both stages run. An empty stream reads -1, which inverts to 0, so no stage
            // runs.
            ushort flags = (ushort)stream.ReadByte();
            flags = (ushort)~flags;
            for (int index = 1; index < 4; index++)
            {
                stream.ReadByte(); 
            }
            if ((flags & 0x02) != 0)
            {
                // After the header come 8 IV bytes and then 8 key bytes.
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                int ivBytesRead = stream.Read(iv, 0, 8);
                des.IV = iv;

                byte[] keyBytes = new byte[8];
                int keyBytesRead = stream.Read(keyBytes, 0, 8);

                bool keyIsEmpty = true;
                foreach (byte keyByte in keyBytes)
                {
                    if (keyByte != 0)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }
                // When all key bytes read are zero, the executing assembly's public key token is
                // used as the key instead.
                if (keyIsEmpty)
                {
                    keyBytes = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }
                des.Key = keyBytes;
                if (decryptBuffer == null)
                {
                    if (decryptBufferCapacity == int.MaxValue)
                    {
                        decryptBuffer.Capacity = (int)stream.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = decryptBufferCapacity;
                    }
                }
                decryptBuffer.Position = 0L;
                int outputBlockSize, lastBytesRead;
                ICryptoTransform decryptor = des.CreateDecryptor();
                // The number of bytes written per block comes from TransformBlock's return value,
                // since a decryptor may hold back output until the final block.
                int inputBlockSize = decryptor.InputBlockSize;
                outputBlockSize = decryptor.OutputBlockSize;
                byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                byte[] inputBlock = new byte[decryptor.InputBlockSize];
                // The loop runs only while more than one block remains, so the last bytes always
                // reach TransformFinalBlock, which removes padding. With 40 encrypted bytes
                // starting at position 20, four blocks go through the loop and the last 8 bytes go
                // to the final call.
                int position = (int)stream.Position;
                int transformedCount;
                for (; position + inputBlockSize < stream.Length; position += inputBlockSize)
                {
                    int blockBytesRead = stream.Read(inputBlock, 0, inputBlockSize);
                    transformedCount = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                    decryptBuffer.Write(outputBlock, 0, transformedCount);
                }
                lastBytesRead = stream.Read(inputBlock, 0, (int)(stream.Length - position));
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(stream.Length - position));
                decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                // The decrypted bytes become the input to the inflate step, starting from the
                // beginning.
                source = decryptBuffer;
                source.Position = 0L;
                result = decryptBuffer;
            }
            if ((flags & 0x08) != 0)
            {
                try
                {
                    if (inflateBuffer == null)
                    {
                        if (inflateBufferCapacity == int.MinValue)
                        {
                            inflateBuffer.Capacity = (int)source.Length * 2;
                        }
                        else
                        {
                            inflateBuffer.Capacity = inflateBufferCapacity;
                        }
                    }
                    inflateBuffer.Position = 0L;
                    // Decompresses in 1000-byte chunks and stops after the first read that returns
                    // less than a full chunk.
                    System.IO.Compression.DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
                    int chunkSize = 1000;
                    byte[] chunk = new byte[chunkSize];
                    int chunkBytesRead;
                    do
                    {
                        chunkBytesRead = inflater.Read(chunk, 0, chunkSize);
                        if (chunkBytesRead > 0)
                        {
                            inflateBuffer.Write(chunk, 0, chunkBytesRead);
                        }
                    } while (chunkBytesRead >= chunkSize);
                    result = inflateBuffer;
                }
                catch (Exception)
                {
                }
            }
            // result refers to the last stage that ran, so with both flags set the inflated bytes
            // are returned.
            if (result != null)
            {
                return result.ToArray();
            }
            byte[] raw;
            // Neither stage produced output, so the bytes after the four-byte header are copied
            // out as they are.
            raw = new byte[stream.Length - stream.Position];
            int rawBytesRead = stream.Read(raw, 0, raw.Length);
            return raw;
        }
    }
}
