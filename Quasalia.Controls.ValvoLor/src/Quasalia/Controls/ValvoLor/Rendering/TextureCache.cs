/*
 * Shares rendered textures between sprites and texture brushes across frames, keyed either by a
 * FrameworkElement or by a viewport size plus a brush. Entries live in a dictionary, and their
 * keys sit in a linked list in insertion order. Each Get call records its frame as the latest and
 * stamps the entry it finds with that frame. Add sums the byte sizes the callers supply and, once
 * the total passes 64 MiB, evicts starting from the oldest insertion. Callers must look up with
 * Get before adding, because Dictionary.Add throws on a key that is already present.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    internal class TextureCache : IDisposable
    {
        private class Entry
        {
            public int Size { get; set; }
            public Texture2D Texture { get; set; }
            /// <summary>
            /// Width and Height are only set for element entries; brush entries leave them at 0.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
            /// <summary>
            /// Frame in which the entry was last added or found; eviction compares it with the
            /// latest frame seen.
            /// </summary>
            public long FrameIndex { get; set; }
        }

        internal class TextureKey
        {
            private readonly Brush _brush;
            private readonly FrameworkElement _frameworkElement;
            private readonly Size _size;

            public TextureKey(Size size, Brush brush)
            {
                _size = size;
                _brush = brush;
            }

            public TextureKey(FrameworkElement frameworkElement)
            {
                _frameworkElement = frameworkElement;
            }

            /// <summary>
            /// Equal keys must hash alike. Gradient stops are XORed, so their order does not change
            /// the hash, while Equals still compares the stops position by position.
            /// </summary>
            public override int GetHashCode()
            {
                if (_frameworkElement != null)
                {
                    return _frameworkElement.GetHashCode();
                }

                var ret = _size.Width.GetHashCode() ^ _size.Height.GetHashCode();
                // Two distinct LinearGradientBrush instances share a key when the sizes,
                // StartPoint, EndPoint and every stop's color and offset match. No other gradient
                // property takes part.
                if (_brush is LinearGradientBrush)
                {
                    var gsc = ((LinearGradientBrush) _brush).GradientStops;
                    foreach (var gs in gsc)
                    {
                        ret ^= gs.Color.GetHashCode();
                        ret ^= gs.Offset.GetHashCode();
                    }
                    ret ^= ((LinearGradientBrush) _brush).StartPoint.GetHashCode();
                    ret ^= ((LinearGradientBrush) _brush).EndPoint.GetHashCode();
                } else
                {
                    ret ^= _brush.GetHashCode();
                }
                return ret;

            }

            public override bool Equals(object obj)
            {
                var tk = obj as TextureKey;
                if (tk == null)
                {
                    return false;
                }

                // An element key matches only keys for an equal element. A brush key has a null
                // element, so it never equals an element key.
                if (_frameworkElement != null)
                {
                    return _frameworkElement.Equals(tk._frameworkElement);
                }

                if (tk._size.Width != _size.Width)
                {
                    return false;
                }

                if (tk._size.Height != _size.Height)
                {
                    return false;
                }
 
                if (_brush is LinearGradientBrush)
                {
                    if (!(tk._brush is LinearGradientBrush))
                    {
                        return false;
                    }
                    if (((LinearGradientBrush) _brush).StartPoint != ((LinearGradientBrush) tk._brush).StartPoint)
                    {
                        return false;
                    }
                    if (((LinearGradientBrush) _brush).EndPoint != ((LinearGradientBrush) tk._brush).EndPoint)
                    {
                        return false;
                    }
                    var gsc = ((LinearGradientBrush) _brush).GradientStops;
                    var gsc2 = ((LinearGradientBrush) tk._brush).GradientStops;
                    if (gsc.Count != gsc2.Count)
                    {
                        return false;
                    }
                    for (var i = 0; i < gsc.Count; i++)
                    {
                        var gs = gsc[i];
                        var gs2 = gsc2[i];
                        if (gs.Color != gs2.Color)
                        {
                            return false;
                        }
                        if (gs.Offset != gs2.Offset)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                // Non-gradient brushes match only when the brush's own Equals says so.
                return _brush.Equals(tk._brush);
            }
        }

        /// <summary>
        /// Limit of 64 × 1024 × 1024 = 67,108,864 bytes of cached texture data.
        /// </summary>
        private const int _maxMemorySize = 1024*1024*64;
        private readonly Dictionary<TextureKey, Entry> _cachedTextures = new Dictionary<TextureKey, Entry>();
        private readonly LinkedList<TextureKey> _textureKeys = new LinkedList<TextureKey>();
        /// <summary>
        /// Frame index from the most recent Get call; entries stamped with it are protected from
        /// eviction.
        /// </summary>
        private long _latestFrameIndex;
        private int _memorySize;

        public void Dispose()
        {
            // Disposes every cached Texture2D and empties both collections and the byte count.
            foreach (var v in _cachedTextures.Values)
            {
                v.Texture.Dispose();
            }
            _cachedTextures.Clear();
            _textureKeys.Clear();
            _memorySize = 0;
        }

        public void AddTextureForFrameworkElement(FrameworkElement fe, Texture2D texture, int sizeInBytes, long frameIndex, int width, int height)
        {
            var key = new TextureKey(fe);
            _cachedTextures.Add(key, new Entry {FrameIndex = frameIndex, Size = sizeInBytes, Texture = texture, Width = width, Height = height});
            _memorySize += sizeInBytes;
            _textureKeys.AddLast(key);
            RemoveOldByteEntriesIfNeeded();
        }

        public bool GetTextureForFrameworkElement(FrameworkElement fe, long frameIndex, out int width, out int height, out Texture2D texture)
        {
            width = 0;
            height = 0;
            texture = null;
            // Set even on a miss, so an entry added right afterwards in the same frame counts as
            // current.
            _latestFrameIndex = frameIndex;
            var key = new TextureKey(fe);
            Entry e;
            if (!_cachedTextures.TryGetValue(key, out e))
            {
                return false;
            }
            e.FrameIndex = frameIndex;
            texture = e.Texture;
            width = e.Width;
            height = e.Height;
            return true;
        }

        public void AddTextureForBrush(Size size, Brush brush, Texture2D texture, int sizeInBytes, int frameIndex)
        {
            var key = new TextureKey(size, brush);
            _cachedTextures.Add(key, new Entry {FrameIndex = frameIndex, Size = sizeInBytes, Texture = texture });
            _memorySize += sizeInBytes;
            _textureKeys.AddLast(key);
            RemoveOldByteEntriesIfNeeded();
        }

        public Texture2D GetTextureForBrush(Size size, Brush brush, int frameIndex)
        {
            _latestFrameIndex = frameIndex;
            var key = new TextureKey(size, brush);
            Entry e;
            if (!_cachedTextures.TryGetValue(key, out e))
            {
                return null;
            }
            e.FrameIndex = frameIndex;
            return e.Texture;
        }

        private void RemoveOldByteEntriesIfNeeded()
        {
            // Evicts in insertion order, not by last use. Example: A (40 MiB, frame 3) is followed
            // by B (30 MiB, latest frame 5). Adding B brings the total to 70 MiB, so A is disposed
            // and 30 MiB remains.
            while (_memorySize > _maxMemorySize)
            {
                var first = _textureKeys.First.Value;
                var e = _cachedTextures[first];
                // Stops at the first entry used in the latest frame, even if newer entries are
                // stale, so the total can stay above the limit.
                if (e.FrameIndex == _latestFrameIndex)
                {
                    return; 
                }
                _textureKeys.RemoveFirst();
                _cachedTextures[first].Texture.Dispose();
                _memorySize -= e.Size;
                _cachedTextures.Remove(first);
            }
        }
    }
}
