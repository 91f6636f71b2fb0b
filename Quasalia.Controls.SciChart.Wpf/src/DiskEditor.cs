/*
 * Caches rendering data in three dictionaries: raw byte arrays and int pixel arrays keyed by size
 * and brush, and bitmap snapshots keyed by element. All three share one running byte total and one
 * insertion-ordered queue. Each newly added entry is appended to the queue, and TrimCache then
 * evicts the oldest entries until the total is at most 32 MB and the queue holds at most 2048
 * entries. Replacing an existing byte or pixel entry only adjusts the total; its queue position
 * stays the same and no trim runs. Lookups return null when a key is absent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class DiskEditor
    {
        public const int CacheHighWatermarkInBytes = 1024*1024*32; //32 MB
        public const int CacheHighWatermarkCount = 2048;
        /// <summary>
        /// Estimated bytes held across all three dictionaries: a byte array counts its length, and
        /// pixel arrays and bitmaps count 4 bytes per pixel.
        /// </summary>
        private int _cacheTotalSize;
        /// <summary>
        /// Holds one node per cached entry across all three dictionaries, oldest first, tagged with
        /// the dictionary it lives in so eviction knows where to remove it.
        /// </summary>
        private readonly LinkedList<Tuple<SymbolAttribute, CacheEntryType>> _insertionQueue = new LinkedList<Tuple<SymbolAttribute, CacheEntryType>>();
        private readonly Dictionary<SymbolAttribute, byte[]> _cache = new Dictionary<SymbolAttribute, byte[]>();
        private readonly Dictionary<SymbolAttribute, WriteableBitmap> _snapshotCache = new Dictionary<SymbolAttribute, WriteableBitmap>();
        private readonly Dictionary<SymbolAttribute, int[]> _imageCache = new Dictionary<SymbolAttribute, int[]>();

        public int CacheSizeInBytes
        {
            get { return _cacheTotalSize; }
        }

        private void TrimCache()
        {
            // Either limit triggers eviction; for example, adding a 2049th small entry removes
            // exactly the oldest one even when the byte total is far below 32 MB.
            while (_cacheTotalSize > CacheHighWatermarkInBytes || _insertionQueue.Count > CacheHighWatermarkCount)
            {
                var itemToRemove = _insertionQueue.First.Value;
                _insertionQueue.RemoveFirst();

                if (itemToRemove.Item2 == CacheEntryType.Bytes)
                {
                    _cacheTotalSize -= _cache[itemToRemove.Item1].Length;
                    var removed = _cache.Remove(itemToRemove.Item1);
                }
                else if (itemToRemove.Item2 == CacheEntryType.Bitmap)
                {
                    var bmp = _snapshotCache[itemToRemove.Item1];
                    // Recomputes the bitmap's size from its pixel dimensions, so the subtraction
                    // matches the amount added when the snapshot was cached.
                    _cacheTotalSize -= bmp.PixelHeight * bmp.PixelWidth * 4;
                    var removed = _snapshotCache.Remove(itemToRemove.Item1);
                }
                else if (itemToRemove.Item2 == CacheEntryType.Pixels)
                {
                    _cacheTotalSize -= _imageCache[itemToRemove.Item1].Length * 4;
                    _imageCache.Remove(itemToRemove.Item1);
                }
                else
                {
                    // A queued kind that matches none of the three cases stops trimming with an
                    // exception.
                    throw new Exception(PageScope.CopyBuilder(593127));
                }
            }
        }

        public void CopyBuilder(Size size, Brush brush, byte[] data)
        {
            var key = new SymbolAttribute(size, brush);
            // On a key that is already cached, the old array's size is swapped for the new one's.
            // No second queue node is added, so the entry keeps its original eviction position.
            if (_cache.ContainsKey(key))
            {
                _cacheTotalSize -= _cache[key].Length;
                _cache[key] = data;
                _cacheTotalSize += data.Length;
                return;
            }
            _cache.Add(key, data);
            _cacheTotalSize += data.Length;
            _insertionQueue.AddLast(new Tuple<SymbolAttribute, CacheEntryType>(key, CacheEntryType.Bytes));
            // Runs only after a genuine insertion, because only insertions grow the queue.
            TrimCache();
        }

        public byte[] CopyBuilder(Size size, Brush brush)
        {
            var key = new SymbolAttribute(size, brush);
            byte[] cachedData;
            // Returns the stored array itself, so changes made by the caller also change the
            // cached data.
            return _cache.TryGetValue(key, out cachedData) ? cachedData : null;
        }

        public WriteableBitmap CopyBuilder(FrameworkElement element)
        { 
            var key = new SymbolAttribute(element);
            WriteableBitmap snapshot;
            // A snapshot is rendered only on the first request for an element key; later requests
            // reuse the cached bitmap.
            if (!_snapshotCache.TryGetValue(key, out snapshot))
            {
                snapshot = ToolbarLoader.CopyBuilder(element);
                _snapshotCache.Add(key, snapshot);
                _cacheTotalSize += snapshot.PixelWidth * snapshot.PixelHeight * 4;
                _insertionQueue.AddLast(new Tuple<SymbolAttribute, CacheEntryType>(key, CacheEntryType.Bitmap));
            }
            // Runs on hits as well as misses. If a single new snapshot exceeds the byte limit, it
            // can be evicted here, yet it is still returned to the caller.
            TrimCache();
            return snapshot;
        }

        public void CopyBuilder(Size size, Brush brush, int[] pixels)
        {
            var key = new SymbolAttribute(size, brush);
            if (_imageCache.ContainsKey(key))
            {
                // Pixel arrays are counted at 4 bytes per int; for example, a 10×10 image of 100
                // ints adds 400 to the total.
                _cacheTotalSize -= _imageCache[key].Length*4;
                _imageCache[key] = pixels;
                _cacheTotalSize += pixels.Length*4;
                return;
            }
            _imageCache.Add(key, pixels);
            _cacheTotalSize += pixels.Length*4;
            _insertionQueue.AddLast(new Tuple<SymbolAttribute, CacheEntryType>(key, CacheEntryType.Pixels));
            TrimCache();
        }

        /// <summary>
        /// Pixel-array counterpart of the byte lookup, returning null when no entry exists for that
        /// size and brush.
        /// </summary>
        public int[] bwa(Size size, Brush brush)
        {
            var key = new SymbolAttribute(size, brush);
            int[] imageCache;
            return _imageCache.TryGetValue(key, out imageCache) ? imageCache : null;
        }

        /// <summary>
        /// Tags each queue node with the dictionary its key belongs to, because the same key type
        /// indexes all three.
        /// </summary>
        private enum CacheEntryType
        {
            Bytes,
            Pixels,
            Bitmap
        }
    }
}
