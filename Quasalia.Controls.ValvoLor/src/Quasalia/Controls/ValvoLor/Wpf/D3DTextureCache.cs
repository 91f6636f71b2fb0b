/*
 * Caches Direct3D 10 textures under two kinds of key, either a FrameworkElement or a
 * size-and-brush pair, and frees them once their combined reported size passes 64 MiB. Add stores
 * an entry, appends its key to an insertion-ordered list and runs Trim. TryGet and Get look an
 * entry up, stamp it with the caller's frame index and record that index as the current frame.
 * Trim evicts from the oldest insertion forward but stops at the first entry stamped with the
 * current frame, so textures in use for the frame being drawn survive even if the cache stays over
 * budget. Each texture held is disposed on eviction or in Dispose.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class D3DTextureCache : System.IDisposable
    {
        /// <summary>
        /// Budget is compared against the sum of caller-supplied texture sizes, not measured GPU
        /// memory, and Trim evicts only while that sum is strictly greater.
        /// </summary>
        private const int MaxCacheSize = 67108864; // 64 meg

        /// <summary>
        /// Frame index of the latest TryGet or Get; Add never updates it, and Trim never evicts an
        /// entry stamped with this value.
        /// </summary>
        private long currentFrameIndex;

        private int cacheSize;

        private readonly Dictionary<CacheKey, CacheEntry> entries =
            new Dictionary<CacheKey, CacheEntry>();

        /// <summary>
        /// Keys in insertion order, oldest first; lookups do not move keys, so eviction follows the
        /// order of Add calls.
        /// </summary>
        private readonly LinkedList<CacheKey> keyOrder = new LinkedList<CacheKey>();

        public D3DTextureCache()
        {
        }

        public void Dispose()
        {
            foreach (var entry in entries.Values)
            {
                entry.Texture.Dispose();
            }

            entries.Clear();
            keyOrder.Clear();

            cacheSize = 0;
        }

        public void Add(FrameworkElement element, Texture2D texture, int textureSize, long frameIndex, int width, int height)
        {
            var key = new CacheKey(element);

            // Dictionary.Add throws for a key already present, before the size total or the order
            // list change, so a key can be added again only after it has been evicted.
            entries.Add(key, new CacheEntry
                                    {
                                        FrameIndex = frameIndex,
                                        Size = textureSize,
                                        Texture = texture,
                                        Width = width,
                                        Height = height
                                    });

            cacheSize += textureSize;
            keyOrder.AddLast(key);

            // Example: with 60 MiB stored, adding an 8 MiB texture gives 68 MiB, so Trim evicts
            // from the oldest entry until the total is at most 64 MiB or it reaches an entry used
            // in the current frame.
            Trim();
        }

        public bool TryGet(FrameworkElement element, long frameIndex, out int width, out int height, out Texture2D texture)
        {
            width = 0;
            height = 0;
            texture = null;

            // Recorded even on a miss, so a following Add and its Trim treat this frame as
            // current.
            currentFrameIndex = frameIndex;

            var key = new CacheKey(element);

            CacheEntry cachedTexture;
            if (!entries.TryGetValue(key, out cachedTexture))
            {
                return false;
            }

            // CacheEntry is a reference type, so this updates the stored entry and shields it from
            // Trim for this frame.
            cachedTexture.FrameIndex = frameIndex;

            texture = cachedTexture.Texture;
            width = cachedTexture.Width;
            height = cachedTexture.Height;

            return true;
        }

        public void Add(Size size, Brush brush, Texture2D texture, int textureSize, int frameIndex)
        {
            var key = new CacheKey(size, brush);

            entries.Add(key, new CacheEntry
                                    {
                                        FrameIndex = frameIndex,
                                        Size = textureSize,
                                        Texture = texture
                                    });

            cacheSize += textureSize;
            keyOrder.AddLast(key);

            Trim();
        }

        /// <summary>
        /// Returns null on a miss; a hit stamps the entry with frameIndex just as TryGet does.
        /// </summary>
        public Texture2D Get(Size size, Brush brush, int frameIndex)
        {
            currentFrameIndex = frameIndex;

            var key = new CacheKey(size, brush);

            CacheEntry cachedTexture;
            if (!entries.TryGetValue(key, out cachedTexture))
            {
                return null;
            }

            cachedTexture.FrameIndex = frameIndex;
            return cachedTexture.Texture;
        }

        /// <summary>
        /// Only the oldest key is inspected each pass, so a current-frame entry at the front blocks
        /// eviction of every newer entry behind it in that call. A single entry larger than the
        /// budget is evicted by itself unless it belongs to the current frame.
        /// </summary>
        private void Trim()
        {
            while (cacheSize > MaxCacheSize)
            {
                var oldKey = keyOrder.First.Value;
                var oldCache = entries[oldKey];

                if (oldCache.FrameIndex == currentFrameIndex)
                {
                    return;
                }

                keyOrder.RemoveFirst();

                // The texture is disposed before its entry is dropped, so a Texture2D handed out
                // in an earlier frame must not be used once it may have been evicted.
                entries[oldKey].Texture.Dispose();

                cacheSize -= oldCache.Size;
                entries.Remove(oldKey);
            }
        }

        private class CacheEntry
        {
            private int size;

            private Texture2D texture;

            private int width;

            private int height;

            private long frameIndex;

            public CacheEntry()
            {
            }

            public int Size
            {
                get { return size; }
                set { size = value; }
            }

            public Texture2D Texture
            {
                get { return texture; }
                set { texture = value; }
            }

            public int Width
            {
                get { return width; }
                set { width = value; }
            }

            public int Height
            {
                get { return height; }
                set { height = value; }
            }

            public long FrameIndex
            {
                get { return frameIndex; }
                set { frameIndex = value; }
            }
        }

        /// <summary>
        /// Two modes: an element key matches on the element alone, and a brush key matches on
        /// width, height and brush.
        /// </summary>
        internal class CacheKey
        {
            private readonly Brush brush;

            private readonly FrameworkElement element;

            private readonly Size size;

            public CacheKey(Size size, Brush brush)
            {
                this.size = size;
                this.brush = brush;
            }

            public CacheKey(FrameworkElement element)
            {
                this.element = element;
            }

            /// <summary>
            /// Must agree with Equals: brush keys XOR width, height and either the gradient's stops
            /// and end points or the brush's own hash, so value-equal linear gradients land in the
            /// same bucket.
            /// </summary>
            public override int GetHashCode()
            {
                if (element != null)
                {
                    return element.GetHashCode();
                }

                var hash = size.Width.GetHashCode() ^ size.Height.GetHashCode();
                if (brush is LinearGradientBrush)
                {
                    var gradientStops = ((LinearGradientBrush)brush).GradientStops;

                    foreach (var currentGradientStop in gradientStops)
                    {
                        hash ^= currentGradientStop.Color.GetHashCode();
                        hash ^= currentGradientStop.Offset.GetHashCode();
                    }

                    hash ^= ((LinearGradientBrush)brush).StartPoint.GetHashCode();
                    hash ^= ((LinearGradientBrush)brush).EndPoint.GetHashCode();
                }
                else
                {
                    hash ^= brush.GetHashCode();
                }

                return hash;
            }

            public override bool Equals(object obj)
            {
                var other = obj as CacheKey;
                if (other == null)
                {
                    return false;
                }

                if (element != null)
                {
                    return element.Equals(other.element);
                }

                if (other.size.Width != size.Width)
                {
                    return false;
                }

                if (other.size.Height != size.Height)
                {
                    return false;
                }

                // Linear gradients compare by value: the same start and end points and the same
                // stops in the same order, each with equal color and offset. Any other brush falls
                // back to the brush's own Equals.
                if (brush is LinearGradientBrush)
                {
                    if (!(other.brush is LinearGradientBrush))
                    {
                        return false;
                    }

                    if (((LinearGradientBrush)brush).StartPoint != ((LinearGradientBrush)other.brush).StartPoint)
                    {
                        return false;
                    }

                    if (((LinearGradientBrush)brush).EndPoint != ((LinearGradientBrush)other.brush).EndPoint)
                    {
                        return false;
                    }

                    var gradientStops = ((LinearGradientBrush)brush).GradientStops;
                    var otherGradientStops = ((LinearGradientBrush)other.brush).GradientStops;

                    if (gradientStops.Count != otherGradientStops.Count)
                    {
                        return false;
                    }

                    for (var index = 0; index < gradientStops.Count; index++)
                    {
                        var currentGradientStop = gradientStops[index];
                        var otherGradientStop = otherGradientStops[index];

                        if (currentGradientStop.Color != otherGradientStop.Color)
                        {
                            return false;
                        }

                        if (currentGradientStop.Offset != otherGradientStop.Offset)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return brush.Equals(other.brush);
            }
        }
    }
}
