/*
 * Caches rasterized brush data and element sprites, keyed by a size and brush or by an element, so
 * renderers can reuse them instead of rasterizing again. Three dictionaries hold raw bytes, int
 * pixel arrays and WriteableBitmaps. One linked list records every new key in insertion order and
 * tags it with the dictionary that owns it. Each insert adds the entry's byte size to a running
 * total, and Trim then evicts from the oldest end until both the entry count and the byte limit
 * hold. Lookups do not reorder the list, so eviction follows insertion order rather than recent
 * use.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Brush can be expensive to generate on the fly (complex rasterizedvisuals), so we cache them here.
    /// </summary>
    internal class ConditionToken
    {
        /// <summary>
        /// Byte budget for all cached data together; Trim evicts while the running total is above
        /// it.
        /// </summary>
        public const int uriInstance = 64 * 512 * 1024; // 32 mb
        /// <summary>
        /// Maximum number of cached entries across all three kinds, counted through the linked
        /// list.
        /// </summary>
        public const int windowCache = 2 * 1024;

        /// <summary>
        /// Running byte total: array length for byte data, and four bytes per pixel for sprites and
        /// int arrays.
        /// </summary>
        private int memorySize;
        /// <summary>
        /// Oldest entry first; the tag tells Trim which dictionary to remove the key from and how
        /// to size it.
        /// </summary>
        private readonly LinkedList<Tuple<SymbolAttribute, TextureType>> entries = new LinkedList<Tuple<SymbolAttribute, TextureType>>();

        private readonly Dictionary<SymbolAttribute, byte[]> brushBytes = new Dictionary<SymbolAttribute, byte[]>();
        private readonly Dictionary<SymbolAttribute, WriteableBitmap> sprites = new Dictionary<SymbolAttribute, WriteableBitmap>();
        private readonly Dictionary<SymbolAttribute, int[]> brushPixels = new Dictionary<SymbolAttribute, int[]>();

        /// <summary>
        /// The different types of cache entries we have
        /// </summary>
        private enum TextureType
        {
            /// <summary>
            /// Cached visuals
            /// </summary>
            Visual,

            /// <summary>
            /// Cached converted raw pixel data
            /// </summary>
            PixelData,

            /// <summary>
            /// Cached WriteableBitmaps and sprites 
            /// </summary>
            Sprite
        }

        /// <summary>
        /// Returns the memory size used in the texture cache
        /// </summary>
        public int ba_
        {
            get { return this.memorySize; }
        }

        /// <summary>
        /// Removes the earliest-inserted entries, whatever their kind, until there are at most 2048
        /// of them and at most 33,554,432 bytes. For example, a 100x50 sprite adds 20,000 bytes to
        /// the total.
        /// </summary>
        private void Trim()
        {
            while (this.entries.Count > ConditionToken.windowCache || this.memorySize > ConditionToken.uriInstance)
            {
                var lastItem = this.entries.First.Value;
                this.entries.RemoveFirst();

                if (lastItem.Item2 == TextureType.Visual)
                {
                    this.memorySize -= this.brushBytes[lastItem.Item1].Length;
                    this.brushBytes.Remove(lastItem.Item1);
                }
                else if (lastItem.Item2 == TextureType.Sprite)
                {
                    var bmp = this.sprites[lastItem.Item1];
                    this.memorySize -= bmp.PixelHeight * bmp.PixelWidth * 4;
                    this.sprites.Remove(lastItem.Item1);
                }
                else if (lastItem.Item2 == TextureType.PixelData)
                {
                    this.memorySize -= this.brushPixels[lastItem.Item1].Length * 4;
                    this.brushPixels.Remove(lastItem.Item1);
                }
                else
                {
                    throw new Exception("unknown TextureType");
                }
            }
        }

        /// <summary>
        /// Stores rasterized bytes for a size and brush. Replacing an existing key only adjusts the
        /// byte total: its list position stays where it was and no trim runs.
        /// </summary>
        public void ViewReference(Size size, Brush brush, byte[] data)
        {
            var key = new SymbolAttribute(size, brush);
            if (this.brushBytes.ContainsKey(key))
            {
                this.memorySize -= this.brushBytes[key].Length;
                this.brushBytes[key] = data;
                this.memorySize += data.Length;
            }
            else
            {
                this.brushBytes.Add(key, data);
                this.memorySize += data.Length;
                this.entries.AddLast(new Tuple<SymbolAttribute, TextureType>(key, TextureType.Visual));
                this.Trim();
            }
        }

        /// <summary>
        /// Returns the stored bytes, or null when nothing is cached for this size and brush.
        /// </summary>
        public byte[] ViewReference(Size size, Brush brush)
        {
            var key = new SymbolAttribute(size, brush);
            byte[] result;
            if (!this.brushBytes.TryGetValue(key, out result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns the cached sprite for the element, rasterizing it with PcitureConverter on a
        /// miss; Trim runs on hits as well as misses.
        /// </summary>
        public WriteableBitmap ViewReference(FrameworkElement element)
        {
            var key = new SymbolAttribute(element);

            WriteableBitmap bmp;
            if (!this.sprites.TryGetValue(key, out bmp))
            {
                bmp = PcitureConverter.ViewReference(element);
                this.sprites.Add(key, bmp);

                this.memorySize += bmp.PixelWidth * bmp.PixelHeight * 4;
                this.entries.AddLast(new Tuple<SymbolAttribute, TextureType>(key, TextureType.Sprite));
            }

            this.Trim();
            return bmp;
        }

        /// <summary>
        /// Same as the byte overload but for int pixels, counted at four bytes per element; a
        /// replaced entry keeps its place and does not trigger a trim.
        /// </summary>
        public void ViewReference(Size size, Brush brush, int[] pixels)
        {
            var key = new SymbolAttribute(size, brush);
            if (this.brushPixels.ContainsKey(key))
            {
                this.memorySize -= this.brushPixels[key].Length * 4;
                this.brushPixels[key] = pixels;
                this.memorySize += pixels.Length * 4;
            }
            else
            {
                this.brushPixels.Add(key, pixels);
                this.memorySize += pixels.Length * 4;
                this.entries.AddLast(new Tuple<SymbolAttribute, TextureType>(key, TextureType.PixelData));
                this.Trim();
            }
        }

        /// <summary>
        /// Returns the cached pixel array, or null on a miss.
        /// </summary>
        public int[] bxq(Size size, Brush brush)
        {
            var key = new SymbolAttribute(size, brush);
            int[] result;
            if (!this.brushPixels.TryGetValue(key, out result))
            {
                return null;
            }

            return result;
        }
    }
}
