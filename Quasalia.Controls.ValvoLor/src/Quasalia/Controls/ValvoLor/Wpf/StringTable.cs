/*
 * Loads a byte table once, from an embedded resource passed through ResourceDecoder.Decode, and
 * reads length-prefixed UTF-16 strings from it by byte offset. The resource name is kept
 * Base64-encoded and turned into text before the lookup.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.Text;
    using System.IO;
    using System.Reflection;

    internal class StringTable
    {
        internal static readonly byte[] data;

        static StringTable()
        {
            if (data == null)
            {
                string resourceName = "QWJ0LkNvbnRyb2xzLlNjaUNoYXJ0M0QuV3BmJA==";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);

                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                data = ResourceDecoder.Decode(0x61L, resourceStream);
            }
        }

        /// <summary>
        /// The prefix's top bits select its size. With the top bit clear it is one byte. With 10 it
        /// is two bytes, the low 14 bits giving the length. With 11 it is four bytes, the low 30
        /// bits giving the length. The length counts bytes, so a prefix of 6 gives three
        /// characters. Results are interned, so repeated lookups share one instance.
        /// </summary>
        internal static string GetString(int offset)
        {
            int length = 0;

            if ((data[offset] & 0x80) == 0x00)
            {
                length = data[offset];
                offset += 1;
            }
            else if ((data[offset] & 0x40) == 0x00)
            {
                length = (data[offset] & ~0x80) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (data[offset] & ~0xC0) << 24;
                length |= data[offset + 1] << 16;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }

            // A zero length returns the empty string without touching the bytes that follow.
            if (length < 1)
            {
                return string.Empty;
            }
            string text = Encoding.Unicode.GetString(data, offset, length);
            return string.Intern(text);
        }
    }
}
