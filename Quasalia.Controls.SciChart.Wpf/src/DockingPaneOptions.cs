/*
 * Hands out pens by color, creating each one once from the parent render context with this
 * instance's fixed anti-aliasing, stroke thickness, opacity and round caps, and reusing it
 * afterwards. Dispose releases every cached pen and empties the cache, so later requests build
 * fresh pens.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class DockingPaneOptions : DatabaseScope, IDisposable
    {
        private readonly IRenderContext2D _parentRenderContext;
        private readonly bool _antiAliasing;
        private readonly float _strokeThickness;
        private readonly Double _opacity;
        private readonly Dictionary<Color, IPen2D> _penCache;
        public DockingPaneOptions(IRenderContext2D parentRenderContext, bool antiAliasing, float strokeThickness, double opacity)
        {
            _parentRenderContext = parentRenderContext;
            _antiAliasing = antiAliasing;
            _strokeThickness = strokeThickness;
            _opacity = opacity;
            _penCache = new Dictionary<Color, IPen2D>();
        }

        public IPen2D CopyBuilder(Color color)
        {
            IPen2D pen;
            // Equal colors share one pen instance, so callers must not dispose the pens they
            // receive; Dispose owns them.
            if (_penCache.TryGetValue(color, out pen))
            {
                return pen;
            }

            pen = _parentRenderContext.CreatePen(color, _antiAliasing, _strokeThickness, _opacity, null, PenLineCap.Round);
            _penCache.Add(color, pen);
            return pen;
        }

        public void Dispose()
        {
            foreach (var pen in _penCache.Values)
            {
                pen.Dispose();
            }

            // Clearing after disposal prevents later lookups from returning pens that have already
            // been disposed.
            _penCache.Clear();
        }
    }
}
