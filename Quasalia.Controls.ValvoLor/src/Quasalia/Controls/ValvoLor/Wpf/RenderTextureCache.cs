/*
 * Caches Direct3D 10 textures keyed either by a FrameworkElement or by a size and brush pair,
 * within a budget measured against the sum of the size arguments callers pass. Add stores an entry
 * and trims. TryGet and Get look an entry up and stamp it with the caller's frame index, and that
 * stamp protects the entry from eviction during the same frame. Entries are evicted oldest-added
 * first, not least-recently-used first. The cache owns every texture added to it and disposes them
 * on eviction and in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using SharpDX;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class RenderTextureCache : IDisposable
    {
        /// <summary>
        /// 64 * 1024 * 1024 = 67,108,864, compared against totalSize.
        /// </summary>
        private const int MaxCacheSize = 64 * 1024 * 1024;

        private readonly Dictionary<CacheKey, CacheEntry> entries = new Dictionary<CacheKey, CacheEntry>();
        /// <summary>
        /// Holds the same keys as entries, oldest Add at the front. Lookups never reorder it.
        /// </summary>
        private readonly LinkedList<CacheKey> insertionOrder = new LinkedList<CacheKey>();

        /// <summary>
        /// The frame index most recently passed to TryGet or Get, set even on a miss. Trim stops at
        /// an entry stamped with it.
        /// </summary>
        private long currentFrame;
        private int totalSize;

        public RenderTextureCache()
        {
        }

        public void Dispose()
        {
            foreach (CacheEntry cache in entries.Values)
                cache.Texture.Dispose();

            entries.Clear();
            insertionOrder.Clear();
            totalSize = 0;
        }

        public void Add(FrameworkElement element, Texture2D texture, int size, long frameIndex, int width, int height)
        {
            CacheKey context = new CacheKey(element);
            // Dictionary.Add throws ArgumentException for a key that is already present, before
            // totalSize or insertionOrder change. Trim can evict the entry just added: a 70 MiB
            // texture added to an empty cache under a different frame index is disposed at once.
            entries.Add(context, new CacheEntry { FrameIndex = frameIndex, Size = size, Texture = texture, Width = width, Height = height });
            totalSize += size;
            insertionOrder.AddLast(context);
            Trim();
        }

        public bool TryGet(FrameworkElement element, long frameIndex, out int width, out int height, out Texture2D texture)
        {
            width = 0;
            height = 0;
            texture = null;
            currentFrame = frameIndex;
            CacheKey context = new CacheKey(element);
            CacheEntry cache;
            if (!entries.TryGetValue(context, out cache))
                return false;

            // CacheEntry is a class, so this stamp updates the stored entry itself.
            cache.FrameIndex = frameIndex;
            texture = cache.Texture;
            width = cache.Width;
            height = cache.Height;
            return true;
        }

        public void Add(Size size, Brush brush, Texture2D texture, int textureSize, int frameIndex)
        {
            CacheKey context = new CacheKey(size, brush);
            // Width and Height are left at 0 for size and brush entries.
            entries.Add(context, new CacheEntry { FrameIndex = frameIndex, Size = textureSize, Texture = texture });
            totalSize += textureSize;
            insertionOrder.AddLast(context);
            Trim();
        }

        public Texture2D Get(Size size, Brush brush, int frameIndex)
        {
            currentFrame = frameIndex;
            CacheKey context = new CacheKey(size, brush);
            CacheEntry cache;
            if (!entries.TryGetValue(context, out cache))
                return null;

            cache.FrameIndex = frameIndex;
            return cache.Texture;
        }

        private void Trim()
        {
            // Example: A (40 MiB) is added, then B (30 MiB), bringing the total to 70 MiB, which
            // is over the budget. A is oldest. If A was stamped this frame, Trim returns with the
            // cache still over budget, even when later entries could be evicted. Otherwise A is
            // disposed and the total falls to 30 MiB.
            while (totalSize > MaxCacheSize)
            {
                CacheKey context = insertionOrder.First.Value;
                CacheEntry cache = entries[context];

                if (cache.FrameIndex == currentFrame)
                    return;

                insertionOrder.RemoveFirst();
                entries[context].Texture.Dispose();
                totalSize -= cache.Size;
                entries.Remove(context);
            }
        }

        private class CacheEntry
        {
            private int size;
            private Texture2D texture;
            private int width;
            private int height;
            private long frameIndex;

            public int Size { get { return size; } set { size = value; } }
            public Texture2D Texture { get { return texture; } set { texture = value; } }
            public int Width { get { return width; } set { width = value; } }
            public int Height { get { return height; } set { height = value; } }
            public long FrameIndex { get { return frameIndex; } set { frameIndex = value; } }
        }

        /// <summary>
        /// An element key compares only the element. A size and brush key compares
        /// LinearGradientBrush values by start point, end point and stops, and any other brush
        /// through brush.Equals.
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

            public override int GetHashCode()
            {
                if (element != null)
                    return element.GetHashCode();

                // XOR makes equal width and height cancel out, so a 100 by 100 size contributes 0.
                int hash = size.Width.GetHashCode() ^ size.Height.GetHashCode();

                // Hashes the same gradient members that Equals compares, so gradient brushes with
                // equal values hash equally even when they are different instances. XOR ignores
                // stop order, while Equals does not.
                if (brush is LinearGradientBrush)
                {
                    GradientStopCollection gradients = ((LinearGradientBrush)brush).GradientStops;
                    foreach (GradientStop gradient in gradients)
                    {
                        hash ^= gradient.Color.GetHashCode();
                        hash ^= gradient.Offset.GetHashCode();
                    }

                    hash ^= ((LinearGradientBrush)brush).StartPoint.GetHashCode();
                    hash ^= ((LinearGradientBrush)brush).EndPoint.GetHashCode();
                }
                else
                    hash ^= brush.GetHashCode();

                return hash;
            }

            public override bool Equals(object obj)
            {
                CacheKey context = obj as CacheKey;
                if (context == null)
                    return false;

                // When this key holds an element, the other key's size and brush are ignored.
                if (element != null)
                    return element.Equals(context.element);

                if (context.size.Width != size.Width)
                    return false;

                if (context.size.Height != size.Height)
                    return false;

                if (brush is LinearGradientBrush)
                {
                    if (!(context.brush is LinearGradientBrush))
                        return false;

                    if (((LinearGradientBrush)brush).StartPoint != ((LinearGradientBrush)context.brush).StartPoint)
                        return false;

                    if (((LinearGradientBrush)brush).EndPoint != ((LinearGradientBrush)context.brush).EndPoint)
                        return false;

                    GradientStopCollection gradients1 = ((LinearGradientBrush)brush).GradientStops;
                    GradientStopCollection gradients2 = ((LinearGradientBrush)context.brush).GradientStops;

                    if (gradients1.Count != gradients2.Count)
                        return false;

                    // Stops must match pairwise in the same order.
                    for (int i = 0; i < gradients1.Count; i++)
                    {
                        GradientStop stop1 = gradients1[i];
                        GradientStop stop2 = gradients2[i];

                        if (stop1.Color != stop2.Color)
                            return false;

                        if (stop1.Offset != stop2.Offset)
                            return false;
                    }

                    return true;
                }
                else
                    return brush.Equals(context.brush);
            }
        }
    }
}
