/*
 * Holds the parts of an RSA private key as Drive values and converts them to and from byte arrays.
 * ViewReference writes the whole key, and SelectClient only the modulus and private exponent, each
 * after a 3-byte header of a flag byte and a 16-bit value taken from prime2.a_, chaining the
 * fields through BuilderList.ViewReference. The static ViewReference reads the fields back from
 * offset 3 with the matching BuilderList reader. boq instead parses a blob laid out at fixed
 * offsets worked out from a bit length, checks its header, and turns any failure into a
 * CryptographicException.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents an RSA key, including its private parameters.
    /// </summary>
    internal class ProcessManager : BuilderList
    {
        // Fields
        private readonly Drive publicExponent;
        /// <summary>
        /// The modulus and private exponent are not kept here: the constructor passes them to the
        /// base, and the serializers read them back through base.uriInstance and base.windowCache.
        /// </summary>
        private readonly Drive prime1;
        private readonly Drive prime2;
        private readonly Drive exponent1;
        private readonly Drive exponent2;
        private readonly Drive coefficient;

        // Constructors
        internal ProcessManager(Drive modulus, Drive publicExponent, Drive privateExponent, Drive prime1, Drive prime2, Drive exponent1, Drive exponent2, Drive coefficient)
            : base(true, modulus, privateExponent)
        {
            // Stores the given references unchecked and without copying them.
            this.publicExponent = publicExponent;
            this.prime1 = prime1;
            this.prime2 = prime2;
            this.exponent1 = exponent1;
            this.exponent2 = exponent2;
            this.coefficient = coefficient;
        }

        // Methods
        internal byte[] ViewReference()
        {
            byte[] modulus = base.uriInstance.bml();
            byte[] privateExponent = base.windowCache.bml();
            byte[] exponent = publicExponent.bml();
            byte[] p = prime1.bml();
            byte[] q = prime2.bml();
            byte[] dp = exponent1.bml();
            byte[] dq = exponent2.bml();
            byte[] inverseQ = coefficient.bml();
            // The 19 extra bytes are the 3 header bytes plus 2 for each of the eight fields, e.g.
            // eight 64-byte fields give 19 + 512 = 531 bytes.
            byte[] blob = new byte[0x13 + modulus.Length + privateExponent.Length + exponent.Length + p.Length + q.Length + dp.Length + dq.Length + inverseQ.Length];
            // Byte 0 marks the layout: 1 here for the full key, 0 in SelectClient.
            blob[0] = 1;
            // Bytes 1 and 2 take prime2.a_ truncated to 16 bits, in the machine's byte order as
            // BitConverter produces it.
            byte[] bitlen = BitConverter.GetBytes((short)prime2.a_);
            bitlen.CopyTo(blob, 1);
            int offset = 3;
            // Each write starts at the offset the previous one returned, so the order of these
            // calls is the order of the fields in the blob.
            offset = BuilderList.ViewReference(modulus, blob, 3);
            offset = BuilderList.ViewReference(privateExponent, blob, offset);
            offset = BuilderList.ViewReference(exponent, blob, offset);
            offset = BuilderList.ViewReference(p, blob, offset);
            offset = BuilderList.ViewReference(q, blob, offset);
            offset = BuilderList.ViewReference(dp, blob, offset);
            offset = BuilderList.ViewReference(dq, blob, offset);
            offset = BuilderList.ViewReference(inverseQ, blob, offset);
            return blob;
        }

        internal byte[] SelectClient()
        {
            byte[] modulus = base.uriInstance.bml();
            byte[] privateExponent = base.windowCache.bml();
            // The 7 extra bytes are the 3 header bytes plus 2 for each of the two fields.
            byte[] blob = new byte[modulus.Length + privateExponent.Length + 7];
            blob[0] = 0;
            byte[] bitlen = BitConverter.GetBytes((short)prime2.a_);
            bitlen.CopyTo(blob, 1);
            int offset = 3;
            offset = BuilderList.ViewReference(modulus, blob, 3);
            offset = BuilderList.ViewReference(privateExponent, blob, offset);
            return blob;
        }

        /// <summary>
        /// Skips the 3 header bytes without inspecting them; each read advances offset through the
        /// ref parameter, so the fields are taken strictly one after another.
        /// </summary>
        internal static ProcessManager ViewReference(byte[] data)
        {
            int offset = 3;
            byte[] modulus = BuilderList.ViewReference(data, ref offset);
            byte[] privateExponent = BuilderList.ViewReference(data, ref offset);
            byte[] exponent = BuilderList.ViewReference(data, ref offset);
            byte[] p = BuilderList.ViewReference(data, ref offset);
            byte[] q = BuilderList.ViewReference(data, ref offset);
            byte[] dp = BuilderList.ViewReference(data, ref offset);
            byte[] dq = BuilderList.ViewReference(data, ref offset);
            byte[] inverseQ = BuilderList.ViewReference(data, ref offset);
            return new ProcessManager(new Drive(1, modulus), new Drive(1, exponent), new Drive(1, privateExponent), new Drive(1, p), new Drive(1, q), new Drive(1, dp), new Drive(1, dq), new Drive(1, inverseQ));
        }

        private static int ReadInt32(byte[] data, int index)
        {
            // Assembles four bytes lowest first: bytes 00 04 00 00 at index give 0x400 = 1024, and
            // a top byte of 0x80 or more makes the result negative; index + 3 must lie inside
            // data.
            return (((data[index + 3] << 0x18) | (data[index + 2] << 0x10)) | (data[index + 1] << 8)) | data[index];
        }

        private static uint ReadUInt32(byte[] data, int index)
        {
            // Same lowest-first read without the sign, so a top byte of 0xFF gives a value above
            // int.MaxValue instead of a negative one.
            return (uint)(((data[index + 3] << 0x18) | (data[index + 2] << 0x10)) | (data[index + 1] << 8)) | data[index];
        }

        /// <summary>
        /// Returns a copy without leading zero bytes, e.g. {0, 0, 5, 7} becomes {5, 7}; an empty or
        /// all-zero array gives null, not an empty array.
        /// </summary>
        private static byte[] TrimLeadingZeros(byte[] data)
        {
            int srcOffset = 0;

            while (srcOffset < data.Length && data[srcOffset] == 0)
            {
                srcOffset++;
            }

            if (srcOffset == data.Length)
            {
                return null;
            }

            byte[] dst = new byte[data.Length - srcOffset];
            Buffer.BlockCopy(data, srcOffset, dst, 0, dst.Length);
            return dst;
        }

        /// <summary>
        /// Reads from startIndex: four fixed header bytes, a fixed value at +8, the bit length at
        /// +12, the public exponent at +16, then the numbers from +20 in a fixed order, with sizes
        /// worked out from the bit length.
        /// </summary>
        internal static ProcessManager boq(byte[] blob, int startIndex)
        {
            if (blob == null)
            {
                throw new ArgumentNullException("blob");
            }

            // This only rejects a start past the end; a blob that is merely too short fails later
            // inside the try, and that exception is rewrapped below.
            if (startIndex >= blob.Length)
            {
                throw new ArgumentException("blob is too small.");
            }

            try
            {
                if ((blob[startIndex] != 7) || (blob[startIndex + 1] != 2) || (blob[startIndex + 2] != 0) || (blob[startIndex + 3] != 0))
                {
                    throw new CryptographicException("Invalid blob header");
                }

                // Bytes 4 to 7 are skipped; the value at +8 is read lowest byte first, like the
                // other integers.
                if (ReadUInt32(blob, startIndex + 8) != 0x32415352)
                {
                    throw new CryptographicException("Invalid blob header");
                }

                int bitLen = ReadInt32(blob, startIndex + 12);
                byte[] exponent = new byte[4];
                // The exponent always takes exactly four bytes and is reversed as a whole, so any
                // zero bytes stay in the array, e.g. stored 01 00 01 00 becomes 00 01 00 01.
                Buffer.BlockCopy(blob, startIndex + 0x10, exponent, 0, 4);
                Array.Reverse(exponent);
                int offset = startIndex + 20;
                // With a bit length of 1024, len is 128 for modulus and private exponent and
                // halfLen is 64 for p, q, dp, dq and inverseQ, so the key spans 20 + 128 + 5 * 64
                // + 128 = 596 bytes from startIndex.
                int len = bitLen >> 3;
                byte[] modulus = new byte[len];
                Buffer.BlockCopy(blob, offset, modulus, 0, len);
                // Each number is reversed in place after copying, so its bytes reach Drive in the
                // opposite order from the blob.
                Array.Reverse(modulus);
                offset += len;
                int halfLen = len >> 1;
                byte[] p = new byte[halfLen];
                Buffer.BlockCopy(blob, offset, p, 0, halfLen);
                Array.Reverse(p);
                offset += halfLen;
                byte[] q = new byte[halfLen];
                Buffer.BlockCopy(blob, offset, q, 0, halfLen);
                Array.Reverse(q);
                offset += halfLen;
                byte[] dp = new byte[halfLen];
                Buffer.BlockCopy(blob, offset, dp, 0, halfLen);
                Array.Reverse(dp);
                offset += halfLen;
                byte[] dq = new byte[halfLen];
                Buffer.BlockCopy(blob, offset, dq, 0, halfLen);
                Array.Reverse(dq);
                offset += halfLen;
                byte[] inverseQ = new byte[halfLen];
                Buffer.BlockCopy(blob, offset, inverseQ, 0, halfLen);
                Array.Reverse(inverseQ);
                offset += halfLen;
                byte[] d = new byte[len];
                // The private exponent is read only if this bounds check passes; otherwise d stays
                // len zero bytes and the key is still returned.
                if ((offset + len) <= blob.Length)
                {
                    Buffer.BlockCopy(blob, offset, d, 0, len);
                    Array.Reverse(d);
                }

                return new ProcessManager(new Drive(1, modulus), new Drive(1, exponent), new Drive(1, d), new Drive(1, p), new Drive(1, q), new Drive(1, dp), new Drive(1, dq), new Drive(1, inverseQ));
            }
            catch (Exception exception)
            {
                // Every failure inside the try, including the header CryptographicExceptions
                // above, comes out as this single exception, with the original one as the inner
                // exception.
                throw new CryptographicException("Invalid blob.", exception);
            }
        }

        // Properties
        internal Drive g_
        {
            // These accessors return the stored Drive references themselves: public exponent, the
            // two primes, the two exponents and the coefficient.
            get
            {
                return publicExponent;
            }
        }

        internal Drive h_
        {
            get
            {
                return prime1;
            }
        }

        internal Drive i_
        {
            get
            {
                return prime2;
            }
        }

        internal Drive HideDialog
        {
            get
            {
                return exponent1;
            }
        }

        internal Drive DeployToolbar
        {
            get
            {
                return exponent2;
            }
        }

        internal Drive HideStore
        {
            get
            {
                return coefficient;
            }
        }
    }
}
