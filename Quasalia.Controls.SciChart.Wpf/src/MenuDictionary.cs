/*
 * Collects string values into one UTF-8 byte stream, each followed by separator bytes, and hands
 * the result out as one array. The string overload of CopyBuilder writes values; the parameterless
 * overload builds the array once and caches it in ep; the byte-array overload replaces that cache.
 */
namespace Quasalia.Controls.SciChart.Wpf {
	using System;
	using System.Text;


	internal class MenuDictionary {
        internal System.IO.MemoryStream firstFont;
        internal byte[] ep;
        internal byte[] currentValues;

		internal MenuDictionary() {
            currentValues = new byte[200];
			firstFont = new System.IO.MemoryStream();
		}

		private static byte[] separatorBytes = Encoding.UTF8.GetBytes(ServerSite.parentQuery);
        private static byte[] emptyMarkerBytes = Encoding.UTF8.GetBytes(PageScope.CopyBuilder(613085));

		/// <summary>
		/// Null writes only the separator, while empty writes the empty marker first; a
		/// one-character value equal to that marker is swapped for another token, and the parser
		/// reverses both swaps.
		/// </summary>
		internal void CopyBuilder(string value) {
			if (value == null) {
				this.firstFont.Write(separatorBytes, 0, separatorBytes.Length);
				return;
			}
		
			if (value.Length == 0) {
				this.firstFont.Write(emptyMarkerBytes, 0, emptyMarkerBytes.Length);
				this.firstFont.Write(separatorBytes, 0, separatorBytes.Length);
				return;
			}
			
			if ((value.Length == 1)) {
                if (value == PageScope.CopyBuilder(613085)) {
                    value = PageScope.CopyBuilder(613088);
                }
			}
			
			value = ServerSite.OpenComponent(value);
			
			int byteCount = Encoding.UTF8.GetByteCount(value);
			if (byteCount>currentValues.Length) {
                // Grows to the larger of the need and double the size: from 200 bytes, a 450-byte
                // value gives 450 and a 250-byte value gives 400.
                currentValues = new byte[Math.Max(byteCount, currentValues.Length*2)];
			}
			int written = Encoding.UTF8.GetBytes(value, 0, value.Length, currentValues, 0);
			
			this.firstFont.Write(currentValues, 0, written);
			this.firstFont.Write(separatorBytes, 0, separatorBytes.Length);
		}

		internal byte[] CopyBuilder() {
            // Once ep is set it is returned as is, without any bytes written after that point.
            if (ep != null) {
				return ep;
			}
			
			// With nothing written yet this returns null, not an empty array.
			if ((firstFont.Position == 0)) {
				return null;
			}

            ep = firstFont.ToArray();
			return ep;
		}

		internal void CopyBuilder(byte[] data) {
            ep = data;
		}
	}
}
