/*
 * Records sprites as point-list draws, one vertex per input point or rectangle. Each entry added
 * to ek carries a ToolbarDesigner holding the viewport and sprite size, plus the sprite's shader
 * resource view. The point overload packs points into as few entries as it can, while the
 * rectangle overload adds one entry per rectangle. Both require a ToolboxCollection sprite and a
 * non-null eh. After a vertex leaves BuildMenuItem at zero or below, ResolveImage and ResolveGroup
 * run before work continues.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX;
using SharpDX.Direct3D10;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class TemplateScope : ActivatorManager
    {
        public TemplateScope(int vertexCount, Device device, Effect effect)
            : base(vertexCount, device, effect)
        {
        }

        public void BuildMenuItem(IEnumerable<Point> points, ISprite2D sprite, Rect clipRect)
        {
            var sprite2D = sprite as ToolboxCollection;
            if (sprite2D == null)
            {
                throw new ArgumentException();
            }
            if (eh == null)
            {
                throw new InvalidOperationException();
            }

            // The view is fetched once and shared by every batch of this call.
            var shaderResourceView = sprite2D.CopyBuilder();
            var toolbar = new ToolbarDesigner
            {
                ViewportHeight = (float)BuildMenuItem.Height,
                ViewportWidth = (float)BuildMenuItem.Width,
                SpriteOrPrimitiveWidth = (float)sprite2D.Width,
                SpriteOrPrimitiveHeight = (float)sprite2D.Height
            };
            // The enumerator lives outside the batch loop, so each new batch continues from the
            // next unread point.
            var enumerator = points.GetEnumerator();
            while (true)
            {
                var flag = false;
                var index = ei;
                var count = 0;

                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    BuildMenuItem(current);
                    ++count;
                    // The check comes after the vertex is added and counted. The point that
                    // triggers it therefore ends the current batch and is not read again.
                    if (BuildMenuItem <= 0)
                    {
                        flag = true;
                        break;
                    }
                }
                // A batch is empty only when no points remained to read, and then nothing is
                // recorded.
                if (count != 0)
                {
                    ek.Add(new RegistryOptions
                    {
                        ez = ProcessLoader.lastNames,
                        fa = SharpDX.Direct3D.PrimitiveTopology.PointList,
                        firstFont = index,
                        currentValues = count,
                        fb = toolbar,
                        ShaderResourceView = shaderResourceView
                    });
                }

                if (!flag)
                {
                    break;
                }
                ResolveImage();
                ResolveGroup();
            }
        }

        /// <summary>
        /// Draws one sprite per rectangle, each in its own draw; its size replaces the sprite's own
        /// width and height in the constants.
        /// </summary>
        public void BuildMenuItem(IEnumerable<Rect> rects, ISprite2D sprite)
        {
            var sprite2D = sprite as ToolboxCollection;
            if (sprite2D == null)
            {
                throw new ArgumentException();
            }

            if (eh == null)
            {
                throw new InvalidOperationException();
            }

            var toolbar = new ToolbarDesigner
            {
                ViewportHeight = (float)BuildMenuItem.Height,
                ViewportWidth = (float)BuildMenuItem.Width,
                SpriteOrPrimitiveWidth = (float)sprite2D.Width,
                SpriteOrPrimitiveHeight = (float) sprite2D.Height
            };
            var enumerator = rects.GetEnumerator();

            // Each rectangle yields exactly one vertex at its X and Y, so count is always 1 and ei
            // is read again for every entry.
            while (enumerator.MoveNext())
            {
                var index = ei;
                var count = 0;
                var current = enumerator.Current;
                BuildMenuItem((float)current.X, (float)current.Y);
                toolbar.SpriteOrPrimitiveWidth = (float)current.Width;
                toolbar.SpriteOrPrimitiveHeight = (float)current.Height;
                ++count;

                ek.Add(new RegistryOptions
                {
                    ez = ProcessLoader.lastNames,
                    fa = SharpDX.Direct3D.PrimitiveTopology.PointList,
                    firstFont = index,
                    currentValues = count,
                    fb = toolbar,
                    ShaderResourceView = sprite2D.CopyBuilder()
                });

                // If that vertex filled the buffer the recorded draw is flushed.
                if (BuildMenuItem <= 0)
                {
                    ResolveImage();
                    ResolveGroup();
                }
            }
        }
    }
}
