/*
 * Loads a byte table from an embedded resource and reads length-prefixed UTF-16 strings from it by
 * byte offset. The static constructor decodes the resource name from Base64, passes the resource
 * stream to DiskInvoker.ViewReference and keeps the result for every later lookup.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class QueueLoader
    {
        internal static readonly byte[] uriInstance;

        static QueueLoader()
        {
            if (uriInstance == null)
            {
                string resourceName = "QWJ0LkNvbnRyb2xzLlNjaUNoYXJ0M0QuV3BmJA=="; 
                byte[] bytes = System.Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                uriInstance = DiskInvoker.ViewReference(97L, manifestResourceStream);
            }
        }

        internal static string ViewReference(int offset)
        {
            int num;
            // The prefix is one byte when bit 7 is clear, two bytes when the top bits are 10, and
            // four bytes otherwise, with the flag bits masked off; 0x81 0x04 gives a length of
            // 260.
            if ((byte) ((uint) QueueLoader.uriInstance[offset] & 128U) == 0)
            {
                num = (int) QueueLoader.uriInstance[offset];
                ++offset;
            }
            else if ((byte) ((uint) QueueLoader.uriInstance[offset] & 64U) == 0)
            {
                num = ((int) QueueLoader.uriInstance[offset] & -129) << 8;
                num = num | (int) QueueLoader.uriInstance[offset + 1];
                offset = offset + 2;
            }
            else
            {
                num = ((int) QueueLoader.uriInstance[offset] & -193) << 24;
                num = num | (int) QueueLoader.uriInstance[offset + 1] << 16;
                num = num | (int) QueueLoader.uriInstance[offset + 2] << 8;
                num = num | (int) QueueLoader.uriInstance[offset + 3];
                offset = offset + 4;
            }
            if (num < 1)
                return string.Empty;
            // The length counts bytes, so 260 bytes yields 130 characters; interning makes
            // repeated lookups return one shared instance.
            string @string = Encoding.Unicode.GetString(QueueLoader.uriInstance, offset, num);
            return string.Intern(@string);
        }
    }
}
